/*
 * Binds a request's inputs to an action's parameters, runs the action, and turns its return value
 * into the response. Params mapping rules are checked first, and the index of the matched rule
 * later selects which positional segment feeds each Params-bound parameter. Each parameter is then
 * filled from its source (body, file, services, feature flags, header, query, form, cookie or
 * params) and binding failures are recorded in the module's ModelState. After model validation, an
 * idempotency cache may supply a stored result; otherwise the filter chain runs the action. The
 * result is unwrapped and collapsed, mapped onto the response by type, and fresh 2xx results are
 * cached under the idempotency key before module.After runs and disposables are registered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using static Welbelio.Glow.SDK.ModelValidationResults;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public static partial class Program
    {
        /// <summary>
        /// Fills actionParameters in the order of actionInfo.MethodParameters, so later steps see
        /// arguments keyed by parameter name.
        /// </summary>
        static async Task _runAction(ActionContext ActionCtx)
        {
            // Pattern matching on a null reference fails, so a null context reaches this throw.
            if (ActionCtx is not ActionContext actionContext)
                throw new NullReferenceException("Invalid ActionCtx type");

            if (actionContext.Request is not PhotonActionRequest request)
                throw new NullReferenceException("Request");

            var actionInfo = actionContext.ActionInfo;
            var module = actionContext.Module as FireflyModule;
            var moduleInfo = actionContext.ModuleInfo;
            var services = actionContext.Services;

            // Stays -1 when the action has no mapping rules, and Params-bound parameters then find
            // no index.
            int matchedMappingRuleId = -1;
            if (request is not null)
            {
                if (actionInfo?.ParamsMappingRules != null)
                {
                    var _params = request.Params;
                    var rules = actionInfo.ParamsMappingRules;
                    // Rules are tried in order and the first match wins. Example: rules [["users",
                    // null], ["orders"]] and params ["Orders", "5"]: rule 0 fails because "users"
                    // differs from "Orders"; rule 1 matches ignoring case, so matchedMappingRuleId
                    // is 1.
                    for (int i = 0; i < rules.Length; i++)
                    {
                        var mappingRule = rules[i];
                        // A rule longer than the request's params can't be checked position by
                        // position, so it is skipped.
                        if (_params.Count < mappingRule.Length)
                            continue;

                        bool localOk;
                        {
                            // Set to true as soon as a non-null rule entry differs from the param
                            // at the same position; null entries accept any value, and params
                            // beyond the rule's length are not checked.
                            localOk = false;
                            for (int j = 0; j < mappingRule.Length; j++)
                                if (mappingRule[j] != null && !string.Equals(mappingRule[j], _params[j], StringComparison.OrdinalIgnoreCase))
                                {
                                    localOk = true;
                                    break;
                                }
                        }
                        if (localOk)
                            continue;

                        matchedMappingRuleId = i;
                        break;
                    }

                    // Only reached when rules exist, so an action with rules rejects any request
                    // that none of them accepts.
                    if (matchedMappingRuleId < 0)
                        throw PhotonException.BadRequest.WithDebugMessage(ActionCtx, $"Request rejected by Params mapping rule.");
                }
            }

            var actionParameters = new Dictionary<string, object?>();

            if (actionInfo is not null && actionInfo.MethodParameters.Count > 0)
                foreach (var input in actionInfo.MethodParameters)
                {
                    // The declared default is kept whenever a source below does not overwrite
                    // output.
                    object? output = input.DefaultValue;
                    bool modelOk = false;

                    if (input.BindingSource == ModelBindingSources.BodyWithContentType)
                    {
                        // Body parameters count as bound up front; a failed read is reported
                        // through ModelState below instead.
                        modelOk = true;

                        // A Stream parameter receives the body stream itself, so the action reads
                        // the body.
                        if (input.Type == typeof(Stream))
                        {
                            output = await request!.GetBodyStreamAsync();
                        }
                        else if (input.Raw)
                        {
                            // Raw binding skips formatters and supports only string (decoded as
                            // UTF-8) and byte[].
                            if (input.Type == typeof(string))
                            {
                                output = await request!.ReadBodyAsUTF8Async();
                            }
                            else if (input.Type == typeof(byte[]))
                            {
                                // When the whole body already sits in the zero payload, its
                                // segment bytes are copied out without reading a stream.
                                if (request!.IsOnlyBodyZeroPayload)
                                    output = request.BodyZeroPayload.Array != null ? request.BodyZeroPayload.ToArray() : null;
                                else
                                {
                                    // The body stream is disposed once its bytes are read fully
                                    // into output.
                                    await using (var stream = await request!.GetBodyStreamAsync())
                                    {
                                        output = await stream.ReadToEndAsync();
                                    }
                                }
                            }
                            else
                                throw PhotonException.InternalServerError.WithMessage("Could not get raw input body (only string/byte[] types are allowed)");
                        }
                        else if (input.Type != null)
                        {
                            {
                                // The format is taken from the request's ContentType, then from
                                // the "content-type" header, and only when that header is absent
                                // from "accept".
                                StringValues inputContentType = StringValues.Empty;

                                if (!string.IsNullOrEmpty(request!.ContentType))
                                    inputContentType = request.ContentType;
                                else if (request!.Headers != null && !request!.Headers.TryGetValue("content-type", out inputContentType))
                                    request!.Headers.TryGetValue("accept", out inputContentType);


                                // The formatter is resolved from services by the type recorded for
                                // this parameter; having none configured is a server error, not a
                                // bad request.
                                var inputFormatter = services.GetService(input.InputFormatterType) as IInputFormatter;
                                if (inputFormatter is null)
                                    throw PhotonException.InternalServerError.WithMessage($"Could not get input formatter for type ({input.Type?.Name ?? "null"}) for {moduleInfo?.Name}/{actionInfo?.Name}");

                                var inputValid = true;
                                try
                                {
                                    // The formatter gets either the in-memory zero payload or the
                                    // stream, passing default for the other argument.
                                    if (request.IsOnlyBodyZeroPayload)
                                        output = await inputFormatter!.ReadAsync(actionContext, input, inputContentType, request.BodyZeroPayload, default, actionContext?.CancellationToken ?? CancellationToken.None);
                                    else
                                    {
                                        await using (var stream = await request!.GetBodyStreamAsync())
                                        {
                                            output = await inputFormatter!.ReadAsync(actionContext!, input, inputContentType, default, stream, actionContext?.CancellationToken ?? CancellationToken.None);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any deserialization exception is logged and turned into a
                                    // null result, so the checks below record it as a model error
                                    // instead of failing the request here.
                                    actionContext?.Logger?.LogError(ex, $"Unhandled exception caught while deserializing body to type ({input.Type?.Name ?? "null"})");
                                    inputValid = false;
                                    output = null;
                                }

                                // A value counts as valid when no exception occurred and it is
                                // null or assignable to the declared type; a required parameter
                                // that came out null also fails below.
                                bool inputModelValid = true;
                                if (!inputValid)
                                    inputModelValid = false;
                                else if (input.Type != null && output != null)
                                    inputModelValid = input.Type.IsAssignableFrom(output.GetType());

                                if (!inputModelValid || (input.IsRequired && output is null))
                                {
                                    actionContext?.Logger?.LogError($"Could not deserialize input data model of type ({input.Type?.Name ?? "null"})");

                                    // The error is recorded before the optional throw, so actions
                                    // that ignore validation errors can still inspect ModelState.
                                    module!.ModelState.IsValid = false;
                                    module!.ModelState.Errors.Add(new()
                                    {
                                        Path = input.Name,
                                        Message = $"Could not deserialize input data model of type ({input.Type?.Name ?? "null"}) for {moduleInfo?.Name}/{actionInfo?.Name}"
                                    });

                                    if (!actionInfo.IgnoreModelValidationErrors)
                                        throw PhotonException.BadRequest.WithMessage($"Could not deserialize input data model of type ({input.Type?.Name ?? "null"}) for {moduleInfo?.Name}/{actionInfo?.Name}");
                                }

                                inputContentType = default;
                                inputFormatter = null;
                            }
                        }
                    }
                    else if (input.BindingSource == ModelBindingSources.File)
                    {
                        // A file binds only when a key is set and request.Files holds it;
                        // otherwise output becomes null, replacing any default.
                        FormFile? file = null;
                        if (input.BindingSourceKey is not null)
                            if (request!.Files?.TryGetValue(input.BindingSourceKey, out file) ?? false)
                                modelOk = true;

                        output = file;
                    }
                    else if (input.BindingSource == ModelBindingSources.Services)
                    {
                        // A CancellationToken parameter gets the context's token instead of a
                        // service lookup.
                        if (input.Type == typeof(System.Threading.CancellationToken))
                        {
                            output = actionContext.CancellationToken;
                            modelOk = true;
                        }
                        else
                        {
                            // Keyed lookup is used only when a second key is set and the provider
                            // supports keyed services; otherwise the plain lookup below runs.
                            bool keyedResolved = false;
                            if (input.BindingSourceKey2 is not null)
                            {
                                var isp = (actionContext.Services as IKeyedServiceProvider);
                                if (isp is not null)
                                {
                                    // Required services use the GetRequired* calls, which throw
                                    // when the service is missing, while optional ones may yield
                                    // null and leave modelOk false.
                                    if (input.IsRequired)
                                    {
                                        output = isp.GetRequiredKeyedService(input.Type, input.BindingSourceKey2);
                                        modelOk = true;
                                    }
                                    else
                                    {
                                        output = isp.GetKeyedService(input.Type, input.BindingSourceKey2);
                                        modelOk = output is not null;
                                    }

                                    keyedResolved = true;
                                }
                            }

                            if (!keyedResolved)
                            {
                                if (input.IsRequired)
                                {
                                    output = actionContext.Services.GetRequiredService(input.Type);
                                    modelOk = true;
                                }
                                else
                                {
                                    output = actionContext.Services.GetService(input.Type);
                                    modelOk = output is not null;
                                }
                            }
                        }
                    }
                    else if (input.BindingSource == ModelBindingSources.AppFeatureFlag)
                    {
                        // With BindOnRoot the flag object for the parameter type is fetched whole,
                        // and a required but disabled flag throws.
                        if (input.BindOnRoot)
                        {
                            output = AppFeatureFlagService.Get(input.Type);
                            modelOk = output is not null;

                            if (input.IsRequired && !modelOk)
                                throw new Exception($"AppFeatureFlag '{input.Type.FullName}'is not enabled");
                        }
                        else
                        {
                            // Otherwise the flag's value is read through the intermediate type,
                            // and the service sets modelOk.
                            output = await AppFeatureFlagService.GetObjectValue(input.IntermediateType, actionContext, out modelOk);
                        }
                    }
                    else
                    {
                        // value holds the raw string form and node a hierarchical form; the binder
                        // below uses whichever source produced a result.
                        StringValues value = StringValues.Empty;
                        ModelBindingValueHierachyNode node = null;

                        bool fromJson = false;

                        // The plain key is tried first; the "::json" suffixed key is a fallback
                        // and sets fromJson so the JSON binder is used.
                        if (input.BindingSource == ModelBindingSources.Header)
                        {
                            if (input.BindingSourceKey is not null)
                                if (request.Headers?.TryGetValue(input.BindingSourceKey, out value) ?? false)
                                {
                                    modelOk = true;
                                }
                                else if (input.BindingSourceKey is not null)
                                    if (request.Headers?.TryGetValue(input.BindingSourceKey + "::json", out value) ?? false)
                                    {
                                        modelOk = true;

                                        fromJson = true;
                                    }
                        }
                        else if (input.BindingSource == ModelBindingSources.Query)
                        {
                            // A CancellationToken in a query position is marked bound without
                            // reading the query.
                            if (input.Type == typeof(System.Threading.CancellationToken))
                            {
                                modelOk = true;
                            }
                            else
                            {
                                if (input.BindingSourceKey is not null)
                                    if (request.Query?.TryGetValue(input.BindingSourceKey, out value) ?? false)
                                    {
                                        modelOk = true;

                                    }
                                    else if (input.BindingSourceKey is not null)
                                        if (request.Query?.TryGetValue(input.BindingSourceKey + "::json", out value) ?? false)
                                        {
                                            modelOk = true;

                                            fromJson = true;
                                        }

                                // With BindOnRoot, a whole-root "@root@" value or a
                                // "@root@.<name>" value stands in when no keyed value was found.
                                if (!modelOk)
                                    if (input.BindOnRoot)
                                        if ((request.Query?.TryGetValue("@root@", out value) ?? false) ||
                                            (request.Query?.TryGetValue("@root@." + input.Name, out value) ?? false))
                                        {
                                            modelOk = true;
                                        }
                            }

                            // Collection parameters also accept bracketed keys such as "ids[]",
                            // "@root@[]" or "@root@.<name>[]", whose values are rebuilt in place
                            // by RebuildInlineCollection.
                            if (!modelOk)
                                if (input.IsCollection)
                                    if ((input.BindingSourceKey is not null && (request.Query?.TryGetValue(input.BindingSourceKey + "[]", out value) ?? false) ||
                                        (input.BindOnRoot && (request.Query?.TryGetValue("@root@" + "[]", out value) ?? false )) ||
                                        (input.BindOnRoot && (request.Query?.TryGetValue("@root@." + input.Name + "[]", out value) ?? false ))))
                                    {
                                        ModelBinders.Helpers.RebuildInlineCollection(ref value);

                                        modelOk = true;
                                    }

                            // As a last resort the query is turned into a value hierarchy under
                            // the key, and the builder reports through modelOk whether anything
                            // matched.
                            if (!modelOk)
                                node = ModelBinders.Helpers.buildValueHierarchy(request!.Query, input.BindingSourceKey, out modelOk);
                        }
                        else if (input.BindingSource == ModelBindingSources.Form)
                        {
                            // Form binding follows the header order: plain key, then "::json" key,
                            // then a value hierarchy built from the form.
                            if (input.BindingSourceKey is not null)
                                if (request.Form?.TryGetValue(input.BindingSourceKey, out value) ?? false)
                                {
                                    modelOk = true;

                                }
                                else if (input.BindingSourceKey is not null)
                                    if (request.Form?.TryGetValue(input.BindingSourceKey + "::json", out value) ?? false)
                                    {
                                        modelOk = true;

                                        fromJson = true;
                                    }

                            if (!modelOk)
                                node = ModelBinders.Helpers.buildValueHierarchy(request!.Form, input.BindingSourceKey, out modelOk);
                        }
                        else if (input.BindingSource == ModelBindingSources.Cookie)
                        {
                            // A cookie binds only when found and non-null; a null cookie value
                            // becomes an empty string.
                            Cookie? cookie = null;
                            if (input.BindingSourceKey is not null)
                                if ((request?.Cookies?.TryGetValue(input.BindingSourceKey, out cookie) ?? false) && cookie is not null)
                                {
                                    value = (Microsoft.Extensions.Primitives.StringValues)(cookie.Value ?? string.Empty);
                                    modelOk = true;
                                }
                                else if (input.BindingSourceKey is not null)
                                    if ((request.Cookies?.TryGetValue(input.BindingSourceKey + "::json", out cookie) ?? false) && cookie is not null)
                                    {
                                        value = (Microsoft.Extensions.Primitives.StringValues)(cookie.Value ?? string.Empty);
                                        modelOk = true;

                                        fromJson = true;
                                    }
                        }
                        else if (input.BindingSource == ModelBindingSources.Params)
                        {
                            // The index comes from the mapping rule matched at the start, so with
                            // no matched rule (id -1) the lookup gives -1 and nothing binds.
                            int index = input.BindingSourceParamsIndices.TryGetOrDefault(matchedMappingRuleId, -1);
                            if (index >= 0 && request is not null)
                            {
                                var _params = request.Params;
                                // Example: index 1 with params ["orders", "5"] binds "5"; with
                                // only ["orders"] the parameter stays unbound.
                                if (_params.Count > index)
                                {
                                    {
                                        value = (Microsoft.Extensions.Primitives.StringValues)_params[index];
                                        modelOk = true;
                                    }
                                }
                                else
                                    modelOk = false;
                            }
                        }

                        // Binders run only when some source produced a value or hierarchy; unbound
                        // parameters keep output and fall to the required check below.
                        if (modelOk)
                        {
                            // A parameter without a binder type is a server error; values that
                            // came through a "::json" key switch to the JSON binder type.
                            var customMdlBinderType = input.ModelBinderType ?? throw PhotonException.InternalServerError.WithMessage($"Could not resolve model binder for parameter '{input.Name}'");
                            if (fromJson)
                                customMdlBinderType = input.JsonModelBinderType;

                            // When the specific binder isn't registered, the generic object binder
                            // is used instead.
                            var customMdlBinder = services?.GetService(customMdlBinderType) as IModelBinder ?? services?.GetService<IModelBinder<object>>();
                            if (customMdlBinder is null)
                                throw PhotonException.InternalServerError.WithMessage($"Could not resolve model binder for parameter '{input.Name}'");

                            var customMdlBinderValid = false;
                            try
                            {
                                // The hierarchy is only used by binders that implement
                                // IModelBindFromHierarchy; otherwise the string value is passed,
                                // which is empty when only a node was built.
                                if (node is not null && customMdlBinder is IModelBindFromHierarchy customMdlBinderFromHierarchy)
                                    customMdlBinderValid = customMdlBinderFromHierarchy.TryGetModelFromHierarchy(actionContext!, input, node, ref output);
                                else
                                    customMdlBinderValid = customMdlBinder!.TryGetModelFromString(actionContext!, input, value, ref output);
                            }
                            catch (Exception ex)
                            {
                                // A thrown binder exception leaves customMdlBinderValid false, so
                                // it is handled like a failed bind below.
                                actionContext?.Logger?.LogError(ex, $"Could not bind parameter '{input.Name}' from string '{value}'");
                            }

                            if (!customMdlBinderValid)
                            {
                                actionContext?.Logger?.LogError($"Could not bind parameter '{input.Name}' from string '{value}'");

                                // Same pattern as body errors: record in ModelState, then throw
                                // BadRequest unless the action ignores validation errors.
                                module!.ModelState.IsValid = false;
                                module!.ModelState.Errors.Add(new()
                                {
                                    Path = input.Name,
                                    Message = $"Could not bind parameter '{input.Name}' string '{value}'"
                                });

                                if (!actionInfo.IgnoreModelValidationErrors)
                                    throw PhotonException.BadRequest.WithMessage($"Could not bind parameter '{input.Name}'");
                            }
                        }
                    }

                    // Dictionary.Add throws on a duplicate key, so parameter names must be unique
                    // per action.
                    actionParameters.Add(input.Name, output);

                    // Missing required inputs are only recorded here, not thrown, and
                    // SkipModelValidation turns this check off entirely.
                    if (input.IsRequired)
                        if (!actionInfo.SkipModelValidation)
                            if (!modelOk || output is null)
                            {
                                module!.ModelState.IsValid = false;
                                module!.ModelState.Errors.Add(new()
                                {
                                    Path = input.Name,
                                    Message = $"Input parameter '{input.Name}' is required"
                                });
                            }
                }

            // Runs with the full argument set and the ModelState gathered above.
            await _runModelValidations(actionContext, actionInfo, module, actionParameters);

            object? RET = null;

            // The key comes from the "Idempotency-Key" header, falling back to the
            // "@IdempotencyKey" query value; an empty key is normalized to null so no caching
            // happens.
            var isIdempotent = actionInfo?.IsIdempotent ?? false;
            string? idempotencyKey = null;
            if (isIdempotent)
            {
                idempotencyKey = request?.Headers?.TryGetOrDefault("Idempotency-Key").ToString();
                if (string.IsNullOrEmpty(idempotencyKey))
                    idempotencyKey = request?.Query?.TryGetOrDefault("@IdempotencyKey").ToString();
                if (string.IsNullOrEmpty(idempotencyKey))
                    idempotencyKey = null;
            }

            string? idempotencyCacheKey = null;
            CachedIdempotencyPayload? idempotencyPayload = null;
            if (idempotencyKey is not null)
            {
                // A key over 255 characters, or a request with a streaming body, is logged and the
                // request proceeds without idempotency caching.
                if (idempotencyKey.Length > 255)
                    actionContext.Logger.LogError($"Idempotency-Key cannot exceed 255 bytes length");
                else if (request.BodyStreamInfo is not null)
                    actionContext.Logger.LogError($"Idempotency-Key cannot be used with streaming body");
                else
                {
                    // The cache key joins key, user name, full URL and a SHA-256 hex hash of the
                    // in-memory body, so the same key with another user, URL or body is a separate
                    // entry. Example: key "k1", user "u1", URL "/a/b", empty body gives
                    // "k1:u1:/a/b:" because null concatenates as empty.
                    idempotencyCacheKey =
                        idempotencyKey + ":" +
                        actionContext.User?.Identity?.Name + ":" +
                        request.FullUrl + ":" +
                        (request.BodyZeroPayload.Count > 0 ? Convert.ToHexString(Welbelio.Cryptography.Hashing.ComputeSha256_Binary(request.BodyZeroPayload.ToArray())) : null);

                    // A found payload becomes the result, and the check below then skips running
                    // the action.
                    idempotencyPayload = await AppCacheService.TryReadOrDefaultAsync<CachedIdempotencyPayload?>("$sys$-idempotency", idempotencyCacheKey, actionContext.CancellationToken);
                    RET = idempotencyPayload;
                    actionContext.Logger.Information("Used cached version of idempotency key {idempotency_key}", idempotencyKey);
                }
            }


            if (RET is null)
            {
                // The filter chain receives the arguments both in the executing context and
                // directly, and ends in the cached action invoker.
                var dispatcher = new ActionFilterChain(new ActionExecutingContext() { ActionContext = actionContext, ActionArguments = actionParameters }, actionInfo!.ActionFilters, __cached_ActionInvoker, moduleInfo, actionInfo, actionParameters);
                RET = await dispatcher._RunAsync().ConfigureAwait(false);
            }


            if (RET is Task)
            {
                // An action returning a Task is awaited here, and its result is pulled out with
                // the getter for the generic Task output type.
                RET = await extractResultFromTask(RET, actionInfo!.OutputModelFromGenericTaskGetter);
            }


            if (RET == null)
            {
                // A null result falls back to a value the action stored on the response as
                // HiddenMethodRet.
                if (actionContext.Response is PhotonResponse photonResponse && photonResponse.HiddenMethodRet is not null)
                    RET = photonResponse.HiddenMethodRet;
            }
            // Async enumerables are wrapped in AsyncIteratorREST with the request's URL, content
            // type and accept set, so they can be written as a streamed response.
            if (RET is IAsyncDisposable && RET.GetType().IsIAsyncEnumerable(out var ienmaretType))
            {
                RET = Activator.CreateInstance(typeof(AsyncIteratorREST<>).MakeGenericType(ienmaretType), RET, request.Url, request.ContentType, global::Welbelio.Glow.SDK.FireflyAbstractionsExtensions.BuildAcceptSetFromRequest(request), actionContext.Services);
            }
            // Queryables are evaluated here so that formatters receive materialized data.
            if (RET is IQueryable iqeryable)
            {
                RET = Helpers.EvaluateIQueryable(iqeryable);
            }

            IResultOf? rsOf = null;
            // ResultOf results are collapsed to their inner value unless the action opts out, and
            // the selected case is exposed in "X-ResultOf-Id".
            if (actionInfo!.IsResultOf)
                if ((rsOf = RET as IResultOf) is not null)
                    if (!actionInfo.ResultOf_DoNotCollapse)
                    {
                        RET = rsOf.Get();
                        actionContext.Response!.Headers!["X-ResultOf-Id"] = rsOf!.Type.ToString();
                    }

            // OneOf collapsing is skipped whenever the result was a ResultOf, so a value is never
            // collapsed twice.
            if (actionInfo.IsOneOf && rsOf is null)
                if (RET is IOneOf oneOf)
                    if (!actionInfo.OneOf_DoNotCollapse)
                    {
                        RET = oneOf.Get();

                        actionContext.Response!.Headers!["X-OneOf-Id"] = oneOf!.Type.ToString();
                    }

            Exception? RETEx = RET as Exception;
            PhotonException? RETPex = RETEx as PhotonException;
            // A returned exception becomes the body: the PhotonException data when present, else
            // the message; its status code is applied after the response merge below.
            if (RETEx is not null)
            {
                RET = RETPex?.ExceptionData ?? RETEx!.Message;
            }
            {
                // A ResultOf holding an exception is treated like a returned exception, but its
                // body is replaced only when collapsing is allowed.
                if (RETEx is null && rsOf is not null && rsOf.IsException())
                {
                    RETEx = RETPex = rsOf?.GetException() ?? null;
                    if (RETEx is not null)
                        if (!actionInfo.ResultOf_DoNotCollapse)
                            RET = RETPex?.ExceptionData ?? RETEx!.Message;
                }
            }

            var RES = actionContext.Response;
            if (RES is null)
            {
                // A missing context response produces a 500 response carrying a text body.
                RES = PhotonActionResponse.InternalServerError.WithBody("Null response detected");
            }
            else if (RET is not null)
            {
                // Known wrapper types are matched before the output formatter, so they bypass
                // formatting; a JsonElement is written out as JSON text as it is.
                if (RET is JsonElement jet)
                {
                    RES = RES.AsText(jet.ToString(), "application/json; charset=utf-8");
                }
                else if (RET is BufferWithMetadata bmet)
                {
                    RES = RES.AsContent(bmet);
                }
                else if (RET is StringWithContentType smet)
                {
                    RES = RES.AsContent(smet);
                }
                else if (RET is StreamWithMetadata bfo)
                {
                    RES = RES.AsStream(bfo);
                }
                else if (RET is HttpStatusCode httpsc)
                {
                    // A returned status code only changes the status and leaves the body as it is.
                    RES = RES.WithStatusCode(httpsc);
                }
                else if (RET is PhotonActionResponse)
                {
                    RES = (RET as PhotonActionResponse)!;
                }
                else if (RET is Stream strt)
                {
                    RES = RES.AsStream(strt, true);
                }
                else if (RET is AsyncIterator asyitr)
                {
                    RES = RES.AsAsyncIterator(asyitr);
                }
                else if (RET is CachedIdempotencyPayload idemp)
                {
                    // A cached payload replays the stored status, content type and bytes, and adds
                    // "X-Idempotency-Cached" so clients can tell it came from the cache.
                    RES.StatusCode = idemp.StatusCode;
                    RES.ContentType = idemp?.ContentType ?? RES.ContentType;
                    RES = RES.AsBinary(idemp.Data, false);
                    (RES as Photon)?.AddHeader("X-Idempotency-Cached", "true");
                }
                else if (RET is WebSocketConnection wscon)
                {
                    // RET is switched to the downstream reader so the Content-Length and dispose
                    // steps below see a stream.
                    RET = wscon.DownstreamReader;
                    RES = RES.AsStream(wscon.DownstreamReader, true);
                }
                else if (actionInfo.OutputFormatterType is not null)
                {
                    // A missing formatter fails only when the action declares an output model
                    // type; otherwise the response is left unformatted.
                    var outputFormatter = services!.GetService(actionInfo.OutputFormatterType) as IOutputFormatter;
                    if (outputFormatter is null)
                    {
                        if (actionInfo.OutputModelType is not null)
                            throw PhotonException.InternalServerError.WithMessage($"Could not get output formatter for type ({actionInfo.OutputModelType?.Name ?? "null"}) for {moduleInfo?.Name}/{actionInfo?.Name}");
                    }

                    if (outputFormatter is not null)
                        await outputFormatter!.WriteAsync(actionContext!, RES!, RET, request?.ContentType ?? string.Empty, global::Welbelio.Glow.SDK.FireflyAbstractionsExtensions.BuildAcceptSetFromRequest(request!), actionContext?.CancellationToken ?? CancellationToken.None);
                }
            }

            // Headers and content type carried by the result are applied last, overriding what the
            // mapping above set.
            if (RET is IHasHeaders withHeaders)
                RES = RES?.WithHeaders(withHeaders.Headers);
            if (RET is IHasContentType withContentType)
                RES = RES?.WithContentType(withContentType.ContentType);

            if (RES is not null && RES != actionContext.Response)
            {
                // A new response object is merged into the context's response, which then becomes
                // RES, so the steps below change the response the context holds.
                Program.merge(actionContext.Response as PhotonActionResponse, RES as PhotonActionResponse);
                RES = (actionContext.Response as PhotonActionResponse)!;
            }

            // Exception status codes are set after the merge so the merge can't overwrite them; a
            // plain exception gives 500 and a PhotonException its own code and content type.
            if (RETPex is not null)
            {
                RES.StatusCode = RETPex.StatusCode;
                RES.ContentType = RETPex.ContentType ?? RES.ContentType;
            }
            else if (RETEx is not null)
            {
                RES!.StatusCode = HttpStatusCode.InternalServerError;
            }

            var prsp = RES as PhotonActionResponse;
            if (prsp is not null)
            {
                // For stream bodies, Content-Length comes from a positive StreamWithMetadata
                // length, else an existing header is kept, else the remaining length is used.
                // Example: length 100 at position 40 gives 60; streams that can't report a length
                // throw and are ignored.
                if (prsp.BodyStreamId is Stream bfoLen)
                {
                    if (RET is StreamWithMetadata bfm && bfm.ContentLength is not null && bfm.ContentLength > 0)
                        RES.Headers!["Content-Length"] = bfm.ContentLength.Value.ClampFloor(0).ToString();
                    else if (prsp!.Headers is not null && RES.Headers.ContainsKey("Content-Length"))
                    { }
                    else
                    {
                        try
                        {
                            var size = bfoLen.Length - bfoLen.Position;
                            if (size > 0)
                                RES.Headers!["Content-Length"] = size.ToString();
                        }
                        catch
                        { }
                    }
                }

                if (RET is StreamFromPrism sfps)
                {
                    // A bridged Prism stream is flagged and its body replaced by a packed message
                    // with the source URI and headers, so the content itself is not sent from this
                    // process.
                    prsp.ActionResponseFlags |= PhotonActionResponse.PhotonActionResponseFlags.IsBridgedPrismStream;

                    if (sfps.ContentLength is not null && sfps.ContentLength > 0)
                        RES.Headers!["Content-Length"] = sfps.ContentLength.Value.ClampFloor(0).ToString();

                    prsp.SetBody(new API.Internal.Prism.StreamFromPrismRequestPacked
                    {
                        Headers = sfps.SourceUriHeaders,
                        Uri = sfps.SourceUri
                    }.ToMsgPack());
                }
            }

            // Only freshly produced, non-exception results with a 2xx status are stored, so cached
            // replays and errors are never written back.
            if (idempotencyKey is not null && idempotencyCacheKey is not null)
                if (RET is not CachedIdempotencyPayload && RET is not Exception)
                {
                    // cache the new response
                    if ((int)prsp!.StatusCode >= 200 && (int)prsp.StatusCode <= 299)
                    {
                        try
                        {
                            var cached = new CachedIdempotencyPayload
                            {
                                StatusCode = prsp.StatusCode,
                                ContentType = actionContext.Response.ContentType
                            };

                            // Stream bodies are not stored; a cached 200 is stored as 204 so a
                            // replay doesn't claim a body it can't return.
                            if (prsp.BodyStreamId is not null)
                            {
                                if (cached.StatusCode == HttpStatusCode.OK) cached.StatusCode = HttpStatusCode.NoContent;
                            }
                            else if (prsp.BodyPayload is not null)
                            {
                                // Bodies under 1 MiB (1,048,576 bytes) are stored; larger ones are
                                // dropped and a 200 becomes 204 in the same way.
                                if (actionContext.Response!.Body.Length < 1 * 1024 * 1024)
                                {
                                    cached.Data = actionContext.Response!.Body;
                                }
                                else
                                {
                                    if (cached.StatusCode == HttpStatusCode.OK) cached.StatusCode = HttpStatusCode.NoContent;
                                }
                            }

                            // Entries expire after one hour without use or 24 hours in total
                            // unless the action sets its own expirations.
                            await AppCacheService.AddOrUpdate(
                                "$sys$-idempotency",
                                idempotencyCacheKey,
                                cached,
                                actionContext.CancellationToken
                                ).WithSlidingExpiration(actionInfo?.IdempotencySlidingExpiration ?? TimeSpan.FromHours(1))
                                .WithAbsoluteExpiration(actionInfo?.IdempotencyAbsoluteExpiration ?? TimeSpan.FromHours(24))
                                .WithSerializer(default, null);
                            actionContext.Logger.Debug("Cached response using idempotency key {idempotency_key}", idempotencyKey);
                        }
                        catch (Exception ex)
                        {
                            // Cache failures are logged and swallowed so the response already
                            // built is still returned.
                            actionContext.Logger.LogError(ex, "Failed to write/update cache data for idempotency request");
                        }
                    }
                }

            // The module's After hook runs once the response is complete, including the cache
            // write.
            if (module is not null)
                await module.After(actionContext);

            // Disposable results other than streams are registered on the context, with the async
            // form preferred when a value supports both.
            if (RET is not Stream)
                if (RET is IAsyncDisposable asyncDisposable)
                    actionContext.RegisterForDispose(asyncDisposable);
                else if (RET is IDisposable disposable)
                    actionContext.RegisterForDispose(disposable);
        }
    }
}
