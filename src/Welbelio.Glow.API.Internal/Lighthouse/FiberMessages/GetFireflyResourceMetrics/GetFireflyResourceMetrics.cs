/*
 * Message pair naming a quantum space and a service. The response carries a success flag and a
 * maximum memory figure, an unsigned value that reads as zero when the sender leaves it unset.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg
{
    [Key(nameof(QuantumSpace))] public long QuantumSpace { get; set; }
    [Key(nameof(ServiceName))] public string? ServiceName { get; set; }
}


[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    [Key(nameof(MaxMemoryMB))] public uint MaxMemoryMB { get; set; }
}
