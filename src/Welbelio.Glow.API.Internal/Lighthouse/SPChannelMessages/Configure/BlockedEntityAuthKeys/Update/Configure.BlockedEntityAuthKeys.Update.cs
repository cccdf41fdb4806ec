/*
 * Request and response for updating blocked entity auth keys. The request sends a list of
 * BlockAuthKeyInfo entries; the response reports only success, permission denial and a message.
 */
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Update;

/// <summary>
/// Unlike the sealed response, this request class is open to subclassing.
/// </summary>
[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public class Request : SafeType
{
	[MessagePack.Key("BlockedKeys")]
	public required List<BlockAuthKeyInfo> BlockedKeys { get; set; }
}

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
