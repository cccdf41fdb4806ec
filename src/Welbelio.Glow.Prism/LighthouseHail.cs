/*
 * Reports the local machine and its registered quantum spaces to the Lighthouse over the system
 * Fiber message bus, then applies the answer to the local registry. Every call goes through one
 * request queue, whether it comes from the 60-second periodic worker, fire-and-forget Hail or
 * awaitable HailAsync. The queue's consumer, _doHailLighhouse, handles a batch of queued requests
 * at a time. It sends one request and retries with fixed delays until an OK response arrives. It
 * then deletes spaces the response no longer lists, creates or updates the rest, reloads their
 * holograms, reconciles domain sets and the default space, and completes every waiting caller.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Prism.Tools;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.VFSharp.Common.Types.Collections;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram;

namespace Welbelio.Glow.Prism;

/// <summary>
/// Holds only static state, so every caller shares one queue, one periodic worker and one set of
/// flags.
/// </summary>
internal static class LighthouseHail {
    /// <summary>
    /// Becomes true after a periodic hail finishes and is reset by any failure. "Lighthouse
    /// (periodic) hail completed." is therefore logged once after startup or after each recovery,
    /// rather than every 60 seconds.
    /// </summary>
    private static bool periodicHailedSuccess = false;
    /// <summary>
    /// Keeps the worker created by StartPeriodicHail referenced; it is assigned anew on each call.
    /// </summary>
    private static PeriodicWorker periodic_hail;

    /// <summary>
    /// Tells other code whether a Lighthouse response is being applied. It is true from the moment
    /// an OK response with a space list is accepted until the consumer run ends, on success or
    /// failure.
    /// </summary>
    public static bool IsDeployingNewVersion { get; private set; } = false;

    /// <summary>
    /// Sets up the 60-second periodic hail with syncstart enabled and starts LighthousePing
    /// alongside it.
    /// </summary>
    internal static void StartPeriodicHail() {
        periodic_hail = new(periodic_hail_handler, TimespanEx.Seconds_60, syncstart: true);
        LighthousePing.Start();
    }
    /// <summary>
    /// Queues a forcePush request and returns a task tied to its completion source. Each tick of
    /// the periodic worker therefore lasts until the consumer has processed the batch containing
    /// it. The cancellation token is not consulted.
    /// </summary>
    private static ValueTask periodic_hail_handler(CancellationToken ct) {
        TaskCompletionSource<bool> tcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
        rqc.EnqueueAsync((true, tcs)).IgnoreWarning();
        return new ValueTask(tcs.Task);
    }

    /// <summary>
    /// Serializes all hails. The consumer receives queued requests as an ArraySegment, so calls
    /// queued together are served by one run of _doHailLighhouse, and all their completion sources
    /// are set when that run ends.
    /// </summary>
    private static readonly RequestQueueConsumer<(bool forcePush, TaskCompletionSource<bool> responseTCS)> rqc = new(
        _doHailLighhouse, int.MaxValue, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 64, false);


    /// <summary>
    /// Fire-and-forget variant: the request carries no completion source, and the task returned by
    /// the enqueue is discarded.
    /// </summary>
    public static void Hail() {
        rqc.EnqueueAsync((false, null));
        return;
    }
    /// <summary>
    /// Returns a task that completes with true once the batch containing this request has been
    /// processed. RunContinuationsAsynchronously keeps awaiting code from running inline on the
    /// consumer inside its finally block.
    /// </summary>
    public static Task<bool> HailAsync() {
        TaskCompletionSource<bool> tcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
        rqc.EnqueueAsync((false, tcs));
        return tcs.Task;
    }
    /// <summary>
    /// Consumer for rqc. The Request is built once, before the retry label, so every retry re-sends
    /// the registry snapshot taken at the start of the run. A failure after the response arrived
    /// jumps back to retry, and the next response is applied from scratch. The run ends only after
    /// a fully applied response, a missing fiber, a response without QuantumSpaces, or an exception
    /// reaching the outer catch.
    /// </summary>
    private static async ValueTask _doHailLighhouse(ArraySegment<(bool forcePush, TaskCompletionSource<bool> responseTCS)> requests) {
        // A run counts as periodic only when every request in the batch came from the periodic
        // worker. For example, a batch holding one periodic and one HailAsync request gives false,
        // so the start and completion messages are printed as for a manual hail.
        bool periodicHail = requests.All(r => r.forcePush);
        string qSpacePath = EnvironmentEx.PathCombineSafe(Registry.Configs.DataPath, "qSpaces");
        try {
            try {
                Request request = new() {
                    MachineName = Environment.MachineName,
                    UserName = Environment.UserName,
                    DataPath = Registry.Configs.DataPath,
                    Flags = Registry.Configs.IsEphemeral ? Request.RequestFlags.IsEphemeral : Request.RequestFlags.None
                };
                // Hardware info is attached on every run until one run reaches an OK response with
                // a space list; after that, sendHardwareInfo keeps it out of the request.
                if (!sendHardwareInfo) {
                    request.HardwareInfo = HardwareInformation.HardwareInfoJson;
                }

                request.QuantumSpaces = [];
                // Each entry describes one local space. ServicesHashCode is an order-independent
                // hash over the trimmed, lower-cased service names of the hologram schema, so the
                // same services in another order or case give the same value. A space without a
                // hologram or schema reports 0.
                foreach ((long id, QuantumSpaceInfo qSpace) in Registry.QuantumSpaces) {
                    request.QuantumSpaces.Add(new Request.QuantumSpaceInfo {
                        Id = id,
                        DeploymentId = qSpace.DeploymentId,
                        Type = qSpace.Hologram?.QuantumSpaceType ?? SDK.QuantumSpaceTypes.Regular,
                        EnvironmentName = qSpace.Hologram?.EnvironmentName,
                        ServicesHashCode = qSpace.Hologram?.PrismSchema?.Services
                            ?.Select(s => s.Name?.Trim()?.ToLowerInvariant())
                            ?.ComputeUnorderedSequenceSimpleUHash() ?? 0u,
                        Domains = qSpace.Domains?.ToDictionaryEx(kv => kv.Key, kv => new Request.QuantumSpaceInfo.DomainInfo() {
                            CertificateId = kv.Value?.CertificateId ?? -1,
                            CertificateDeploymentVersion = kv.Value?.CertificateDeploymentVersion ?? 0,
                            StrictTransportSecurity = kv.Value.StrictTransportSecurity,
                            DefaultService = kv.Value.DefaultService
                        })
                    });
                }
                if (!periodicHail) {
                    ConsoleEx.WriteLine("Hailing the Lighthouse...");
                }
            // Target of every retry, with no limit on attempts. The fiber is re-read from
            // Registry.SystemFiberMQ on each pass, so a bus connection replaced in the meantime is
            // picked up.
            retry:;
                try {
                    Response? rsp;
                    var fiber = Registry.SystemFiberMQ;
                    #region InternalExchangeHack
                    string exchangeName = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName;
                    #endregion
                    {
                        // Without a system fiber, all response handling is skipped and the run
                        // ends through nextCandidate, which still logs completion.
                        if (fiber is null) {
                            goto nextCandidate;
                        }
                        // While the bus is disconnected, waits 3 seconds and tries again.
                        if (!fiber.IsConnected) {
                            await Task.Delay(3000).ConfigureAwait(false);
                            goto retry;
                        }
                        var rr = await fiber.CallAsync(
                            ExchangeName: exchangeName,
                            fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                            Message: request,
                            CancellationToken.None).ConfigureAwait(false);
                        // A reply of any other message type, or no reply, is treated like no
                        // answer: wait one second and retry.
                        rsp = rr as Response;
                        if (rsp is null) {
                            await Task.Delay(1000).ConfigureAwait(false);
                            goto retry;
                        }
                        // Delays depend on the status: Forbidden waits 10 seconds, any other
                        // non-OK status waits 5 seconds, and then the same request is sent again.
                        if (rsp.StatusCode == HttpStatusCode.Forbidden) {
                            ConsoleEx.WriteLine("Hailing the Lighthouse rejected (returned HttpStatusCode.Forbidden).");
                            await Task.Delay(10000).ConfigureAwait(false);
                            goto retry;
                        }
                        if (rsp.StatusCode != HttpStatusCode.OK) {
                            ConsoleEx.WriteLine($"Hailing the Lighthouse rejected (returned HttpStatusCode.{rsp.StatusCode}).");
                            await Task.Delay(5000).ConfigureAwait(false);
                            goto retry;
                        }
                        // An OK reply without a space list ends the run before any local state
                        // changes. An empty list is different: it removes every local space below.
                        if (rsp.QuantumSpaces is null) {
                            goto nextCandidate;
                        }
                    }

                    // Marked only here, after an accepted response. A run that never gets this far
                    // leaves the flag false, so the next run attaches hardware info again.
                    if (request.HardwareInfo is not null) {
                        sendHardwareInfo = true;
                    }
                    rsp.QuantumSpaces ??= [];

                    // Set before any space is touched. Cleared again when the run ends.
                    IsDeployingNewVersion = true;

                    // The process-wide CPU and memory detectors take the response's threshold and
                    // sensitivity; null values leave the current setting.
                    ApplyAnomalyDetectorSettings(Registry.AnomalyDetection_CPU, rsp.MaLi_AnomalyDetector_CPU_Threshold, rsp.MaLi_AnomalyDetector_CPU_Sensitivity);
                    ApplyAnomalyDetectorSettings(Registry.AnomalyDetection_Memory, rsp.MaLi_AnomalyDetector_Memory_Threshold, rsp.MaLi_AnomalyDetector_Memory_Sensitivity);
                    //remove old qspaces
                    try {
                        // Collects local space ids that are missing from the response. For
                        // example, local 1, 2, 3 against response 2, 3, 4 deletes 1, while 4 is
                        // created in the loop below. A failed deletion is reported and the
                        // remaining ids are still processed.
                        List<long> cleanUpQSpaceIds = Registry.QuantumSpaces.Keys.ToList()
                            ?.Where(qs => rsp.QuantumSpaces?.All(qs2 => qs2?.Id != qs) ?? true)
                            ?.ToList();
                        if (cleanUpQSpaceIds is not null) {
                            foreach (long tenantId in cleanUpQSpaceIds) {
                                try {
                                    await Program.DeleteQuantumSpace(tenantId).ConfigureAwait(false);
                                } catch (Exception e) {
                                    DebugEx.Assert(e, $"Unhandled exception while deleting qspace folder {tenantId}");
                                }
                            }
                        }
                    } catch (Exception e) {
                        DebugEx.Assert(e, "Unhandled exception while deleting old qspaces");
                    }

                    // Null entries and entries with a blank Name are skipped entirely: neither
                    // created, updated nor reloaded. A local space whose Id matches such an entry
                    // was still kept by the deletion step above.
                    foreach (Response.QuantumSpaceInfo? qSpaceInfo in rsp.QuantumSpaces) {
                        if (qSpaceInfo is null || string.IsNullOrWhiteSpace(qSpaceInfo.Name)) {
                            continue;
                        }
                        try {
                            string myqspace_path = Registry.GetDirectory_QSpace(qSpaceInfo.Id);
                            // The second Exists check covers a failed creation: the space is then
                            // skipped for this run without being added or updated.
                            if (!Directory.Exists(myqspace_path)) {
                                try {
                                    Directory.CreateDirectory(myqspace_path);
                                } catch (Exception e) {
                                    DebugEx.Assert(e, $"Unhandled exception while creating qspace folder for '{qSpaceInfo.Name}'");
                                }
                            }

                            if (!Directory.Exists(myqspace_path)) {
                                DebugEx.Assert($"Could not create qSpace folder  for '{qSpaceInfo.Name}'");
                                continue;
                            }

                            // A space unknown locally is built from the response, indexed by
                            // lower-cased name in QuantumSpaces2 and by Id in QuantumSpaces, and
                            // saved. A known space is updated in place.
                            QuantumSpaceInfo qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceInfo.Id);
                            if (qSpace is null) {
                                qSpace = new(qSpaceInfo.Id) {
                                    Name = qSpaceInfo.Name,
                                    IsEnabledIntent = qSpaceInfo.IsEnabled,
                                    IsVirtual = qSpaceInfo.IsVirtual,
                                    IsInMaintenance = qSpaceInfo.IsInMaintenance,
                                    IsInInspect = qSpaceInfo.IsInInspect,
                                    Inspect_UrlFilter = qSpaceInfo.Inspect_UrlFilter,
                                    RSA_PublicKey = qSpaceInfo.RSA_PublicKey,
                                    RSA_PrivateKey = qSpaceInfo.RSA_PrivateKey,
                                    MaLi_AnomalyDetector_RequestCount_Threshold = qSpaceInfo.MaLi_AnomalyDetector_RequestCount_Threshold,
                                    MaLi_AnomalyDetector_RequestCount_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_RequestCount_Sensitivity,
                                    MaLi_AnomalyDetector_RequestDuration_Threshold = qSpaceInfo.MaLi_AnomalyDetector_RequestDuration_Threshold,
                                    MaLi_AnomalyDetector_RequestDuration_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_RequestDuration_Sensitivity,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
                                    MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,
                                    LoggingHandlingMode_IP = qSpaceInfo.LoggingHandlingMode_IP,
                                    LoggingHandlingMode_Email = qSpaceInfo.LoggingHandlingMode_Email,
                                    LoggingHandlingMode_Telephone = qSpaceInfo.LoggingHandlingMode_Telephone,
                                    LoggingHandlingMode_CreditCard = qSpaceInfo.LoggingHandlingMode_CreditCard,
                                    LogLevel = qSpaceInfo.LogLevel,
                                    LoggingFlags = (LoggingFlags)(int)qSpaceInfo.LoggingFlags,
                                    Children = qSpaceInfo.Children,
                                    XFrameOptions = qSpaceInfo.XFrameOptions?.TrimOrNull(),
                                    ExtraCORS = qSpaceInfo.ExtraCORS,
                                    GlobalRateLimit = qSpaceInfo.GlobalRateLimit,
                                    ServerTimings = qSpaceInfo.ServerTimings,
                                    ResponseCompression = qSpaceInfo.ResponseCompression,
                                    ResponseCaching = qSpaceInfo.ResponseCaching
                                };
                                qSpace.Domains = Helpers.CreateNewDomainSet(qSpaceInfo.Domains);
                                qSpace.UpdateIPFilters(qSpaceInfo.IPFiltering.TryGetOrDefault(qSpaceInfo.Id));
                                // Only services flagged as disabled are kept, lower-cased and
                                // interned into a read-only case-insensitive set. An empty result
                                // is stored as null, so null means no service is disabled.
                                qSpace.DisabledServices = qSpaceInfo.Services?.Where(kv => !kv.Value.IsEnabled)
                                    ?.Select(kv => Helpers.WeakInternSafe(kv.Key.ToLowerInvariant()))
                                    ?.ToHashSetTS(StringComparer.OrdinalIgnoreCase, null, asReadOnly: true)
                                    is HashSetTS<string> { Count: > 0 } ds
                                    ? ds : null;
                                qSpace.GenerateAESKeys();
                                qSpace.RESTHookRouter.OnQuantumSpaceUpdated();
                                // The name index entry is added before the Id entry, and the name
                                // search list is rebuilt only after both exist.
                                Registry.QuantumSpaces2.Add(qSpaceInfo?.Name?.ToLowerInvariant(), qSpace);
                                Registry.QuantumSpaces.Add(qSpace.Id, qSpace);
                                Registry.UpdateQuantumSpaceNameSearchList();

                                await qSpace.Save().ConfigureAwait(false);
                            } else {
                                // Name and IsVirtual are set only at creation and are not changed
                                // here; the other scalar settings are overwritten from the
                                // response.
                                qSpace.IsEnabledIntent = qSpaceInfo.IsEnabled;
                                qSpace.IsInMaintenance = qSpaceInfo.IsInMaintenance;
                                qSpace.IsInInspect = qSpaceInfo.IsInInspect;
                                qSpace.Inspect_UrlFilter = qSpaceInfo.Inspect_UrlFilter;
                                qSpace.RSA_PublicKey = qSpaceInfo.RSA_PublicKey;
                                qSpace.RSA_PrivateKey = qSpaceInfo.RSA_PrivateKey;
                                qSpace.MaLi_AnomalyDetector_RequestCount_Threshold = qSpaceInfo.MaLi_AnomalyDetector_RequestCount_Threshold;
                                qSpace.MaLi_AnomalyDetector_RequestCount_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_RequestCount_Sensitivity;
                                qSpace.MaLi_AnomalyDetector_RequestDuration_Threshold = qSpaceInfo.MaLi_AnomalyDetector_RequestDuration_Threshold;
                                qSpace.MaLi_AnomalyDetector_RequestDuration_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_RequestDuration_Sensitivity;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
                                qSpace.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = qSpaceInfo.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;
                                qSpace.LoggingHandlingMode_IP = qSpaceInfo.LoggingHandlingMode_IP;
                                qSpace.LoggingHandlingMode_Email = qSpaceInfo.LoggingHandlingMode_Email;
                                qSpace.LoggingHandlingMode_Telephone = qSpaceInfo.LoggingHandlingMode_Telephone;
                                qSpace.LoggingHandlingMode_CreditCard = qSpaceInfo.LoggingHandlingMode_CreditCard;
                                qSpace.LogLevel = qSpaceInfo.LogLevel;
                                qSpace.LoggingFlags = (LoggingFlags)(int)qSpaceInfo.LoggingFlags;
                                qSpace.XFrameOptions = qSpaceInfo.XFrameOptions?.TrimOrNull();
                                qSpace.ExtraCORS = qSpaceInfo.ExtraCORS;
                                qSpace.GlobalRateLimit = qSpaceInfo.GlobalRateLimit;
                                qSpace.ServerTimings = qSpaceInfo.ServerTimings;
                                qSpace.ResponseCompression = qSpaceInfo.ResponseCompression;
                                qSpace.ResponseCaching = qSpaceInfo.ResponseCaching;
                                // For Children, Domains and IPFiltering, a null value in the
                                // response keeps the current local value. Children is swapped with
                                // Interlocked.Exchange, so readers see either the old or the new
                                // reference. ExtraCORS is always assigned, but CORS is rebuilt
                                // only when it is non-null.
                                if (qSpaceInfo.Children is not null) {
                                    _ = Interlocked.Exchange(ref qSpace.Children, qSpaceInfo.Children);
                                }
                                if (qSpaceInfo.Domains is not null) {
                                    qSpace.UpdateDomains(qSpaceInfo.Domains);
                                }
                                if (qSpaceInfo.IPFiltering is not null) {
                                    qSpace.UpdateIPFilters(qSpaceInfo.IPFiltering.TryGetOrDefault(qSpaceInfo.Id));
                                }
                                if (qSpaceInfo.ExtraCORS is not null) {
                                    qSpace.RESTHookRouter.RebuildCORS();
                                }

                                // Recomputed on every update, so a response without Services
                                // clears DisabledServices to null.
                                qSpace.DisabledServices = qSpaceInfo.Services?.Where(kv => !kv.Value.IsEnabled)
                                    ?.Select(kv => Helpers.WeakInternSafe(kv.Key.ToLowerInvariant()))
                                    ?.ToHashSetTS(StringComparer.OrdinalIgnoreCase, null, asReadOnly: true)
                                    is HashSetTS<string> { Count: > 0 } ds
                                    ? ds : null;
                                qSpace.GenerateAESKeys();

                                await qSpace.Save().ConfigureAwait(false);
                            }

                            {

                                Hologram? holo = null;
                                // The hologram is fetched only when the response flags a new one.
                                // On a non-success reply, an empty payload or a deserialization
                                // failure, holo stays null and the reload below runs with null.
                                if (qSpaceInfo.Flags.HasFlag(Response.QuantumSpaceInfo.qFlags.NewHologramAvailable)) {
                                    GetHologram.Request getHoloRequest = new() {
                                        QuantumSpaceId = qSpaceInfo.Id
                                    };
                                    FiberMsg getHoloRsp = await fiber.CallAsync(
                                        ExchangeName: exchangeName,
                                        fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                        Message: getHoloRequest,
                                        CancellationToken.None).ConfigureAwait(false);
                                    if (getHoloRsp is GetHologram.Response getHoloRsp_casted && getHoloRsp_casted.IsSuccess && getHoloRsp_casted.Payload is not null) {
                                        try {
                                            using MemoryStream ms = new(getHoloRsp_casted.Payload);
                                            holo = await HologramTools.DeserializeAsync(ms);
                                        } catch (Exception e) {
                                            DebugEx.Assert(e, $"Failed to deserialize hologram");
                                        }
                                    }
                                }

                                // With a changed DeploymentId and ForceHologramRegeneration set,
                                // the reload first waits 35 seconds. This delay runs inside the
                                // loop, so it also holds back every space after this one.
                                bool hologramChanged = qSpace.DeploymentId != qSpaceInfo.DeploymentId;
                                if (hologramChanged) {
                                    if (qSpaceInfo.Flags.HasFlag(Response.QuantumSpaceInfo.qFlags.ForceHologramRegeneration)) {
                                        await Task.Delay(TimeSpan.FromSeconds(35));
                                    }
                                }
                                // Anything thrown by the reload or its 15-second timeout is caught
                                // by the per-space catch, so the next space is still processed.
                                await qSpace.RequestHologramReloadAsync(holo).TimeoutAfter(TimespanEx.Seconds_15);

                                // The static file memory cache is cleared whenever no hologram
                                // object was obtained, including when none was flagged as new.
                                if (holo is null) {
                                    Tools.StaticFileMemoryCache.ClearCache();
                                }
                                qSpace = null;
                                holo = null;
                            }
                        } catch (Exception e) {
                            DebugEx.Assert(e, $"Unhandled exception while setting up qspace {qSpaceInfo.Name}");
                        }
                    }
                    // Second pass over the response, comparing each local domain set with the
                    // response's. The comparison uses an order-independent hash of key,
                    // certificate id, deployment version, HSTS and default service. Only a
                    // differing hash replaces the set, so spaces created above already match and
                    // are left alone.
                    foreach (Response.QuantumSpaceInfo? qSpaceInfo in rsp.QuantumSpaces) {
                        if (qSpaceInfo is null || qSpaceInfo?.Domains is null) {
                            continue;
                        }
                        try {
                            QuantumSpaceInfo qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceInfo.Id);
                            if (qSpace is null) {
                                continue;
                            }
                            int oldHash = qSpace.Domains?.Select(r => (r.Key, r.Value.CertificateId, r.Value.CertificateDeploymentVersion, r.Value.StrictTransportSecurity, r.Value.DefaultService))?.GetUnorderedSequenceHashCode() ?? 0;
                            int newHash = qSpaceInfo.Domains?.Select(r => (r.Key, r.Value.CertificateId, r.Value.CertificateDeploymentVersion, r.Value.StrictTransportSecurity, r.Value.DefaultService))?.GetUnorderedSequenceHashCode() ?? 0;
                            // The new frozen set is published with Interlocked.Exchange first, and
                            // only then are the replaced DomainInfo values disposed. Errors in
                            // this pass are swallowed without being reported.
                            if (oldHash != newHash) {
                                FrozenDictionary<string, DomainInfo> domainSet = Helpers.CreateNewDomainSet(qSpaceInfo.Domains);
                                FrozenDictionary<string, DomainInfo> old = Interlocked.Exchange(ref qSpace.Domains, domainSet);
                                old?.ForEachSafe(k => k.Value?.Dispose());
                                Registry.UpdateQuantumSpaceNameSearchList();
                                await qSpace.Save().ConfigureAwait(false);
                            }
                        } catch { }
                    }

                    // Any change of the default space id causes every local space to be saved
                    // again.
                    long? defaultQSpaceId = Registry.DefaultQuantumSpaceId;
                    if (defaultQSpaceId != rsp.DefaultQuantumSpace) {
                        Registry.DefaultQuantumSpaceId = rsp.DefaultQuantumSpace;

                        foreach (QuantumSpaceInfo qs in Registry.QuantumSpaces.Values) {
                            await qs.Save().ConfigureAwait(false);
                        }
                    }
                } catch (BindingNotFoundException) {
                    // BindingNotFoundException retries after 2 seconds without touching
                    // periodicHailedSuccess. Any other exception is reported, waits 5 seconds and
                    // clears that flag.
                    await Task.Delay(2000).ConfigureAwait(false);
                    goto retry;
                } catch (Exception e) {
                    DebugEx.Assert(e, "Could not hail the lighthouse");
                    await Task.Delay(5000).ConfigureAwait(false);
                    periodicHailedSuccess = false;
                    goto retry;
                }
            nextCandidate:;
                // Periodic runs log completion only on the first success since start or since the
                // last failure; manual runs log every time.
                if (periodicHail) {
                    if (!periodicHailedSuccess) {
                        ConsoleEx.WriteLine("Lighthouse (periodic) hail completed.");
                        periodicHailedSuccess = true;
                    }
                } else {
                    ConsoleEx.WriteLine("Lighthouse hail completed.");
                }
            } catch (Exception e) {
                // Reached for exceptions outside the retry loop, such as while building the
                // request. The run then ends without retrying.
                DebugEx.Assert(e, "Failed while hailing lighthouse");
                periodicHailedSuccess = false;
            }
        } finally {
            // Runs on every exit. Each waiting completion source gets true whatever the outcome,
            // so HailAsync's result says the batch was processed, not that it succeeded. The ?.
            // skips Hail's null sources.
            IsDeployingNewVersion = false;
            requests.ForEach(req => req.responseTCS?.TrySetResult(true));
        }
    }

    /// <summary>
    /// Starts false and is set once a run reaches an accepted response with a space list; nothing
    /// here resets it.
    /// </summary>
    private static bool sendHardwareInfo = false;

    /// <summary>
    /// Applies optional Lighthouse settings to a detector. A null detector is ignored and each null
    /// value leaves the current setting. Threshold is clamped to 0..1 and sensitivity to 0..100, so
    /// 1.4 and 250 become 1 and 100.
    /// </summary>
    internal static void ApplyAnomalyDetectorSettings(IAnomalyDetector detector, float? threshold, float? sensitivity) {
        if (detector is null) {
            return;
        }
        if (threshold.HasValue) {
            detector.Threshold = threshold.Value.Clamp(0f, 1f);
        }

        if (sensitivity.HasValue) {
            detector.Sensitivity = sensitivity.Value.Clamp(0f, 100f);
        }
    }
}
