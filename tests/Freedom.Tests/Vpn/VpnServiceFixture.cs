using Microsoft.AspNetCore.Builder;
using VpnService;
using Xunit;

namespace Freedom.Tests.Vpn;

/// <summary>The VPN service stand-in, started on a free port of 127.0.0.1 for one test class.</summary>
public sealed class VpnServiceFixture : IAsyncLifetime
{
    private WebApplication app = null!;

    public Uri Address { get; private set; } = null!;

    public async Task InitializeAsync() => (app, Address) = await StubServer.Start(0);

    public async Task DisposeAsync() => await app.DisposeAsync();
}
