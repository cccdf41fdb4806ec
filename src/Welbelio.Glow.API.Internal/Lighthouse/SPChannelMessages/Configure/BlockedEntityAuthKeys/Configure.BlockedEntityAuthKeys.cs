/*
 * One blocked auth key entry: a key id and a comment. The blocked-keys Get response and Update
 * request both use it.
 */
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys;

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class BlockAuthKeyInfo
{
	[MessagePack.Key("KeyId")]
	public required string KeyId { get; set; }
	[MessagePack.Key("Comment")]
	public required string Comment { get; set; }
}
