/*
 * MessagePack shapes for a connectivity query. A request names one entity by type string and id
 * and can ask to ignore self connections. The response lists entities, each with its fiber
 * connectivity records. Those records reuse a type nested in the entity-bus ConnectivityInfo
 * response, so any change to that type also changes this message's wire shape.
 */
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetConnectivityInfo;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[Key("EntityType")]
	public string EntityType { get; set; } = null!;
	[Key("EntityId")]
	public string EntityId { get; set; } = null!;
	[Key("IgnoreSelfConnections")]
	public bool IgnoreSelfConnections { get; set; }
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EntityConnectivityInfo : SafeType
{
	[Key("Id")]
	public string Id { get; set; } = null!;
	/// <summary>
	/// Unlike Request.EntityType, which is a string, this is the EntityTypes enum, which
	/// MessagePack writes as its underlying integer by default.
	/// </summary>
	[Key("Type")]
	public EntityTypes Type { get; set; }
	[Key("IsService")]
	public bool IsService { get; set; }
	[Key("ServiceName")]
	public string ServiceName { get; set; } = null!;
	/// <summary>
	/// Fully qualified because it names Response.FiberConnectivityInfo from the entity-bus
	/// namespace. Plain Response here would resolve to the Response class in this file.
	/// </summary>
	[Key("Fibers")]
	public List<Fiber.EntityBus.Messages.ConnectivityInfo.Response.FiberConnectivityInfo> Fibers { get; set; } = null!;
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("Entities")]
	public List<EntityConnectivityInfo> Entities { get; set; } = null!;
}
