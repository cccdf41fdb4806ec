/*
 * Reply to the compact-memory request, carrying a success flag and a text message under the string
 * keys IsSuccess and Message.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	/// <summary>
	/// Message starts as null despite its non-nullable type, because default! only silences the
	/// compiler's nullable check.
	/// </summary>
	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;
}
