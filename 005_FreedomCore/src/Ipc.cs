namespace Freedom.Core;
/// <summary>Connect parameters.</summary>
public sealed record ConnectRequest(string Token, string ServerCode, RoutingPolicy Policy);
/// <summary>Request over the control channel.</summary>
public sealed record RpcRequest(string Command, ConnectRequest? Connect = null);
/// <summary>Reply over the control channel.</summary>
public sealed record RpcReply(bool Ok, string Message = "", TunnelStatus? Status = null);
