/*
 * Dispatches each incoming frame by kind. Responses go synchronously to _handleIncomingResponse
 * with their correlation ID. Requests and plain messages are started without being awaited, so
 * _OnRX returns at once and handlers for successive frames can run concurrently.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CustomAsyncChannel : CommonRPCChannel
    {
        public CustomAsyncChannel() { }

        protected abstract ValueTask MessageReceived(object Message);

        protected override ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            if (IsResponse)
                _handleIncomingResponse(Message, CorrelationID);
            else if (IsRequest)
                (_handleIncomingRequest(Message, MessageID, IsCancelable)).IgnoreWarning();
            else
                MessageReceived(Message).IgnoreWarning();

            return default;
        }
    }
}
