/*
 * Message naming only the quantum space whose service group changed; it says nothing of what
 * changed.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;


[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class ServiceGroupChangedAnnouncement : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
}
