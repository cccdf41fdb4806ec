/*
 * Broadcast builders for three-argument methods, the void one collecting object results and the
 * returning one collecting TResp. The static types typeof(TArg1) to typeof(TArg3) and the boxed
 * values are passed as parallel arrays, so a value-type argument is copied when the builder is
 * made.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3> : BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
	{ }
}

[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3> : BroadcastActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
	{ }
}
