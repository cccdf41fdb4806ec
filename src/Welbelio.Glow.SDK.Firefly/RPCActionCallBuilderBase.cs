/*
 * Sends one non-broadcast call through the module's call delegate and casts the answer to TResp.
 * The constructor fixes IsBroadcast to false, and InvokeAsync packs the argument arrays into one
 * message and forwards it with the entity id and every stored fluent option.
 */
using Welbelio.Glow.SDK;
using Polly;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public abstract class RPCActionCallBuilderBase<TResp> : ActionCallBuilderBase<TResp>, IRPCActionCallBuilder<TResp>
{
	private readonly FireflyModule.CallAsyncDelegate CallHandlerCB;
	public TResp? Default;

	internal RPCActionCallBuilderBase(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, MethodInfo Action, string[]? ArgumentNames, Type[]? ArgumentTypes, object[]? ArgumentValues) :
		base(OperationID, Action, false, ArgumentNames, ArgumentTypes, ArgumentValues)
	{
		this.CallHandlerCB = CallHandlerCB;
	}

	public override async Task<TResp> InvokeAsync()
	{
		var msg = new AnonymousApiMsg
		{
			Keys = ArgumentNames,
			Types = ArgumentTypes,
			Values = ArgumentValues
		};

		// The direct cast throws InvalidCastException when the result has another type, and for a
		// value-type TResp such as int a null result throws; void builders use object, so any
		// result passes.
		return (TResp)await (CallHandlerCB ?? throw new Exception("Invalid CallHandlerCB")).Invoke(
			Action ?? throw new InvalidOperationException("Action cannot be null"),
			_EntityId,
			OperationId,
			msg,
			typeof(TResp),
			_Timeout,
			_CancellationToken,
			_ResponseCacheTimeout,
			_RequestCacheKey,
			_IncludeRemoteExceptions,
			_OnRemoteException,
			false, //broadcast == false
			_Headers,
			_ServiceTags,
			_ProgressReportCB,
			_AllowedReturnTypes,
			_ResiliencePolicy
		).ConfigureAwait(false)!;
	}
}
