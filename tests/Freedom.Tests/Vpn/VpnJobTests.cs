/*
 * Runs FreedomApi, EngineConfig and SpeedTest against the local test service that
 * VpnServiceFixture provides at service.Address. Most tests log in first and use the session token
 * for Servers or Register. Register returns the server and a client address, and Build turns these
 * into a configuration. The rest check how refusals and errors from the service become
 * ApiAccessDeniedException, InvalidOperationException or HttpRequestException with a set message.
 * The fixture is shared by the whole class, so state the service keeps can carry over between
 * tests.
 */
using System.Security.Cryptography;
using Freedom.Core;
using Xunit;

namespace Freedom.Tests.Vpn;

/// <summary>The VPN core's jobs and the service rules they rest on, against the stand-in on 127.0.0.1.</summary>
public sealed class VpnJobTests(VpnServiceFixture service) : IClassFixture<VpnServiceFixture>
{
    /// <summary>
    /// A fresh random 32-byte key for each registration, base64-encoded as the service and Build
    /// expect.
    /// </summary>
    private static string NewKey() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    /// <summary>
    /// Passwords follow the pattern login + "-pass", and the device is one the service already
    /// accepts for the demo user. The caller owns the returned api and must dispose it.
    /// </summary>
    private async Task<(FreedomApi api, string token)> LogIn(string login = "demo")
    {
        var api = new FreedomApi(service.Address);
        return (api, await api.Login(login, login + "-pass", "tests-desktop", CancellationToken.None));
    }

    [Fact]
    public async Task Login_GivesSessionToken()
    {
        var (api, token) = await LogIn();
        using (api) Assert.False(string.IsNullOrWhiteSpace(token));
    }

    [Fact]
    public async Task Servers_ListsOnlyEnabledAmneziaWgServers_WithTheirParameters()
    {
        var (api, token) = await LogIn();
        using (api)
        {
            var servers = await api.Servers(token, CancellationToken.None);

            // Exactly these three codes, in this order. The first is taken to be norik below.
            Assert.Equal(["norik", "polly", "nyder"], servers.Select(s => s.Code));
            var norik = servers[0];
            Assert.Equal(("127.0.0.1", 51820, "X9RywvuQYUsGFM0Xe2W+aVJPZcDpCxuOkDpAcdPaCpM=", "Noruega"), (norik.Address, norik.Port, norik.PublicKey, norik.Display));
            // Parameters come back as JSON values; Jc reads as the string "4".
            Assert.Equal("4", norik.Parameters["Jc"]!.ToString());
        }
    }

    [Fact]
    public async Task Register_GivesClientAddressFromTheServersRange()
    {
        var (api, token) = await LogIn();
        using (api)
        {
            var (server, clientIp) = await api.Register(token, "polly", NewKey(), CancellationToken.None);

            Assert.Equal("polly", server.Code);
            // The client address comes from the range of the chosen server.
            Assert.StartsWith("10.66.2.", clientIp);
        }
    }

    [Fact]
    public async Task Build_AfterRegister_EndpointCarriesClientAddressAndServerParameters()
    {
        var (api, token) = await LogIn();
        using (api)
        {
            var keys = new KeyPair(NewKey(), NewKey());
            var (server, clientIp) = await api.Register(token, "norik", keys.PublicKey, CancellationToken.None);

            // The public key goes to the service, while the private key and the returned server
            // feed Build.
            var config = EngineConfig.Build(server, clientIp, keys, new RoutingPolicy(RoutingMode.AllExceptSelected, []), "secret", "password");

            var endpoint = config["endpoints"]![0]!;
            // The client address is used as a single-host /32 prefix.
            Assert.Equal($"{clientIp}/32", endpoint["address"]![0]!.ToString());
            Assert.Equal(keys.PrivateKey, endpoint["private_key"]!.ToString());
            Assert.Equal(server.PublicKey, endpoint["peers"]![0]!["public_key"]!.ToString());
            // Server parameters show up in the endpoint under their lowercase names. Jc's value
            // "4" is read here as the number 4.
            Assert.Equal(4, (int)endpoint["jc"]!);
            Assert.Equal("1143255107", endpoint["h1"]!.ToString());
            Assert.Equal("v8WntoDV5/9c/bg0x8BGnA==", endpoint["header_protection_key"]!.ToString());
            Assert.Equal("120", endpoint["rekey_after_time"]!.ToString());
        }
    }

