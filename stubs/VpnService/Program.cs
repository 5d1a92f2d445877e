// Stand-in for the VPN account service and a speed-test node: starts StubServer on 127.0.0.1.
// Usage: dotnet run --project stubs/VpnService [-- PORT]   (default port 5080)
using VpnService;

var (app, address) = await StubServer.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
Console.WriteLine("VPN service stand-in listening on " + address);
await app.WaitForShutdownAsync();
