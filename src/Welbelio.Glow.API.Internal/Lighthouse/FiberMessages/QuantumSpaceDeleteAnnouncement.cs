/*
 * Message announcing the deletion of a quantum space, identified only by its id.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceDeleteAnnouncement : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
}
