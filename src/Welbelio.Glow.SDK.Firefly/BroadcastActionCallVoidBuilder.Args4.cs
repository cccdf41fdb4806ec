/*
 * Broadcast builder for four-argument actions, which collects object results and sends the four
 * static types and boxed values as parallel arrays.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4> : BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) }, new object[] { Arg1, Arg2, Arg3, Arg4 })
	{ }
}
