/*
 * Makes a no-argument RPC call to a delegate of any shape awaitable as a plain Task: the new
 * InvokeAsync and GetAwaiter hide the object-typed versions, so await yields no value.
 */
using Welbelio.Glow.SDK;
using Polly;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class ActionCallVoidBuilder :
	RPCActionCallBuilderBase<object>,
	IRPCActionCallBuilder
{
	internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, OperationId OperationID, Delegate Action
	) : base(CallHandlerCB, (string)OperationID, Action.Method, null, null, null
		)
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
