/*
 * MessagePack request for the in-review operation on incidents: a system-incident switch and an
 * optional array of incident ids.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.InReview;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{
	[Key("SystemIncidents")]
	public bool SystemIncidents {get;set;}
	[Key("IncidentIds")]
	public long[]? IncidentIds {get;set;}
}
