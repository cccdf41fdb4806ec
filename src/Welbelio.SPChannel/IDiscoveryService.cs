using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDiscoveryService
    {
        /// <summary>
        /// Each result pairs a host address (ip) with a port number.
        /// </summary>
        public Task<IEnumerable<(string ip, int port)>> Query();
    }
}
