/*
 * Defines the exchange that targets one entity by its string id; the response carries only success
 * and a message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.RestartEntity;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	[Key( "EntityId" )]
	public string? EntityId { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }
}
