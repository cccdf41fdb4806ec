/*
 * Request naming the hologram to download; its non-nullable HologramId is sent as zero when unset.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Download
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public long HologramId { get; set; }
    }
}
