/*
 * Empty request for the compact-memory operation; it declares no fields for a caller to fill.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.System.CompactMemory;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}
