/*
 * Broadcast builders for two-argument methods, where the void one collects object results and the
 * returning one collects TResp. Types and values fill two-element parallel arrays in declaration
 * order, so index 1 of each array describes the second argument, and argument names are null.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2> : BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
	{ }
}

[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2> : BroadcastActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
	{ }
}
