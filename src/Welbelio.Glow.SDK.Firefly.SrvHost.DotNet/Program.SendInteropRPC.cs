/*
 * Sends an interop call for an API action either to an in-process handler registered in
 * InteropLookup or over the fiber message bus from Registry.FiberMQ, and returns the decoded
 * outcome. The method validates its input and looks up per-action serializer metadata. It then
 * builds or reuses a PhotonInteropRequest, stamps it with headers and a PhotonId inside the
 * caller's ray, and picks a routing key from an operation id, a target entity, a broadcast route
 * or the shared route. Fire-and-forget calls return straight after sending, while RPC calls wait
 * for one or many responses and decode them into the requested return type. Process-wide caches
 * keep action metadata and, when ResponseCacheTimeout allows it, whole RPC responses keyed by
 * exchange, destination and caller key.
 */
#region Using Directives
using MessagePack;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.AspAdapter;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Serialization;
using Welbelio.Glow.SDK.Serialization.Abstractions;
using Polly;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Frozen;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using static Welbelio.Glow.SDK.Photon;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.SDK.Photons;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using Microsoft.Extensions.Primitives;

using Microsoft.Extensions.Options;
using Microsoft.Extensions.Configuration.Memory;
using Microsoft.Extensions.Hosting.Internal;
using FireflyFiberConstants=Welbelio.Glow.API.Internal.Fiber.Firefly.Constants;
using Constants=Welbelio.Glow.API.Internal.Fiber.Common.Constants;
#endregion

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    /// <summary>
    /// For non-RPC calls it returns true or whatever SendMessage yields, for a broadcast RPC a List
    /// of retType, and for any other RPC the single decoded value.
    /// </summary>
    internal static async Task<object> SendInteropRPC(MethodInfo ActionInfo,
                                                       object Request,
                                                       bool isRPC,
                                                       Type retType,
                                                       string? opID,
                                                       Dictionary<string, StringValues>? Headers,
                                                       Dictionary<Type, string>? ServiceTags,
                                                       string? targetEntityId,
                                                       bool IsBroadcast,
                                                       string? RequestCacheKey,
                                                       TimeSpan? Timeout,
                                                       TimeSpan? ResponseCacheTimeout,
                                                       bool IncludeRemoteExceptions,
                                                       Action<IPhotonException>? OnError,
                                                       ISet<Type>? AllowedReturnTypes,
                                                       InteropProgressReportCallbackDelegate? progressReport,
                                                       CancellationToken cancellationToken)
    {
        // Caching is on only when the timeout truncates to at least one whole millisecond, so 0.5
        // ms casts to 0 and disables it.
        bool useCache = ResponseCacheTimeout.HasValue && (long)ResponseCacheTimeout.Value.TotalMilliseconds > 0;
        TimespanEx? rpcCache_TTL;
        if (!useCache)
        {
            // The zero TTL is only a filler, because rpcCache_TTL is read only inside branches
            // guarded by useCache.
            rpcCache_TTL = TimespanEx.Zero;
        }
        else
        {
            rpcCache_TTL = TimespanEx.FromMilliseconds((long)ResponseCacheTimeout!.Value.TotalMilliseconds);
        }

        var startCallTS = TimespanEx.GetTimeStamp();
        
        
        // Reflection runs once per action and is reused afterwards; when there is no
        // InteropAttribute, or it leaves a serializer null, both directions fall back to
        // MessagePack.
        if (!ActionInfoMetadataCache.TryGetValue(ActionInfo, out var cachedInfo))
        {
            var attr = ActionInfo?.GetCustomAttribute<InteropAttribute>();
            
            cachedInfo = new ActionInfoMetadata()
                         {
                             ApiAttribute = attr,
                             InputSerializer = attr?.InputSerializer ?? 
                                               InteropSerializers.MessagePack,
                             OutputSerializer = attr?.OutputSerializer ?? 
                                                InteropSerializers.MessagePack
                         };
            
            ActionInfoMetadataCache[ActionInfo!] = cachedInfo;
        }
        
        // The ambient action context, when present, supplies ray flags for a newly built request
        // and the services and trace target used when handling responses.
        var ctx    = ActionContext.CurrentActionContext.Value;
        var photon = ctx?.PhotonRequest as PhotonRequest;
        if (ActionInfo == null)
            throw new ArgumentNullException(nameof(ActionInfo));

        if (Request == null)
            throw new ArgumentNullException(nameof(Request));

        // An RPC needs retType because every response is decoded into it; fire-and-forget calls
        // never read it.
        if (isRPC && retType == null)
            throw new ArgumentNullException("Return Type");

        var fiber = Registry.FiberMQ;

        if (fiber is null)
            throw PhotonException.InternalServerError.WithMessage("Fiber not found");

        // A whitespace-only id counts as absent; a real one must start with "op" after trimming,
        // or the call fails.
        var hasOpId = string.IsNullOrWhiteSpace(opID) == false;
        if (hasOpId)
        {
            opID = opID.TrimOrNull();
            if (opID is null || opID.StartsWithInvariant("op") == false)
            {
                throw PhotonException.InternalServerError.WithMessage("Invalid OperationId");
            }
        }

        // A request that already is a PhotonInteropRequest is reused as is, so opID and ray flags
        // are applied only to a freshly built one.
        var fiberReq = (Request as PhotonInteropRequest) ??
                       new PhotonInteropRequest
                       {
                           OperationID = hasOpId ? opID : null,
                           RayFlags = photon?.RayFlags ?? default,
                       };
        
        // The anonymous message's payload is packed into the request with the action's input
        // serializer.
        if (Request is AnonymousApiMsg anonMsg)
        {   
            PackAnonymousApiMsg(fiberReq, anonMsg, cachedInfo.InputSerializer);
        }

        
        // Entries with blank keys are skipped, and a key already present on the request is
        // overwritten by the caller's value.
        if (Headers is not null)
        {
            var headers = fiberReq.Headers;
            foreach (var kv in Headers)
            {
                if (string.IsNullOrWhiteSpace(kv.Key) == false)
                {
                    headers[kv.Key] = kv.Value;
                }
            }
        }

        {
            // The new PhotonId is generated in the parent's RayId so the call stays in the same
            // trace; with no parent from the action context or logger context a fresh ray starts
            // and the parent nonce is 0.
            var sendReqCtx     = ActionContext.CurrentActionContext.Value;
            var parentPhotonId = sendReqCtx?.PhotonId ?? FireflyLogger.GetCurrentContext()?._PhotonId;

            var requestRayId     = parentPhotonId?.RayId ?? RayId.Generate();
            var destinationPhoId = PhotonId.Generate(ref requestRayId);
            
            fiberReq.PhotonId            = destinationPhoId;
            fiberReq.ParentPhotonIdNonce = parentPhotonId?.Nonce ?? 0;
        }

        // Tags with blank values are skipped, and the running length of names plus fixed values is
        // capped at 2048; with tags of 1500 and 600 characters the second brings it to 2100, so an
        // error is logged and that tag and all later ones are dropped. The list stays null when no
        // tag is kept.
        List<(string Key, string Value)>? serviceTags = null;
        if (ServiceTags is not null && ServiceTags.Count > 0)
        {
            int totalTagLength = 0;
            foreach (var var in ServiceTags)
            {
                var (k, v)  = var;
                var tag     = k;
                var value   = v;

                if (string.IsNullOrWhiteSpace(value))
                    continue;

                var name = ServiceTagHelpers.GetTagName(tag);

                var fixedTagValue = ServiceTagHelpers.FixTagValue(value);
                totalTagLength += name.Length + fixedTagValue.Length;
                if (totalTagLength > 2048)
                {
                    sysLogger.LogError("ServiceTags total key/value length cannot exceed 2kb");
                    break;
                }

                serviceTags ??= []; //we create list incrementally if we have at least one tag
                serviceTags.Add((name, fixedTagValue));
            }
        }

        // Requests and replies go through the same interop exchange.
        var responseExchange = FireflyFiberConstants.InteropExchangeName;
        var requestExchange = responseExchange;
        var apiRoutingKey = Welbelio.Glow.API.Internal.Helpers.NamingHelpers.GetFireflyRoutingKeyForApiType(ActionInfo.DeclaringType);

        // Destination precedence is operation id, then target entity, then broadcast, and
        // otherwise the shared route for the API type; service tags refine only the shared route.
        string? reqDestKey;
        if (hasOpId)
        {
            // The operation id maps to an entity id in the app-scoped "$sys$-eph_ops" cache, and a
            // missing entry is reported as an expired operation.
            var targetIdToUse = await AppCacheService.ReadAsync<string>("$sys$-eph_ops", opID!, cancellationToken, GlowAppScope.App);
            if (targetIdToUse is null)
                throw PhotonException.NotFound.WithMessage("Operation expired");

            reqDestKey = fiber
                        .BuildRoutingKey(DeploymentVersion,
                                         Constants.TopicEntityIdToken,
                                         targetIdToUse);
        }
        else if (string.IsNullOrWhiteSpace(targetEntityId) == false)
        {
            reqDestKey = fiber.BuildRoutingKey(DeploymentVersion, Constants.TopicEntityIdToken,
                                               targetEntityId);
        }
        else if (IsBroadcast)
        {
            reqDestKey = fiber.BuildRoutingKey(DeploymentVersion, 
                                               Constants.TopicBroadcastToken,
                                               apiRoutingKey);
        }
        else
        {
            reqDestKey = fiber.BuildRoutingKey(DeploymentVersion, 
                                               Constants.TopicSharedToken,
                                               apiRoutingKey);

            if (serviceTags is not null && serviceTags.Count > 0)
            {
                reqDestKey = fiber.BuildDynamicRoutingKeyWithTags(reqDestKey, serviceTags);
            }
        }


        // The "api:" key set here is also the key checked in InteropLookup to decide whether a
        // local handler exists.
        fiberReq.RoutingKey = "api:" + apiRoutingKey;
        fiberReq.ActionName = ActionInfo.Name;
        

        // A local handler runs on the thread pool with its result discarded, whatever destination
        // was chosen above; without one, the message is sent to the computed routing key.
        if (!isRPC)
        {
            var hasInlineHandler = InteropLookup.ContainsKey(fiberReq.RoutingKey!);
            
            if (hasInlineHandler)
            {
                await Task.Run(() => FireflyLocalCalls.InteropCall_Discard(fiberReq!));
                return true;
            }
            else
            {
                return await fiber.SendMessage(requestExchange, reqDestKey!, fiberReq)
                                  .ConfigureAwait(false);
            }
        }
        else
        {
            // The key combines exchange, destination and the caller's key, so the same request key
            // aimed at different destinations is cached separately.
            string? derivedCacheKey;
            
            if (useCache)
            {
                derivedCacheKey = buildRpcCacheKey(requestExchange, reqDestKey!, RequestCacheKey);
            }
            else
            {
                derivedCacheKey = null;
            }

            // With no timeout given, the call waits up to ten minutes.
            var timeout = Timeout.HasValue ? TimespanEx.FromSeconds(Timeout.Value.TotalSeconds) : TimespanEx.FromMinutes(10);

            var isColdStart = false;

            // The flag is set when the call starts more than five minutes after
            // serviceInfo.StartTime and is passed on to CallAsync.
            if ((startCallTS - Program.serviceInfo.StartTime) > TimespanEx.Minute_5)
            {
                isColdStart = true;
            }


            if (IsBroadcast)
            {
                IEnumerable<FiberMsg>? responses;

                // A cached response list is reused within its TTL; otherwise the broadcast runs
                // and its responses are stored as a materialized list.
                if (useCache && BroadcastRpcCache.TryGetValue(derivedCacheKey!, out var cacheRes))
                {
                    responses = cacheRes;
                }
                else
                {
                    responses = await fiber
                                     .BroadcastCallAsync<FiberMsg>(requestExchange, reqDestKey!, fiberReq,
                                                         cancellationToken,
                                                         timeout,
                                                         "Firefly").ConfigureAwait(false);

                    if (responses is null)
                        throw PhotonException.BadGateway.WithMessage("Failed to Broadcast");

                    if (useCache && responses is not null)
                        BroadcastRpcCache.Set(derivedCacheKey!, responses.ToList(), rpcCache_TTL.Value);
                }


                if (responses is null)
                    throw PhotonException.InternalServerError.WithMessage("Null response list");

                // The result is built by reflection as List of retType, so callers can cast it to
                // the typed list.
                var lstty = typeof(System.Collections.Generic.List<>);

                var genlstty = lstty.MakeGenericType(new[] { retType });

                if (Activator.CreateInstance(genlstty) is IList retList)
                {
                    // Each response is decoded on its own; a response that throws while decoding
                    // is skipped, and a non-null value not assignable to retType is left out, so
                    // the list can be shorter than the response set while null values are still
                    // added.
                    foreach (var msgInRow in responses)
                    {
                        try
                        {
                            _addTraceInfoBasedOnResponseMeta(ctx, msgInRow);
                                
                            var value = await _getInteropReturn(ctx?.Services, retType, IncludeRemoteExceptions,
                                                                OnError,
                                                                msgInRow, AllowedReturnTypes, cancellationToken);
                            if (value is null ||
                                retType is null ||
                                retType.IsAssignableFrom(value.GetType()))
                                retList.Add(value);
                        }
                        catch { }
                    }

                    return retList;
                }

                return null!;
            }
            else
            {
                // On a cache hit the call and the trace-info step are both skipped and the cached
                // message is decoded directly.
                FiberMsg? singleResponse;

                if (!(useCache && RpcCache.TryGetValue(derivedCacheKey!, out singleResponse)))
                {
                    OnProgressReportDelegate? progress = null;

                    // The caller's progress callback is wrapped only when one is supplied.
                    if (progressReport is not null)
                    {
                        progress = new OnProgressReportDelegate(progressReport);
                    }

                    var hasInlineHandler = InteropLookup.ContainsKey(fiberReq.RoutingKey!);

                    if (hasInlineHandler)
                    {
                        // The local handler gets a context only when there is progress to report;
                        // otherwise it receives null.
                        InlineFiberHandlerContext? inlineHandlerCtx = null;
                        if (progress is not null)
                        {
                            inlineHandlerCtx = new InlineFiberHandlerContext(progress);
                        }
                        
                        singleResponse = await Task.Run(() => FireflyLocalCalls.InteropCall_Return(fiberReq!, inlineHandlerCtx));

                    }
                    else
                    {
                        // The remote call carries the timeout, the cold-start flag and the
                        // optional progress delegate; the remaining arguments are fixed defaults.
                        singleResponse = await fiber.CallAsync(requestExchange, 
                                                               reqDestKey!,
                                                               fiberReq,
                                                               cancellationToken,
                                                               timeout,
                                                               0,
                                                               null,
                                                               0u,
                                                               "Firefly",
                                                               null,
                                                               null,
                                                               isColdStart,
                                                               progress)
                                                    .ConfigureAwait(false);
                    }

                    // A missing reply becomes a BadGateway error, and only a successful reply is
                    // traced and stored in the cache.
                    if (singleResponse is null)
                        throw PhotonException.BadGateway.WithMessage("Failed to Call service");

                    _addTraceInfoBasedOnResponseMeta(ctx, singleResponse);

                    if (useCache)
                    {
                        RpcCache.Set(derivedCacheKey, singleResponse, rpcCache_TTL.Value);
                    }
                }

                // Decoding runs for fresh and cached replies alike, so IncludeRemoteExceptions,
                // OnError and AllowedReturnTypes apply on every call.
                var r = await _getInteropReturn(ctx?.Services, retType, IncludeRemoteExceptions, 
                                                OnError,
                                                singleResponse, AllowedReturnTypes, cancellationToken);

                return r;
            }
        }
    }
}
