/*
 * Helpers for the host's static Program: they merge response objects, persist and time out sticky
 * operations, report incidents, render views, pack RPC parameters, unwrap awaited action results,
 * switch the service into hold or shutdown, count response status codes and assemble middleware
 * lists per application. They share static state on Program, such as Operations, PendingRequests,
 * the shutdown lock and task, DepInj_ServiceProvider and the metrics counters. The middleware
 * builders call InitSigleton with DepInj_ServiceProvider, so the service provider has to be built
 * before they run. ShutDown and SetHoldMode start background work and return at once.
 */
using System.Collections.Frozen;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Lighthouse;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;
using Welbelio.Glow.SDK.Photons.Formatters;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    #region   Merge.../  Fiber


    /// <summary>
    /// Folds a later response into an earlier one in place. Flag fields are OR-ed, so flags set by
    /// either side stay set. Status, redirect, body, stream id and content type are overwritten
    /// even when the new value is null. Headers and cookies are merged by key, and on a clash the
    /// newer value wins.
    /// </summary>
    private static void merge(PhotonActionResponse previous, PhotonActionResponse changes)
    {
        // Merging an object into itself would change nothing, so the same instance is skipped.
        if (previous == changes) return;

        previous.ResponseFlags |= changes.ResponseFlags;
        previous.ActionResponseFlags |= changes.ActionResponseFlags;
        previous.StatusCode = changes.StatusCode;
        previous.RedirectUri = changes.RedirectUri;

        previous.BodyPayload = changes.BodyPayload;
        previous.BodyStreamId = changes.BodyStreamId;
        previous.ContentType = changes.ContentType;

        Dictionary<string, StringValues> headers = changes.Headers;
        if (headers?.Count > 0)
        {
            if (previous.Headers == null)
            {
                // When the earlier response has no headers yet, it takes the changes' dictionary
                // by reference, so later edits through either object affect both.
                previous.Headers = headers;
            }
            else
            {
                foreach (KeyValuePair<string, StringValues> h in headers)
                {
                    previous.Headers[h.Key] = h.Value;
                }
            }
        }
        Dictionary<string, Cookie> cookies = changes.Cookies;
        if (cookies?.Count > 0)
        {
            if (previous.Cookies == null)
            {
                // Cookies are handled the same way as headers: the dictionary is shared by
                // reference when the earlier response has none, otherwise entries are merged key
                // by key.
                previous.Cookies = cookies;
            }
            else
            {
                foreach (KeyValuePair<string, Cookie> c in cookies)
                {
                    previous.Cookies[c.Key] = c.Value;
                }
            }
        }
    }

    /// <summary>
    /// For interop responses every field is replaced outright. Nothing is accumulated, and null
    /// values from the changes do overwrite.
    /// </summary>
    private static void merge(IPhotonInteropResponse previous, IPhotonInteropResponse changes)
    {
        previous.StatusCode = changes.StatusCode;
        previous.MsgType = changes.MsgType;
        previous.Payload = changes.Payload;
        previous.PayloadStreamId = changes.PayloadStreamId;
    }
    #endregion

    #region   Update operation
    /// <summary>
    /// Persists a sticky operation's metadata and its saved user state through dbOperations under
    /// the operation's id. Returns false for a null instance, a blank id, a null packed header or
    /// any exception, and true once the write completes.
    /// </summary>
    private static async Task<bool> _updateOperation(StickyOperation? inst)
    {
        if (inst == null)
        {
            return false;
        }

        var id = inst.Id.Id;
        if (string.IsNullOrWhiteSpace(id))
        {
            return false;
        }

        try
        {
            // The base payload is MessagePack-packed metadata: id, parent id and completion flag.
            var BasePayload = new OperationInfoPacked()
            {
                ID = (string)inst.Id,
                ParentOperationID = (string)inst.ParentOperationId,
                OperationCompleted = inst.OperationCompleted,
            }.ToMsgPack();

            if (BasePayload == null)
            {
                return false;
            }

            byte[] UserPayload = null;

            using (MemoryStream memstream = new MemoryStream())
            {
                // The operation writes its state into a LimitedStream over a memory buffer. The
                // first limit passed is 50 MiB (52,428,800 bytes).
                using (var pipeStream = new LimitedStream(memstream, 50L * 1024 * 1024, long.MaxValue))
                {
                    await inst.OnSaveStateAsync(pipeStream);
                    // If nothing was written, UserPayload stays null, and that null is what gets
                    // stored.
                    if (memstream.Length > 0)
                    {
                        UserPayload = memstream.ToArray();
                    }
                }
            }

            var doc = await dbOperations.ReadObjectAsync<dbModel_OperationInfo>(id);
            // The first save records the assembly-qualified type name of the instance. Later saves
            // keep the stored id and type and replace only the two payloads.
            if (doc == null)
            {
                doc = new dbModel_OperationInfo
                {
                    OperationId = id,
                    OperationType = inst.GetType().AssemblyQualifiedName,
                    UserPayload = UserPayload,
                    BasePayload = BasePayload
                };
            }
            else
            {
                doc.BasePayload = BasePayload;
                doc.UserPayload = UserPayload;
            }

            await dbOperations.WriteObjectAsync(id, doc);

            return true;
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "[Service] Unhandled exception while updating Operation with id " + id);
            return false;
        }
    }
    #endregion

    #region   Report



    /// <summary>
    /// Logs an incident locally, then forwards it to IncidentReporting over the system fiber queue.
    /// The return value is the forwarder's result, or false if any step throws.
    /// </summary>
    internal static async Task<bool> Report(
        IncidentTypes type,
        string title,
        string description,
        object? data,
        string category,
        string? TargetUser = null,
        string? TargetModule = null,
        string? TargetAction = null,
        PhotonId TargetPhotonId = default,
        bool IsEntitySpecific = false,
        bool IsDeploymentIdSpecific = false
    )
    {
        try
        {
            // Severity is mapped by descending threshold: Fatal and above become Critical, then
            // Error, Warning and Information. Anything below Information stays at Debug.
            var logL = LogLevel.Debug;
            if (type >= IncidentTypes.Fatal)
            {
                logL = LogLevel.Critical;
            }
            else if (type >= IncidentTypes.Error)
            {
                logL = LogLevel.Error;
            }
            else if (type >= IncidentTypes.Warning)
            {
                logL = LogLevel.Warning;
            }
            else if (type >= IncidentTypes.Information)
            {
                logL = LogLevel.Information;
            }

            // When the data is an exception it goes to Log2 with the exception attached. Otherwise
            // only the title and description are logged.
            if (data is Exception _data)
            {
                sysLogger?.Log2(logL, _data, $"Incident report : {title}{Environment.NewLine}    {description}");
            }
            else
            {
                sysLogger?.Log(logL, $"Incident report : {title}{Environment.NewLine}    {description}");
            }

            return await IncidentReporting.Report
            (
                Registry.SystemFiberMQ,
                QuantumSpaceId,
                type,
                title,
                description,
                data,
                category,
                null,
                IsDeploymentIdSpecific ? DeploymentId : null,
                ServiceName,
                TargetModule,
                TargetAction,
                TargetPhotonId,
                null,
                IsEntitySpecific,
                null
            );
        }
        catch
        {
            return false;
        }
    }
    #endregion

    #region   General stuff (operations)

    /// <summary>
    /// Periodic sweep that calls OnTimeout on each live operation whose Expires time has passed.
    /// </summary>
    private static async ValueTask operationTimeoutPeriodicWork(CancellationToken cancellationToken)
    {
        // The time is read once, so every operation in one sweep is compared against the same
        // moment. Expires is compared with a UTC value.
        var now = DateTime.UtcNow;
        foreach (var (key, opInfo) in Operations)
        {
            try
            {
                var inst = opInfo?.Instance;
                // Operations that are already ending or completed, and those with no expiry, are
                // never timed out.
                if (inst != null && !inst.OperationEnding && !inst.OperationCompleted)
                {
                    if (inst.Expires.HasValue)
                    {
                        if (inst.Expires.Value < now)
                        {
                            await inst.OnTimeout();
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }

    #endregion

    #region   View rendering
    /// <summary>
    /// Renders a Razor view through the registered engine and returns the HTML.
    /// </summary>
    private static async Task<HtmlString> viewRenderer
    (
        IActionContext Context,
        string ViewName,
        object Model
    )
    {
        try
        {
            if (RazorEngine == null)
            {
                // A missing engine is thrown here so that it goes through the same log-and-rethrow
                // path as render errors.
                throw new Exception("Error! Either no views was found, razor engine not registered using .AddRazor() or engine failed to initialize");
            }

            return (HtmlString)await RazorEngine.CompileRenderAsync(Context, ViewName, Model, false, null, null, false);
        }
        catch (Exception e)
        {
            // The real error is logged only on the action context's logger. The caller gets a new
            // exception that carries just the view name.
            Context?.Logger?.LogError(e, $"Could not render view {ViewName}");
            throw new Exception($"Failed to render view {ViewName}");
        }
    }
    #endregion

    #region RPC stuff

    /// <summary>
    /// Joins the three parts with slashes, e.g. ("ex", "rk", "abc") becomes "ex/rk/abc".
    /// </summary>
    private static string buildRpcCacheKey(string exchangeName, string routingKey, string requestCacheKey)
    {
        return $"{exchangeName}/{routingKey}/{requestCacheKey}";
    }

    /// <summary>
    /// Turns the parallel Keys, Values and Types arrays of an anonymous API message into the
    /// request's Parameters dictionary. Any existing Parameters are replaced. A null request or
    /// message does nothing.
    /// </summary>
    private static void PackAnonymousApiMsg(PhotonInteropRequest? req, AnonymousApiMsg? msg, InteropSerializers serializer)
    {
        if (req is null || msg is null)
        {
            return;
        }

        int keysLen = msg.Keys?.Length ?? 0;
        int valuesLen = msg.Values?.Length ?? 0;
        int typesLen = msg.Types?.Length ?? 0;
        // The loop runs to the longer of keys and values. Missing entries, and types past the end
        // of Types, become null.
        int len = Math.Max(keysLen, valuesLen);

        var dic = req.Parameters = new Dictionary<string, PhotonInteropRequest.PackedKeyValue>();
        for (int i = 0; i < len; i++)
        {
            string key = (i < keysLen ? msg.Keys[i] : null);
            object value = (i < valuesLen ? msg.Values[i] : null);
            Type type = (i < typesLen ? msg.Types[i] : null);

            var packed = new PhotonInteropRequest.PackedKeyValue()
            {
                Type = type
            };
            // Null, string and CLR primitive values are stored as-is. Decimal is not a primitive,
            // so it goes through the serializer.
            if (value is null || value is string || value.GetType().IsPrimitive)
            {
                packed.PrimitiveValue = value;
                packed.Flags |= PhotonInteropRequest.PackedKeyValue.eFlags.IsPrimitive;
            }
            else if (value is JsonElement)
            {
                packed.PrimitiveValue = value;
                packed.Flags |= PhotonInteropRequest.PackedKeyValue.eFlags.IsJsonElement;
            }
            else if (serializer == InteropSerializers.MessagePack)
            {
                packed.PackedValue = value.ToMsgPackUnsafe();
                packed.Flags |= PhotonInteropRequest.PackedKeyValue.eFlags.IsPacked;
            }
            else if (serializer == InteropSerializers.Json)
            {
                packed.PackedValue = value.ToJSON2Unsafe();
                packed.Flags |= PhotonInteropRequest.PackedKeyValue.eFlags.IsJsonElement;
            }
            else
            {
                throw new Exception("Unknown interop serializer");
            }

            // Entries without a key are named by index, e.g. index 2 becomes "$2$". Duplicate keys
            // keep the last value.
            dic[key ?? $"${i}$"] = packed;
        }
    }

    /// <summary>
    /// Awaits a method's return value when it is a Task and returns its result. Non-Task values are
    /// returned unchanged.
    /// </summary>
    private static async ValueTask<object?> extractResultFromTask(object? methodRet, PropertyInfo? OutputModelFromGenericTaskGetter)
    {
        if (methodRet is not Task)
        {
            return methodRet;
        }

        // Task<T> is a class, not a variant interface, so a Task<string> does not match
        // Task<object>. Each known result type therefore needs its own case.
        switch (methodRet)
        {
            case Task<byte[]> utask_bytearray:
                methodRet = await utask_bytearray.ConfigureAwait(false);
                break;

            case Task<Stream> utask_Stream:
                methodRet = await utask_Stream.ConfigureAwait(false);
                break;

            case Task<StringWithContentType> utask_str:
                methodRet = await utask_str.ConfigureAwait(false);
                break;

            case Task<string> utask_str2:
                methodRet = await utask_str2.ConfigureAwait(false);
                break;

            case Task<HttpStatusCode> utask_HttpStatusCode:
                methodRet = await utask_HttpStatusCode.ConfigureAwait(false);
                break;

            case Task<PhotonActionResponse> utask_response:
                methodRet = await utask_response.ConfigureAwait(false);
                break;

            case Task<IPhotonActionResponse> utask_response2:
                methodRet = await utask_response2.ConfigureAwait(false);
                break;

            case Task<object> utask_object:
                methodRet = await utask_object.ConfigureAwait(false);
                break;

            // Any other task is awaited, then its result is read through the supplied reflected
            // property. A null property gives null.
            case Task taskGeneric:
                {
                    await taskGeneric;
                    methodRet = OutputModelFromGenericTaskGetter?.GetValue(taskGeneric);
                    if (taskGeneric.IsFaulted && taskGeneric.Exception is not null)
                    {
                        throw taskGeneric.Exception;
                    }

                    break;
                }
        }

        return methodRet;
    }
    #endregion
    #region   Service State ..

    /// <summary>
    /// Moves a running service into Holding and returns straight away. Stopping runs in the
    /// background.
    /// </summary>
    public static void SetHoldMode()
    {
        try
        {
            var service = serviceInfo.ServiceMain;
            if (service != null)
            {
                // Only the Running state is acted on, so repeated calls or calls in any other
                // state do nothing.
                if (service._State == FireflyServiceStates.Running)
                {
                    ConsoleWriteLine("Putting service into hold mode (pre-stop)");
                    service._State = FireflyServiceStates.Holding;

                    // The job service stops first, then the state machine, then the service's
                    // OnHoldingMode hook. Each step swallows its own errors so that later steps
                    // still run.
                    TaskEx.RunSafe2((Func<Task>)(async () =>
                    {
                        try { await ((AppJobService)DepInj_ServiceProvider.GetRequiredService<IAppJobService>()).StopAsync(); } catch { }
                        try { await ((AppStateMachineService)DepInj_ServiceProvider.GetRequiredService<IAppStateMachineService>()).StopAsync(); } catch { }
                        try { await service.OnHoldingMode(); } catch { }
                    }), true).IgnoreWarning();
                }
            }
        }
        catch (Exception ex)
        {
            DebugEx.TraceError(ex, "Error while switching to HOLD mode (pre-stop)");
        }
    }

    // Wait for all requests to finish
    private static async Task WaitForPendingRequestCompletion()
    {
        // Polls PendingRequests once a second with no upper time limit, and finishes as soon as
        // the count is zero or below.
        for (; ; )
        {
            if (PendingRequests <= 0)
            {
                break;
            }

            await Task.Delay(1000);
        }
    }

    /// <summary>
    /// Picks the environment name from the first non-null source. First the service-specific
    /// variable (for ServiceName "orders", FIREFLY_ORDERS_ENVIRONMENT), then the hologram's trimmed
    /// EnvironmentName, then FIREFLY_ENVIRONMENT. Last comes Production for production quantum
    /// spaces and Development otherwise.
    /// </summary>
    private static string? getEnvironmentNameFromHologram(SDK.Hologram? holo)
    {
        bool isProd = holo?.QuantumSpaceType == SDK.QuantumSpaceTypes.Production;

        return Environment.GetEnvironmentVariable($"FIREFLY_{ServiceName?.ToUpperInvariant()}_ENVIRONMENT")
            ?? holo?.EnvironmentName?.TrimOrNull()
            ?? Environment.GetEnvironmentVariable("FIREFLY_ENVIRONMENT")
            ?? (isProd ? Environments.Production : Environments.Development) ?? Environments.Development;
    }
    #endregion

    #region Request metrics, shutdown and helpers

    private static void AddRequestStatusSample(HttpStatusCode StatusCode)
    {
        AddRequestStatusSample((int)StatusCode);
    }

    /// <summary>
    /// Counts a response into one of four global buckets. 2xx, 4xx and 5xx have their own counters.
    /// Everything else, such as 1xx, 3xx (e.g. 302) or 0, goes to the 000 counter. Interlocked
    /// keeps the counts correct under concurrent requests.
    /// </summary>
    private static void AddRequestStatusSample(int StatusCode)
    {
        if (200 <= StatusCode && StatusCode <= 299)
        {
            Interlocked.Increment(ref Metrics_ResponseStatusCodes_2xx);
        }
        else if (400 <= StatusCode && StatusCode <= 499)
        {
            Interlocked.Increment(ref Metrics_ResponseStatusCodes_4xx);
        }
        else if (500 <= StatusCode && StatusCode <= 599)
        {
            Interlocked.Increment(ref Metrics_ResponseStatusCodes_5xx);
        }
        else
        {
            Interlocked.Increment(ref Metrics_ResponseStatusCodes_000);
        }
    }

    private static void AddRequestStatusSample(ActionInfo actionInfo, HttpStatusCode StatusCode)
    {
        AddRequestStatusSample(actionInfo, (int)StatusCode);
    }

    /// <summary>
    /// Same bucketing as the global counter, but it increments the counters on the given action.
    /// </summary>
    private static void AddRequestStatusSample(ActionInfo actionInfo, int StatusCode)
    {
        if (200 <= StatusCode && StatusCode <= 299)
        {
            Interlocked.Increment(ref actionInfo.Metrics_ResponseStatusCodes_2xx);
        }
        else if (400 <= StatusCode && StatusCode <= 499)
        {
            Interlocked.Increment(ref actionInfo.Metrics_ResponseStatusCodes_4xx);
        }
        else if (500 <= StatusCode && StatusCode <= 599)
        {
            Interlocked.Increment(ref actionInfo.Metrics_ResponseStatusCodes_5xx);
        }
        else
        {
            Interlocked.Increment(ref actionInfo.Metrics_ResponseStatusCodes_000);
        }
    }

    /// <summary>
    /// Initiate stopping process of the service
    /// </summary>
    /// <param name="waitForShutdownStartedByOthers">
    ///     If the shutdown process has already started
    ///     and this flag is set to FALSE, true is returned (not waiting for the already started shutdown to finish)
    ///     
    ///     Default = TRUE (wait for ShutDown to finish)
    /// </param>
    /// <returns>
    ///     if param <paramref name="waitForShutdownStartedByOthers"/> is set and shutdown is in progress by others, that task object is returned
    ///     Otherwhise a task that indicates the status of the shutdown that we initiate is returned
    /// </returns>
    public static Task<bool> ShutDown(bool waitForShutdownStartedByOthers = true)
    {
        // The lock makes sure only one caller starts _doStopAsync. Every later caller sees
        // IsShuttingDown.
        lock (shutdownLocker)
        {
            if (IsShuttingDown)
            {
                //waiting task already started
                return waitForShutdownStartedByOthers ? _shutDownTask : Task.FromResult(true);
            }

            IsShuttingDown = true;
            return _shutDownTask = _doStopAsync(CancellationToken.None).AsTask();
        }
    }

    /// <summary>
    /// Recursively records every configuration section under its colon-joined path, e.g.
    /// "Logging:LogLevel:Default".
    /// </summary>
    internal static void flattenConfiguration(string parent, IConfiguration section, IDictionary<string, IConfigurationSection> lookup, int depth)
    {
        // Recursion stops at depth 20, and a null section adds nothing.
        if (section != null && depth < 20)
        {
            foreach (IConfigurationSection child in section.GetChildren())
            {
                if ((child != null) && (child.Key != null))
                {
                    // With a null parent the separator is also null, so top-level keys get no
                    // prefix. A repeated path overwrites the earlier entry.
                    string text = parent + ((parent == null) ? null : ":") + child.Key;
                    lookup[text] = child;
                    flattenConfiguration(text, child, lookup, depth + 1);
                }
            }
        }
    }

    /// <summary>
    /// For each application, keeps the middleware whose attribute type is unset or present on the
    /// module, and attaches that module's attributes as IMiddlewareMetadata. Every app gets an
    /// entry, so null is returned only when apps is empty.
    /// </summary>
    internal static Dictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> buildModuleMiddlewares(List<GlowApplication> apps, Dictionary<Type, List<Attribute>> moduleGroupedAttributes)
    {
        var appMiddlewares = new Dictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>();
        foreach (GlowApplication app in apps)
        {
            var list = new List<MiddlewareRuntimeDescriptor>();
            foreach (MiddlewareDescriptor classMiddleware in app._Middleware)
            {
                List<Attribute> value = null;
                if (classMiddleware.AttributeType == null || moduleGroupedAttributes.TryGetValue(classMiddleware.AttributeType, out value))
                {
                    var metadata = ((value != null && value.Any())
                        ? value.As<IMiddlewareMetadata>().ToList().AsReadOnly()
                        : EmptyMetadataList);

                    list.Add(new MiddlewareRuntimeDescriptor(
                        classMiddleware.Type,
                        metadata,
                        classMiddleware.HasOptions,
                        classMiddleware.Options,
                        classMiddleware.Scope
                    ));
                }
            }
            foreach (MiddlewareRuntimeDescriptor middleware in list)
            {
                if (middleware.Scope == MiddlewareScope.Singleton)
                {
                    // Singleton middleware is created here from DepInj_ServiceProvider, so the
                    // provider must already be built.
                    middleware.InitSigleton(DepInj_ServiceProvider);
                }
            }

            // Dictionary.Add throws if the same application appears twice in apps.
            appMiddlewares.Add(app, list);
        }
        if (appMiddlewares.Count <= 0)
        {
            return null;
        }

        return appMiddlewares;
    }

    /// <summary>
    /// Builds per-action middleware lists. Action-level attributes are looked up first and
    /// module-level ones after, so action attributes take precedence.
    /// </summary>
    internal static Dictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> buildActionMiddlewares(List<GlowApplication> apps, FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> moduleMiddlewares, Dictionary<Type, List<Attribute>> actionGroupedAttributes, Dictionary<Type, List<Attribute>> moduleGroupedAttributes)
    {
        var appMiddlewares = new Dictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>();
        foreach (GlowApplication app in apps)
        {
            var list = new List<MiddlewareRuntimeDescriptor>();
            foreach (MiddlewareDescriptor classMiddleware in app._Middleware)
            {
                List<Attribute> value = null;
                if (classMiddleware.AttributeType == null || actionGroupedAttributes.TryGetValue(classMiddleware.AttributeType, out value) || moduleGroupedAttributes.TryGetValue(classMiddleware.AttributeType, out value))
                {
                    var metadata = ((value != null && value.Any())
                        ? value.As<IMiddlewareMetadata>().ToList().AsReadOnly()
                        : EmptyMetadataList);

                    list.Add(new MiddlewareRuntimeDescriptor(classMiddleware.Type, metadata, classMiddleware.HasOptions, classMiddleware.Options, classMiddleware.Scope));
                }
            }
            foreach (MiddlewareRuntimeDescriptor middleware in list)
            {
                if (middleware.Scope == MiddlewareScope.Singleton)
                {
                    middleware.InitSigleton(DepInj_ServiceProvider);
                }
            }
            // A list that has entries with metadata is used for the action. Otherwise the module's
            // list for that app is used. If neither exists, the app is left out.
            if (list.Count > 0 && list.Any((MiddlewareRuntimeDescriptor kv) => kv.Metadata != null))
            {
                appMiddlewares.Add(app, list);
            }
            else
            {
                if (moduleMiddlewares.TryGetValue(app, out var moduleList))
                {
                    appMiddlewares.Add(app, moduleList);
                    continue;
                }
            }
        }
        // Returns null instead of an empty dictionary when no application ended up with
        // middleware.
        if (appMiddlewares.Count <= 0)
        {
            return null;
        }

        return appMiddlewares;
    }

    /// <summary>
    /// Sets detector settings only for supplied values. Threshold is clamped to 0–1 and sensitivity
    /// to 0–100. A null detector or null value leaves things unchanged.
    /// </summary>
    internal static void configureAnomalyDetector(IAnomalyDetector detector, float? threshold, float? sensitivity)
    {
        if (detector != null)
        {
            if (threshold.HasValue)
            {
                detector.Threshold = threshold.Value.Clamp(0f, 1f);
            }

            if (sensitivity.HasValue)
            {
                detector.Sensitivity = sensitivity.Value.Clamp(0f, 100f);
            }
        }
    }

    /// <summary>
    /// Strips five fixed tag keys. Keys that are not present are ignored by Dictionary.Remove.
    /// </summary>
    internal static void removeSensitiveTags(Dictionary<string, object> tags)
    {
        tags.Remove("thread.id");
        tags.Remove("db.connection_id");
        tags.Remove("net.transport");
        tags.Remove("net.peer.ip");
        tags.Remove("net.peer.name");
    }

    /// <summary>
    /// For requests flagged LargeResponse, copies the inner response's Server-Timing values onto
    /// the outer response. When the outer response has none yet, it gets a headers dictionary from
    /// the case-insensitive formatter.
    /// </summary>
    internal static void mergeServerTimingHeader(ActionContext actionCtx, Welbelio.Glow.SDK.Fiber.FiberMsg rsp)
    {
        if (actionCtx?.PhotonRequest is PhotonRequest { RayFlags: var rayFlags } && (rayFlags & RayFlags.LargeResponse) == RayFlags.LargeResponse && actionCtx.PhotonResponse is PhotonResponse outerResponse && rsp is PhotonResponse { Headers: var innerHeaders } && innerHeaders != null && innerHeaders.TryGetValue("Server-Timing", out StringValues innerServerTiming))
        {
            var headers = outerResponse.Headers ?? (outerResponse.Headers = CaseInsensitiveStringValueRecyclableDictionaryFormatter.GetObject());
            StringValues serverTimingValues = headers.TryGetOrDefault("Server-Timing");

            // Existing outer values are kept and the inner ones are appended. For example, outer
            // "db;dur=5" plus inner "app;dur=12" gives two values.
            serverTimingValues = StringValues.Concat(serverTimingValues, innerServerTiming);
            headers["Server-Timing"] = serverTimingValues;
        }
    }

    /// <summary>
    /// A type passes if it or a base type carries SafeTypeAttribute, or if it appears in the
    /// optional allowed set. A null type never passes.
    /// </summary>
    internal static bool _isSafeType(Type type, ISet<Type> AllowedReturnTypes)
    {
        if (type == null)
        {
            return false;
        }

        return type.IsDefined(typeof(SafeTypeAttribute), inherit: true) || (AllowedReturnTypes != null && AllowedReturnTypes.Contains(type));
    }
    #endregion
}
