/*
 * Restart request that names a single service by its string name under the ServiceName key.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("ServiceName")]
	public string ServiceName { get; set; } = default!;
}
