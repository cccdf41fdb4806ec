/*
 * Dispatches each incoming fiber message to a module action or interop method of this service and
 * turns the result into a response or error message. OnRx resolves service, module and action
 * names, creates a per-request DI scope and module instance, fills an ActionContext, publishes it
 * as current, and runs the handler directly or through a MiddlewareChain. It then turns large or
 * stream bodies into fiber streams, runs response-starting callbacks, logs, and adds timing and
 * trace data. The finally block updates metrics and releases per-request objects, unless a
 * streamed body still needs them.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Photon;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.AspAdapter;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons.Formatters;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public static partial class Program
    {

        #region Main Loop

        /// <summary>
        /// Returns null for a non-photon message and RequeueMsg during shutdown. When routing fails
        /// it returns a FiberErrorMsg or a not-found message, and when the handler throws it
        /// returns a packed exception. Otherwise it returns the PhotonResponse held by the action
        /// context. The handler context and cancellation token are stored on the action context, so
        /// code further down the pipeline uses the same ones.
        /// </summary>
        static async Task<FiberMsg> OnRx(IFiber fiber, FiberMsg msg, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            // The cast yields null for any message that is not a PhotonRequest, and the first
            // check inside the try turns that into a null return.
            var req = msg as PhotonRequest;
            // These locals are declared outside the try blocks because the finally block reads
            // them. moduleInstance and perRequestScope decide what gets disposed, ai receives
            // per-action metrics, actionCtx supplies the database timing, and keepAction decides
            // whether disposal happens at all.
            Firefly.FireflyModule moduleInstance = default;
            PhotonRequest? photonReq = null;
            PhotonActionRequest? actionReq = null;
            PhotonInteropRequest? interopReq = null;
            // Stays true unless a response body is handed to fiber streaming. When false, the
            // finally block leaves the module and scope alive for the stream callbacks.
            bool keepAction = true;
            IServiceScope? perRequestScope = null;
            ActionInfo? ai = default;
            ActionContext actionCtx = default;

            // Remember start timestamp
            DateTime now = DateTime.UtcNow;
            // These ticks (100 ns units) are the base for every duration computed below: the
            // Server-Timing entry, the trace offsets and the final request-duration metric.
            var requestStartTimestamp = now.Ticks;

            ActionContext.CurrentActionContext.Value = null;// Set Action ctx to null. It must not continue from past threads.

            // The increment comes before any early return. The matching decrement is in the
            // finally block, in the branch that runs when keepAction is true and no module
            // instance was created.
            Interlocked.Increment(ref PendingRequests);

            // This outer try exists for its finally. The finally records duration metrics and
            // releases per-request resources on every exit path, including the early returns
            // below.
            try
            {
                // Anything thrown outside the handler's own try, or thrown from that try's catch
                // clause, lands in this try's catch and becomes a FiberErrorMsg.
                try
                {
                    // Quick null test
                    if (req == null) return null;

                    // Do we need to do shutdown?
                    if (IsShuttingDown) return FiberMsg.RequeueMsg; // Requeue message

                    // Test message type
                    photonReq = req;
                    if (photonReq == null)
                    {
                        return new FiberErrorMsg { Message = $"Could not deserialize request" };
                    }

                    // Increase datapoint.
                    Welbelio.MathTools.ApproximatedCount(ref Metrics_RequestCounter);

                    actionReq = req as PhotonActionRequest;

                    interopReq = req as PhotonInteropRequest;

                    // The trimmed operation id drives the operation lookup further down; a null or
                    // whitespace value skips that lookup.
                    string operationID = photonReq.OperationID.TrimOrNull();

                    bool isInteropReq = interopReq != null;

                    // Prepare logger context
                    var loggerCtx = new FireflyLoggerContext(photonReq.PhotonId, actionReq?.ConnectionInfo?.ClientId, operationID);
                    // The using declaration keeps this logger context in place until the inner try
                    // block is left, which happens before its catch clause runs. loggerCtx itself
                    // later receives the module and action names and is read again when trace data
                    // is exported.
                    using var loggerCtxScope = FireflyLogger.SetFireflyLoggerContext(loggerCtx);

                    ModuleInfo? moduleInfo = default;
                    OperationRuntimeInfo? opInfo = default;

                    string? serviceName = null;
                    string? moduleName = null;
                    string? actionName = null;

                    // Derail is routing key is present
                    var rk = photonReq.RoutingKey.TrimOrNull();

                    // Action requests carry their names directly. They are lower-cased so that
                    // comparisons with ServiceNameLower and with the module and action tables do
                    // not depend on the caller's casing.
                    if (actionReq != null)
                    {
                        serviceName = actionReq.ServiceName?.ToLowerInvariant();
                        moduleName = actionReq.ModuleName?.ToLowerInvariant();
                        actionName = actionReq.ActionName?.ToLowerInvariant();

                        // Path is rebuilt from the module name, action name, operation id and
                        // params, skipping empty parts. For example, ModuleName "Users",
                        // ActionName "Get", no operation id and Params ["42"] give
                        // ["Users","Get","42"]; the original casing is kept here, unlike the
                        // lowered names above.
                        StringValues path = StringValues.Empty;

                        if (!string.IsNullOrEmpty(photonReq.ModuleName)) path = new StringValues(photonReq.ModuleName);

                        if (!string.IsNullOrEmpty(photonReq.ActionName)) path = StringValues.Concat(in path, photonReq.ActionName);

                        if (!string.IsNullOrEmpty(photonReq.OperationID)) path = StringValues.Concat(in path, actionReq.OperationID);

                        if (actionReq.Params.Count > 0) path = StringValues.Concat(path, actionReq.Params);

                        actionReq.Path = path;

                        // A zero-count PathBase or Params is replaced with StringValues.Empty so
                        // later code always sees the same empty value.
                        if (actionReq.PathBase.Count == 0) actionReq.PathBase = StringValues.Empty;

                        if (actionReq.Params.Count == 0) actionReq.Params = StringValues.Empty;
                    }
                    else if (interopReq != null)
                    {

                        // Interop requests take their target from the routing key. A null key only
                        // raises a debug assertion and leaves every name null, so the service
                        // check below decides the result.
                        if (rk == null)
                        {
                            DebugEx.Assert($"Null interop routing key");
                        }
                        else if (rk.StartsWith("target:"))
                        {
                            // A "target:" key names the service, module and action, separated by
                            // slashes. For instance, "target:Billing/Invoices/Create" yields
                            // "billing", "invoices" and "create". Any other segment count, such as
                            // "target:billing/invoices", leaves the names null.
                            var split = rk.Substring("target:".Length).Split('/');

                            if (split.Length == 3)
                            {
                                serviceName = split[0]?.ToLowerInvariant();
                                moduleName = split[1]?.ToLowerInvariant();
                                actionName = split[2]?.ToLowerInvariant();
                            }
                        }
                        else if (rk.StartsWith("api:"))
                        {
                            // An "api:" key is looked up in InteropLookup to get a module name.
                            // The service is taken to be this one, and the action name comes from
                            // the request itself. An unknown key leaves the names null.
                            var spt = rk.Substring("api:".Length);
                            if (Program.InteropLookup.TryGetValue(spt, out var mi))
                            {
                                serviceName = Program.ServiceNameLower;
                                moduleName = mi;
                                actionName = interopReq.ActionName?.ToLowerInvariant();
                            }
                        }
                        else
                        {
                            DebugEx.Assert($"Unknown interop method! rk:{rk}");
                        }

                    }

                    // Rejects anything not addressed to this service. This includes requests whose
                    // routing key did not resolve, since their serviceName is still null and is
                    // compared the same way.
                    if (serviceName != Program.ServiceNameLower)
                    {
                        return new FiberErrorMsg { Message = $"Message reached invalid service" };
                    }

                    // If this is an Operation request, check if the operation is valid
                    if (!string.IsNullOrWhiteSpace(operationID))
                    {
                        // An unknown operation id ends the request with a not-found message before
                        // any scope or module instance exists, so the finally block has nothing to
                        // dispose for it.
                        opInfo = Operations.TryGetOrDefault(operationID, null);

                        if (opInfo == null)
                        {
                            return new FiberNotFoundErrorMsg { Message = $"Could not find operation info" };
                        }

                        try
                        {

                            string ephemeralCacheAppId_Operations = "$sys$-eph_ops";

                            var op = await Program.AppCacheService.ReadAsync<string>(ephemeralCacheAppId_Operations, operationID, cancellationToken);

                        }
                        catch (Exception)
                        {
                            // ignore exception
                        }
                    }

                    // Create service scope
                    perRequestScope = Program.DepInj_ServiceProvider.CreateAsyncScope();

                    ModuleInfo? mii = null;

                    // The "$dynamic$" module name marks requests without a module class, such as
                    // static-file actions. They skip the module lookup and instance creation,
                    // which leaves moduleInfo and moduleInstance null.
                    if (moduleName != "$dynamic$")
                    {
                        // Find module...
                        mii =
                            Program.serviceInfo?.Modules.TryGetOrDefault(moduleName, null);

                        if (mii == null)
                        {
                            return new FiberNotFoundErrorMsg { Message = $"Could not find module" };
                        }
                    }

                    moduleInfo = mii;

                    // Create new instance per request
                    if (moduleName != "$dynamic$")
                    {
                        try
                        {
                            // A fresh module instance is built for each request from the
                            // per-request scope. If creation throws, the error is logged and
                            // returned as an error message; if it returns null, a not-found
                            // message is returned. In both cases moduleInstance stays null, so the
                            // finally block disposes the scope directly.
                            moduleInstance = await Program.CreateModuleInstance(mii, perRequestScope);
                        }
                        catch (Exception ex)
                        {
                            sysLogger?.LogError(ex, "Could not create module instance");
                            return new FiberErrorMsg { Message = $"Could not create module instance ({ex.Message})" };
                        }

                        if (moduleInstance == null)
                        {
                            sysLogger?.LogError("Could not create module instance");
                            return new FiberNotFoundErrorMsg { Message = $"Could not create module instance" };
                        }
                    }
                    else
                    {
                        moduleInstance = null;
                    }

                    // ModuleName is null for dynamic requests, and IsInspecting follows the
                    // Inspect ray flag.
                    loggerCtx.ModuleName = mii?.Name;
                    loggerCtx.IsInspecting = photonReq.RayFlags.HasFlag(RayFlags.Inspect);

                    IServiceProvider perReqServices = perRequestScope.ServiceProvider;

                    actionCtx = perReqServices.GetService<Firefly.IActionContext>() as ActionContext; // Cast to the concrete type so that we can access the private setters

                    // Setup service context
                    actionCtx.ServiceScope = perRequestScope;
                    actionCtx.Services = perReqServices;
                    actionCtx.Configuration = serviceInfo.Configurations;

                    // Module and Logger are null for dynamic requests because no module instance
                    // exists for them.
                    actionCtx.Module = moduleInstance;
                    actionCtx.PhotonId = photonReq.PhotonId;
                    actionCtx.Logger = moduleInstance?._logger;

                    actionCtx.PhotonRequest = photonReq;


                    actionCtx.ModuleInfo = moduleInfo;
                    actionCtx.OperationInfo = opInfo;
                    actionCtx.OperationId = operationID;
                    actionCtx.Operation = opInfo?.Instance;


                    // The fiber handler context and cancellation token are kept on the action
                    // context so that handlers and middleware downstream use the same ones.
                    actionCtx.rpc_Handler_Context = ctx;
                    actionCtx.CancellationToken = cancellationToken;


                    // The feature collection gets the scope and the provider under their own
                    // interface types. One AspCommonFeatureContainer serves as the
                    // service-providers, items, endpoint and routing feature. Endpoint and routing
                    // are only set outside ASP hosting, and endpoint only when the request has an
                    // action name.
                    var features = actionCtx.Features;

                    AspCommonFeatureContainer commonFeatures = new AspCommonFeatureContainer(actionCtx);


                    features.Set<Microsoft.Extensions.DependencyInjection.IServiceScope>(perRequestScope);
                    features.Set<IServiceProvider>(perReqServices);

                    features.Set<IServiceProvidersFeature>(commonFeatures);
                    features.Set<IItemsFeature>(commonFeatures);

                    if (!IsAspHosting /* We don't have routing feature in asphosting*/)
                    {
                        if (photonReq.ActionName != null /* no actions in interop */)
                        {
                            features.Set<Microsoft.AspNetCore.Http.Features.IEndpointFeature>(commonFeatures);
                        }

                        features.Set<Microsoft.AspNetCore.Routing.IRoutingFeature>(commonFeatures);
                    }

                    // The context becomes current only after all fields above are set, so handler
                    // and middleware code that reads CurrentActionContext sees it fully populated.
                    // The reset at the top of the method keeps an earlier context from showing
                    // through before this point.
                    ActionContext.CurrentActionContext.Value = actionCtx;
                    // The request also carries the per-request provider, and every response
                    // created below gets the same provider through _Services.
                    photonReq._Services = actionCtx.Services;

                    var perReqServicesLocal = actionCtx.Services;

                    if (moduleInstance != null)
                    {
                        // Binding the module to the context lets action methods reach the request
                        // through the module. Any model state is reset to valid with no errors, so
                        // the action starts with an empty validation result.
                        moduleInstance._Context = actionCtx;

                        var ms = moduleInstance._ModelState;
                        if (ms != null)
                        {
                            ms.IsValid = true;
                            ms.Errors?.Clear();
                        }
                    }

                    try
                    {
                        // Yielding makes the rest of this method continue asynchronously, instead
                        // of running on the caller's thread up to the first real await.
                        await Task.Yield(); //#medium-latency (sucks, but necessary)

                        // Module-level feature flags are checked before the action lookup. The
                        // first flag that evaluates false ends the request with the not-found
                        // response that matches the request kind, and later flags are not
                        // evaluated. Dynamic requests have no moduleInfo and skip this check.
                        if (moduleInfo is not null && moduleInfo.AppFeatureFlagGates is not null)
                        {
                            foreach (var featureFlag in moduleInfo.AppFeatureFlagGates)
                            {
                                if (!await featureFlag.GetValueAsync(actionCtx))
                                {
                                    return actionReq is not null ? PhotonActionResponse.NotFound : PhotonInteropResponse.NotFound;
                                }
                            }
                        }

                        // Branches on which of the earlier casts succeeded. A request that is
                        // neither an action nor an interop request falls to default and leaves
                        // PhotonResponse as it was.
                        switch (photonReq)
                        {
                            case var _ when actionReq is not null:
                                {
                                    // Each action request starts with an OK response that the
                                    // handler may change. The response id is generated from the
                                    // request's ray id, so the response belongs to the same ray.
                                    actionCtx.PhotonResponse = PhotonActionResponse.OK;
                                    // An upgrade (WebSocket) uses the request body stream as the connection.
                                    ((PhotonActionResponse)actionCtx.PhotonResponse).Socket = new PhotonSocket(actionReq);

                                    var photon = actionCtx.PhotonResponse as PhotonResponse;
                                    photon.PhotonId = PhotonId.Generate(photonReq.PhotonId.RayId);

                                    (actionCtx.PhotonResponse as PhotonResponse)!._Services = actionCtx.Services;

                                    // Dynamic requests drop the module and action names from the
                                    // path, leaving the operation id followed by the params. For
                                    // example, OperationID "assets" with Params ["css","site.css"]
                                    // gives the path ["assets","css","site.css"].
                                    if (moduleName == "$dynamic$")
                                    {
                                        // Call static file/other dynamic actions
                                        //   / <api-operation-id> / ...params
                                        {
                                            StringValues newPath = StringValues.Empty;

                                            if (!string.IsNullOrEmpty(photonReq.OperationID)) newPath = StringValues.Concat(in newPath, actionReq.OperationID); // Always added when dynamic

                                            if (actionReq.Params.Count > 0) newPath = StringValues.Concat(newPath, actionReq.Params);

                                            actionReq.Path = newPath;
                                        }


                                        // Ensure correct status code
                                        if (actionName == "$staticfile$")
                                        {
                                            // Static-file requests get status OK set explicitly
                                            // before anything runs for them.
                                            actionCtx.PhotonResponse.StatusCode = HttpStatusCode.OK;
                                        }

                                        // Dynamic actions always use the default invocation method
                                        if (IsAspHosting)
                                        {
                                            // Under ASP hosting, the dynamic request goes to the
                                            // ASP adapter. Otherwise it runs only through the
                                            // service's global middleware chain, which has no
                                            // final handler delegate. With neither, nothing runs
                                            // and the OK response stays as set.
                                            await handleASPAction(actionCtx);
                                        }
                                        else if (serviceInfo.GlobalMiddleware is not null && serviceInfo.GlobalMiddleware.Count > 0) /* process middleware using our own runner */
                                        {
                                            // The exception is held while the chain is disposed,
                                            // then rethrown through ExceptionDispatchInfo, which
                                            // keeps its original stack trace. This way the chain
                                            // is disposed even on failure, and the catch below
                                            // still sees the stack trace of the original throw.
                                            Exception? __tmp_global_mw_ex = null;

                                            var globalMwChain = new MiddlewareChain(actionCtx, serviceInfo.GlobalMiddleware, serviceInfo.RootAppChain, null);
                                            try
                                            {
                                                await globalMwChain._RunAsync().ConfigureAwait(false);
                                            }
                                            catch (Exception ex)
                                            {
                                                __tmp_global_mw_ex = ex;
                                            }

                                            await globalMwChain.DisposeAsync();

                                            if (__tmp_global_mw_ex != null)
                                                ExceptionDispatchInfo.Capture(__tmp_global_mw_ex).Throw();

                                            __tmp_global_mw_ex = null;
                                        }
                                    }
                                    else
                                    {
                                        // Exposed actions are keyed by the text from the request
                                        // method's ToStringFastWithColon followed by the lowered
                                        // action name, interned before the lookup. An unmatched
                                        // key falls back to the module's Catcher. With no Catcher,
                                        // or with an entry that has no method, the request gets
                                        // NotFound.
                                        var methodFullName = string.Concat(actionReq.Method.ToStringFastWithColon(), actionName);

                                        if (moduleInfo.Actions_Exposed.TryGetValue(Helpers.WeakInternSafe(methodFullName), out ai) == false)
                                        {
                                            if ((ai = moduleInfo.Catcher) == null)
                                            {
                                                return PhotonActionResponse.NotFound;
                                            }
                                        }
                                        if (ai?.Method == null)
                                        {
                                            return PhotonActionResponse.NotFound;
                                        }

                                        // Action-level feature flags run after the module-level
                                        // ones, and any flag that evaluates false returns
                                        // NotFound.
                                        if (ai.AppFeatureFlagGates is not null)
                                        {
                                            foreach (var featureFlag in ai.AppFeatureFlagGates)
                                            {
                                                if (!await featureFlag.GetValueAsync(actionCtx))
                                                {
                                                    return PhotonActionResponse.NotFound;
                                                }
                                            }
                                        }

                                        // The resolved name is stored on both the action context
                                        // and the logger context. Handler code and the log entries
                                        // below therefore report it, and it can be the Catcher's
                                        // name rather than the requested one.
                                        actionCtx.ActionName = ai.Name;
                                        actionCtx.ActionInfo = ai;
                                        actionCtx.ActionMethod = ai.Method!;

                                        loggerCtx.ActionName = ai?.Name;

                                        // Under ASP hosting, components that resolve
                                        // IHttpContextAccessor must see this request. If DI
                                        // provides none, an AspHttpContextAccessor over the action
                                        // context goes into the features. Otherwise the DI
                                        // instance is also stored in the features if absent there,
                                        // and its HttpContext is set to the one built from the
                                        // action context.
                                        if (IsAspHosting)
                                        {
                                            var httpContextAccessor = perReqServicesLocal.GetService<Microsoft.AspNetCore.Http.IHttpContextAccessor>();

                                            if (httpContextAccessor == null)
                                            {
                                                features.Set<Microsoft.AspNetCore.Http.IHttpContextAccessor>(new AspHttpContextAccessor(actionCtx));
                                            }
                                            else
                                            {
                                                //Ensure DI knows about this specific instance too
                                                if (features.Get<Microsoft.AspNetCore.Http.IHttpContextAccessor>() is null)
                                                {
                                                    features.Set(httpContextAccessor);
                                                }

                                                httpContextAccessor.HttpContext = actionCtx.GetHttpContext();
                                            }
                                        }

                                        // In an action's Content-Security-Policy, the
                                        // "${qsdomain}" placeholder is replaced by the request
                                        // URL's host before the header is set. It becomes an empty
                                        // string when the request, URL or host is null.
                                        if (!string.IsNullOrEmpty(ai.ContentSecurityPolicy))
                                        {
                                            var csp = ai.ContentSecurityPolicy;

                                            if (csp.Contains("${qsdomain}"))
                                            {
                                                csp = csp.Replace("${qsdomain}", actionCtx.Request?.Url?.Host ?? String.Empty); // Insert hostname into CSP
                                            }

                                            actionCtx.Response.Headers["Content-Security-Policy"] = csp;
                                        }

                                        // The action runs directly through handleAction when there
                                        // is neither action middleware nor a root app chain.
                                        // Otherwise it runs through a MiddlewareChain that ends in
                                        // del_handleAction. Both chain branches use the same
                                        // capture, dispose and rethrow pattern as the global chain
                                        // above.
                                        if (ai.Middlewares is null || ai.Middlewares.Count == 0)
                                        {
                                            if (ai.RootAppChain is null || ai.RootAppChain.Count == 0)
                                            {
                                                await handleAction(actionCtx);
                                            }
                                            else
                                            {
                                                Exception? __tmp_global_mw_ex = null;

                                                var globalMwChain = new MiddlewareChain(actionCtx, ai.Middlewares, ai.RootAppChain, del_handleAction);

                                                try
                                                {
                                                    await globalMwChain._RunAsync().ConfigureAwait(false);
                                                }
                                                catch (Exception ex)
                                                {
                                                    __tmp_global_mw_ex = ex;
                                                }

                                                await globalMwChain.DisposeAsync();

                                                if (__tmp_global_mw_ex != null)
                                                    ExceptionDispatchInfo.Capture(__tmp_global_mw_ex).Throw();
                                            }
                                        }
                                        else
                                        {
                                            Exception? __tmp_global_mw_ex = null;

                                            var globalMwChain = new MiddlewareChain(actionCtx, ai.Middlewares, ai.RootAppChain, del_handleAction);

                                            try
                                            {
                                                await globalMwChain._RunAsync().ConfigureAwait(false);
                                            }
                                            catch (Exception ex)
                                            {
                                                __tmp_global_mw_ex = ex;
                                            }

                                            await globalMwChain.DisposeAsync();

                                            if (__tmp_global_mw_ex != null)
                                                ExceptionDispatchInfo.Capture(__tmp_global_mw_ex).Throw();
                                        }
                                    }

                                    // This post-processing applies to every action response,
                                    // dynamic or not, as long as the response object is a
                                    // PhotonActionResponse.
                                    if (actionCtx.Response is PhotonActionResponse actionResponse)
                                    {
                                        if (actionResponse.RedirectUri != null)
                                        {
                                            // A redirect starting with "~/" is rewritten as a path
                                            // under this request's PathBase. For example, "~/home"
                                            // with PathBase "app" becomes "/app/home", and with an
                                            // empty PathBase it becomes "/home". Other redirect
                                            // values are only trimmed.
                                            actionResponse.RedirectUri = actionResponse.RedirectUri?.Trim();
                                            if (actionResponse.RedirectUri?.StartsWith("~/") == true) // "Convert" the Asp.Net approach to being a checked redirect. We don't permit it to go to other sites 
                                            {
                                                var __redirectPathBase = actionReq.PathBase.ToString() ?? string.Empty;
                                                actionResponse.RedirectUri = (__redirectPathBase.Length > 0 ? "/" + __redirectPathBase : string.Empty) + "/" + actionResponse.RedirectUri?.Substring(2).TrimStart('/');
                                            }
                                        }

                                        // Payloads over 2 MiB (2,097,152 bytes) that have no
                                        // stream get a MemoryStream body. The content type is
                                        // saved and put back around AsStream, and Content-Length
                                        // is set from the byte count, for example "3145728" for a
                                        // 3 MiB body.
                                        if (actionResponse.BodyPayload != null && actionResponse.BodyPayload.Length > 2 * 1024 * 1024 && actionResponse.BodyStreamId == null)
                                        {
                                            var newContentType = actionResponse.ContentType;
                                            var newContent = actionResponse.BodyPayload;
                                            actionResponse.AsStream(new MemoryStream(newContent));
                                            actionResponse.ContentType = newContentType; // restore the content type
                                            actionResponse.AddHeader("Content-Length", newContent.Length.ToString());
                                        }

                                        // AspAdapterResponseBodyStream is a special case that we need to materialize back into a simple array...
                                        if (actionResponse.BodyStreamId is AspAdapterResponseBodyLimitedMemoryStream lm)
                                        {
                                            // The limited memory stream is disposed when this
                                            // block ends, after its bytes have been copied into
                                            // BodyPayload and the stream reference has been
                                            // cleared.
                                            using var _ = lm; // Hold lifetime while performing copy

                                            lm.Position = 0;

                                            actionResponse.BodyStreamId = null;
                                            actionResponse.BodyPayload = lm.ToArray();
                                        }
                                        else if (actionResponse.BodyStreamId is Stream stream /* We have a stream? */)
                                        {
                                            //We upgrade it to fiber streaming unless its a null stream

                                            long? expectedContentLength = null;

                                            // If the length is given in the headers, store it locally for later.
                                            if (expectedContentLength == null && actionResponse.Headers?.TryGetValue("Content-Length", out var _contentLength) == true)
                                            {
                                                // An unparsable Content-Length header is ignored,
                                                // and the expected length stays unknown.
                                                if (long.TryParse(_contentLength, out var readLength))
                                                {
                                                    expectedContentLength = readLength;
                                                }
                                            }

                                            // Any other stream is probed with one read of up to 16
                                            // KiB, given at most 350 ms. The outcome decides
                                            // between a plain payload and fiber streaming.
                                            Task<int>? readerTask = null;
                                            byte[] zeroPayloadBuf = new byte[1024 * 16];

                                            try
                                            {
                                                // If the read finishes within 350 ms, its bytes
                                                // become BodyPayload, with the buffer shrunk to the
                                                // count read, and both readerTask and the buffer are
                                                // released. Zero bytes means an empty stream with an
                                                // expected length of 0. On a TimeoutException,
                                                // readerTask and the buffer stay set and are handed
                                                // to the streaming callback below.
                                                readerTask = stream.ReadAsync(zeroPayloadBuf, cancellationToken).AsTask();

                                                // Wait litte bit until read task completes. If it takes up too long, then we move to proper
                                                // streaming mode.
                                                int bytesRead = await readerTask.WaitAsync(TimeSpan.FromMilliseconds(350));

                                                // Data read, resize buffer to actual size and assign to actionResponse
                                                if (bytesRead > 0)
                                                {
                                                    Array.Resize(ref zeroPayloadBuf, Math.Min(bytesRead, zeroPayloadBuf.Length));

                                                    actionResponse.BodyPayload = zeroPayloadBuf;

                                                    zeroPayloadBuf = null;
                                                }
                                                else //No bytes? This stream is assumed to be empty
                                                {
                                                    actionResponse.BodyPayload = null;
                                                    expectedContentLength = 0;

                                                    zeroPayloadBuf = null;
                                                }

                                                // we don't hold on to our task anymore.
                                                readerTask = null;
                                            }
                                            catch (TimeoutException)
                                            {
                                                // be(gins) streaming
                                            }

                                            // The stream is disposed and dropped when it is known
                                            // to be empty, or when the first read already holds at
                                            // least Content-Length bytes. For example,
                                            // Content-Length 500 with a 500-byte first read ends
                                            // here, while Content-Length 100000 with 16384 bytes
                                            // read goes on to streaming.
                                            if (expectedContentLength == 0)
                                            {
                                                using (stream) // end of life
                                                {
                                                    actionResponse.BodyStreamId = null;
                                                }
                                            }
                                            else if (expectedContentLength != null && actionResponse.BodyPayload != null && actionResponse.BodyPayload.Length >= expectedContentLength)
                                            {
                                                using (stream) // end of life
                                                {
                                                    actionResponse.BodyStreamId = null;
                                                }
                                            }
                                            else
                                            {
                                                // Do Fiber streaming
                                                var tmp_stream = PersonalConsumer?.AcceptStream(null, StreamingDirection.In /*we are accepting it from user*/, actionResponse.BodyStreamId!, (f, s, c) => AspAdapter_OnRequestStreamProcedure(actionCtx, readerTask, zeroPayloadBuf, f, s, c), null, expectedContentLength);
                                                actionResponse.BodyStreamId = tmp_stream;

                                                keepAction = false; // Prevent response object from disposing im-transit streams before download
                                            }
                                        }
                                        else if (actionResponse.BodyStreamId is AsyncIterator)
                                        {
                                            // An AsyncIterator body is always streamed and marks
                                            // the response with ContainsStream. The iterator
                                            // callback receives the action context.
                                            var tmp_stream = PersonalConsumer?.AcceptStream(null, StreamingDirection.In /*we are accepting it from user*/, actionResponse.BodyStreamId!, (f, s, c) => OnResponseByteIteratorStreamRequest(actionCtx, f, s, c), null, null);
                                            actionResponse.BodyStreamId = tmp_stream;

                                            actionResponse.ResponseFlags |= PhotonResponse.PhotonResponseFlags.ContainsStream;

                                            keepAction = false; // Prevent response object from disposing im-transit streams before download
                                        }
                                    }


                                    break;
                                }
                            case var _ when interopReq is not null:
                                {
                                    // An interop response starts with status OK, a response id
                                    // generated in the request's ray, and the per-request
                                    // provider.
                                    actionCtx.PhotonResponse = new PhotonInteropResponse { StatusCode = HttpStatusCode.OK, PhotonId = PhotonId.Generate(photonReq.PhotonId.RayId), _Services = actionCtx.Services };

                                    // A null action name uses the "default" entry, and an unknown
                                    // name falls back to "catchother". If neither exists, or the
                                    // entry has no method, an error message naming the requested
                                    // action is returned. For example, an unmatched "resize" runs
                                    // catchother when that entry exists.
                                    string lookupKey = actionName ?? "default";

                                    if (!moduleInfo.Actions_Interop.TryGetValue(lookupKey, out ai))
                                    {
                                        if (!moduleInfo.Actions_Interop.TryGetValue("catchother", out ai))
                                        {
                                            return new FiberErrorMsg { Message = $"Method not found ({actionName})" };
                                        }
                                    }
                                    if (ai.Method == null)
                                    {
                                        return new FiberErrorMsg { Message = $"Method not found ({actionName})" };
                                    }

                                    // An interop feature flag that evaluates false returns the
                                    // same error as a missing method, so a gated method looks
                                    // absent to the caller.
                                    if (ai.AppFeatureFlagGates is not null)
                                    {
                                        foreach (var featureFlag in ai.AppFeatureFlagGates)
                                        {
                                            if (!await featureFlag.GetValueAsync(actionCtx))
                                            {
                                                return new FiberErrorMsg { Message = $"Method not found ({actionName})" };
                                            }
                                        }
                                    }

                                    actionCtx.ActionName = ai.Name;
                                    actionCtx.ActionInfo = ai;
                                    actionCtx.ActionMethod = ai.Method!;

                                    loggerCtx.ActionName = ai?.Name;

                                    // Fixup names
                                    interopReq.ServiceName ??= Program.ServiceName;
                                    // Names the caller left null are filled from the resolved
                                    // service, module and action, so handlers see complete names;
                                    // values the caller set are kept.
                                    interopReq.ModuleName ??= moduleInfo?.Name;
                                    interopReq.ActionName ??= ai?.Name;

                                    // With neither interop middleware nor a root interop chain,
                                    // handleInterop runs directly. Otherwise a MiddlewareChain
                                    // ending in del_handleInterop runs under the capture, dispose
                                    // and rethrow pattern.
                                    if ((ai.InteropMiddlewares is null || ai.InteropMiddlewares.Count == 0)
                                        && (ai.RootAppInteropChain is null || ai.RootAppInteropChain.Count == 0))
                                    {
                                        await handleInterop(actionCtx); // We run a direct chain
                                    }
                                    else
                                    {
                                        Exception? __tmp_global_mw_ex = null;

                                        var globalMwChain = new MiddlewareChain(actionCtx, ai.InteropMiddlewares, ai.RootAppInteropChain, del_handleInterop);

                                        try
                                        {
                                            await globalMwChain._RunAsync().ConfigureAwait(false);
                                        }
                                        catch (Exception ex)
                                        {
                                            __tmp_global_mw_ex = ex;
                                        }

                                        await globalMwChain.DisposeAsync();

                                        if (__tmp_global_mw_ex != null)
                                            ExceptionDispatchInfo.Capture(__tmp_global_mw_ex).Throw();
                                    }

                                    // Check what we've got
                                    if (actionCtx.InteropResponse is PhotonInteropResponse interopResponse)
                                    {
                                        // Payloads over 8 MiB (8,388,608 bytes) move into a
                                        // MemoryStream, with their length recorded and
                                        // UseExtendedPayload set. Because PayloadStreamId is then
                                        // a Stream, the next check sends it as a fiber stream. A
                                        // 10 MiB payload, for example, goes out with
                                        // PayloadStreamLength 10485760.
                                        if (interopResponse.Payload != null && interopResponse.Payload.Length > 8 * 1024 * 1024)
                                        {
                                            interopResponse.PayloadStreamId = new MemoryStream(interopResponse.Payload!);
                                            interopResponse.PayloadStreamLength = interopResponse.Payload!.Length;
                                            interopResponse.Payload = null;

                                            interopResponse.InteropResponseFlags |= PhotonInteropResponse.PhotonInteropResponseFlags.UseExtendedPayload;
                                        }

                                        // PayloadStreamLength is passed as the expected length.
                                        // Setting keepAction false keeps the per-request objects
                                        // alive until the transfer ends.
                                        if (interopResponse.PayloadStreamId is Stream /* We have a stream? */)
                                        {
                                            // Do Fiber streaming
                                            var payloadStream = PersonalConsumer?.AcceptStream(null, StreamingDirection.In /*we are accepting it from user*/, interopResponse.PayloadStreamId!, (f, s, c) => Interop_OnRequestStreamProcedure(actionCtx, f, s, c), null, interopResponse.PayloadStreamLength);
                                            interopResponse.PayloadStreamId = payloadStream; // Patch in the fiber stream

                                            keepAction = false; // Prevent response object from disposing im-transit streams before download
                                        }
                                        else if (interopResponse.PayloadStreamId is AsyncIterator)
                                        {
                                            var tmp_stream = PersonalConsumer?.AcceptStream(null, StreamingDirection.In /*we are accepting it from user*/, interopResponse.PayloadStreamId!, (f, s, c) => OnResponseByteIteratorStreamRequest(actionCtx, f, s, c), null, null);
                                            interopResponse.PayloadStreamId = tmp_stream;

                                            interopResponse.ResponseFlags |= PhotonResponse.PhotonResponseFlags.ContainsStream;

                                            keepAction = false; // Prevent response object from disposing im-transit streams before download
                                        }

                                    }
                                    break;
                                }
                            default:
                                break;
                        }


                        // Process response callbacks
                        {
                            // Response-starting callbacks run in the collection's enumeration
                            // order, each awaited with its state, before the response is logged.
                            // An exception from one of them stops the rest and goes to the catch
                            // below.
                            var onResponseStartingCallbacks = actionCtx._OnResponseStartingCallbacks;

                            if (onResponseStartingCallbacks != null)
                            {
                                foreach (var cb in onResponseStartingCallbacks)
                                {
                                    await cb.Item1(cb.Item2);
                                }
                            }

                            onResponseStartingCallbacks = null;
                        }



                        // The response logger comes from the action, then the module, then the
                        // host-wide responseLogger. Internal-server-error responses are logged at
                        // Error and all others at Debug.
                        var logger = actionCtx?.ActionInfo?.ResponseLogger ?? actionCtx?.ModuleInfo?.ResponseLogger ?? responseLogger;

                        // The default log level is debug; internal errors are logged as errors
                        var innerLogLevel = actionCtx?.PhotonResponse?.StatusCode == HttpStatusCode.InternalServerError ? LogLevel.Error : LogLevel.Debug;



                        // The status is logged both as a number and as its enum name, with 0 when
                        // there is no response. Interop entries name the module and action; action
                        // entries also include the URL.
                        if (isInteropReq)
                        {
                            logger
                                ?.Log(innerLogLevel, "Responding with status:{StatusCode} {Status} to interop:{Method}", (int?)(actionCtx?.PhotonResponse?.StatusCode ?? 0), (actionCtx?.PhotonResponse?.StatusCode ?? 0), actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                        }
                        else
                        {
                            logger
                                ?.Log(innerLogLevel, "Responding with status:{StatusCode} {Status} to url:{Url} from action:{Method}", (int?)(actionCtx?.PhotonResponse?.StatusCode ?? 0), (actionCtx?.PhotonResponse?.StatusCode ?? 0), actionReq?.Url, actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Unwraps one TargetInvocationException and then one AggregateException. A
                        // PhotonException wrapped in an AggregateException inside a
                        // TargetInvocationException is therefore seen directly. The status comes
                        // from a PhotonException and is 500 for any other exception.
                        if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                        if (ex is AggregateException && ex.InnerException != null) ex = ex.InnerException;

                        PhotonException? pex;

                        var status_code = (pex = ex as PhotonException)?.StatusCode ?? HttpStatusCode.InternalServerError;

                        // CONNECT, TRACE and TRACK requests count as malformed and never raise an
                        // incident report.
                        bool malformedRequest = actionReq?.Method == Methods.__CONNECT__ || actionReq?.Method == Methods.__TRACE__ || actionReq?.Method == Methods.__TRACK__;



                        var logger = actionCtx?.ActionInfo?.ResponseLogger ?? actionCtx?.ModuleInfo?.ResponseLogger ?? responseLogger;

                        // Failures that are not PhotonExceptions, or that carry status 500, are
                        // logged as errors unless they are cancellations. All others are logged at
                        // Debug, and only when that level is enabled.
                        string fmt_interop_f = "Responding with status:{StatusCode} {Status} to interop:{Method}";
                        string fmt_explicit_f = "Responding with status:{StatusCode} {Status} to url:{Url} from action:{Method}";


                        // Report internally
                        if ((pex == null || status_code == HttpStatusCode.InternalServerError)
                            && !(ex is OperationCanceledException)
                        )
                        {
                            if (isInteropReq)
                            {
                                logger?.LogError(ex, "Request handler failed. " + fmt_interop_f, (int?)(status_code), status_code, actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                            }
                            else
                            {
                                logger?.LogError(ex, "Request handler failed. " + fmt_explicit_f, (int?)(status_code), status_code, actionReq?.Url, actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                            }
                        }
                        else if (logger != null && logger.IsEnabled(LogLevel.Debug))
                        {

                            if (isInteropReq)
                            {
                                logger?.LogDebug(fmt_interop_f, (int?)(status_code), status_code, actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                            }
                            else
                            {
                                logger?.LogDebug(fmt_explicit_f, (int?)(status_code), status_code, actionReq?.Url, actionCtx.Module?.ModuleName + "/" + actionCtx.ActionName);
                            }

                        }

                        // An incident is reported only for exceptions that are not
                        // PhotonExceptions, cancellations or fiber RPC failures, and only for
                        // requests that are not malformed. Reporting must also be enabled, the
                        // reactor debugger must not be running, and the message must not begin
                        // with the one listed prefix.
                        if (
                            pex == null
                         && !(ex is OperationCanceledException)
                         && !(ex is Welbelio.Glow.Fiber.FiberRPCException)
                         && !malformedRequest
                         && reportIncidentForExceptions
                         && !Registry.IsRunningInReactorDebugger
                         && ex.Message != null
                         && !ex.Message.StartsWith("IDX12709: CanReadToken() returned false.")
                            )
                        {
                            // The module name, action name and photon id are copied into locals
                            // before the report is queued on another task, so the report carries
                            // this request's values.
                            var __modName = actionCtx.Module?.ModuleName;
                            var __actionName = actionCtx.ActionName;
                            var __photonId = actionCtx.PhotonId;

                            // The report is queued with errors reported, and the summary is
                            // limited to 256 characters.
                            TaskEx.RunSafe2(() => Program.Report(IncidentTypes.ProgrammaticThread | IncidentTypes.ModuleAction | IncidentTypes.Safe, ex.Message.Clamp(256, "..."), "Unhandled service exception caught. Message: " + ex.Message, ex, "Firefly.SrvHost.DotNet" + $".ServiceException.{ServiceName}.{__modName ?? "[none]"}.{__actionName ?? "[none]"}", null, __modName, __actionName, __photonId), reportErrors: true).IgnoreWarning();
                        }

                        // The failure status is recorded in the service-wide samples and, once an
                        // action was resolved, in the per-action samples. On success, the status
                        // is recorded after the handler returns instead.
                        AddRequestStatusSample(status_code);

                        if (ai != null) AddRequestStatusSample(ai, status_code);

                        if (pex != null)
                        {
                            // A PhotonException is packed with the !IsProduction flag. Action
                            // callers also get flags marking model-validation and cancellation
                            // failures; interop callers get the packed exception without these two
                            // flags.
                            var rp = PhotonExceptionPacked.Pack(pex, !serviceInfo.IsProduction);
                            if (actionReq != null && pex is ModelValidationException)
                            {
                                rp.Flags |= PhotonExceptionPacked.eFlags.IsModelValidationException;
                            }
                            if (actionReq != null && ex is OperationCanceledException)
                            {
                                rp.Flags |= PhotonExceptionPacked.eFlags.IsOperationCancelledException;
                            }

                            return rp;
                        }
                        else
                        {
                            // Any other exception becomes a packed 500 carrying its message, a
                            // stack trace only outside production, and the cancellation flag when
                            // it was an OperationCanceledException.
                            return new PhotonExceptionPacked
                            {
                                StatusCode = 500,
                                ErrorMessage = ex.Message ?? "Unhandled exception",
                                StackTrace = serviceInfo.IsProduction ? null : ex.StackTrace,
                                Flags = PhotonExceptionPacked.eFlags.IsUnhandledException | (ex is OperationCanceledException ? PhotonExceptionPacked.eFlags.IsOperationCancelledException : 0)
                            };
                        }



                    }

                    // Status 0 is treated as no status and is not sampled.
                    if (actionCtx?.PhotonResponse?.StatusCode is HttpStatusCode status && status != 0)
                    {
                        AddRequestStatusSample(status);
                        if (ai != null) AddRequestStatusSample(ai, status);
                    }


                    // When the ray asks for timing, a firefly.total entry is appended to any
                    // existing Server-Timing values. The duration is in whole milliseconds with a
                    // floor of 1, so 24,000 ticks give 2 and 3,000 ticks give 1.
                    if (photonReq != null && photonReq.RayFlags.HasFlag(RayFlags.CompilePhotonTiming))
                    {
                        if ((actionCtx.PhotonResponse as PhotonResponse) is PhotonResponse res)
                        {
                            now = DateTime.UtcNow;
                            long measuredServerTiming = Math.Max((now.Ticks - requestStartTimestamp) / TimeSpan.TicksPerMillisecond, 1);

                            res.Headers ??= CaseInsensitiveStringValueRecyclableDictionaryFormatter.GetObject();

                            var existingServerTimingHeaders = res.Headers.TryGetOrDefault("Server-Timing", default);

                            res.Headers["Server-Timing"] = StringValues.Concat(in existingServerTimingHeaders, $"firefly.total;dur={measuredServerTiming};desc=\"firefly.total, {Registry.EntityId}, {Registry.ServiceName}\"");
                        }
                    }

                    // A trace record is built when the response carries tracing information or the
                    // ray asks for a request-side trace. It is submitted as a Trace-level log
                    // entry flagged HasTraceData, whose state is the JSON of PhotonTraceInfo. Its
                    // exit info holds the total in whole milliseconds, so 20,000 ticks give 2.
                    // Submission is skipped when no entity logging service is registered.
                    if ((actionCtx?.PhotonResponse) is PhotonResponse __r__0 && loggerCtx != null)
                    {
                        if (__r__0.ResponseFlags.HasFlag(PhotonResponse.PhotonResponseFlags.ContainsTracingInformation) || photonReq.RayFlags.HasFlag(RayFlags.RequestSideTrace))
                        {
                            now = DateTime.UtcNow;
                            long __responseEndTimestampTicks = now.Ticks;

                            // __totalProcessingTicks is the elapsed ticks with a floor of 1.
                            // __totalTracingTimeMs holds the same elapsed tick count clamped to
                            // 0..uint.MaxValue, and it bounds every event and activity offset
                            // below. For example, with 20,000 ticks elapsed, an event 5,000 ticks
                            // after the start gets offset 5,000, and one stamped before the start
                            // gets 0.
                            long __totalProcessingTicks = Math.Max(__responseEndTimestampTicks - requestStartTimestamp, 1);
                            long __totalTracingTimeMs = (__responseEndTimestampTicks - requestStartTimestamp).Clamp(0, uint.MaxValue);


                            // Stop the current trace
                            // (which should have been started automatically in the firefly action)
                            loggerCtx.TraceActivity?.Stop();

                            // Copy over the events which should have been collected by the OpenTelemetry SDK
                            List<PhotonTraceInfo.EventInfo>? traceEvents = null;
                            // The event and activity lists stay null when nothing was collected;
                            // otherwise each list is sized to its source count.
                            if (loggerCtx.Events != null && loggerCtx.Events.Count > 0)
                            {
                                traceEvents = new List<PhotonTraceInfo.EventInfo>(loggerCtx.Events.Count);

                                foreach (var evt in loggerCtx.Events)
                                {
                                    traceEvents.Add(new PhotonTraceInfo.EventInfo
                                    {
                                        Name = evt.Name,
                                        EnterOffsetTimestamp = (uint)(evt.TimestampTicks - requestStartTimestamp).Clamp(0, __totalTracingTimeMs),
                                        Type = evt.Type,
                                        Tags = evt.Tags,
                                    });
                                }
                            }

                            // Copy over the activity tree which should have been collected by the OpenTelemetry SDK
                            List<PhotonTraceInfo.ActivityInfo>? traceActivities = null;
                            if (loggerCtx.Activities != null && loggerCtx.Activities.Count > 0)
                            {
                                traceActivities = new List<PhotonTraceInfo.ActivityInfo>(loggerCtx.Activities.Count);

                                foreach (var actvt in loggerCtx.Activities)
                                {
                                    // Sanitize potentially massive params
                                    if (actvt.Tags != null)
                                    {
                                        // Tags pass through removeSensitiveTags. A db.statement
                                        // longer than 1024 characters is cut down by Clamp with a
                                        // "... (string truncated)" suffix.
                                        removeSensitiveTags(actvt.Tags);

                                        if (actvt.Tags.TryGetValue("db.statement", out var _dbStmt) && _dbStmt.ToString().Length > 1024)
                                        {
                                            actvt.Tags["db.statement"] = _dbStmt.ToString().Clamp(1024, "... (string truncated)");
                                        }
                                    }

                                    // The activity offset is relative to the request start and
                                    // clamped like the events. Its duration is in ticks, clamped
                                    // to the uint range.
                                    var actinfo = new PhotonTraceInfo.ActivityInfo
                                    {
                                        Name = actvt.Name,
                                        EnterOffsetTimestamp = (actvt.TimestampTicks - requestStartTimestamp).Clamp(0, __totalTracingTimeMs),
                                        Duration = (actvt.Duration.Ticks).Clamp(0, uint.MaxValue),
                                        Tags = actvt.Tags,
                                    };

                                    // An activity's nested events use the same request-relative,
                                    // clamped offsets as the top-level events.
                                    if (actvt.Events != null && actvt.Events.Count > 0)
                                    {
                                        actinfo.Events = new List<PhotonTraceInfo.EventInfo>(actvt.Events.Count);

                                        foreach (var evt in actvt.Events)
                                        {
                                            actinfo.Events.Add(new PhotonTraceInfo.EventInfo
                                            {
                                                Name = evt.Name,
                                                EnterOffsetTimestamp = (evt.TimestampTicks - requestStartTimestamp).Clamp(0, __totalTracingTimeMs),
                                                Type = evt.Type,
                                                Tags = evt.Tags,
                                            });
                                        }
                                    }

                                    traceActivities.Add(actinfo);
                                }
                            }


                            // Prepare instrumentation log message
                            var tracemsg = new LogMsgBatch.LogMsg
                            {
                                PhotonId = loggerCtx._PhotonId,
                                ModuleName = loggerCtx.ModuleName,
                                ActionName = loggerCtx.ActionName,

                                LogLevel = LogLevel.Trace,
                                TimestampTicks = __responseEndTimestampTicks,
                                Flags = LogEntryFlags.HasTraceData,

                                ExitInfo = new LogMsgBatch.LogMsg.ExitInfoDescriptor
                                {
                                    TotalDuration = (uint)(__totalProcessingTicks / TimeSpan.TicksPerMillisecond)
                                },

                                State = new PhotonTraceInfo
                                {
                                    EnterTimestamp = requestStartTimestamp,
                                    ParentPhotonNonce = photonReq.ParentPhotonIdNonce,
                                    ProcessingDuration = __totalProcessingTicks,
                                    TotalDuration = __totalProcessingTicks,

                                    Events = traceEvents,
                                    Activities = traceActivities,
                                }.ToJSON()
                            };


                            // Submit Trace log
                            Registry.EntityLoggingService?.SubmitLog(Program.QuantumSpaceId, Program.ServiceName, tracemsg);
                        }
                    }


                    {
                        // Returns PhotonResponse cast to PhotonResponse, or null when that cast
                        // fails.
                        var photonResponse = actionCtx.PhotonResponse as PhotonResponse;
                        if (photonResponse != null)
                        {
                            photonResponse.Trim(); /* Trim excessive allocation of the response */
                        }
                        return photonResponse;

                    }

                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, not the exception object, and the same
                    // text is returned in the FiberErrorMsg.
                    sysLogger.LogError("Unhandled exception caught in Firefly.SrvHost OnRx(..) (" + ex.Message + ")");
                    return new FiberErrorMsg { Message = ("Unhandled exception caught in Firefly.SrvHost OnRx(..) (" + ex.Message + ")") };
                }
            }
            finally
            {
                now = DateTime.UtcNow;
                // Whole milliseconds since the start, with a floor of 1 and clamped to the uint
                // range. This runs on every exit, including the null and requeue returns.
                var __finalizedIntervalMs = (uint)Welbelio.Extensions.Clamp(Math.Max((now.Ticks - requestStartTimestamp) / TimeSpan.TicksPerMillisecond, 1), uint.MinValue, uint.MaxValue);

                Metrics_RequestDuration.AddSample(__finalizedIntervalMs);

                // Per-action counters and durations are updated only when an action was resolved.
                // Database time is sampled only when the request recorded a positive total.
                if (ai != null)
                {
                    Interlocked.Increment(ref ai.Metrics_RequestCounter);

                    ai.Metrics_RequestDuration.AddSample(__finalizedIntervalMs);
                }


                if (actionCtx != null && actionCtx.internalMetric_DB_ElapsedMS_Total > 0)
                {
                    Metrics_DBQueryDuration.AddSample(actionCtx.internalMetric_DB_ElapsedMS_Total);

                    if (ai != null)
                    {
                        ai.Metrics_DBQueryDuration.AddSample(actionCtx.internalMetric_DB_ElapsedMS_Total);
                    }
                }


                // Skipped entirely when a response body was handed to fiber streaming, so the
                // module instance, scope and cached request stream stay usable by the stream
                // callbacks.
                if (keepAction)
                {
                    try
                    {
                        if (moduleInstance != null)
                        {
                            // With a module instance, FinalizeRequest takes over cleanup.
                            // Otherwise the cached request stream and the scope are disposed here
                            // and PendingRequests is decremented.
                            await FinalizeRequest(moduleInstance);
                        }
                        else
                        {
                            if (actionReq?._cached_Stream != null)
                            {
                                await actionReq._cached_Stream.DisposeAsyncSafe();
                            }

                            // A scope from CreateAsyncScope is an AsyncServiceScope, which
                            // implements IAsyncDisposable, so it takes the asynchronous path.
                            // Errors from either form of disposal are swallowed, so the counter
                            // decrement still runs.
                            if (perRequestScope is IAsyncDisposable asyncDisp)
                            {
                                try
                                {
                                    await asyncDisp.DisposeAsync();
                                }
                                catch
                                {

                                }
                            }
                            else
                            {
                                try
                                {
                                    perRequestScope?.Dispose();
                                }
                                catch
                                {

                                }
                            }

                            Interlocked.Decrement(ref PendingRequests);
                        }
                    }
                    catch (Exception ex2)
                    {
                        // A failure anywhere in finalization only raises a debug assertion and
                        // does not change the message already being returned.
                        DebugEx.Assert(ex2, "Failed to properly dispose service scope");
                    }
                }
            }

        }

        #endregion
    }
}

#pragma warning restore CS1591
