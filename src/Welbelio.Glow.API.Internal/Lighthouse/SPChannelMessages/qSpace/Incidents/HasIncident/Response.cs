/*
 * MessagePack reply with status flags, an optional message, a nullable incident type and the
 * number of active incidents.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident;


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
	/// Nullable, so a reply can leave the type null while ActiveIncidents still holds its int
	/// value.
	/// </summary>
	[Key("IncidentType")]
	public IncidentTypes? IncidentType {get;set;}
	[Key("ActiveIncidents")]
	public int ActiveIncidents {get;set;}
}
