/*
 * Sends one call as a broadcast and gathers the answers as a sequence of TResp. The constructor
 * fixes IsBroadcast to true, and InvokeAsync packs argument names, types and values into one
 * message for the module delegate together with every stored fluent option.
 */
using Polly;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public abstract class BroadcastActionCallBuilderBase<TResp> : ActionCallBuilderBase<IEnumerable<TResp>>, IBroadcastActionCallBuilder<TResp>
{
	private readonly FireflyModule.CallAsyncDelegate CallHandlerCB;
	public TResp? Default;

	internal BroadcastActionCallBuilderBase(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, MethodInfo Action, string[]? ArgumentNames, Type[]? ArgumentTypes, object[]? ArgumentValues) :
		base(OperationID, Action, true, ArgumentNames, ArgumentTypes, ArgumentValues)
	{
		this.CallHandlerCB = CallHandlerCB;
	}

	public override async Task<IEnumerable<TResp>> InvokeAsync()
	{
		var msg = new AnonymousApiMsg()
		{
			Keys = ArgumentNames,
			Types = ArgumentTypes,
			Values = ArgumentValues
		};
		// No entity id is passed and the broadcast flag is true, while typeof(TResp) names the
		// element type; the "as" cast turns a result that is not an IEnumerable<TResp> into null
		// instead of throwing.
		return (await (CallHandlerCB ?? throw new Exception("Invalid CallHandlerCB")).Invoke(Action ?? throw new InvalidOperationException("Action cannot be null"), null, OperationId, msg, typeof(TResp), _Timeout, _CancellationToken, _ResponseCacheTimeout, _RequestCacheKey, _IncludeRemoteExceptions, _OnRemoteException, true, _Headers, _ServiceTags, _ProgressReportCB, _AllowedReturnTypes, _ResiliencePolicy).ConfigureAwait(false)) as IEnumerable<TResp>;
	}
}
