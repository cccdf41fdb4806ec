/*
 * Message reporting whether a quantum space is in maintenance mode. Like the enabled message, it
 * carries the resulting bool rather than a toggle.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceMaintenanceModeChanged : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("IsInMaintenance")]
	public required bool IsInMaintenance { get; set; }
}
