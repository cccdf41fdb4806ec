/*
 * Converts a remote service's reply into a typed return value and runs the lifecycle of sticky
 * operations. _getInteropReturn rejects null, error and packed-exception replies, opens an inbound
 * FiberMQ stream when the reply names one, then picks a deserialization type from the declared
 * return type and the reported message type, admitting other types mostly through _isSafeType
 * checks against AllowedReturnTypes. __StartOperationCB builds instances with
 * CreateOperationInstance, which is gated by the per-type cache in GetOperationTypeInfo, calls
 * OnStart, records the id in the app cache and adds the entry to Operations. EndOperationCB undoes
 * these steps and deletes the persisted record. _restoreOperations reloads persisted operations,
 * relinks parents to children and re-registers each through __StartOperationCB without calling
 * OnStart.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime;
using System.Runtime.Loader;
using System.Security.Claims;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Serialization;

using AspStaticFiles = Microsoft.AspNetCore.StaticFiles;

using MsOptions = Microsoft.Extensions.Options;
using MsOptionsFactory = Microsoft.Extensions.Options.Options;
using System.Text;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using System.Runtime.InteropServices;
using Microsoft.Extensions.Configuration;
using Welbelio.Glow.SDK.AspAdapter;
using System.Collections;
using System.Buffers.Text;
using Microsoft.Extensions.Http;
using Welbelio.Glow.Base.Entities;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.API.Internal.Photon;
using Welbelio.Glow.SDK.Firefly.Helpers;
using Microsoft.Extensions.FileProviders;
using Welbelio.Glow.SDK.Firefly.ApiExplorer;


namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

#pragma warning disable CS0618

public static partial class Program
{

    #region INTEROP RETURN VALUE PROCESSOR

    /// <summary>
    /// Produces the value a caller of declared type retType receives, or throws. Checks run in a
    /// fixed order: missing reply, transport error, packed remote exception, the interop response
    /// itself, its optional stream, payload unpacking, and last the status code. OnError always
    /// sees an exception before the PhotonRemoteException that carries it is thrown.
    /// </summary>
    private static async Task<object?> _getInteropReturn(IServiceProvider services, Type retType, bool IncludeRemoteExceptions, Action<IPhotonException>? OnError, FiberMsg? ret, ISet<Type>? AllowedReturnTypes, CancellationToken cancellationToken = default)
    {
        object? unpackedDto = null;       

        if (ret == null)
        {
            // A null reply is reported as a local 500, while a FiberErrorMsg below becomes a
            // gateway failure carrying the transport's message.
            throw PhotonException.InternalServerError.WithMessage("Null response");
        }

        if (ret is FiberErrorMsg eret)
        {
            throw PhotonException.BadGateway.WithMessage(eret.Message);
        }

        if (ret is PhotonExceptionPacked pex)
        {
            // A packed status of zero is replaced by 550, so the remote exception carries a
            // nonzero code; for example 0 gives 550, while 404 stays 404.
            HttpStatusCode sc = (HttpStatusCode)(pex.StatusCode == 0 ? 550 : pex.StatusCode);
            // Remote cancellation is rethrown as its own exception type, whatever
            // IncludeRemoteExceptions and OnError are.
            if (pex.Flags.HasFlag(PhotonExceptionPacked.eFlags.IsOperationCancelledException))
            {
                throw new PhotonRemoteOperationCancelledException(ret?.GetEntityId(), ret?.GetEntityType(), sc, pex.ErrorMessage, null);
            }
            else if (IncludeRemoteExceptions == false && OnError == null)
            {
                // With no handler and remote details not wanted, the packed exception is never
                // unpacked; only its status and message travel.
                throw new PhotonRemoteException(ret?.GetEntityId(), ret?.GetEntityType(), sc, pex.ErrorMessage);
            }
            else
            {
                // Unpacking happens only on this path, so both OnError and the inner exception
                // receive the full remote exception object.
                PhotonException pe = pex.UnPack();
                OnError?.Invoke(pe);
                throw new PhotonRemoteException(ret?.GetEntityId(), ret?.GetEntityType(), sc, pex.ErrorMessage, pe);
            }
        }

        // Past this check every reply is a PhotonInteropResponse; anything else is treated as a
        // gateway failure.
        if (ret is not PhotonInteropResponse ret_interop)
        {
            throw PhotonException.BadGateway.WithMessage("Null PhotonInteropResponse");
        }
        else if (ret_interop.ResponseFlags.HasFlag(PhotonResponse.PhotonResponseFlags.NoPhotonResponse))
        {
            // The remote endpoint did not send back a response, and the PhotonResponse instance is the default one
            PhotonResponse? presp = ActionContext.CurrentActionContext?.Value?.PhotonResponse as PhotonResponse;
            // Only set when an ambient action context holds a PhotonResponse; the flag is OR'ed
            // in, so flags already on that response are kept.
            if (presp != null)
            {
                presp.ResponseFlags |= PhotonResponse.PhotonResponseFlags.NoPhotonResponse;
            }
        }

        // retType is checked only after the reply checks, so a remote exception is still reported
        // when no return type was given.
        if (retType == null)
        {
            throw PhotonException.InternalServerError.WithMessage("Null Return Type");
        }

        if (ret_interop.PayloadStreamId != null)
        {
            bool isRetTypeStream = typeof(Stream).IsAssignableFrom(retType);
            bool isRetTypeIsIAsyncEnumerable = retType.IsIAsyncEnumerable(out Type? retTypeIAsyncEnumerableInnerType);
            bool isStreamingPayload = ret_interop.InteropResponseFlags.HasFlag(PhotonInteropResponse.PhotonInteropResponseFlags.MessageStreamed);

            // A stream id is accepted only when the whole message was streamed or the caller
            // expects Stream or IAsyncEnumerable<T>; a stream reply with retType int and no
            // MessageStreamed flag fails here.
            if (!isStreamingPayload && !(isRetTypeStream || isRetTypeIsIAsyncEnumerable))
            {
                throw PhotonException.ExpectationFailed.WithMessage("Did not received a Stream/IAsyncEnumerable as expected.");
            }

            // The channel is opened inbound with the announced payload length; a null stream means
            // no channel could be set up.
            Stream? stream = await Registry.FiberMQ.CreateStream(ret_interop.PayloadStreamId, StreamingDirection.In, cancellationToken, null, ret_interop.PayloadStreamLength).ConfigureAwait(false);

            if (stream == null)
            {
                throw PhotonException.BadGateway.WithMessage("Could not establish streaming channel with remote service");
            }

            // The stream is read fully into Payload and disposed, so the bytes go through the
            // normal unpacking below as if they had come inline.
            if (isStreamingPayload)
            {
                await using (stream)
                {
                    ret_interop.Payload = await stream.ReadAllAsync(cancellationToken);
                }
                /* do NOT exit as the Payload needs unwrapping */
            }
            else if (isRetTypeStream)
            {
                // The open stream itself becomes the result and is not disposed here, so the
                // caller owns it; a non-null unpackedDto also skips payload unpacking.
                unpackedDto = stream;
            }
            else if (isRetTypeIsIAsyncEnumerable)
            {   // receiving an IAsyncEnumerable<{type}>

                // The reader type is closed over the T found in IAsyncEnumerable<T> above and
                // given the stream and the service provider; its GetIterator result is what the
                // caller receives.
                AsyncIteratorInteropStreamReader? proxyIteratorFactory = Activator.CreateInstance(typeof(AsyncIteratorInteropStreamReader<>).MakeGenericType(retTypeIAsyncEnumerableInnerType!), stream, services) as AsyncIteratorInteropStreamReader;
                unpackedDto = proxyIteratorFactory?.GetIterator();
            }
            else
            {
                throw PhotonException.InternalServerError.WithMessage("Could not handle response. (unknown intent)");
            }
        }

        // The first matching branch wins: a string message type is decoded as UTF-8 whatever
        // retType is, then an exact type match, Nullable<T>, object, assignable or collection
        // shapes, and a reply with no MsgType yields the raw payload bytes.
        if (unpackedDto == null)
        {
            if (ret_interop.MsgType == typeof(string))
            {
                unpackedDto = ret_interop.Payload == null ? null : Encoding.UTF8.GetString(ret_interop.Payload);
            }
            else if (ret_interop.MsgType == retType)
            {
                unpackedDto = _deserializePayload(ret_interop.Payload, retType, ret_interop.InteropResponseFlags);
            }
            else if (retType.IsNullable())
            {
                // Example: retType int? with MsgType int takes the exact-underlying branch; a null
                // MsgType or payload yields null.
                Type underlyingType = Nullable.GetUnderlyingType(retType)!;

                if (ret_interop.MsgType == null || ret_interop.Payload == null)
                {   // retType is Nullable and expects null or but remote returned null dto
                    unpackedDto = null;
                }
                else if (ret_interop.MsgType == underlyingType)
                {   // retType is Nullable and expects ret_interop.MsgType which is exact type.
                    unpackedDto = _deserializePayload(ret_interop.Payload, underlyingType, ret_interop.InteropResponseFlags);
                }
                else if (ret_interop.MsgType != null && underlyingType.IsAssignableFrom(ret_interop.MsgType) && _isSafeType(ret_interop.MsgType, AllowedReturnTypes))
                {   // retType is Nullable and expects something base of ret_interop.MsgType.
                    // A subtype of the underlying type is deserialized as the reported subtype
                    // only when _isSafeType admits it.
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else
                {
                    throw PhotonException.ExpectationFailed.WithMessage($"Invalid response type : {ret_interop.MsgType}");
                }
            }
            else if (retType == typeof(object))
            {   // retType is an object and photon peer returned ret_interop.MsgType
                // With retType object the reported type is used only when _isSafeType admits it;
                // otherwise the bytes are read loosely according to their serializer flag.
                if (ret_interop.MsgType == null || ret_interop.Payload == null)
                {
                    unpackedDto = null;
                }
                else if (_isSafeType(ret_interop.MsgType, AllowedReturnTypes))
                {
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (ret_interop.InteropResponseFlags.HasFlag(PhotonInteropResponse.PhotonInteropResponseFlags.MsgPack))
                {   // try to figure out on our own since remote is reporting something that is not allowed

                    // The MsgPack bytes are rewritten as JSON and read by System.Text.Json as
                    // object, which yields a JsonElement rather than an instance of the reported
                    // type.
                    string? diagnose = ret_interop.Payload?.FromMsgPackToJson();
                    unpackedDto = diagnose == null ? null : JsonSerializer.Deserialize<object>(diagnose);

                }
                else if (ret_interop.InteropResponseFlags.HasFlag(PhotonInteropResponse.PhotonInteropResponseFlags.Json))
                {
                    unpackedDto = ret_interop.Payload == null ? null : JsonSerializer.Deserialize<object>(ret_interop.Payload);
                }
                else
                {
                    // With neither MsgPack nor Json flagged there is no way to read a disallowed
                    // type, so the reply is rejected.
                    throw new Exception("Unknown interop response serializer (2)");
                }
            }
            else if (ret_interop.MsgType != null)
            {
                // The reported type is used directly only if it is retType or derives from it and
                // passes _isSafeType. The shape branches below accept a matching element type
                // alone, and otherwise require the element type to pass _isSafeType and the
                // container to be concrete or pass it too. Example: retType IList<Foo> with
                // MsgType List<Foo> that fails _isSafeType still passes the list branch because
                // the element types are equal.
                if (retType.IsAssignableFrom(ret_interop.MsgType) && _isSafeType(ret_interop.MsgType, AllowedReturnTypes))
                {
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (retType.IsIQueryable(out Type? retTypeInnerType)
                    && ret_interop.MsgType.IsIEnumerable(out Type? payloadTypeInnerType)
                    && (retTypeInnerType == payloadTypeInnerType || _isSafeType(payloadTypeInnerType, AllowedReturnTypes))
                )
                {   // payload is a IEnumerable<> and return type is IQueryable<>
                    // The sequence is deserialized as its reported type and wrapped with LINQ's
                    // AsQueryable, so an IQueryable<T> result is served from an in-memory
                    // sequence; this test runs before the list branches.
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags) as IEnumerable;
                    unpackedDto = (unpackedDto as IEnumerable)?.AsQueryable();
                }
                else if (retType.IsList(out Type? retTypeDictKeyType) && ret_interop.MsgType.IsList(out Type? payloadTypeDictKeyType)
                    && (retTypeDictKeyType == payloadTypeDictKeyType || (_isSafeType(payloadTypeDictKeyType, AllowedReturnTypes) && (ret_interop.MsgType.IsConcreteList() || _isSafeType(ret_interop.MsgType, AllowedReturnTypes))))
                )
                {   // payload is list and return type is a list (where do not exactly mach)
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (retType.IsSet(out retTypeDictKeyType) && ret_interop.MsgType.IsSet(out payloadTypeDictKeyType)
                    && (retTypeDictKeyType == payloadTypeDictKeyType || (_isSafeType(payloadTypeDictKeyType, AllowedReturnTypes) && (ret_interop.MsgType.IsConcreteSet() || _isSafeType(ret_interop.MsgType, AllowedReturnTypes))))
                )
                {   // payload is set and return type is a set (where do not exactly mach)
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (retType.IsCollection(out retTypeDictKeyType) && ret_interop.MsgType.IsCollection(out payloadTypeDictKeyType) 
                    && (retTypeDictKeyType == payloadTypeDictKeyType || (_isSafeType(payloadTypeDictKeyType, AllowedReturnTypes) && (ret_interop.MsgType.IsConcreteCollection() || _isSafeType(ret_interop.MsgType, AllowedReturnTypes))))
                )
                {   // payload is collection and return type is collection (where do not exactly mach)
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (retType.IsDictionary(out Type? retTypeDictValueType, out retTypeDictKeyType) && ret_interop.MsgType.IsDictionary(out Type? payloadTypeDictValueType, out payloadTypeDictKeyType) 
                    && (retTypeDictValueType == payloadTypeDictValueType || _isSafeType(payloadTypeDictValueType, AllowedReturnTypes))
                    && (retTypeDictKeyType == payloadTypeDictKeyType || _isSafeType(payloadTypeDictKeyType, AllowedReturnTypes))
                    && (ret_interop.MsgType.IsConcreteDictionary() || _isSafeType(ret_interop.MsgType, AllowedReturnTypes))
                )
                {   // payload is dictionary but return type is dictionary (where do not exactly mach)
                    // For dictionaries, key and value types must each match or pass _isSafeType,
                    // and the container must always be concrete or pass it, even when both element
                    // types match.
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else if (retType.IsIEnumerable(out Type? retTypeIEnumerableType) 
                    && ret_interop.MsgType.IsIEnumerable(out Type? payloadTypeInnerTypeIEnumerable)
                    && (retTypeIEnumerableType == payloadTypeInnerTypeIEnumerable || _isSafeType(payloadTypeInnerTypeIEnumerable, AllowedReturnTypes))
                    && (ret_interop.MsgType.IsConcreteList() || _isSafeType(ret_interop.MsgType, AllowedReturnTypes))
                )
                {   // payload is IEnumerable<> and return type is IEnumerable<>
                    // Even with matching element types, the IEnumerable<T> fallback requires the
                    // container to be a concrete list or to pass _isSafeType.
                    unpackedDto = _deserializePayload(ret_interop.Payload, ret_interop.MsgType!, ret_interop.InteropResponseFlags);
                }
                else
                {
                    throw PhotonException.Forbidden.WithMessage($"Deserialization forbidden (not marked with [SafeType]) for derived type : {ret_interop.MsgType} ");
                }
            }
            else
            {
                unpackedDto = ret_interop.Payload;
            }
        }

        // A non-OK status still has its payload unpacked first, so the error body rides on the
        // PhotonException; for example, 404 gives "Remote endpoint returned with
        // StatusCode=NotFound(404)".
        if (ret_interop.StatusCode != HttpStatusCode.OK)
        {
            HttpStatusCode sc = ret_interop.StatusCode;
            PhotonException bEx = new PhotonException(sc, $"Remote endpoint returned with StatusCode={ret_interop.StatusCode.ToString()}({((int)ret_interop.StatusCode).ToString()})", unpackedDto);
            OnError?.Invoke(bEx);
            throw new PhotonRemoteException(ret?.GetEntityId(), ret?.GetEntityType(), bEx.StatusCode, bEx.Message, bEx);
        }

        return unpackedDto;
    }

    #endregion INTEROP RETURN VALUE PROCESSOR

    #region OPERATION INFO

    /// <summary>
    /// Returns cached metadata per type, with null both for a null argument and for a type that is
    /// not a StickyOperation. Misses are computed under a lock on the cache and the result, null
    /// included, is stored, so a rejected type afterwards returns null straight from TryGetValue.
    /// </summary>
    private static OperationTypeInfo? GetOperationTypeInfo(Type? type)
    {
        if (type == null)
        {
            return null;
        }
        else if (OperationInfo.TryGetValue(type, out OperationTypeInfo? typeInfo))
        {
            return typeInfo;
        }
        else
        {
            lock (OperationInfo)
            {
                if (!typeof(StickyOperation).IsAssignableFrom(type))
                {
                    typeInfo = null;
                }
                else
                {
                    typeInfo = new OperationTypeInfo()
                    {
                        Type = type,
                    };
                }

                OperationInfo[type] = typeInfo;

                return typeInfo;
            }
        }
    }

    #endregion OPERATION INFO

    #region INJECTABLE : StickyOperations

    /// <summary>
    /// Builds a live instance of opInfo.Type in a new async DI scope and records the scope and the
    /// instance on opInfo. Returns null for missing, abstract or non-StickyOperation types, or when
    /// activation yields no StickyOperation.
    /// </summary>
    private static StickyOperation? CreateOperationInstance(OperationRuntimeInfo? opInfo)
    {
        if (opInfo == null || opInfo.Type == null || opInfo.Type.IsAbstract)
        {
            return null;
        }

        if (GetOperationTypeInfo(opInfo.Type) == null)
        {
            return null;
        }

        // The scope is stored on opInfo before activation, so it is reachable from opInfo even if
        // the instance cannot be built.
        IServiceScope scope = opInfo.Scope = DepInj_ServiceProvider.CreateAsyncScope();
        StickyOperation? obj = opInfo.Instance = ActivatorUtilities.CreateInstance(scope.ServiceProvider, opInfo.Type) as StickyOperation;

        if (obj == null)
        {
            return null;
        }

        obj._ServiceScope = scope;

        obj.Service = serviceInfo.ServiceMain;
        // The logger is resolved from the root provider as ILogger<T> closed over the concrete
        // operation type, so its category follows that type.
        obj._logger = DepInj_ServiceProvider.GetRequiredService(typeof(ILogger<>).MakeGenericType(opInfo.Type)) as ILogger;

        Wiring.SetupWiring(obj, opInfo.Type, scope.ServiceProvider);

        // A fresh logger context is tagged with the operation id and flagged as owned by an
        // operation; the handle SetFireflyLoggerContext returns is kept on opInfo.LoggerScope.
        FireflyLoggerContext fctx = FireflyLoggerContext.Create();
        
        fctx.OperationId = opInfo.Id;
        fctx.IsOwnerAnOperation = true;
        opInfo.LoggerScope = FireflyLogger.SetFireflyLoggerContext(fctx);
        return obj;
    }
    /// <summary>
    /// Builds a module in a scope that the caller supplies and owns; the push service comes from
    /// the root provider and the logger from the scope through modInfo.ILoggerType. If setup,
    /// wiring or Initialize throws, the module is disposed and the exception rethrown, and the
    /// scope is left to the caller.
    /// </summary>
    private static async ValueTask<FireflyModule?> CreateModuleInstance(ModuleInfo modInfo, IServiceScope scope)
    {
        if (modInfo == null || modInfo.Type.IsAbstract)
        {
            return null;
        }

        FireflyModule? obj = ActivatorUtilities.CreateInstance(scope.ServiceProvider, modInfo.Type) as FireflyModule;
        if (obj == null)
        {
            return null;
        }

        try
        {
            obj._ServiceScope = scope;
            obj._PushService = DepInj_ServiceProvider.GetService<IPushService>();

            obj._Service = serviceInfo.ServiceMain;
            obj._ModuleName = modInfo.Name;
            obj._logger = scope.ServiceProvider.GetRequiredService(modInfo.ILoggerType) as ILogger;

            Wiring.SetupWiring(obj, modInfo.Type, scope.ServiceProvider);
            obj.Initialize();
            return obj;
        }
        catch
        {
            await obj.DisposeAsyncSafe();
            throw;
        }
    }

    #endregion INJECTABLE : StickyOperations



    #region Operations Interface

    /// <summary>
    /// Passing no restored instance means a fresh id is drawn and OnStart runs.
    /// </summary>
    private static Task<StickyOperation?> StartOperationCB(StickyOperation? Parent, object? Request, Type operationType) => __StartOperationCB(Parent, Request, operationType, null);

    /// <summary>
    /// Registers an operation and returns it, or returns null on failure: exceptions from the main
    /// body are logged or asserted, not rethrown. With restoredInstance, its id is kept, no
    /// instance is built and OnStart is skipped. On success the id is in the app cache, the
    /// operation is optionally in Parent's child table, and it is in Operations, added last.
    /// </summary>
    private static async Task<StickyOperation?> __StartOperationCB(StickyOperation? Parent, object? Request, Type operationType, StickyOperation? restoredInstance)
    {
        _ = Registry.FiberMQ;
        OperationId id = default;

        if (PersonalConsumer == null)
        {
            return null;
        }

        OperationRuntimeInfo? opInfo = null;
        try
        {
            if (restoredInstance != null)
            {
                id = restoredInstance.Id;
            }
            else
            {
                // Loops until the id is valid and not yet in Operations. The generator gets 48
                // minus the 3-character prefix, 45, and non-alphanumeric characters are then
                // filtered out.
                while (!id.IsValid() || Operations.ContainsKey(id.Id))
                {
                    id = new OperationId("op_" + Cryptography.Tools.GenerateRandomBase64(48 - "op_".Length).FilterCharacterSet(Extensions.AlphaNumeric));
                }
            }

            opInfo = new OperationRuntimeInfo() { Id = id, Type = operationType, Instance = restoredInstance };
            StickyOperation? inst = restoredInstance;

            if (inst == null)
            {
                try
                {
                    // Creation errors are logged and replaced with ProcedureFailedException, which
                    // the outer handler treats as an expected failure and does not assert.
                    inst = CreateOperationInstance(opInfo);
                }
                catch (Exception e)
                {
                    sysLogger?.LogError(e, "Could not create operation instance");
                    throw new ProcedureFailedException("Could not get create operation instance");
                }
            }

            if (inst == null)
            {
                throw new ProcedureFailedException("Failed to create operation instance");
            }

            inst.Id = id;

            if (restoredInstance == null)
            {
                // A false result from OnStart aborts the start and triggers the cleanup below.
                bool ok = await inst.OnStart(Request).ConfigureAwait(false);

                if (!ok)
                {
                    throw new ProcedureFailedException("Start operation failed");
                }
            }

            // The id is recorded under the "$sys$-eph_ops" key, mapped to this host's routing key,
            // with a 24-hour sliding expiration.
            await AppCacheService.AddOrUpdate("$sys$-eph_ops", id.ToString(), Registry.EntityID_ServiceHost_RoutingKey)
                .WithSlidingExpiration(TimeSpan.FromHours(24))
            ;

            if (Parent != null)
            {
                inst.ParentOperationId = Parent.Id;
                Parent._ChildOperations[id] = inst;
            }

            // Adding to Operations is the last step, so an earlier failure leaves no entry for
            // this operation there.
            Operations.Add(id.Id, opInfo);
            return inst;
        }
        catch (Exception e)
        {
            if (e is not ProcedureFailedException)
            {
                DebugEx.Assert(e, "Unhandled exception caught in StartOperationCB()");
            }

            // Cleanup runs only once an id exists and removes both the Operations entry and the
            // cache record; disposal errors are swallowed so the method still returns null.
            if (id.Id != null)
            {
                Operations.Remove(id.Id);
                await AppCacheService.RemoveAsync("$sys$-eph_ops", id.ToString(), CancellationToken.None);
            }

            try
            {
                await opInfo.DisposeAsyncSafe();
            }
            catch
            {
            }

            return null;
        }
    }

    /// <summary>
    /// Starts the operation without a parent and then adds it to Parent's child table. Returns null
    /// if the parent is missing, completed or has an invalid id, or if the start fails.
    /// </summary>
    private static async Task<StickyOperation?> _StartChildOperationCB(StickyOperation? Parent, object? Request, Type moduleType)
    {
        if (Parent == null || Parent.OperationCompleted == true || !Parent.Id.IsValid() || moduleType == null)
        {
            return null;
        }

        StickyOperation? child = await StartOperationCB(null, Request, moduleType).ConfigureAwait(false);

        if (child == null)
        {
            return null;
        }

        Parent._ChildOperations.Add(child.Id, child);
        return child;
    }

    /// <summary>
    /// Ends an operation at most once: OperationEnding is set before the first await, so a second
    /// call during or after ending returns at once. The steps run in order: remove from Operations,
    /// drop the cache record, wait 100 ms, delete the persisted record, call OnEnd with its errors
    /// ignored, mark completed, and dispose the runtime info.
    /// </summary>
    private static async Task EndOperationCB(StickyOperation inst, object? request)
    {
        _ = Registry.FiberMQ;
        if (inst == null || inst.OperationCompleted || inst.OperationEnding)
        {
            return;
        }

        string? id = inst.Id.Id;
        if (string.IsNullOrWhiteSpace(id))
        {
            return;
        }

        inst.OperationEnding = true;

        if (PersonalConsumer == null)
        {
            Operations.Remove(id);
        }

        // Only a caller that actually removes the entry goes on to the cleanup steps.
        OperationRuntimeInfo? opInfo = Operations.TryGetAndRemove(id);
        if (opInfo == null)
        {
            return;
        }

        await AppCacheService.RemoveAsync("$sys$-eph_ops", id.ToString(), CancellationToken.None);

        await Task.Delay(100);

        // Because the persisted record is deleted before OnEnd runs, an operation whose OnEnd
        // throws is not brought back by _restoreOperations.
        dbOperations.Delete(id);

        try
        {
            await inst.OnEnd(request);
        }
        catch { }

        // These flags change only after OnEnd, so OperationCompleted is still false while OnEnd
        // runs.
        inst.OperationCompleted = true;
        inst.OperationEnding = false;
        try
        {
            await opInfo.DisposeAsyncSafe();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Rebuilds persisted operations in three passes: build each instance and load its state, link
    /// children to parents, then register each through __StartOperationCB with the instance. A
    /// record that fails to decode, resolve its type, build or load is skipped silently; the later
    /// passes trace errors per operation.
    /// </summary>
    private static async Task _restoreOperations()
    {
        try
        {
            List<dbModel_OperationInfo>? ops_list = await dbOperations.ReadAllObjectsAsync<dbModel_OperationInfo>();
            Dictionary<OperationId, StickyOperation> ops = new Dictionary<OperationId, StickyOperation>();

            if (ops_list != null)
            {
                foreach (dbModel_OperationInfo op in ops_list)
                {
                    try
                    {
                        // BasePayload holds the MsgPack-packed id, parent id and completion flag;
                        // a record without it is skipped.
                        OperationInfoPacked? di = op.BasePayload?.FromMsgPack<OperationInfoPacked>();
                        if (di == null)
                        {
                            continue;
                        }

                        // Type.GetType returns null for a name it cannot resolve, and
                        // CreateOperationInstance then returns null, so that record is skipped.
                        OperationRuntimeInfo info = new OperationRuntimeInfo()
                        {
                            Id = di.ID,
                            Type = Type.GetType(op.OperationType),
                        };

                        StickyOperation? inst = CreateOperationInstance(info);
                        if (inst == null)
                        {
                            continue;
                        }

                        inst.Id = di.ID;
                        inst.ParentOperationId = di.ParentOperationID;
                        inst.OperationCompleted = di.OperationCompleted;

                        // A null UserPayload makes the MemoryStream constructor throw, and the
                        // catch below turns that into a skipped record.
                        using (MemoryStream memstream = new MemoryStream(op.UserPayload!))
                        {
                            await inst.OnLoadStateAsync(memstream);
                        }

                        // A duplicate id makes Add throw, so a later record with the same id is
                        // skipped.
                        ops.Add(inst.Id, inst);
                    }
                    catch
                    {
                    }
                }
            }

            // Linking waits until every instance exists, so a child listed before its parent still
            // finds it; a child whose parent was not restored stays unlinked.
            foreach (KeyValuePair<OperationId, StickyOperation> kv in ops)
            {
                (OperationId _, StickyOperation inst) = kv;
                try
                {
                    OperationId pid = inst.ParentOperationId;
                    if (pid.IsValid())
                    {
                        StickyOperation? parent = ops.TryGetOrDefault(pid);
                        if (parent != null)
                        {
                            parent._ChildOperations[inst.Id] = inst;
                        }
                    }
                }
                catch (Exception e)
                {
                    DebugEx.TraceError(e, "[Service] Unhandled exception while restoring Operation chain");
                }
            }

            foreach (KeyValuePair<OperationId, StickyOperation> kv in ops)
            {
                (OperationId opId, StickyOperation inst) = kv;
                try
                {
                    // Passing the instance keeps its id and skips OnStart; no parent is passed
                    // because the previous pass already made the links.
                    await __StartOperationCB(null, null, inst.GetType(), inst);
                }
                catch (Exception e)
                {
                    DebugEx.TraceError(e, $"[Service] Unhandled exception while restoring Operation {opId}");
                }
            }
        }
        catch (Exception e)
        {
            // A failure outside the per-record handlers, such as reading dbOperations, ends the
            // whole restore with an assert.
            DebugEx.Assert(e, "[Service] Unhandled exception while restoring Operations");
        }
    }


    #endregion Operations Interface

}
