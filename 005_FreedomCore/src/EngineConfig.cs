/*
 * Turns a server description, client address, key pair and routing policy into one JSON routing
 * configuration. Build first runs ValidatePaths and checks the addresses, port and key lengths, so
 * bad input throws ArgumentException before any JSON is assembled. It then fills the tunnel
 * endpoint from the server's parameter object and adds routing rules whose outbounds depend on the
 * policy mode. The result has a TUN inbound, two password-protected local proxy inbounds, and a
 * local control API guarded by the given secret.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Freedom.Core;

public static class EngineConfig
{
    /// <summary>
    /// Returns the normalized executable list or throws ArgumentException. A null list, an
    /// undefined mode, or more than 256 entries counted before de-duplication are all rejected.
    /// </summary>
    public static string[] ValidatePaths(RoutingPolicy policy)
    {
        if (!Enum.IsDefined(policy.Mode)) throw new ArgumentException("Неизвестный режим маршрутизации.");
        if (policy.Executables == null || policy.Executables.Length > 256) throw new ArgumentException("Допустимо не более 256 программ.");
        // Entries are trimmed and duplicates that differ only in case are merged. For example, "
        // C:\App\a.exe" and "c:\app\A.EXE" become one entry, kept in the first entry's spelling.
        var paths = policy.Executables.Select(p => p.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        // A path passes only if it starts with a drive letter, colon and backslash and ends in
        // ".exe". It must also have no colon after the drive, no '*' or '?', no "." or ".."
        // segment, and at most 1024 characters.
        foreach (var p in paths)
            if (!Regex.IsMatch(p, @"^[A-Za-z]:\\[^\r\n]*\.exe$", RegexOptions.IgnoreCase) || p[2..].Contains(':') || p.Contains('*') || p.Contains('?') || p.Split('\\').Any(part => part is "." or "..") || p.Length > 1024)
                throw new ArgumentException("Выберите полный локальный путь к .exe: " + p);
        // An empty list is allowed in the other modes. OnlySelected needs at least one program, or
        // nothing would use the tunnel.
        if (policy.Mode is RoutingMode.OnlySelected && paths.Length == 0)
            throw new ArgumentException("Добавьте хотя бы одну программу, которая пойдёт через VPN.");
        return paths;
    }

    /// <summary>
    /// Validation happens before any output is built, so a caller receives either a complete
    /// configuration or an exception.
    /// </summary>
    public static JsonObject Build(Server server, string clientIp, KeyPair keys, RoutingPolicy policy, string controlSecret, string proxyPassword)
    {
        // Each local proxy accepts both HTTP and SOCKS on loopback only. It needs the fixed
        // username plus proxyPassword.
        JsonObject Proxy(string tag, int port) => new()
        {
            ["type"] = "mixed", ["tag"] = tag, ["listen"] = "127.0.0.1", ["listen_port"] = port,
            ["users"] = new JsonArray(new JsonObject { ["username"] = "freedom", ["password"] = proxyPassword })
        };

        var paths = ValidatePaths(policy);
        if (!IPAddress.TryParse(server.Address, out _) || !IPAddress.TryParse(clientIp, out _) || server.Port is < 1 or > 65535)
            throw new ArgumentException("Некорректный адрес сервера.");
        // Both keys must decode to 32 bytes. Malformed base64 throws FormatException from Convert
        // rather than the ArgumentException.
        if (Convert.FromBase64String(keys.PrivateKey).Length != 32 || Convert.FromBase64String(server.PublicKey).Length != 32)
            throw new ArgumentException("Некорректный ключ AmneziaWG.");
        var endpoint = new JsonObject
        {
            ["type"] = "awg", ["tag"] = "vpn", ["useIntegratedTun"] = false,
            ["private_key"] = keys.PrivateKey,
            ["address"] = new JsonArray($"{clientIp}/32"), ["mtu"] = 1280,
            ["peers"] = new JsonArray(new JsonObject { ["address"] = server.Address, ["port"] = server.Port, ["public_key"] = server.PublicKey, ["allowed_ips"] = new JsonArray("0.0.0.0/0"), ["persistent_keepalive_interval"] = 25 })
        };
        var p = server.Parameters;
        foreach (var n in new[] { "Jc", "Jmin", "Jmax", "S1", "S2", "S3", "S4" })
        {
            // These seven parameters are required and must parse as integers. Each is stored under
            // its lower-case name as a number, for example "Jc" becomes "jc".
            if (!int.TryParse(p[n]?.ToString(), out var v)) throw new ArgumentException("Нет параметра AmneziaWG: " + n);
            endpoint[n.ToLowerInvariant()] = v;
        }
        // These parameters are copied as strings under their snake_case names, and only when
        // present and not blank.
        foreach (var (from, to) in new[] { ("H1", "h1"), ("H2", "h2"), ("H3", "h3"), ("H4", "h4"), ("I1", "i1"), ("I2", "i2"), ("I3", "i3"), ("I4", "i4"), ("I5", "i5"), ("HeaderProtectionKey", "header_protection_key"), ("ContentPaddingAddition", "content_padding_addition"), ("RekeyAfterTime", "rekey_after_time"), ("RekeyTimeout", "rekey_timeout"), ("RejectAfterTime", "reject_after_time"), ("KeepaliveTimeout", "keepalive_timeout"), ("MaxHandshakeAttempts", "max_handshake_attempts") })
        {
            var value = p[from];
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString())) endpoint[to] = value.ToString();
        }
        // Only this subset of the copied parameters is mandatory. The rekey and timeout values can
        // be left out.
        foreach (var key in new[] { "h1", "h2", "h3", "h4", "i1", "header_protection_key", "content_padding_addition" })
            if (endpoint[key] == null) throw new ArgumentException("Нет параметра AmneziaWG: " + key);

        // Rules are matched in order. DNS on port 53 is intercepted, IPv6 is rejected, and
        // destinations are resolved to IPv4 through secure-dns. Traffic from the test-vpn and
        // test-direct proxies is pinned to its own outbound before any LAN or per-program rule can
        // apply.
        var rules = new JsonArray { new JsonObject { ["port"] = 53, ["action"] = "hijack-dns" }, new JsonObject { ["ip_version"] = 6, ["action"] = "reject" }, new JsonObject { ["action"] = "resolve", ["server"] = "secure-dns", ["strategy"] = "ipv4_only" }, new JsonObject { ["inbound"] = new JsonArray("test-vpn"), ["action"] = "route", ["outbound"] = "vpn" }, new JsonObject { ["inbound"] = new JsonArray("test-direct"), ["action"] = "route", ["outbound"] = "direct" } };
        if (policy.AllowLan) rules.Add(new JsonObject { ["ip_is_private"] = true, ["action"] = "route", ["outbound"] = "direct" });
        // Each path becomes an anchored, case-insensitive, escaped pattern, so "C:\A\b.exe"
        // matches only that exact file.
        if (paths.Length > 0) rules.Add(new JsonObject { ["process_path_regex"] = new JsonArray(paths.Select(path => JsonValue.Create("(?i)^" + Regex.Escape(path) + "$")!).ToArray()), ["action"] = "route", ["outbound"] = policy.Mode is RoutingMode.OnlySelected ? "vpn" : "direct" });

        // Listed programs and the final fallback always go opposite ways. In OnlySelected, listed
        // programs use the vpn and everything else goes direct. In AllExceptSelected, listed
        // programs go direct and everything else uses the vpn.
        return new JsonObject
        {
            ["log"] = new JsonObject { ["level"] = "info", ["timestamp"] = true },
            ["dns"] = new JsonObject { ["servers"] = new JsonArray(new JsonObject { ["type"] = "https", ["tag"] = "secure-dns", ["server"] = "1.1.1.1", ["detour"] = "vpn" }), ["final"] = "secure-dns", ["strategy"] = "ipv4_only" },
            ["inbounds"] = new JsonArray(new JsonObject { ["type"] = "tun", ["tag"] = "apps", ["interface_name"] = "VPN FREEDOM", ["address"] = new JsonArray("172.31.255.1/30", "fdfe:dcba:9876::1/126"), ["mtu"] = 1280, ["auto_route"] = true, ["strict_route"] = true, ["stack"] = "mixed" }, Proxy("test-vpn", Wire.VpnProxyPort), Proxy("test-direct", Wire.DirectProxyPort)),
            ["endpoints"] = new JsonArray(endpoint),
            ["outbounds"] = new JsonArray(new JsonObject { ["type"] = "direct", ["tag"] = "direct" }),
            ["route"] = new JsonObject { ["auto_detect_interface"] = true, ["default_domain_resolver"] = "secure-dns", ["find_process"] = true, ["rules"] = rules, ["final"] = policy.Mode is RoutingMode.AllExceptSelected ? "vpn" : "direct" },
            ["experimental"] = new JsonObject { ["clash_api"] = new JsonObject { ["external_controller"] = "127.0.0.1:" + Wire.ControlPort, ["secret"] = controlSecret } }
        };
    }
}
