/*
 * Holds shared constants for a named pipe, a service name and three local ports, plus the JSON
 * options that Serialize uses.
 */
using System.Text.Json;

namespace Freedom.Core;

public static class Wire
{
    public const string PipeName = "VPNFreedom.Control.v1";

    public const string ServiceName = "VPNFreedom";

    public const int ControlPort = 17982, VpnProxyPort = 17983, DirectProxyPort = 17984;

    /// <summary>
    /// Web defaults give camelCase property names and case-insensitive reading.
    /// </summary>
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public static string Serialize<T>(T value)
    {
        return JsonSerializer.Serialize(value, Json);
    }
}

public enum RoutingMode
{
    AllExceptSelected,
    OnlySelected
}
