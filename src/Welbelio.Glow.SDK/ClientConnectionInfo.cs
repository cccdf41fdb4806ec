/*
 * Four MessagePack-serializable classes each hold the local and remote address and port of a
 * connection plus a client id, and each implements a different connection-info interface. All four
 * declare the same five members under the same integer keys 0 to 4, so their encoded layouts match
 * field for field.
 */
using MessagePack;

namespace Welbelio.Glow.SDK;

[MessagePackObject]
[SafeType]
public class gRPCClientConnectionInfo : SafeType, IgRPCClientConnectionInfo
{
    [Key(0)] public string? LocalIpAddress { get; set; }
    /// <summary>
    /// Ports are ushort, so any value from 0 to 65535 fits, and an unset port reads as 0.
    /// </summary>
    [Key(1)] public ushort LocalPort { get; set; }
    [Key(2)] public string? RemoteIpAddress { get; set; }
    [Key(3)] public ushort RemotePort { get; set; }
    [Key(4)] public string? ClientId { get; set; }
}

[MessagePackObject]
[SafeType]
public class RestClientConnectionInfo : SafeType, IRestClientConnectionInfo
{
    [Key(0)] public string? LocalIpAddress { get; set; }
    [Key(1)] public ushort LocalPort { get; set; }
    [Key(2)] public string? RemoteIpAddress { get; set; }
    [Key(3)] public ushort RemotePort { get; set; }
    [Key(4)] public string? ClientId { get; set; }
}

[MessagePackObject]
[SafeType]
public class SignalRClientConnectionInfo : SafeType, ISignalRClientConnectionInfo
{
    [Key(0)] public string? LocalIpAddress { get; set; }
    [Key(1)] public ushort LocalPort { get; set; }
    [Key(2)] public string? RemoteIpAddress { get; set; }
    [Key(3)] public ushort RemotePort { get; set; }
    [Key(4)] public string? ClientId { get; set; }
}

/// <summary>
/// Implements only the general IClientConnectionInfo, not one of the transport-specific interfaces.
/// </summary>
[MessagePackObject]
[SafeType]
public class UnknownClientConnectionInfo : SafeType, IClientConnectionInfo
{
    [Key(0)] public string? LocalIpAddress { get; set; }
    [Key(1)] public ushort LocalPort { get; set; }
    [Key(2)] public string? RemoteIpAddress { get; set; }
    [Key(3)] public ushort RemotePort { get; set; }
    [Key(4)] public string? ClientId { get; set; }
}
