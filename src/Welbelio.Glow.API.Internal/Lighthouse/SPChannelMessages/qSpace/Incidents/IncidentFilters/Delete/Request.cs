/*
 * MessagePack request to delete one incident filter by a required id, within either the system
 * filter set or the other set.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.Delete;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("IsSystemIncidentFilters")]
	public bool IsSystemIncidentFilters {get;set;}
	[Key("Id")]
	public long Id {get;set;}
}
