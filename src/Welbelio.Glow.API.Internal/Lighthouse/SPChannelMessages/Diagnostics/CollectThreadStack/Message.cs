/*
 * Defines the exchange that asks for thread stacks: the request narrows the target by three
 * optional selectors, and the response returns status fields plus a list of ThreadInfo records.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	[Key( "QuantumSpace" )]
	public long? QuantumSpace { get; set; }

	[Key( "EntityId" )]
	public string? EntityId { get; set; }

	[Key( "ServiceName" )]
	public string? ServiceName { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "IsPermissionDenied" )]
	public bool IsPermissionDenied { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	/// <summary>
	/// ThreadInfo comes from the FiberMessages namespace, so its layout must stay serializable by
	/// MessagePack for this list.
	/// </summary>
	[Key( "Threads" )]
	public List<ThreadInfo>? Threads { get; set; }
}
