/*
 * Timeline query request with nullable QuantumSpaceId and UserId, which can each be sent as nil,
 * plus Page and Count.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("QuantumSpaceId")]
	public long? QuantumSpaceId { get; set; } = default!;


	[global::MessagePack.Key("UserId")]
	public long? UserId { get; set; } = default!;


	/// <summary>
	/// Page and Count are plain ints, so they are sent as 0 when the sender leaves them unset.
	/// </summary>
	[global::MessagePack.Key("Page")]
	public int Page { get; set; } = default!;


	[global::MessagePack.Key("Count")]
	public int Count { get; set; } = default!;
}
