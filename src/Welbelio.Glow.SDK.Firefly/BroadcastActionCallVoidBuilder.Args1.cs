/*
 * Broadcast builders for one-argument methods: the void one uses object as the element type, and
 * the returning one collects a TResp from each answer. The argument's static type and boxed value
 * go into one-element arrays, argument names stay null, and only the delegate's MethodInfo is
 * kept.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1> : BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1> Action, TArg1 Arg1) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
	{ }
}

[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1> : BroadcastActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TResp> Action, TArg1 Arg1) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
	{ }
}
