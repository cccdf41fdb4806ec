/*
 * MessagePack reply describing one space: identity, type, environment, enabled and virtual state,
 * and its current deployment id and version.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response(): SafeType{

	[Key("IsSuccess")]
	public bool IsSuccess {get;set;}
	[Key("Id")]
	public long Id {get;set;}
	/// <summary>
	/// Name and EnvironmentName are non-nullable strings without initializers, so they are null on
	/// a newly constructed instance.
	/// </summary>
	[Key("Name")]
	public string Name {get;set;}
	[Key("Type")]
	public QuantumSpaceTypes Type {get;set;}
	[Key("EnvironmentName")]
	public string EnvironmentName {get;set;}
	[Key("IsEnabled")]
	public bool IsEnabled {get;set;}
	[Key("IsVirtual")]
	public bool IsVirtual {get;set;}
	[Key("DeploymentId")]
	public long DeploymentId {get;set;}
	/// <summary>
	/// Unsigned 64-bit, unlike the signed DeploymentId.
	/// </summary>
	[Key("DeploymentVersion")]
	public ulong DeploymentVersion {get;set;}
}
