/*
 * Wraps a two-argument function as a message send, with types and values in two-element parallel
 * arrays in declaration order and the broadcast flag taken from the caller.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2> : MessageActionBuilderBase
{
#pragma warning disable IDE0060 // Remove unused parameter
	internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2) :
#pragma warning restore IDE0060
		base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1), typeof(TArg2) }, new object[] { Arg1, Arg2 })
	{ }
}
