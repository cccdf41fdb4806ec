/*
 * MessagePack request that names a hologram by id and a file by hash string; both fields are
 * nullable and may be omitted.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologramServiceFile;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("HologramId")]
	public long? HologramId {get;set;}
	[Key("FileHash")]
	public string? FileHash {get;set;}
}
