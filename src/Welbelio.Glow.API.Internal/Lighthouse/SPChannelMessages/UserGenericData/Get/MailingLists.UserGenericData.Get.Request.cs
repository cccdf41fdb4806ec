/*
 * Fetch request for one user-generic-data record, chosen by a non-nullable Id that is sent as 0
 * when unset.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("Id")]
	public long Id { get; set; } = default!;
}
