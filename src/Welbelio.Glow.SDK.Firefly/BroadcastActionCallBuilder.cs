/*
 * Wraps a parameterless function as a broadcast call whose awaited result is a sequence of TResp,
 * with no arguments sent.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp> : BroadcastActionCallBuilderBase<TResp>
{
	internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, OperationId OperationID, Func<TResp> Action) :
		base(CallHandlerCB, (string)OperationID, Action.Method, null, null, null)
	{ }
}
