/*
 * Defines the exchange that lists entity groups: an empty request, and a response with status
 * fields and one EntityGroupDescriptor per group.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	public Request() { }
}

/// <summary>
/// Field types line up with the Edit request: Id is long and QuantumSpaces is a list of long.
/// </summary>
[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class EntityGroupDescriptor : SafeType
{
	[Key( "Id" )]
	public long Id { get; set; }

	[Key( "Name" )]
	public string? Name { get; set; }

	[Key( "Description" )]
	public string? Description { get; set; }

	[Key( "Entities" )]
	public List<string?>? Entities { get; set; }

	[Key( "QuantumSpaces" )]
	public List<long>? QuantumSpaces { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	[Key( "EntityGroups" )]
	public List<EntityGroupDescriptor>? EntityGroups { get; set; }
}
