/*
 * Message reporting whether one named service in a quantum space is now enabled. The space id and
 * service name together identify the target.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ServiceIsEnabledChanged : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("Service")]
	public required string Service { get; set; }
	[MessagePack.Key("IsEnabled")]
	public required bool IsEnabled { get; set; }
}
