/*
 * Builders for RPC calls to two-argument methods, the void one typed as object and the returning
 * one as TResp. Types and values go into two-element arrays in declaration order, so index 0 of
 * each array describes the first argument, and the argument names stay null.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2> : RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
	{ }
}

[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2> : RPCActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
	{ }
}
