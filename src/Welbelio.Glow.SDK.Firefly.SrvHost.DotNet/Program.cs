/*
 * Binds an incoming interop request to an action method's parameters, validates them, runs the
 * action through its filters, and writes the result into a PhotonInteropResponse. It also sends
 * outgoing interop calls, with an optional Polly resilience policy around them. handleInterop
 * gathers arguments from services, feature flags, headers and packed payload values into a
 * name-to-value dictionary. It then calls _runModelValidations and an ActionFilterChain built with
 * the cached invoker, unwraps any Task result, and sets the response fields according to the
 * result's type. interop_CallAsync and interop_SendMessage both go through __interop_do, which
 * chooses the result type a policy must handle and turns client and policy rejections into
 * PhotonException.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Buffers;
using System.IO;
using System.Text;
using System.Reflection;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Polly;


namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
	
	public static partial class Program
	{
		/// <summary>
		/// Both casts below throw NullReferenceException unless the context is an ActionContext
		/// carrying a PhotonInteropRequest, so nothing is bound for any other kind of request.
		/// </summary>
		private async static ValueTask handleInterop(IActionContext ActionCtx)
		{
			var actionCtx = (ActionCtx as ActionContext) ?? throw new NullReferenceException("Invalid ActionCtx type");
			var photonReqInterop = (actionCtx.InteropRequest as PhotonInteropRequest) ?? throw new NullReferenceException("Request");
			ActionInfo actionInfo= actionCtx.ActionInfo;
			var moduleInstance = actionCtx.Module as FireflyModule;
			var moduleInfo = actionCtx.ModuleInfo;
			var sp = actionCtx.Services;
			
			// Arguments are added in MethodParameters order because _actionInvoker copies
			// methodParams.Values by position into the argument array. A duplicate parameter name
			// makes Add throw.
			var methodParams = new Dictionary<string, object>();

			var anonymousAPI = photonReqInterop?.Parameters;

			if (actionInfo.MethodParameters.Count > 0)
			{
				foreach(var p in actionInfo.MethodParameters)
				{
					// Each parameter starts from its declared default. A source that finds nothing
					// leaves that default in place, and found stays false for the required check
					// further down.
					object v = p.DefaultValue;
					// Action method params
					bool found = false;
					if (p.BindingSource == ModelBindingSources.Services)
					{
						// A CancellationToken parameter gets the request's token from the action
						// context and is never resolved from the container.
						if ((p.Type == typeof(CancellationToken)))
						{
							v = actionCtx.CancellationToken;
							found = true;
						}
						else
						{
							// Keyed lookup is used only when a second key is set and the provider
							// supports keyed services; otherwise the key is ignored. Required
							// services use the GetRequired calls, which throw instead of recording
							// a validation error.
							if (p.BindingSourceKey2 != null && actionCtx.Services is IKeyedServiceProvider ksp)
							{
								if(p.IsRequired == true)
								{
									v = ksp.GetRequiredKeyedService(p.Type, p.BindingSourceKey2);
									found = true;
								}
								else
								{
									v = ksp.GetKeyedService(p.Type, p.BindingSourceKey2);
									found = (v != null);
								}
							}
							else
							{
								if (p.IsRequired == true)
								{
									v = actionCtx.Services.GetRequiredService(p.Type);
									found = true;
								}
								else
								{
									v = actionCtx.Services.GetService(p.Type);
									found = (v != null);
								}
							}
						}
					}
					else if (p.BindingSource == ModelBindingSources.AppFeatureFlags)
					{
						if (p.BindOnRoot == false)
						{
							// Non-root flags are resolved through the intermediate type, and the
							// service reports through found whether a value existed.
							v = await Program.AppFeatureFlagService.GetObjectValue(p.IntermediateType, actionCtx, out found);
						}
						else
						{
							// A root-bound flag is looked up by the whole parameter type. A
							// required flag that is missing throws at once and never reaches
							// ModelState.
							v = Program.AppFeatureFlagService.Get(p.Type);
							found = (v != null);

							if (p.IsRequired == true && found == false)
								throw new Exception($"AppFeatureFlag '{p.Type.FullName}'is not enabled");
						}
					}
					else if (p.BindingSource == ModelBindingSources.Header)
					{
						// A StringValues parameter receives every header value. Any other type
						// receives hv.ToString(), which joins several values with commas, so the
						// result is always a string.
						if (p.BindingSourceKey != null && photonReqInterop.Headers?.TryGetValue(p.BindingSourceKey, out StringValues hv) == true)
						{
							if (p.Type == typeof(StringValues))
							{
								v = hv;
							}
							else
							{
								v = hv.ToString();
							}

							found = true;
						}
					}
					else if ((p.BindingSourceKey != null && anonymousAPI.TryGetValue(p.BindingSourceKey, out var packed)) || anonymousAPI.TryGetValue(p.InteropIndexLookup, out packed))
					{
						// The payload value is looked up first by BindingSourceKey and then by the
						// InteropIndexLookup key. found is true even if none of the flag branches
						// below assigns v, in which case the default stays.
						found = true;
						// Primitive is tested before the serialized flags, so an entry with
						// several flags is taken as a primitive.
						if (packed.Flags.HasFlag(PhotonInteropRequest.PackedKeyValue.eFlags.Primitive))
						{
							v = packed.PrimitiveValue;
						}
						else if (packed.Flags.HasFlag(PhotonInteropRequest.PackedKeyValue.eFlags.JSONSerialized))
						{
							// JSON can arrive as text in PrimitiveValue or in PackedValue; both go
							// through the same three-way choice of target type.
							if (packed.PrimitiveValue is string)
							{
								var temp = packed.PrimitiveValue as string;
								if (p.Type == packed.Type)
								{
									v = temp.FromJSONUnsafe(p.Type); // have the same type
								}
								else if (packed.Type != null && p.Type.IsAssignableFrom(packed.Type) && packed.Type.IsDefined(typeof(SafeTypeAttribute)))
								{
									// The sent type is used only when the parameter type is
									// assignable from it and the sent type carries
									// SafeTypeAttribute. For example, a parameter declared as a
									// base type receives the derived instance. In every other case
									// the value is decoded as the parameter type.
									v = temp.FromJSONUnsafe(packed.Type); // param is interface or base class of the packed type
								}
								else
								{
									v = temp.FromJSONUnsafe(p.Type); //force to type?
								}
							}
							else if (packed.PackedValue != null)
							{
								var temp = packed.PackedValue;
								if (p.Type == packed.Type)
								{
									v = temp.FromJSONUnsafe(p.Type); // have the same type
								}
								else if (packed.Type != null && p.Type.IsAssignableFrom(packed.Type) && packed.Type.IsDefined(typeof(SafeTypeAttribute)))
								{
									v = temp.FromJSONUnsafe(packed.Type); // param is interface or base class of the packed type
								}
								else
								{
									v = temp.FromJSONUnsafe(p.Type); //force to type?
								}
							}
							else
							{
								v = null;
							}
						}
						else if (packed.Flags.HasFlag(PhotonInteropRequest.PackedKeyValue.eFlags.MSGPackSerialized))
						{
							// MessagePack uses the same type choice as JSON. A null PackedValue
							// binds null.
							var temp = packed.PackedValue;
							if (temp == null)
							{
								v = null;
							}
							else if (p.Type == packed.Type)
							{
								v = temp.FromMsgPackUnsafe(p.Type); // have the same type
							}
							else if (packed.Type != null && p.Type.IsAssignableFrom(packed.Type) && packed.Type.IsDefined(typeof(SafeTypeAttribute)))
							{
								v = temp.FromMsgPackUnsafe(packed.Type); // param is interface or base class of the packed type
							}
							else {
								v = temp.FromMsgPackUnsafe(p.Type); //force to type?
							}
						}
					}

					methodParams.Add(p.Name, v);
					
					// A missing or null required argument is recorded in ModelState instead of
					// throwing. _runModelValidations then sees IsValid already false.
					if (p.IsRequired == true && actionInfo.SkipModelValidation == false)
					{
						if (found == false || v == null)
						{
							moduleInstance.ModelState.IsValid = false;
							moduleInstance.ModelState.Errors.Add(new ModelValidationResults.Result{Path = p.Name, Message = $"Input parameter '{p.Name}' is required"});
						}
					}
				}
			}


			// Runs before any filter, so a validation failure can throw ModelValidationException
			// before filters or the action run.
			await _runModelValidations(actionCtx, actionInfo, moduleInstance, methodParams);

			var fromGenericTask = actionInfo.OutputModelFromGenericTaskGetter;
			var methodRet = await new ActionFilterChain(
				new ActionExecutingContext {ActionContext = actionCtx, ActionArguments = methodParams}, 
				actionInfo.ActionFilters, 
				__cached_ActionInvoker, moduleInfo, actionInfo, methodParams)
				._RunAsync()
				.ConfigureAwait(false);
			
			// The filter chain may still hand back an unfinished Task, so it is awaited and its
			// generic result is pulled out with the cached getter.
			if (methodRet is Task)
			{
				methodRet = await extractResultFromTask(methodRet, fromGenericTask).ConfigureAwait(false);
			}

			// allow a filter to set it's own empty response
			if (methodRet == null && actionCtx.Response is PhotonResponse presp && presp.HiddenMethodRet != null)
			{
				methodRet = presp.HiddenMethodRet;
			}

			//permit action to return disposable iterators
			if (methodRet is IAsyncDisposable && methodRet.GetType().IsIAsyncEnumerable(out var enumeratorType))
			{				
				// Only results that are both IAsyncDisposable and an IAsyncEnumerable are wrapped,
				// together with the request services, so they can be streamed as an AsyncIterator.
				methodRet = Activator.CreateInstance(typeof(AsyncIteratorInterop<>).MakeGenericType(enumeratorType), methodRet, actionCtx.Services)!;
			}

			//permit action to return IQueryable<>
			if (methodRet is IQueryable iqueryable)
			{
				// A query is evaluated here, so the code below sees a concrete result rather than
				// a deferred query.
				methodRet = Helpers.EvaluateIQueryable(iqueryable);
			}
			
			var photonRespInterop = actionCtx.InteropResponse as PhotonInteropResponse;

			if (photonRespInterop == null) {
				// With no response object to fill, the action's result is dropped and a bare 500
				// response is installed.
				actionCtx.InteropResponse = new PhotonInteropResponse
				{
					StatusCode = HttpStatusCode.InternalServerError
				};
			} else if (methodRet != null || (photonRespInterop.Payload == null && photonRespInterop.PayloadStreamId == null))
			{
				// Fields are overwritten when the action returned something, or when no payload
				// exists yet. A null result keeps a payload or stream that a filter has already
				// set.
				if(methodRet == null)
				{
					// methodRet is always null in this branch, so MsgType becomes null.
					photonRespInterop.MsgType = methodRet?.GetType();
					photonRespInterop.Payload = null;
					photonRespInterop.PayloadStreamId = null;
				}
				else if (methodRet is string str)
				{
					photonRespInterop.MsgType = typeof(string);
					// Strings are sent as UTF-8 bytes tagged as string. Byte arrays are sent
					// unchanged with no MsgType.
					photonRespInterop.Payload = Encoding.UTF8.GetBytes(str);
					photonRespInterop.PayloadStreamId = null;
				}
				else if (methodRet is byte[] binary)
				{
					photonRespInterop.MsgType = null;
					photonRespInterop.Payload = binary;
					photonRespInterop.PayloadStreamId = null;
				}
				else if (methodRet is Stream methodRetStr)
				{
					photonRespInterop.MsgType = null;
					photonRespInterop.Payload = null;
					// The stream object itself is stored in PayloadStreamId and is not read here.
					photonRespInterop.PayloadStreamId = methodRetStr;
				}
				else if (methodRet is AsyncIterator itAsync)
				{
					photonRespInterop.MsgType = itAsync.GetType();
					photonRespInterop.Payload = null;
					photonRespInterop.PayloadStreamId = itAsync;
				}
				else if (methodRet is PhotonInteropResponse respDef)
				{
					// A returned PhotonInteropResponse is merged into the existing one instead of
					// being serialized as a payload.
					merge(photonRespInterop, respDef); // legacy support
				}
				else
				{
					photonRespInterop.MsgType = methodRet?.GetType();
					photonRespInterop.PayloadStreamId = null;

					// The serializer flag is OR'd into any existing flags. A serializer other than
					// MSGPack or JSON throws.
					if (actionInfo.InteropOutputSerializer == InteropSerializers.MSGPack)
					{
						photonRespInterop.InteropResponseFlags |= 
						PhotonInteropResponse.PhotonInteropResponseFlags.MSGPackSerialised;
						
						photonRespInterop.Payload = methodRet.ToMsgPackUnsafe();
					}
					else if (actionInfo.InteropOutputSerializer == InteropSerializers.JSON)
					{
						photonRespInterop.InteropResponseFlags |=
						PhotonInteropResponse.PhotonInteropResponseFlags.JSONSerialised;

						photonRespInterop.Payload = methodRet.ToJSON2Unsafe(false, false, true, false);
					}
					else throw new Exception("Unknown interop output serializer");
				}
			}

			// tell the module instance that the action has completed
			if(moduleInstance != null)
			{
				// After runs once the response fields are set, so it can see or change them. It is
				// skipped when the module is not a FireflyModule.
				await moduleInstance.After(actionCtx);
			}

			var photonResp = actionCtx.InteropResponse; // will be same as photonRespInterop
			// set the Content-Length header for stream payloads
			if (photonResp is PhotonInteropResponse _msg)
			{
				if (_msg.PayloadStreamId is Stream payloadStream)
				{
					// A positive ContentLength on StreamWithMetadata wins and overwrites any
					// Content-Length header.
					if (methodRet is StreamWithMetadata _s && _s.ContentLength != null && _s.ContentLength > 0)
					{
						// provided length
						_msg.PayloadStreamLength = _s.ContentLength.Value;
						photonResp.Headers!["Content-Length"] = _msg.PayloadStreamLength.Value.ToString();
					}
					else if (_msg.Headers == null || !_msg.Headers.ContainsKey("Content-Length"))
					{
						// Otherwise the length is the bytes left to read, for example Length 1000
						// at Position 200 gives 800. Streams that cannot report Length or Position
						// throw, and the error is swallowed so no header is set. A result of zero
						// also leaves the header unset.
						try
						{
							var computed = payloadStream.Length - payloadStream.Position;
							if (computed > 0) {
								_msg.PayloadStreamLength = computed;
								photonResp.Headers!["Content-Length"] = computed.ToString();
							}
						}
						catch{}
					}
				}
			}

			// Stream results are not registered here. IAsyncDisposable is checked before
			// IDisposable, so an object implementing both is registered only once.
			if (methodRet is Stream == false)
			{
				// dispose only disposable action return types
				if (methodRet is IAsyncDisposable ad)
				{
					actionCtx.RegisterForDispose(ad);
				}
				else if (methodRet is IDisposable d)
				{
					actionCtx.RegisterForDispose(d);
				}
			}
		}

		/// <summary>
		/// Each non-null argument is validated and the outcome is AND'd into IsValid, so an earlier
		/// failure from the required check stays. Null arguments are skipped. If the state is
		/// invalid and errors are not ignored, the module can handle it by returning true from
		/// OnModelValidationError; otherwise ModelValidationException is thrown. Without a module
		/// or arguments nothing is validated.
		/// </summary>
		private static async Task _runModelValidations(ActionContext actionCtx, Program.ActionInfo actionInfo, FireflyModule? moduleInstance, Dictionary<string, object>? methodParams)
		{
			if (moduleInstance != null && methodParams != null && methodParams.Count > 0 && actionInfo.SkipModelValidation == false)
			{
				var validator = actionCtx.Services.GetRequiredService<IModelValidator>();
				var modelState = moduleInstance.ModelState;
				foreach (var kvp in methodParams)
				{
					if (kvp.Value != null)
					{
						modelState.IsValid &= await validator.ValidateAsync(kvp.Key, kvp.Value, modelState.Errors, actionInfo.MethodParameterLookup?.TryGetOrDefault(kvp.Key)?.ValidationAttributes);
					}
				}

				if (!modelState.IsValid && !actionInfo.IgnoreModelValidationErrors)
				{
					// give a chance to the module object to handle the error
					if (!await moduleInstance.OnModelValidationError(actionCtx))
					{
						modelValidationLogger.Debug("Model validation failed.\r\nErrors : {errors}", modelState.Errors.ToJSON());

						throw new ModelValidationException(new ModelValidationResults()
						{
							IsValid = false,
							Errors = modelState.Errors ?? new List<ModelValidationResults.Result>()
						});
					}
				}
			}
		}

		/// <summary>
		/// When Before returns false the action method is not called and the result is null. With
		/// no module, the invoker is called with a null instance.
		/// </summary>
		private async static ValueTask<object?> _actionInvoker(ModuleInfo moduleInfo, ActionInfo actionInfo, IActionContext actionCtx, Dictionary<string, object>? methodParams)
		{
			object? methodRet = null;
			var moduleInstance = actionCtx.Module as FireflyModule;
			if (moduleInstance == null || await moduleInstance.Before(actionCtx).ConfigureAwait(false))
			{
				if (methodParams == null || methodParams.Count == 0)
				{
					methodRet = actionInfo.MethodInvoker(moduleInstance, new object[] { });
				}
				else
				{
					// The rented array can be longer than methodParams.Count, and the invoker
					// receives the whole array. It goes back to the pool after the call, so the
					// invoker must not keep it.
					var methodArgs = ArrayPool<object>.Shared.Rent(methodParams.Count);
					try
					{
						methodParams.Values.CopyTo(methodArgs, 0);

						methodRet = actionInfo.MethodInvoker(moduleInstance, methodArgs);
					}
					finally
					{
						ArrayPool<object>.Shared.Return(methodArgs);
					}

				}
			}

			if (methodRet is Task) {
				// Task results are unwrapped here as well, so callers of the invoker receive the
				// final value.
				return await extractResultFromTask(methodRet, actionInfo.OutputModelFromGenericTaskGetter).ConfigureAwait(false);
			}

			return methodRet;
		}


		/// <summary>
		/// The RPC form: it calls __interop_do with isRPC true and passes every option through.
		/// </summary>
		private static Task<object?> interop_CallAsync(
            MethodInfo Action,
            string? targetEntityId, string? OperationID,
            object Request, Type? retType,
            TimeSpan? Timeout, CancellationToken cancellationToken,
            TimeSpan? ResponseCacheTimeout, string? RequestCacheKey, bool IncludeRemoteExceptions, Action<IPhotonException>? OnError,
            bool IsBroadcast,
            Dictionary<string, StringValues>? Headers,
            Dictionary<Type, string>? ServiceTags,
            InteropProgressReportCallbackDelegate progressReport,
            ISet<Type>? AllowedReturnTypes,
			IsPolicy? ResiliencePolicy)
		=> __interop_do(
			Action, targetEntityId, OperationID,
			Request, true, retType,
			Timeout, cancellationToken,
			ResponseCacheTimeout, RequestCacheKey, IncludeRemoteExceptions, OnError,
			IsBroadcast,
			Headers,
			ServiceTags,
			progressReport, AllowedReturnTypes,
			ResiliencePolicy);

        private static Task<bool> interop_SendMessage(
            MethodInfo Action,
            string? OperationID,
            object Request,
            bool IsBroadcast,
            Dictionary<string, StringValues>? Headers,
            Dictionary<Type, string>? ServiceTags)
		{
			// A one-way message with no timeout, cancellation, caching or policy. A non-bool
			// result becomes false, and a faulted call surfaces as an AggregateException when
			// Result is read.
			return __interop_do(
			Action, null, OperationID,
			Request, false, null,
			null, CancellationToken.None,
			null, null, false, null,
			IsBroadcast,
			Headers,
			ServiceTags,
			null, null,
			null)
			.ContinueWith(tRes => tRes.Result is bool b ? b : false);
		}

		private static async Task<object?> __interop_do(
            MethodInfo ActionInfo,
            string? targetEntityId, string? opID,
            object Request, bool isRPC, Type? retType,
            TimeSpan? Timeout, CancellationToken cancellationToken,
            TimeSpan? ResponseCacheTimeout, string? RequestCacheKey, bool IncludeRemoteExceptions, Action<IPhotonException>? OnError,
            bool IsBroadcast,
            Dictionary<string, StringValues>? Headers,
            Dictionary<Type, string>? ServiceTags,
            InteropProgressReportCallbackDelegate progressReport,
            ISet<Type>? AllowedReturnTypes,
            IsPolicy? ResiliencePolicy)
        {
			// The trace activity is named after the target method and is disposed in finally, even
			// when the call throws.
			var logctx = FireflyLogger.GetCurrentContext();
			var logActivity = logctx?.StartTraceActivity($"Interop to \"{ActionInfo?.Name ?? "[unknown]"}\"");
			try
			{
				// The type a policy handles depends on the call. A message always uses bool. A
				// broadcast RPC uses a list, for example retType string gives List<string>.
				// Otherwise retType is used, and a null retType means no policy applies.
				var policyRetType = retType;

				if (isRPC == false)
				{
					// JUST SEND A MESSAGE, NOT-RPC
					policyRetType = typeof(bool);
				}
				else if (IsBroadcast && retType != null)
				{
					// rpc broadcast, expect a list of responses
					policyRetType = typeof(List<>).MakeGenericType(retType);
				}

				IPollyPolicyExecutionAdapter? resiliencePolicyAdapter = null;

				if (policyRetType != null)
				{
					// If a resilience policy was provided, prefer it
					if (ResiliencePolicy != null)
					{
						// An explicit policy wins. Otherwise a shared adapter is looked up by the
						// method's assembly-qualified key.
						resiliencePolicyAdapter = IPollyPolicyExecutionAdapter.GetAdapter(ResiliencePolicy, policyRetType);
					}
					else
					{
						var assemblyQualifiedKey = ActionInfo.GetAssemblyQualifiedKey();
						if (assemblyQualifiedKey != null)
						{
							// otherwise try to get an adapter for the action / model type
							resiliencePolicyAdapter = IPollyPolicyExecutionAdapter.GetSharedAdapter(assemblyQualifiedKey, policyRetType);
						}
					}
				}

				// if we have a policy adapter, use it to execute the call
				if (resiliencePolicyAdapter != null)
				{
					// The adapter runs the whole call as a delegate, so a retry policy can invoke
					// __interop_doAction more than once.
					return await resiliencePolicyAdapter.ExecuteAsync(() => __interop_doAction(
					ActionInfo, targetEntityId, opID,
					Request, isRPC, retType,
					Timeout, cancellationToken,
					ResponseCacheTimeout, RequestCacheKey, IncludeRemoteExceptions, OnError,
					IsBroadcast,
					Headers,
					ServiceTags,
					progressReport, AllowedReturnTypes!));
				}

				return await __interop_doAction(
				ActionInfo, targetEntityId, opID,
				Request, isRPC, retType,
				Timeout, cancellationToken,
				ResponseCacheTimeout, RequestCacheKey, IncludeRemoteExceptions, OnError,
				IsBroadcast,
				Headers,
				ServiceTags,
				progressReport, AllowedReturnTypes!);
			}
			catch (KaleidoscopeClientException ex)
			{
				// Client failures and Polly rejections become BadGateway PhotonExceptions. Every
				// other exception passes through unchanged.
				throw new PhotonException(HttpStatusCode.BadGateway, "Could not send message (" + ex.ExceptionFriendlyName + ")", ex);
			}
			catch (Polly.ExecutionRejectedException ex)
			{
				throw new PhotonException(HttpStatusCode.BadGateway, ex.Message, ex);
			}
			finally
			{
				logActivity?.DisposeSafe();
			}
			
		}
	}
}
