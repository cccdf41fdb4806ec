/*
 * MessagePack request asking for a hologram; both fields are optional and travel under the string
 * keys named in their attributes.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("HologramId")]
	public long? HologramId {get;set;}
	[Key("ReactorDebuggerPartialServiceHologram")]
	public string? ReactorDebuggerPartialServiceHologram {get;set;}
}
