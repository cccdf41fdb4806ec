/*
 * Routes logging-bus fiber messages: null input returns null, a log batch request goes to
 * LogMsg.Handle and its reply is returned, and any other type raises a debug assertion and returns
 * null.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

public static class Bus
{
	#region Msg Handlers

	public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
	{
		if (_req is null) return null;

		if (_req is API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.Request _log_msg_req)
		{
			return await LogMsg.Handle(_log_msg_req, cancellationToken);
		}

		DebugEx.Assert("Unknown fiber msg received");
		return null;
	}
	#endregion Msg Handlers
}
