/*
 * MessagePack request to delete incidents: a system-incident switch, an optional id array, and a
 * PurgeArchived switch.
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
public sealed class Request(): SafeType{

	[Key("SystemIncidents")]
	public bool SystemIncidents {get;set;}
	/// <summary>
	/// Nullable array: null differs from an empty array on the wire, written as nil rather than a
	/// zero-length array.
	/// </summary>
	[Key("IncidentIds")]
	public long[]? IncidentIds {get;set;}
	[Key("PurgeArchived")]
	public bool PurgeArchived {get;set;}
}
