/*
 * Announcement broadcast on the LAN, serialized as a five-element MessagePack array by key index.
 */
using MessagePack;
using Welbelio.SPChannel.Transport.Sockets;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Discovery
{
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LANDiscoveryMsg : LANDiscoverer.IDiscoveryMessage
    {
        /// <summary>
        /// Key numbers fix array positions, which peers must share.
        /// </summary>
        [Key(0)]
        public uint   Id        { get; set; }
        [Key(1)]
        public uint   Flags     { get; set; }

        [Key(2)]
        public string LANGroupKey    { get; set; }
        [Key(3)]
        public int    Port           { get; set; }
        [Key(4)]
        public string EntityType     { get; set; }
    }
}
