namespace Freedom.Core.AdvancedMethod;

public static class HttpClientExtensions
{
    /// <summary>Downloads the file at url into path, replacing any file there.</summary>
    public static async Task DownloadFileAsync(this HttpClient httpClient, string url, string path, CancellationToken cancellationToken)
    {
        using var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        response.EnsureSuccessStatusCode();
        await using var file = File.Create(path);
        await response.Content.CopyToAsync(file, cancellationToken);
    }
}
