using System;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.FileBusHandlers;

public static class Bus
{
	/// <summary>
	///     This will be executes whenever a request for this bus is received.
	///     The incoming request will then be sent to the appropriate handler
	/// </summary>
	public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken,
		IHandlerContext ctx)
	{
		if (_req == null)
			return null;

		// Only GetFileRequest is routed. Any other message type asserts and gets no reply.
		if (_req is API.Internal.Fiber.FileBus.Messages.FileSync.GetFileRequest req)
			return await FileSync.Handle(fiber, req, cancellationToken).ConfigureAwait(false);
		DebugEx.Assert("Unknown fiber msg received");
		return null;
	}
}
