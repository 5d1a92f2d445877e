/*
 * Immutable records hold tunnel status, key pairs and server endpoints; Server derives its two
 * display labels from its name and country.
 */
using System.Text.Json.Nodes;

namespace Freedom.Core;
/// <summary>Current tunnel state.</summary>
public sealed record TunnelStatus(
    string State,
    string ServerCode = "",
    DateTimeOffset? Since = null,
    long Download = 0,
    long Upload = 0,
    string Message = "",
    string? ProxyPassword = null,
    bool EngineRunning = false);
/// <summary>AmneziaWG key pair.</summary>
public sealed record KeyPair(string PrivateKey, string PublicKey);
/// <summary>VPN server endpoint.</summary>
public sealed record Server(
    string Code,
    string Name,
    string Country,
    string CountryCode,
    string Address,
    int Port,
    string PublicKey,
    JsonObject Parameters)
{
    /// <summary>
    /// Falls back to Name when Country is null, empty or only whitespace.
    /// </summary>
    public string Display => string.IsNullOrWhiteSpace(Country) ? Name : Country;
    /// <summary>
    /// Unlike Display, this is built from Name even when Country is set.
    /// </summary>
    public string Subtitle => $"{Name} · AmneziaWG";
}
