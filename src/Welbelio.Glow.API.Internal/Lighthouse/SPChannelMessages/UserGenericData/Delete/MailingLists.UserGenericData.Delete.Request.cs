/*
 * Delete request that names the records to remove by id; a batch of ids travels as one array under
 * the Ids key.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Delete;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("Ids")]
	public long[] Ids { get; set; } = default!;
}
