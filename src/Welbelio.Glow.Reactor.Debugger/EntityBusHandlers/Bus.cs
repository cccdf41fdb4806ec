/*
 * Routes entity-bus messages to handlers by runtime type: a null message gets a null reply, a
 * GetPartialHologram request goes to GetPartialHologram.Handle and its awaited result is passed
 * back, and any other message type triggers DebugEx.Assert and gets a null reply.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Reactor.Debugger.EntityBusHandlers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Bus
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (_req is null)
                return null;

            if (_req is Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Request)
                return await GetPartialHologram.Handle(fiber, (_req as Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Request)!, cancellationToken).ConfigureAwait(false);

            DebugEx.Assert("Unknown fiber msg received");
            return null;
        }
    }
}
