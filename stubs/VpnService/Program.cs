// Stand-in for the VPN account service and a speed-test node (placeholder; the VPN issue fills it).
var app = WebApplication.CreateBuilder(args).Build();
app.Run();
