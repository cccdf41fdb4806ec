/*
 * MessagePack request for one incident filter's full definition, selected by a nullable id and a
 * system-filter switch.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.View;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("Id")]
	public long? Id {get;set;}
	[Key("IsSystemIncidentFilters")]
	public bool IsSystemIncidentFilters {get;set;}
}
