/*
 * MessagePack reply listing services: status flags and a message first, then one ServiceDescriptor
 * per service in Services. Each descriptor carries an id, name, enabled state, an optional
 * deployment id and its own flag set, separate from the request's flag enum.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response(): SafeType{

	[Key("IsSuccess")]
	public bool IsSuccess {get;set;}
	[Key("IsPermissionDenied")]
	public bool IsPermissionDenied {get;set;}
	[Key("Message")]
	public string? Message {get;set;}
	[Key("IsQSpaceDisabled")]
	public bool IsQSpaceDisabled {get;set;}
	/// <summary>
	/// No initializer, so the list is null until it is assigned or deserialized.
	/// </summary>
	[Key("Services")]
	public List<ServiceDescriptor> Services {get;set;}
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ServiceDescriptor(): SafeType{

	[Key("Id")]
	public long Id {get;set;}
	[Key("Name")]
	public string Name {get;set;}
	[Key("Flags")]
	public eFlags Flags {get;set;}
	[Key("IsEnabled")]
	public bool IsEnabled {get;set;}
	[Key("DeploymentId")]
	public long? DeploymentId {get;set;}

	/// <summary>
	/// Separate from Request.eFlags despite the same name; IsDefault is bit 0x01.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags{
		None		=0,
		IsDefault	=0x01
	}
}
