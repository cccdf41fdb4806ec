/*
 * MessagePack request to archive incidents: a system-incident switch, an optional array of
 * incident ids and an optional state filter.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.Archive;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("SystemIncidents")]
	public bool SystemIncidents {get;set;}
	[Key("IncidentIds")]
	public long[]? IncidentIds {get;set;}
	/// <summary>
	/// Nullable enum, so null is distinct from every IncidentStates value.
	/// </summary>
	[Key("FilterState")]
	public IncidentStates? FilterState {get;set;}
}
