/*
 * Defines the exchange that creates an entity group from a name, a description and two lists,
 * answering with success, a message and a long GroupId.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Create;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	[Key( "Name" )]
	public string? Name { get; set; }

	[Key( "Description" )]
	public string? Description { get; set; }

	[Key( "AssignedEntities" )]
	public List<string?>? AssignedEntities { get; set; }

	/// <summary>
	/// Quantum spaces are strings here, while the Edit request and List response use long.
	/// </summary>
	[Key( "AssignedQuantumSpaces" )]
	public List<string?>? AssignedQuantumSpaces { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	[Key( "GroupId" )]
	public long GroupId { get; set; }
}
