/*
 * Measures latency, download speed and upload speed against a per-server test endpoint, either
 * directly or through a local SOCKS5 proxy. Run gets a client from Client, times a ping request,
 * streams a 20,000,000-byte download, then posts a 20,000,000-byte generated body through
 * MeteredContent. An 80-second deadline covers the whole run. Download and upload each have their
 * own 30-second cap, and reaching a cap ends that phase with a partial byte count instead of an
 * error.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;

namespace Freedom.Core;

public sealed record SpeedProgress(string Phase, long Bytes, double Mbps);

public sealed record SpeedResult(double DownloadMbps, double UploadMbps, double LatencyMs, long Bytes);

public static class SpeedTest
{
    /// <summary>
    /// Maps a server code to a host, ignoring case; any unknown code throws instead of falling back
    /// to a default.
    /// </summary>
    public static Uri Endpoint(string code)
    {
        var host = code.ToLowerInvariant() switch
        {
            "norik" => "speed-no",
            "polly" => "speed-pl",
            "britney" => "speed-gb",
            "fennec" => "speed-fi",
            "nyder" => "speed-nl",
            _ => throw new InvalidOperationException("Для этого сервера пока не задан адрес теста скорости.")
        };
        return new Uri($"https://{host}.speedtest-nodes.example:8444/");
    }

    public static HttpClient Client(bool throughVpn, string? proxyPassword)
    {
        var handler = new SocketsHttpHandler
        {
            AllowAutoRedirect = false,
            ConnectTimeout = TimeSpan.FromSeconds(10),
            AutomaticDecompression = DecompressionMethods.None,
            UseProxy = proxyPassword is not null
        };
        // A password selects the SOCKS5 proxy on localhost, using the VPN port or the direct port;
        // without a password only a direct test without a proxy is allowed.
        if (proxyPassword is not null)
            handler.Proxy = new WebProxy($"socks5://127.0.0.1:{(throughVpn ? Wire.VpnProxyPort : Wire.DirectProxyPort)}")
            { Credentials = new NetworkCredential("freedom", proxyPassword) };
        else
            if (throughVpn) throw new InvalidOperationException("Сначала подключите VPN.");
        // The client has no timeout of its own; the linked cancellation sources in Run bound each
        // phase.
        return new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
    }

    public static async Task<SpeedResult> Run(Uri endpoint, bool throughVpn, string? proxyPassword,
        IProgress<SpeedProgress> progress, CancellationToken cancellation)
    {
        using var http = Client(throughVpn, proxyPassword);
        using var deadline = CancellationTokenSource.CreateLinkedTokenSource(cancellation);
        deadline.CancelAfter(TimeSpan.FromSeconds(80));
        var ct = deadline.Token;

        var ping = Stopwatch.StartNew();
        using (var p = await http.GetAsync(new Uri(endpoint, "ping"), ct)) p.EnsureSuccessStatusCode();
        // Latency covers the whole first request on a fresh client, including connection setup.
        var latency = ping.Elapsed.TotalMilliseconds;

        // A fresh nonce makes each download URL unique, and the headers ask caches not to serve
        // it.
        using var request = new HttpRequestMessage(HttpMethod.Get,
            new Uri(endpoint, $"download?size={20_000_000}&nonce={Guid.NewGuid():N}"));
        request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true, NoStore = true };
        // Returns once the headers arrive, so the body is timed by the loop below and not inside
        // SendAsync.
        using var response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ct);
        response.EnsureSuccessStatusCode();

        // Дочитать ответ хотя бы до полуминуты, отдать размер и результат сколько дошло.
        using var body = await response.Content.ReadAsStreamAsync(ct);
        using var downloadDeadline = CancellationTokenSource.CreateLinkedTokenSource(ct);
        downloadDeadline.CancelAfter(TimeSpan.FromSeconds(30));
        var watch = Stopwatch.StartNew();
        long received = 0;
        var buffer = new byte[128 * 1024];
        try
        {
            while (received < 20_000_000)
            {
                // Reads at most the remaining bytes: for 20,000,000 that is 152 full 131,072-byte
                // reads and a final read of 77,056.
                int read = await body.ReadAsync(buffer.AsMemory(0, (int)Math.Min(buffer.Length, 20_000_000 - received)), downloadDeadline.Token);
                if (read == 0) break;
                received += read;
                progress.Report(new("Скачивание", received, Rate(received, watch.Elapsed.TotalSeconds)));
            }
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            // Хватило полуминуты. По ней уже видно, в какой скорости стоит узел.
        }
        // Cancellation from the caller or from the 80-second deadline still surfaces here, even if
        // the loop ended on its own.
        ct.ThrowIfCancellationRequested();
        var download = Rate(received, watch.Elapsed.TotalSeconds);
        if (received == 0) throw new IOException("Сервер не передал данные теста.");
        body.Dispose();

        using var uploadDeadline = CancellationTokenSource.CreateLinkedTokenSource(ct);
        uploadDeadline.CancelAfter(TimeSpan.FromSeconds(30));
        // The content writes under the upload token, so the 30-second cap stops the body
        // mid-stream.
        using var upload = new MeteredContent(20_000_000, progress, uploadDeadline.Token);
        try
        {
            using var m = await http.PostAsync(new Uri(endpoint, "upload"), upload, uploadDeadline.Token);
            m.EnsureSuccessStatusCode();
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            // Полуминуты отправки тоже достаточно, чтобы оценить скорость.
        }
        ct.ThrowIfCancellationRequested();
        // ElapsedSeconds keeps running after the last write, so upload time also covers waiting
        // for the response.
        return new(download, Rate(upload.Sent, upload.ElapsedSeconds), latency, received + upload.Sent);
    }

    /// <summary>
    /// Gives megabits per second in decimal units: 20,000,000 bytes in 10 s is 160,000,000 bits /
    /// 10 / 1,000,000 = 16 Mbps; zero or negative time yields 0.
    /// </summary>
    public static double Rate(long bytes, double seconds)
        => seconds <= 0 ? 0 : bytes * 8 / seconds / 1000000;

    /// <summary>
    /// Upload body that counts bytes as they are written and times them from the first write.
    /// </summary>
    private sealed class MeteredContent(int length, IProgress<SpeedProgress> progress, CancellationToken ct) : HttpContent
    {
        public long Sent { get; private set; }

        public double ElapsedSeconds => watch.Elapsed.TotalSeconds;

        private readonly Stopwatch watch = new();

        protected override bool TryComputeLength(out long value)
        {
            value = length;
            return true;
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext? context)
        {
            // One random buffer is generated once and written repeatedly; the stopwatch starts
            // only when serialization begins.
            var buffer = RandomNumberGenerator.GetBytes(128 * 1024);
            watch.Start();
            while (Sent < length)
            {
                int count = (int)Math.Min(buffer.Length, length - Sent);
                await stream.WriteAsync(buffer.AsMemory(0, count), ct);
                Sent += count;
                progress.Report(new("Отправка", Sent, Rate(Sent, ElapsedSeconds)));
            }
            await stream.FlushAsync(ct);
        }
    }
}
