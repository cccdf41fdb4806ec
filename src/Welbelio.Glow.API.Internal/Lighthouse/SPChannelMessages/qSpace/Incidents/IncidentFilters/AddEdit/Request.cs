/*
 * MessagePack request that adds or edits an incident filter. The header fields give the filter's
 * id, name, description and enabled state, and the Filter_ fields mirror properties of
 * IncidentDescriptor in the incident List reply. Every criterion is nullable, so any of them can
 * be left unset.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.AddEdit;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("IsSystemIncidentFilters")]
	public bool IsSystemIncidentFilters {get;set;}
	/// <summary>
	/// Nullable, so the request can go out without an id, while the reply's Id is a non-nullable
	/// long.
	/// </summary>
	[Key("Id")]
	public long? Id {get;set;}
	[Key("Name")]
	public string? Name {get;set;}
	[Key("Description")]
	public string? Description {get;set;}
	[Key("IsEnabled")]
	public bool IsEnabled {get;set;}
	[Key("Filter_HashCode")]
	public long? Filter_HashCode {get;set;}
	[Key("Filter_IncidentType")]
	public IncidentTypes? Filter_IncidentType {get;set;}
	[Key("Filter_Title")]
	public string? Filter_Title {get;set;}
	[Key("Filter_Category")]
	public string? Filter_Category {get;set;}
	[Key("Filter_Description")]
	public string? Filter_Description {get;set;}
	[Key("Filter_Data")]
	public string? Filter_Data {get;set;}
	[Key("Filter_DataType")]
	public string? Filter_DataType {get;set;}
	[Key("Filter_ReportedByEntityType")]
	public EntityTypes? Filter_ReportedByEntityType {get;set;}
	[Key("Filter_ReportedByEntityId")]
	public string? Filter_ReportedByEntityId {get;set;}
	[Key("Filter_TargetService")]
	public string? Filter_TargetService {get;set;}
	[Key("Filter_TargetModule")]
	public string? Filter_TargetModule {get;set;}
	[Key("Filter_TargetEndpoint")]
	public string? Filter_TargetEndpoint {get;set;}
}
