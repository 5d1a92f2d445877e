/*
 * Wraps one HttpClient for JSON calls to the service: login, the bootstrap server list, and
 * device-key registration. Every call goes through Call, which picks GET or POST from the payload,
 * adds the bearer token, and turns failure statuses into exceptions. Error codes from the
 * response's "detail" field are mapped by Friendly to Russian messages. Server JSON becomes Server
 * records through ParseServer.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Freedom.Core;

public sealed class ApiAccessDeniedException : InvalidOperationException
{
    public ApiAccessDeniedException(string message) : base(message) { }
}

public sealed class FreedomApi : IDisposable
{
    private readonly HttpClient http;

    /// <summary>
    /// Proxies and redirects are disabled, so a 3xx response is a failure status and is reported as
    /// an error. Requests time out after 40 seconds.
    /// </summary>
    public FreedomApi(Uri? baseAddress = null)
    {
        http = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = false })
        {
            BaseAddress = baseAddress ?? new Uri("https://vpn-service.example/"),
            Timeout = TimeSpan.FromSeconds(40)
        };
    }

    /// <summary>
    /// A null payload sends a GET and anything else sends a JSON POST. A null token sends no
    /// Authorization header.
    /// </summary>
    public async Task<JsonObject> Call(string path, string? token, object? payload, CancellationToken ct)
    {
        using var request = new HttpRequestMessage(payload == null ? HttpMethod.Get : HttpMethod.Post, path);
        if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        if (payload != null) request.Content = JsonContent.Create(payload);
        using var response = await http.SendAsync(request, ct);
        var body = await response.Content.ReadAsStringAsync(ct);
        JsonObject? m = null;
        // Unparseable bodies are tolerated only on failure statuses, where the detail is then
        // treated as missing. On success a parse error propagates to the caller.
        try { m = JsonNode.Parse(body)?.AsObject(); } catch (System.Text.Json.JsonException) when (!response.IsSuccessStatusCode) { }
        // 401 and 403 get their own exception type, so callers can tell rejected credentials or
        // sessions from other HTTP failures.
        if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) throw new ApiAccessDeniedException(Friendly(m?["detail"]?.ToString()));
        if (!response.IsSuccessStatusCode) throw new HttpRequestException(Friendly(m?["detail"]?.ToString()));
        // A successful response whose body is JSON null still throws, so callers never receive
        // null.
        return m ?? throw new InvalidOperationException("Сервер вернул пустой ответ.");
    }

    public async Task<string> Login(string login, string password, string deviceId, CancellationToken ct) =>
        (await Call("api/auth/login", null, new { login, password, device_id = deviceId, device_name = Environment.MachineName, kind = "DESKTOP" }, ct))["session_token"]?.GetValue<string>() ?? throw new InvalidOperationException("Нет токена сессии.");

    public async Task<Server[]> Servers(string token, CancellationToken ct)
    {
        var b = await Call("api/vpn/bootstrap", token, null, ct);
        var v = b["vpn"]!;
        // The bootstrap answer must carry vpn.allowed set to true. Otherwise the reason code is
        // reported as access denied.
        if (v["allowed"]?.GetValue<bool>() != true) throw new ApiAccessDeniedException(Friendly(v["reason"]?.ToString()));
        // Only enabled servers whose protocol contains "awg" or "amnezia", in any case, are kept.
        return v["servers"]!.AsArray().Where(s => s?["enabled"]?.GetValue<bool>() == true && (s["protocol"]?.ToString().Contains("awg", StringComparison.OrdinalIgnoreCase) == true || s["protocol"]?.ToString().Contains("amnezia", StringComparison.OrdinalIgnoreCase) == true)).Select(s => ParseServer(s!)).ToArray();
    }

    public async Task<(Server server, string clientIp)> Register(string token, string code, string publicKey, CancellationToken ct)
    {
        var r = await Call("api/vpn/peers/register", token, new { code, public_key = publicKey }, ct);
        // Registration counts only if the peer is both enabled and live_applied. Otherwise the
        // client would try to connect with a key the server has not yet applied.
        if (r["peer"]?["enabled"]?.GetValue<bool>() != true || r["peer"]?["live_applied"]?.GetValue<bool>() != true) throw new InvalidOperationException("Сервер ещё не применил ключ устройства.");
        return (ParseServer(r["server"]!), r["peer"]!["client_ip"]!.GetValue<string>());
    }

    /// <summary>
    /// code, ip_address, vpn_port and server_public_key are required and throw when absent. Display
    /// fields default to empty strings.
    /// </summary>
    public static Server ParseServer(JsonNode s)
    {
        var code = s["code"]!.ToString(); var name = s["name"]?.ToString() ?? ""; var country = s["country"]?.ToString() ?? ""; var cc = s["country_code"]?.ToString() ?? "";
        var address = s["ip_address"]!.ToString(); var port = s["vpn_port"]!.GetValue<int>(); var key = s["server_public_key"]!.ToString();
        // The config is deep-cloned, so the Server does not hold a node still attached to the
        // response tree. A missing config becomes an empty object.
        var config = s["protocol_config"]?.DeepClone().AsObject() ?? new();
        return new(code, name, country, cc, address, port, key, config);
    }
    /// <summary>
    /// Several codes that share a meaning map to one message. Unknown codes are shown as-is, and a
    /// null code gets a generic text.
    /// </summary>
    public static string Friendly(string? code) => code switch
    {
        "INVALID_CREDENTIALS" => "Неверный логин или пароль.",
        "DEVICE_APPROVAL_PENDING" or "DEVICE_PENDING_APPROVAL" or "DEVICE_NOT_TRUSTED" or "DEVICE_PENDING" => "Подтвердите компьютер на основном устройстве или в SylaTro, затем войдите снова.",
        "ACCOUNT_PENDING" => "Аккаунт ожидает подтверждения.",
        "DEVICE_BLOCKED" or "ACCOUNT_BLOCKED" or "VPN_ACCESS_SUSPENDED" => "Доступ к VPN приостановлен.",
        "SESSION_INVALID" or "INVALID_SESSION" or "SESSION_REVOKED" => "Сессия отозвана. Войдите снова.",
        _ => "Запрос не выполнен: " + (code ?? "неизвестная ошибка")
    };
    public void Dispose() => http.Dispose();

}
