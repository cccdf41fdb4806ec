/*
 * Wraps a delegate of any shape as a no-argument message send, with the broadcast flag taken from
 * the caller.
 */
using Polly;
using System;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class MessageActionBuilder : MessageActionBuilderBase
{
	internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, OperationId OperationID, Delegate Action, bool IsBroadcast) :
		base(CallHandlerCB, (string)OperationID, Action.Method, IsBroadcast, null, null, null)
	{ }
}
