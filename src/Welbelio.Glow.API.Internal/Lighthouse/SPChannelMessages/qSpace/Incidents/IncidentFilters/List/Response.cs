/*
 * MessagePack reply listing incident filters as summaries of id, name, description and enabled
 * state; the Filter_ criterion fields appear only in the View reply's shape.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.IncidentFilters.List;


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
	/// The wire key is the singular "Filter" while the property is Filters; other readers and
	/// writers must use the key string.
	/// </summary>
	[Key("Filter")]
	public List<Filter> Filters {get;set;}

	/// <summary>
	/// Nested summary type; unlike the outer message it neither derives from SafeType nor is
	/// sealed.
	/// </summary>
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Filter(){

		[Key("Id")]
		public long Id {get;set;}
		[Key("Name")]
		public string? Name {get;set;}
		[Key("Description")]
		public string? Description {get;set;}
		[Key("IsEnabled")]
		public bool IsEnabled {get;set;}
	}
}
