/*
 * Builders for RPC calls to three-argument methods, the void one typed as object and the returning
 * one as TResp. Each passes typeof(TArg1) to typeof(TArg3) and the matching values as parallel
 * arrays in declaration order, with argument names left null.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3> : RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
	{ }
}

[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3> : RPCActionCallBuilderBase<TResp>
{
#pragma warning disable IDE0060 // Remove unused parameter
	/// <summary>
	/// The arguments are boxed into an object array here, so a value-type argument is copied at
	/// construction and later changes to the caller's variable are not sent.
	/// </summary>
	internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) }, new object[] { Arg1, Arg2, Arg3 })
	{ }
}