    [Fact]
    public async Task SpeedTest_DirectAgainstTheNode_MeasuresDownloadAndUpload()
    {
        // Runs without the VPN (false) and with no proxy (null).
        var result = await SpeedTest.Run(service.Address, false, null, new Progress<SpeedProgress>(), CancellationToken.None);

        Assert.True(result.DownloadMbps > 0 && result.UploadMbps > 0 && result.LatencyMs > 0);
        // The test always moves 40,000,000 bytes.
        Assert.Equal(40_000_000, result.Bytes);
    }

    /// <summary>
    /// The device column separates an unconfirmed computer from a suspended one. Only the start of
    /// the message is compared, because some messages go on.
    /// </summary>
    [Theory]
    [InlineData("demo", "wrong", "tests-desktop", "Неверный логин или пароль.")]
    [InlineData("demo", "demo-pass", "new-desktop", "Подтвердите компьютер")]
    [InlineData("demo", "demo-pass", "lost-laptop", "Доступ к VPN приостановлен.")]
    [InlineData("newcomer", "newcomer-pass", "tests-desktop", "Аккаунт ожидает подтверждения.")]
    public async Task Login_Refused_BecomesAccessDeniedWithFriendlyText(string login, string password, string device, string messageStart)
    {
        using var api = new FreedomApi(service.Address);

        var e = await Assert.ThrowsAsync<ApiAccessDeniedException>(() => api.Login(login, password, device, CancellationToken.None));
        Assert.StartsWith(messageStart, e.Message);
    }

    [Fact]
    public async Task Servers_WhenVpnNotAllowed_BecomesAccessDeniedWithReason()
    {
        // The suspended user can log in. The refusal only comes when servers are requested.
        var (api, token) = await LogIn("suspended");
        using (api)
        {
            var e = await Assert.ThrowsAsync<ApiAccessDeniedException>(() => api.Servers(token, CancellationToken.None));
            Assert.Equal("Доступ к VPN приостановлен.", e.Message);
        }
    }

    [Fact]
    public async Task Register_PeerNotYetApplied_IsRefused()
    {
        var (api, token) = await LogIn();
        using (api)
        {
            // A key the server has not yet applied is refused with InvalidOperationException, not
            // with an access or request error.
            var e = await Assert.ThrowsAsync<InvalidOperationException>(() => api.Register(token, "nyder", NewKey(), CancellationToken.None));
            Assert.Equal("Сервер ещё не применил ключ устройства.", e.Message);
        }
    }

    [Fact]
    public async Task Register_OtherServiceError_BecomesRequestErrorWithItsCode()
    {
        var (api, token) = await LogIn();
        using (api)
        {
            // An unknown server code comes back as the service's error code inside the
            // HttpRequestException message.
            var e = await Assert.ThrowsAsync<HttpRequestException>(() => api.Register(token, "fennec", NewKey(), CancellationToken.None));
            Assert.Equal("Запрос не выполнен: SERVER_NOT_FOUND", e.Message);
        }
    }

    [Fact]
    public async Task Login_ErrorWithoutJsonBody_BecomesRequestError()
    {
        // Under this base path the service answers with an error that has no JSON body, which
        // gives the generic message.
        using var api = new FreedomApi(new Uri(service.Address, "elsewhere/"));

        var e = await Assert.ThrowsAsync<HttpRequestException>(() => api.Login("demo", "demo-pass", "tests-desktop", CancellationToken.None));
        Assert.Equal("Запрос не выполнен: неизвестная ошибка", e.Message);
    }

    [Fact]
    public void SpeedTestClient_ThroughVpnWithoutItsProxy_IsRefused()
    {
        // Asking for a client through the VPN (true) with no proxy fails at once, before any
        // request is made.
        var e = Assert.Throws<InvalidOperationException>(() => SpeedTest.Client(true, null));
        Assert.Equal("Сначала подключите VPN.", e.Message);
    }
}
