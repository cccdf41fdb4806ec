/*
 * Two builders for RPC calls to one-argument methods: the void one, typed as object, for actions,
 * and the one typed as TResp for functions. Each keeps the argument's static type and boxed value
 * in one-element arrays, leaves argument names null, and uses the delegate only for its
 * MethodInfo.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1> : RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1> Action, TArg1 Arg1) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
	{ }
}

[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1> : RPCActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TResp> Action, TArg1 Arg1) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
	{ }
}
