/*
 * A consumer callback takes the fiber, the message, a token and a progress context, and returns
 * the reply message.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Fiber;

public delegate Task<FiberMsg> QueueRxAsyncDelegate(IFiber fiber, FiberMsg msg, CancellationToken cancellationToken, IHandlerContext ctx);
