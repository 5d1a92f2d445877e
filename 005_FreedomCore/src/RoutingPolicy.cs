namespace Freedom.Core;
/// <summary>Which traffic goes through the VPN tunnel and which bypasses it.</summary>
public sealed record RoutingPolicy(
    RoutingMode Mode,
    string[] Executables,
    bool AllowLan = true);
