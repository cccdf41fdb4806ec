using Welbelio.Glow.API.Internal;
using Welbelio.SPChannel;
using Welbelio.VFSharp;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
    }
}
