/*
 * Makes a no-argument broadcast to a delegate of any shape awaitable as a plain Task, hiding the
 * sequence-typed InvokeAsync and GetAwaiter so await yields nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder : BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, OperationId OperationID, Delegate Action) :
		base(CallHandlerCB, (string)OperationID, Action.Method, null, null, null)
	{ }

	public new Task InvokeAsync()
	{
		return base.InvokeAsync();
	}

	public new TaskAwaiter GetAwaiter()
	{
		return InvokeAsync().GetAwaiter();
	}
}
