/*
 * Message reporting whether a quantum space entered or left inspect mode, with an optional URL
 * filter.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceInspectModeChanged : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("IsInInspect")]
	public required bool IsInInspect { get; set; }
	/// <summary>
	/// Required yet nullable: a sender must set it explicitly, even if only to null.
	/// </summary>
	[MessagePack.Key("UrlFilter")]
	public required string? UrlFilter { get; set; }
}
