/*
 * MessagePack reply supplying values for log-search auto-complete: the current deployment id and
 * version, a nested map of names, known deployment ids, and string arrays of source IPs, client
 * ids, ray tags, categories, and app user ids, names and emails.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.AutoCompleteSuggestions;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response(): SafeType{

	[Key("IsSuccess")]
	public bool IsSuccess {get;set;}
	[Key("IsPermissionDenied")]
	public bool IsPermissionDenied {get;set;}
	[Key("Message")]
	public string? Message {get;set;}
	[Key("CurrentDeploymentId")]
	public long CurrentDeploymentId {get;set;}
	[Key("CurrentDeploymentVersion")]
	public ulong CurrentDeploymentVersion {get;set;}
	/// <summary>
	/// Two dictionary levels ending in a set, so d["a"]["b"] yields the distinct strings stored
	/// under those two keys; a repeated string is kept once.
	/// </summary>
	[Key("ServiceModuleAction")]
	public Dictionary<string,Dictionary<string,HashSet<string>>> ServiceModuleAction {get;set;}
	[Key("DeploymentIds")]
	public List<long> DeploymentIds {get;set;}
	[Key("SourceIPs")]
	public string[] SourceIPs {get;set;}
	[Key("ClientIds")]
	public string[] ClientIds {get;set;}
	[Key("RayTags")]
	public string[] RayTags {get;set;}
	[Key("Categories")]
	public string[] Categories {get;set;}
	[Key("AppUserIds")]
	public string[] AppUserIds {get;set;}
	[Key("AppUserNames")]
	public string[] AppUserNames {get;set;}
	[Key("AppUserEmails")]
	public string[] AppUserEmails {get;set;}
}
