/*
 * Answers debugger attach/detach requests with an immediate success; the fiber, the request
 * contents and the token are never read.
 */
using System.Threading;
using System.Threading.Tasks;
using DebuggerAttachDettach = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;

namespace Welbelio.Glow.Kaleidoscope.EntityBusHandlers
{
    public static class BusDebuggerAttachDettach
    {
        public static async Task<DebuggerAttachDettach.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, DebuggerAttachDettach.Request req, CancellationToken cancellationToken)
        {
            return new DebuggerAttachDettach.Response() { IsSuccess = true };
        }
    }
}
