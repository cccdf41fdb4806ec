/*
 * States a request can be in: sending, waiting for a response, success, failures and cancellation
 * outcomes. None is the default value 0.
 */
using System.ComponentModel;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum RequestStates
    {
        None,
        UnknownException,
        Sending,
        SendingFailed,
        WaitingResponse,
        Success,
        RemoteException,
        Cancelling,
        CancelationFailed,
        Cancelled
    }
}
