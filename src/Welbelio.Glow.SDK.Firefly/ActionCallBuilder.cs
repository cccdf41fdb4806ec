/*
 * Wraps a parameterless function as a non-broadcast RPC call, keeping only its MethodInfo and
 * operation id and no arguments.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallBuilder<TResp> : RPCActionCallBuilderBase<TResp>
{
	internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, OperationId OperationID, Func<TResp> Action) :
		base(CallHandlerCB, (string)OperationID, Action.Method, null, null, null)
	{ }
}
