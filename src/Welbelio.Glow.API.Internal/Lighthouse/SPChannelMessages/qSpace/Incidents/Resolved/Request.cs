/*
 * MessagePack request for the resolved operation on incidents, with the same three fields and keys
 * as the archive request: system switch, optional ids and optional state filter.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Resolved;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{
	[Key("SystemIncidents")]
	public bool SystemIncidents {get;set;}
	[Key("IncidentIds")]
	public long[]? IncidentIds {get;set;}
	[Key("FilterState")]
	public IncidentStates? FilterState {get;set;}
}
