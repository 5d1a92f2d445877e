/*
 * Calls the static EngineConfig methods directly, with no service. ValidatePaths cleans and checks
 * the program list of a RoutingPolicy. Build turns a server, client address, key pair and routing
 * policy into an engine configuration as a JSON tree. Both report bad input as an
 * ArgumentException, and the tests compare its exact message.
 */
using System.Text.Json.Nodes;
using Freedom.Core;
using Xunit;

namespace Freedom.Tests.Vpn;

/// <summary>EngineConfig: program paths for split tunnelling, and the rules of the engine configuration.</summary>
public sealed class EngineConfigTests
{
    /// <summary>
    /// A base64 32-byte value, the key length Build accepts. The 31- and 33-byte cases below are
    /// rejected.
    /// </summary>
    private static readonly string Key32 = Convert.ToBase64String(new byte[32]);

    /// <summary>
    /// Builds a server that Build accepts. The edit callback lets a case remove or corrupt a single
    /// parameter to test that one rule.
    /// </summary>
    private static Server NewServer(string address = "127.0.0.1", int port = 51820, string? publicKey = null, Action<JsonObject>? edit = null)
    {
        var parameters = new JsonObject { ["Jc"] = 4, ["Jmin"] = 40, ["Jmax"] = 70, ["S1"] = 52, ["S2"] = 87, ["S3"] = 24, ["S4"] = 12, ["H1"] = "1", ["H2"] = "2", ["H3"] = "3", ["H4"] = "4", ["I1"] = "<b 0x01>", ["HeaderProtectionKey"] = "k", ["ContentPaddingAddition"] = "16" };
        edit?.Invoke(parameters);
        return new("norik", "Norik", "Noruega", "NO", address, port, publicKey ?? Key32, parameters);
    }

    [Fact]
    public void ValidatePaths_TrimsAndDropsRepeatsIgnoringCase()
    {
        // Paths are trimmed and compared without regard to case. The first spelling of a repeat is
        // the one kept.
        var paths = EngineConfig.ValidatePaths(new(RoutingMode.OnlySelected, [@" C:\Apps\Browser.exe ", @"c:\apps\browser.EXE", @"D:\Games\Play.exe"]));

        Assert.Equal([@"C:\Apps\Browser.exe", @"D:\Games\Play.exe"], paths);
    }

    /// <summary>
    /// Each row gives mode, path, count and message. Mode 7 is undefined. Count −1 passes a null
    /// list, which gets the same message as 257 paths. Relative paths, non-.exe files, a colon past
    /// the drive, wildcards and dot segments are each refused with the path in the message. Mode 1
    /// with no paths is refused.
    /// </summary>
    [Theory]
    [InlineData(7, @"C:\a.exe", 1, "Неизвестный режим маршрутизации.")]
    [InlineData(0, "", -1, "Допустимо не более 256 программ.")]
    [InlineData(0, @"C:\a.exe", 257, "Допустимо не более 256 программ.")]
    [InlineData(0, @"Apps\a.exe", 1, @"Выберите полный локальный путь к .exe: Apps\a.exe")]
    [InlineData(0, @"C:\a.txt", 1, @"Выберите полный локальный путь к .exe: C:\a.txt")]
    [InlineData(0, @"C:\a:b.exe", 1, @"Выберите полный локальный путь к .exe: C:\a:b.exe")]
    [InlineData(0, @"C:\*.exe", 1, @"Выберите полный локальный путь к .exe: C:\*.exe")]
    [InlineData(0, @"C:\a?.exe", 1, @"Выберите полный локальный путь к .exe: C:\a?.exe")]
    [InlineData(0, @"C:\Apps\..\a.exe", 1, @"Выберите полный локальный путь к .exe: C:\Apps\..\a.exe")]
    [InlineData(0, @"C:\Apps\.\a.exe", 1, @"Выберите полный локальный путь к .exe: C:\Apps\.\a.exe")]
    [InlineData(1, "", 0, "Добавьте хотя бы одну программу, которая пойдёт через VPN.")]
    public void ValidatePaths_Rejects(int mode, string path, int count, string message)
    {
        var policy = new RoutingPolicy((RoutingMode)mode, count < 0 ? null! : Enumerable.Repeat(path, count).ToArray());

        var e = Assert.Throws<ArgumentException>(() => EngineConfig.ValidatePaths(policy));
        Assert.Equal(message, e.Message);
    }

