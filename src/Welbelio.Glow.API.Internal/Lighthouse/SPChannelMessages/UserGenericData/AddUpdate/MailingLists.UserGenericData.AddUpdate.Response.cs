/*
 * Reply to the add-or-update call with a success flag, a separate permission-denied flag and a
 * text message, each under its own string key.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("IsPermissionDenied")]
	public bool IsPermissionDenied { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;
}
