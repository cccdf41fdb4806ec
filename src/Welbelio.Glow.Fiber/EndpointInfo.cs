using System.ComponentModel;

namespace Welbelio.Glow.Fiber
{
    /// <summary>
    /// <para>A connection endpoint descriptor.</para>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EndpointInfo
    {
        /// <summary>
        /// The remote endpoint that the connection is bound to.
        /// </summary>
        public string RemoteEndpoint { get; set; }

        /// <summary>
        /// The remote entity Id that we are connected to.
        /// </summary>
        public string RemoteEntityId { get; set; }

        /// <summary>
        /// The remote entity type.
        /// </summary>
        public string RemoteEntityType { get; set; }

        /// <summary>
        /// Whether the connection channel is open or not.
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// The RTT (Round-trip Time) of a message over that connection channel.
        /// </summary>
        public int RTT { get; set; }
    }
}
