/*
 * Restart reply: status fields plus FailedResponses, a list of EntityFailedResponse entries. Each
 * entry gives an entity id, an entity type (both strings) and a message.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("IsPermissionDenied")]
	public bool IsPermissionDenied { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("FailedResponses")]
	public List<Response.EntityFailedResponse> FailedResponses { get; set; } = default!;


	/// <summary>
	/// Referenced as Response.EntityFailedResponse. Its Message key lives inside the entry's own
	/// map, so it does not clash with the outer Response's Message.
	/// </summary>
	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class EntityFailedResponse : SafeType
	{
		[global::MessagePack.Key("EntityId")]
		public string EntityId { get; set; } = default!;


		[global::MessagePack.Key("EntityType")]
		public string EntityType { get; set; } = default!;


		[global::MessagePack.Key("Message")]
		public string Message { get; set; } = default!;
	}
}
