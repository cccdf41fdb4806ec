using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.Fiber
{
    /// <summary>
    /// <para><b>This class is not intended for explicit use, it's mostly used for monitoring purposes.</b></para>
    /// <para>Describes the connectivity attributes that an <see cref="Fiber"/> instance has.</para>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ConnectionInfo
    {
        /// <summary>
        /// The client identifier of the <see cref="Fiber"/> instance.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// The connection string with which the <see cref="Fiber"/> instance was created.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Describes the endpoints that the <see cref="Fiber"/> instance is connected to.
        /// </summary>
        public IList<EndpointInfo> Endpoints { get; set; }

        /// <summary>
        /// <para>Describes the peer-to-peer endpoints that the <see cref="Fiber"/> instance is connected to.</para>
        /// </summary>
        public IList<EndpointInfo> P2PEndpoints { get; set; }
    }
}
