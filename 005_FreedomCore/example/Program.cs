// Example of the VPN core: log in, list servers, register an AmneziaWG key, build the engine configuration, run a speed test.
// Usage: dotnet run --project 005_FreedomCore/example [-- SERVICE_URL LOGIN PASSWORD DEVICE_ID]
// The defaults match the VPN service stand-in (stubs/VpnService) and its data file.
using System.Text.Encodings.Web;
using Freedom.Core;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

var service = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
var (login, password, device) = args.Length > 3 ? (args[1], args[2], args[3]) : ("demo", "demo-pass", "example-desktop");
var ct = CancellationToken.None;

using var api = new FreedomApi(service);
var token = await api.Login(login, password, device, ct);
Console.WriteLine("Logged in as " + login);

var servers = await api.Servers(token, ct);
foreach (var s in servers) Console.WriteLine($"  {s.Code,-8} {s.Display} ({s.Subtitle}) {s.Address}:{s.Port}");

var privateKey = new X25519PrivateKeyParameters(new SecureRandom());
var keys = new KeyPair(Convert.ToBase64String(privateKey.GetEncoded()), Convert.ToBase64String(privateKey.GeneratePublicKey().GetEncoded()));
Console.WriteLine("Public key: " + keys.PublicKey);

var (server, clientIp) = await api.Register(token, servers[0].Code, keys.PublicKey, ct);
Console.WriteLine($"Registered on {server.Code}, client address {clientIp}");

var config = EngineConfig.Build(server, clientIp, keys, new RoutingPolicy(RoutingMode.AllExceptSelected, []), Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
Console.WriteLine(config.ToJsonString(new() { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));

var speed = await SpeedTest.Run(service, false, null, new Progress<SpeedProgress>(), ct);
Console.WriteLine($"Speed: download {speed.DownloadMbps:F1} Mbit/s, upload {speed.UploadMbps:F1} Mbit/s, latency {speed.LatencyMs:F1} ms, {speed.Bytes} bytes");
