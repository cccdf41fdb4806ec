/*
 * Defines the exchange that changes an entity group addressed by its long Id; the request carries
 * no Name field, so only the description and the two assignment lists travel.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Edit;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	[Key( "Id" )]
	public long Id { get; set; }

	[Key( "Description" )]
	public string? Description { get; set; }

	[Key( "AssignedEntities" )]
	public List<string?>? AssignedEntities { get; set; }

	[Key( "AssignedQuantumSpaces" )]
	public List<long>? AssignedQuantumSpaces { get; set; }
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
