namespace Freedom.UICore.Interface;

/// <summary>
/// JSON calls to the POS backend. The token defaults to the session's token. The bool methods
/// show their own error and then return false; the others throw on failure.
/// </summary>
public interface IApiService
{
    /// <summary>
    /// The backend's address; the paths of the calls are relative to it.
    /// </summary>
    string BaseAddress { get; set; }

    Task<IEnumerable<T>> GetListAsync<T>(string path, string? token = null, CancellationToken cancellationToken = default);

    Task<T?> GetEntityAsync<T>(string path, string? token = null, CancellationToken cancellationToken = default);

    Task<bool> PostAsync<T>(string path, T data, string? token = null, CancellationToken cancellationToken = default);

    Task<TResult> PostAsync<T, TResult>(string path, T data, string? token = null, CancellationToken cancellationToken = default);

    Task<bool> PutAsync<T>(string path, T data, string? token = null, CancellationToken cancellationToken = default);

    Task<bool> DeleteAsync(string path, string? token = null, CancellationToken cancellationToken = default);
}