    [Fact]
    public void ValidatePaths_RejectsPathLongerThan1024()
    {
        // 3 + 1018 + 4 = 1025 characters, one over the limit.
        var path = @"C:\" + new string('a', 1018) + ".exe";

        Assert.Throws<ArgumentException>(() => EngineConfig.ValidatePaths(new(RoutingMode.AllExceptSelected, [path])));
    }

    /// <summary>
    /// Both a host name and a client address that is not an IP get the server-address message, as
    /// do ports 0 and 65536. A parameter that is missing, not a number or blank counts as absent,
    /// and some are named in the message in the configuration's lowercase form (h3, i1,
    /// content_padding_addition).
    /// </summary>
    public static TheoryData<Server, string, string, string> BadBuildInputs => new()
    {
        { NewServer(address: "vpn.example"), "10.66.1.2", Key32, "Некорректный адрес сервера." },
        { NewServer(), "client", Key32, "Некорректный адрес сервера." },
        { NewServer(port: 0), "10.66.1.2", Key32, "Некорректный адрес сервера." },
        { NewServer(port: 65536), "10.66.1.2", Key32, "Некорректный адрес сервера." },
        { NewServer(), "10.66.1.2", Convert.ToBase64String(new byte[31]), "Некорректный ключ AmneziaWG." },
        { NewServer(publicKey: Convert.ToBase64String(new byte[33])), "10.66.1.2", Key32, "Некорректный ключ AmneziaWG." },
        { NewServer(edit: p => p.Remove("Jc")), "10.66.1.2", Key32, "Нет параметра AmneziaWG: Jc" },
        { NewServer(edit: p => p["S4"] = "x"), "10.66.1.2", Key32, "Нет параметра AmneziaWG: S4" },
        { NewServer(edit: p => p.Remove("H3")), "10.66.1.2", Key32, "Нет параметра AmneziaWG: h3" },
        { NewServer(edit: p => p["I1"] = " "), "10.66.1.2", Key32, "Нет параметра AmneziaWG: i1" },
        { NewServer(edit: p => p.Remove("ContentPaddingAddition")), "10.66.1.2", Key32, "Нет параметра AmneziaWG: content_padding_addition" },
    };

    [Theory]
    [MemberData(nameof(BadBuildInputs))]
    public void Build_Rejects(Server server, string clientIp, string privateKey, string message)
    {
        // The privateKey argument is the first part of the key pair.
        var e = Assert.Throws<ArgumentException>(() => EngineConfig.Build(server, clientIp, new(privateKey, Key32), new(RoutingMode.AllExceptSelected, []), "s", "p"));
        Assert.Equal(message, e.Message);
    }

    /// <summary>
    /// The selected programs go to the opposite outbound from the final one: all-except-selected
    /// ends in vpn with the programs direct, and only-selected is the reverse.
    /// </summary>
    [Theory]
    [InlineData(RoutingMode.AllExceptSelected, true, "vpn", "direct")]
    [InlineData(RoutingMode.OnlySelected, false, "direct", "vpn")]
    public void Build_RoutesSelectedProgramsAgainstTheFinalOutbound(RoutingMode mode, bool allowLan, string final, string selected)
    {
        var config = EngineConfig.Build(NewServer(), "10.66.1.2", new(Key32, Key32), new(mode, [@"C:\Apps\Browser.exe"], allowLan), "s", "p");

        var route = config["route"]!;
        var rules = route["rules"]!.AsArray();
        Assert.Equal(final, route["final"]!.ToString());
        Assert.Equal(selected, rules[^1]!["outbound"]!.ToString());
        // The path becomes an anchored, case-insensitive regex with backslashes and the dot
        // escaped.
        Assert.Equal(@"(?i)^C:\\Apps\\Browser\.exe$", rules[^1]!["process_path_regex"]![0]!.ToString());
        // Allowing the LAN adds a rule matching private IPs. Without it no rule has that key.
        Assert.Equal(allowLan, rules.Any(r => r!["ip_is_private"] != null));
    }
}
