/*
 * Routes file-bus messages by runtime type: a null message gets a null reply, a GetFileRequest
 * goes to FileSync.Handle and its awaited result is passed back, and any other message type
 * triggers DebugEx.Assert and gets a null reply.
 */
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.Reactor.Debugger.FileBusHandlers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Bus
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (_req is null)
                return null;

            if (_req is Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileRequest)
                return await FileSync.Handle(fiber, (_req as Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileRequest)!, cancellationToken).ConfigureAwait(false);

            DebugEx.Assert("Unknown fiber msg received");
            return null;
        }
    }
}
