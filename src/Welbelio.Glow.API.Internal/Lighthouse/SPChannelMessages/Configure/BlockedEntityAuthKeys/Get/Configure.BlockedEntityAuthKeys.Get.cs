/*
 * Request and response for reading blocked entity auth keys. The request is empty; the response
 * carries success and permission-denied flags, a message and the list of blocked keys.
 */
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys.Get;

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	/// <summary>
	/// Two separate bools, so permission denial is reported apart from a generic failure.
	/// </summary>
	[MessagePack.Key("IsSuccess")]
	public required bool IsSuccess { get; set; }
	[MessagePack.Key("IsPermissionDenied")]
	public required bool IsPermissionDenied { get; set; }
	[MessagePack.Key("Message")]
	public required string Message { get; set; }
	[MessagePack.Key("BlockedKeys")]
	public required List<BlockAuthKeyInfo> BlockedKeys { get; set; }
}
