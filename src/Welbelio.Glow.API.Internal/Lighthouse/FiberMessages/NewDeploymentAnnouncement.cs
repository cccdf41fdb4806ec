/*
 * Message announcing a new deployment in a quantum space, with its deployment id and a hologram
 * deployment version.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class NewDeploymentAnnouncement : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("DepoymentId")]
	public required long DepoymentId { get; set; }
	/// <summary>
	/// Unsigned 64-bit, unlike the signed ids beside it, so it can never be negative.
	/// </summary>
	[MessagePack.Key("HologramDepoymentVersion")]
	public required ulong HologramDepoymentVersion { get; set; }
}
