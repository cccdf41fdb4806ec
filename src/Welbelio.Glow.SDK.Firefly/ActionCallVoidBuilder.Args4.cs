/*
 * Builders for RPC calls to four-argument methods, the void one typed as object and the returning
 * one as TResp. The generic types, not the runtime types of the values, fill the type array, so
 * passing a derived instance as TArg1 still records TArg1. Names stay null, and the delegate is
 * kept only for its MethodInfo.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4> : RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) }, new object[] { Arg1, Arg2, Arg3, Arg4 })
	{ }
}

[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4> : RPCActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) }, new object[] { Arg1, Arg2, Arg3, Arg4 })
	{ }
}
