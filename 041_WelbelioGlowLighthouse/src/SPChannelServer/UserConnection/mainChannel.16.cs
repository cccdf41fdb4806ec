using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Lighthouse.Database.dbMaster;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Send;
using Welbelio.VFSharp;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
    }
}
