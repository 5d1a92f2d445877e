// Stand-in for the VPN account service and a speed-test node, for the calls of Freedom.Core's FreedomApi and SpeedTest.
// Accounts, devices and servers come from vpnservice-data.json; registered peers and sessions live in memory.
using System.Buffers.Binary;
using System.Net;
using System.Text.Json.Nodes;

namespace VpnService;

public static class StubServer
{
    /// <summary>Starts the stand-in on 127.0.0.1 (port 0 takes a free port) and returns it with its address.</summary>
    public static async Task<(WebApplication App, Uri Address)> Start(int port)
    {
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "vpnservice-data.json")))!;
        var accounts = data["accounts"]!.AsArray();
        var servers = data["servers"]!.AsArray();
        var sessions = new Dictionary<string, JsonNode>();
        var peers = new Dictionary<string, Dictionary<string, string>>();

        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();

        IResult Error(int status, string detail) => Results.Json(new { detail }, statusCode: status);
        JsonNode? Account(HttpContext c)
        {
            var auth = c.Request.Headers.Authorization.ToString();
            lock (sessions) return auth.StartsWith("Bearer ") && sessions.TryGetValue(auth[7..], out var a) ? a : null;
        }

        app.MapPost("/api/auth/login", (JsonObject body) =>
        {
            var account = accounts.FirstOrDefault(a => a!["login"]!.ToString() == body["login"]?.ToString() && a["password"]!.ToString() == body["password"]?.ToString());
            if (account == null) return Error(401, "INVALID_CREDENTIALS");
            if (account["status"]!.ToString() == "pending") return Error(403, "ACCOUNT_PENDING");
            if (account["status"]!.ToString() == "blocked") return Error(403, "ACCOUNT_BLOCKED");
            var device = account["devices"]![body["device_id"]?.ToString() ?? ""]?.ToString();
            if (device == "blocked") return Error(403, "DEVICE_BLOCKED");
            if (device != "trusted") return Error(403, "DEVICE_APPROVAL_PENDING");
            var token = Guid.NewGuid().ToString("N");
            lock (sessions) sessions[token] = account;
            return Results.Json(new { session_token = token });
        });

        app.MapGet("/api/vpn/bootstrap", (HttpContext c) =>
        {
            var account = Account(c);
            if (account == null) return Error(401, "SESSION_INVALID");
            var allowed = account["vpn_allowed"]!.GetValue<bool>();
            return Results.Json(new { vpn = new { allowed, reason = account["vpn_reason"]?.ToString(), servers = allowed ? servers : [] } });
        });

        app.MapPost("/api/vpn/peers/register", (HttpContext c, JsonObject body) =>
        {
            var account = Account(c);
            if (account == null) return Error(401, "SESSION_INVALID");
            if (!account["vpn_allowed"]!.GetValue<bool>()) return Error(403, account["vpn_reason"]!.ToString());
            var server = servers.FirstOrDefault(s => s!["code"]!.ToString() == body["code"]?.ToString() && s["enabled"]!.GetValue<bool>());
            if (server == null) return Error(404, "SERVER_NOT_FOUND");
            string clientIp;
            lock (peers)
            {
                var taken = peers.TryGetValue(server["code"]!.ToString(), out var p) ? p : peers[server["code"]!.ToString()] = [];
                var key = body["public_key"]?.ToString() ?? "";
                if (!taken.TryGetValue(key, out clientIp!))
                {
                    // The range's first address is the server's own; clients take the next ones in order.
                    var range = IPNetwork.Parse(server["client_range"]!.ToString());
                    var bytes = new byte[4];
                    BinaryPrimitives.WriteUInt32BigEndian(bytes, BinaryPrimitives.ReadUInt32BigEndian(range.BaseAddress.GetAddressBytes()) + (uint)taken.Count + 2);
                    if (!range.Contains(new IPAddress(bytes))) return Error(409, "ADDRESS_POOL_EXHAUSTED");
                    clientIp = taken[key] = new IPAddress(bytes).ToString();
                }
            }
            var peer = new { enabled = true, live_applied = server["applies_live"]?.GetValue<bool>() ?? true, client_ip = clientIp };
            return Results.Json(new { peer, server });
        });

        app.MapGet("/ping", () => Results.Text("pong"));

        app.MapGet("/download", async (HttpContext c, long size) =>
        {
            c.Response.ContentType = "application/octet-stream";
            c.Response.ContentLength = size;
            var chunk = new byte[64 * 1024];
            for (var left = size; left > 0; left -= chunk.Length)
                await c.Response.Body.WriteAsync(chunk.AsMemory(0, (int)Math.Min(chunk.Length, left)), c.RequestAborted);
        });

        app.MapPost("/upload", async (HttpContext c) =>
        {
            var buffer = new byte[64 * 1024];
            long received = 0;
            for (int read; (read = await c.Request.Body.ReadAsync(buffer, c.RequestAborted)) > 0;) received += read;
            return Results.Json(new { received });
        });

        await app.StartAsync();
        return (app, new Uri(app.Urls.First() + "/"));
    }
}
