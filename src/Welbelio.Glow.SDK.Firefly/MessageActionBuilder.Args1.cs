/*
 * Wraps a one-argument function as a message send. The argument's static type and boxed value go
 * into one-element arrays, and the broadcast flag comes from the caller.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1> : MessageActionBuilderBase
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TResp> Action, bool IsBroadcast, TArg1 Arg1) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1) }, new object[] { Arg1 })
	{ }
}
