/*
 * Status-only response to a general settings update: success, permission denial and a message.
 */
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update;

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[MessagePack.Key("IsSuccess")]
	public required bool IsSuccess { get; set; }
	[MessagePack.Key("IsPermissionDenied")]
	public required bool IsPermissionDenied { get; set; }
	[MessagePack.Key("Message")]
	public required string Message { get; set; }
}
