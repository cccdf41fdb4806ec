/*
 * MessagePack reply to a hologram request: status flags and a message, plus the hologram as raw
 * bytes and an environment name.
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
public sealed class Response(): SafeType{

	[Key("IsSuccess")]
	public bool IsSuccess {get;set;}
	[Key("IsPermissionDenied")]
	public bool IsPermissionDenied {get;set;}
	[Key("Message")]
	public string? Message {get;set;}
	/// <summary>
	/// Nullable byte array, so a reply may carry no hologram at all.
	/// </summary>
	[Key("Hologram")]
	public byte[]? Hologram {get;set;}
	[Key("EnvironmentName")]
	public string? EnvironmentName {get;set;}
}
