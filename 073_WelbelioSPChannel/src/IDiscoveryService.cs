using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDiscoveryService
    {
        /// <summary>
        /// Each result pairs a host string with a port number; callers get no names for the tuple
        /// items.
        /// </summary>
        public Task<IEnumerable<(string, int)>> Query();
    }
}
