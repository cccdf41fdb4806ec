/*
 * MessagePack reply to an incident delete: status flags, an optional message, and the Deleted
 * count as an int.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Delete;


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
	/// Int defaults to 0, so a reply that never sets it reports zero.
	/// </summary>
	[Key("Deleted")]
	public int Deleted {get;set;}
}
