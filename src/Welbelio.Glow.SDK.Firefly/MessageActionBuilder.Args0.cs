/*
 * Wraps a parameterless function as a message send, with the broadcast flag chosen by the caller
 * and no arguments.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class MessageActionBuilder<TResp> : MessageActionBuilderBase
{
	internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, OperationId OperationID, Func<TResp> Action, bool IsBroadcast) :
		base(CallHandlerCB, (string)OperationID, Action.Method, IsBroadcast, null, null, null)
	{ }
}
