/*
 * Every public call goes through SendAsync, which builds the URL from BaseAddress and adds the
 * bearer header. GetListAsync, GetEntityAsync and the two-type PostAsync throw through
 * EnsureSuccessStatusCode when the status is not a success. PostAsync<T>, PutAsync and DeleteAsync
 * go through SendAndNotifyAsync, which shows a failure to the user and returns false. BaseAddress
 * is read on each request, so a change affects only later calls.
 */
using Freedom.Core.CoreInterface;
using Freedom.UICore.Interface;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// JSON calls to the POS backend at BaseAddress, with the session's bearer token.
    /// </summary>
    public class ApiService : IApiService
    {
        /// <summary>
        /// One client is kept for the service's lifetime; its own BaseAddress is never set, so
        /// every request carries the full URL built in SendAsync.
        /// </summary>
        private readonly HttpClient _httpClient = new();
        private readonly IVariableService _variableService;
        private readonly IStatusNotifyService _statusNotifyService;

        public ApiService(IVariableService variableService, IStatusNotifyService statusNotifyService)
        {
            _variableService = variableService;
            _statusNotifyService = statusNotifyService;
        }

        public string BaseAddress { get; set; } = string.Empty;

        public async Task<IEnumerable<T>> GetListAsync<T>(string path, string? token = null, CancellationToken cancellationToken = default)
        {
            using var response = await SendAsync(HttpMethod.Get, path, null, token, cancellationToken);
            response.EnsureSuccessStatusCode();
            // A body of JSON null gives an empty sequence instead of null.
            return await response.Content.ReadFromJsonAsync<IEnumerable<T>>(cancellationToken) ?? [];
        }

        public async Task<T?> GetEntityAsync<T>(string path, string? token = null, CancellationToken cancellationToken = default)
        {
            using var response = await SendAsync(HttpMethod.Get, path, null, token, cancellationToken);
            response.EnsureSuccessStatusCode();
            // EnsureSuccessStatusCode lets 204 through, and reading JSON from its empty body would
            // throw, so 204 returns default (null for reference types).
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return default;
            }

            return await response.Content.ReadFromJsonAsync<T>(cancellationToken);
        }

        public Task<bool> PostAsync<T>(string path, T data, string? token = null, CancellationToken cancellationToken = default)
        {
            return SendAndNotifyAsync(HttpMethod.Post, path, JsonContent.Create(data), token, cancellationToken);
        }

        public async Task<TResult> PostAsync<T, TResult>(string path, T data, string? token = null, CancellationToken cancellationToken = default)
        {
            using var response = await SendAsync(HttpMethod.Post, path, JsonContent.Create(data), token, cancellationToken);
            response.EnsureSuccessStatusCode();
            // The signature is not nullable, but a body of JSON null still comes back as null.
            return (await response.Content.ReadFromJsonAsync<TResult>(cancellationToken))!;
        }

        public Task<bool> PutAsync<T>(string path, T data, string? token = null, CancellationToken cancellationToken = default)
        {
            return SendAndNotifyAsync(HttpMethod.Put, path, JsonContent.Create(data), token, cancellationToken);
        }

        public Task<bool> DeleteAsync(string path, string? token = null, CancellationToken cancellationToken = default)
        {
            return SendAndNotifyAsync(HttpMethod.Delete, path, null, token, cancellationToken);
        }

        /// <summary>
        /// Sends the request; a refusal or a failed connection is shown to the user and gives false.
        /// </summary>
        private async Task<bool> SendAndNotifyAsync(HttpMethod method, string path, HttpContent? content, string? token, CancellationToken cancellationToken)
        {
            try
            {
                using var response = await SendAsync(method, path, content, token, cancellationToken);
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }

                string error = await response.Content.ReadAsStringAsync(cancellationToken);
                // With an empty body the status is shown instead: a 404 with no text shows "404
                // Not Found".
                _statusNotifyService.ShowError(string.IsNullOrWhiteSpace(error) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : error);
            }
            catch (Exception ex) when (ex is HttpRequestException or OperationCanceledException)
            {
                // Only transport failures and cancellation are caught here; any other exception
                // reaches the caller.
                _statusNotifyService.ShowError(ex.Message);
            }

            return false;
        }

        private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, HttpContent? content, string? token, CancellationToken cancellationToken)
        {
            // Trimming on both sides leaves exactly one slash at the join: BaseAddress "base/"
            // with path "/items" gives "base/items".
            using var request = new HttpRequestMessage(method, $"{BaseAddress.TrimEnd('/')}/{path.TrimStart('/')}") { Content = content };
            // A token given by the caller takes priority over the session's. An empty string given
            // by the caller does not fall back to the session token, so the request goes out with
            // no Authorization header.
            string? bearer = token ?? _variableService.Token;
            if (!string.IsNullOrEmpty(bearer))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearer);
            }

            return await _httpClient.SendAsync(request, cancellationToken);
        }
    }
}
