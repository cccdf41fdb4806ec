/*
 * Message reporting a quantum space's enabled state. It carries the resulting value rather than a
 * toggle.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceIsEnabledChanged : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("IsEnabled")]
	public required bool IsEnabled { get; set; }
}
