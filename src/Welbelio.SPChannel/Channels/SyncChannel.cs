using System.ComponentModel;
using Welbelio.SPChannel.Transport.TunnelChannel;



namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// The innerChannel to use for interchanging simple objects between hosts. Things like Commands or Information exchange.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SyncChannel : SyncChannelBase
    {
        /// <summary>
        /// Adds nothing beyond SyncChannelBase.
        /// </summary>
        public SyncChannel() : base()
        {
            
        }
    }
}
