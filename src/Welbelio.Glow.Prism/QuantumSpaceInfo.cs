/*
 * Holds the runtime state of one quantum space, keyed by Id: settings that are saved to and loaded
 * from an encrypted file, its domain map, caches of rate limiters and response caching
 * middlewares, push hub clients, request metrics and compiled IP filter rules. Hologram changes go
 * through a queue consumer into reloadHandler. Under the async locker, that handler writes the
 * hologram to disk, syncs each service's deployment files (reusing matching files from the
 * previous deployment and fetching the rest over the Fiber file bus), then rebuilds the REST
 * router and drops cached middlewares and limiters. Domain maps are replaced copy-on-write with
 * Interlocked.Exchange, so readers see one complete frozen dictionary at a time.
 */
#nullable disable
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.ResponseCaching;
using Microsoft.Extensions.ObjectPool;
using Microsoft.Extensions.Options;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.FileBus;
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Prism.PushHub;
using Welbelio.Glow.Prism.REST;
using Welbelio.Glow.Prism.SubSystems;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using ServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;
using Schema = Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema;
using Welbelio.Glow.SDK.Photons;
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.RateLimiting;
//////////////////////////////////////////////////////////////
namespace Welbelio.Glow.Prism;
//////////////////////////////////////////////////////////////
internal sealed class QuantumSpaceInfo : System.IAsyncDisposable
{
    /// <summary>
    /// Set once by the constructor; it names this space in directory paths, file sync requests and
    /// the parent lookup in TriggerParents.
    /// </summary>
    public readonly long Id;

    //////////////////////////

    public string Name;

    /// <summary>
    /// Reports the applied state. This can lag behind IsEnabledIntent until reloadHandler has
    /// reconciled the two.
    /// </summary>
    public bool IsEnabled => _IsEnabled;
    /// <summary>
    /// True only when the space is currently enabled and no pending request asks to disable it.
    /// </summary>
    public bool IsEnabledAndNotIntentsToDisable => _IsEnabled && IsEnabledIntent;

    /// <summary>
    /// Applied state. reloadHandler sets it to false as soon as a disable is seen, but sets it to
    /// true only at the end of a reload that did not throw.
    /// </summary>
    public bool _IsEnabled = true;
    /// <summary>
    /// Requested state, persisted by Save as IsEnabled. reloadHandler reads it once per batch.
    /// </summary>
    public bool IsEnabledIntent = true;

    /// <summary>
    /// Filled by GenerateAESKeys from the RSA pair, and only while still null, so a later change of
    /// the RSA keys leaves these values as they are.
    /// </summary>
    public byte[] AES_Key { get; private set; }
    public byte[] AES_Key_LoggingToken { get; private set; }

    /// <summary>
    /// Persisted flags that Save and LoadFrom copy as they are; Inspect_UrlFilter goes with
    /// IsInInspect.
    /// </summary>
    public bool IsInMaintenance;
    public bool IsInInspect;
    public string Inspect_UrlFilter;

    /// <summary>
    /// For a virtual space, reloadHandler builds the REST router with deployment id 0, redeploys on
    /// every reload and never calls TriggerParents.
    /// </summary>
    public bool IsVirtual;

    /// <summary>
    /// Raw key bytes. They are written into the JSON that Save encrypts, and GenerateAESKeys
    /// derives both AES keys from them.
    /// </summary>
    public byte[]
        RSA_PublicKey,
        RSA_PrivateKey;

    /// <summary>
    /// Nullable tuning values: null means unset, and they round-trip unchanged through Save and
    /// LoadFrom.
    /// </summary>
    public float? MaLi_AnomalyDetector_RequestCount_Threshold;
    public float? MaLi_AnomalyDetector_RequestCount_Sensitivity;
    public float? MaLi_AnomalyDetector_RequestDuration_Threshold;
    public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;

    /// <summary>
    /// Per-category handling modes for personal data in logs, persisted as they are.
    /// </summary>
    public PIIHandlingModes LoggingHandlingMode_IP;
    public PIIHandlingModes LoggingHandlingMode_Email;
    public PIIHandlingModes LoggingHandlingMode_Telephone;
    public PIIHandlingModes LoggingHandlingMode_CreditCard;
    /// <summary>
    /// Persisted log level, restored by LoadFrom.
    /// </summary>
    public LogLevel LogLevel;
    /// <summary>
    /// Stored by Save as the int LoggingFlags2 and restored with a cast; the Log* properties below
    /// test single bits of it.
    /// </summary>
    public LoggingFlags LoggingFlags;
    //

    public readonly RESTRouter RESTHookRouter;
    /// <summary>
    /// Space-level logger, built with a null service name; per-service loggers come from
    /// GetServiceLogger.
    /// </summary>
    public readonly ServiceLogger Logger;

    public Glow.Fiber.Kaleidoscope.Fiber Fiber;

    /// <summary>
    /// ExtraCORS can be null, both after LoadFrom and in the saved entry.
    /// </summary>
    public string XFrameOptions;
    public List<string> ExtraCORS;

    /// <summary>
    /// Persisted as it is; this class does not read it apart from Save.
    /// </summary>
    public int GlobalRateLimit;

    public bool ServerTimings;

    /// <summary>
    /// Both policies stay null unless LoadFrom finds a stored Enabled value for them.
    /// </summary>
    public ResponseCompressionPolicy ResponseCompression;
    public ResponseCachingPolicy ResponseCaching;

    //

    public Hologram Hologram { get; private set; }

    /// <summary>
    /// Both fall back to 0 while no hologram has been applied.
    /// </summary>
    public long DeploymentId => Hologram?.DeploymentId ?? 0;
    public ulong DeploymentVersion => Hologram?.DeploymentVersion ?? 0;

    /// <summary>
    /// With no hologram, IsDevelopment is true and IsProduction is false.
    /// </summary>
    public bool IsProduction => Hologram?.QuantumSpaceType == QuantumSpaceTypes.Production;
    public bool IsDevelopment => Hologram?.QuantumSpaceType == QuantumSpaceTypes.Development || Hologram is null;

    /// <summary>
    /// Each of these properties tests one bit of LoggingFlags on every read.
    /// </summary>
    public bool LogStaticFileRequests => LoggingFlags.HasFlag(LoggingFlags.LogStaticContentRequests);
    public bool LogRequestBody => LoggingFlags.HasFlag(LoggingFlags.LogRequestBody);
    public bool LogResponseBody => LoggingFlags.HasFlag(LoggingFlags.LogResponseBody);

    //
    public readonly AppFeatureFlagsService AppFeatureFlagsService;
    /// <summary>
    /// Cache scoped to this space's entity type and Id, and bound to the system Fiber MQ.
    /// </summary>
    public readonly AppCacheService AppCacheService;
    /// <summary>
    /// Runs every minute and empties the per-IP request counters and the reported-incident list, so
    /// those counts cover at most about one minute.
    /// </summary>
    private readonly PeriodicWorker periodicWorker_RateLimiterIncomingRequestCounterCleaner;

    //

    public FrozenDictionary<string, DomainInfo> Domains = FrozenDictionary<string, DomainInfo>.Empty;

    /// <summary>
    /// Ids of child spaces. TriggerParents scans the Children of virtual spaces to find the parents
    /// of a space. LoadFrom never leaves it null.
    /// </summary>
    public List<long> Children = new List<long>();
    //
    public readonly ConcurrentDictionary<string, uint> RateLimiterIncomingRequestCounter = new ConcurrentDictionary<string, uint>();
    /// <summary>
    /// Emptied by the periodic cleaner, so an IP can appear again once the window has reset.
    /// </summary>
    public readonly ConcurrentBag<string> RateLimiterIncidentsReportedForIPs = new ConcurrentBag<string>();
    //

    public uint
        Metrics_RequestCounter,
        Metrics_BlockedRequestCounter;
    /// <summary>
    /// Duration samples for percentile reporting, capped at MaxCount 16384 entries.
    /// </summary>
    public readonly MetricsPercentileCalculator<uint>
        Metrics_RequestDuration = new()
        {
            MaxCount = 16384
        };
    /// <summary>
    /// Status buckets, increased through MathTools.ApproximatedCount by AddRequestStatusSample.
    /// </summary>
    public uint
        Metrics_ResponseStatusCodes_000,
        Metrics_ResponseStatusCodes_2xx,
        Metrics_ResponseStatusCodes_4xx,
        Metrics_ResponseStatusCodes_5xx;

    /// <summary>
    /// Raw counters; GetConnectedClients subtracts disconnections from connections when the count
    /// is read.
    /// </summary>
    public int
        Metrics_ConnectionsCount,
        Metrics_DisconnectionsCount;

    /// <summary>
    /// Increased by AddPushHubConnectedClient and RemovePushHubConnectedClient. Bulk disconnects on
    /// disable and dispose add the number of clients removed.
    /// </summary>
    public int
        Metrics_PushHubConnectionsCount,
        Metrics_PushHubDisconnectionsCount;

    /// <summary>
    /// Case-insensitive set of service names; null when the saved entry had none.
    /// </summary>
    public HashSetTS<string> DisabledServices;

    /// <summary>
    /// One middleware per downstream delegate. Emptied on every redeploy, so middlewares built for
    /// an old deployment are not reused.
    /// </summary>
    private readonly ConcurrentDictionary<RequestDelegate, ResponseCachingMiddleware> _responseCachingMiddlewares = new();
    /// <summary>
    /// Case-insensitive map of service loggers; entries are created by GetServiceLogger under a
    /// lock on this dictionary.
    /// </summary>
    private readonly DictionaryTS<string, ServiceLogger> ServiceLogs = new DictionaryTS<string, ServiceLogger>(StringComparer.OrdinalIgnoreCase, true);
    /// <summary>
    /// Backing store for ConnectedClients. The disable path and DisposeAsync empty it in one step.
    /// </summary>
    private readonly DictionaryTS<string, PushHub.PushClient> _ConnectedClients = new DictionaryTS<string, PushHub.PushClient>();
    /// <summary>
    /// Single-entry fast path in front of _responseCachingMiddlewares; reset to default on
    /// redeploy.
    /// </summary>
    private (RequestDelegate Next, ResponseCachingMiddleware Middleware) _cached_responseCachingMiddleware = (null, null);
    public readonly DictionaryTS<PushClientGroupKey, HashSetTS<PushHub.PushClient>> PushClientGroups = new DictionaryTS<PushClientGroupKey, HashSetTS<PushHub.PushClient>>();
    /// <summary>
    /// Replaced as a whole by UpdateIPFilters and never changed in place, so a reader holding the
    /// old reference sees a consistent rule set.
    /// </summary>
    internal IPFilterInfo IPFilters;
    /// <summary>
    /// Stays null until the first reload. That makes the first reload always take the enable or
    /// disable branch in reloadHandler.
    /// </summary>
    private bool? wasEnabled;
    /// <summary>
    /// An int rather than a bool so Interlocked.Exchange can flip it once. Only the first
    /// DisposeAsync call sees 0.
    /// </summary>
    private int _IsDisposed;
    public bool IsDisposed => _IsDisposed != 0;

    /// <summary>
    /// Compiled form of IP filtering rules. Each dictionary maps an address, a prefix or a suffix
    /// to its exclusions; a null set means no exclusions.
    /// </summary>
    internal sealed class IPFilterInfo
    {
        /// <summary>
        /// Order-independent hash of the source rules. UpdateIPFilters skips rebuilding when the
        /// new hash equals this value.
        /// </summary>
        public int HashCode { get; set; }
        /// <summary>
        /// Set when any rule denies "*"; the exclusions of such rules are collected in
        /// DenyAll_Exclusions.
        /// </summary>
        public bool DenyAll { get; set; }
        public HashSet<string> DenyAll_Exclusions { get; set; }
        public Dictionary<string, HashSet<string>> Absolute { get; set; }
        /// <summary>
        /// Keys come from rules that start with "*", with the asterisks removed, so "*.168.1.1" is
        /// stored as ".168.1.1".
        /// </summary>
        public Dictionary<string, HashSet<string>> Wildchar_Start { get; set; }
        /// <summary>
        /// Keys come from rules that end with "*", with the asterisks removed, so "192.168.*" is
        /// stored as "192.168.".
        /// </summary>
        public Dictionary<string, HashSet<string>> Wildchar_End { get; set; }
    }

    /// <summary>
    /// Attached debugger services, keyed case-insensitively by service name.
    /// </summary>
    public readonly ConcurrentDictionary<string, AttachedDebuggerServiceInfo> AttachedDebuggerServices = new(StringComparer.OrdinalIgnoreCase);
    public bool HasAttachedDebuggerServices;

    public sealed class AttachedDebuggerServiceInfo
    {
        public bool IsReactorDebugger;
    }

    /// <summary>
    /// Rate limiters by key. Creation, snapshot and clear all lock this dictionary, so no limiter
    /// slips in between a snapshot and its disposal.
    /// </summary>
    private readonly ConcurrentDictionary<string, RateLimiterInfo> _cached_RateLimiters = new();
    //////////////////////////
    public QuantumSpaceInfo(long Id)
    {
        // Id must be set before RESTRouter and ServiceLogger are built, because both receive this
        // instance.
        this.Id = Id;
        // Reload requests are queued, and reloadHandler receives them in batches as an
        // ArraySegment, so several quick requests can be served by one reload.
        RESTHookRouter = new RESTRouter(this);
        Logger = new ServiceLogger(this, null);
        rqc_reloadRequests = new RequestQueueConsumer<(TaskCompletionSource completionTask, Hologram newHolo)>(
            reloadHandler,
            int.MaxValue,
            RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer,
            false,
            64);
        //
        ConnectedClients = _ConnectedClients;
        //
        AppFeatureFlagsService = new AppFeatureFlagsService(Id);
        // Cache scoped to this space, using the system Fiber MQ.
        AppCacheService = new AppCacheService(EntityTypes.QuantumSpace, Id, null, null, Registry.SystemFiberMQ);
        //
        periodicWorker_RateLimiterIncomingRequestCounterCleaner = new PeriodicWorker(
                periodicWork_RateLimiterIncomingRequestCounterCleaner,
                TimespanEx.FromMinutes(1)
            );
    }

    //////////////////////////
    private ValueTask periodicWork_RateLimiterIncomingRequestCounterCleaner(CancellationToken cancellationToken)
    {
        // Both collections are cleared outright rather than aged, which resets every counter at
        // the same moment.
        RateLimiterIncomingRequestCounter.Clear();
        RateLimiterIncidentsReportedForIPs.Clear();
        //
        return ValueTask.CompletedTask;
    }
    //////////////////////////
    public void RemoveDomains(IEnumerable<string> domains)
    {
        // Unlike TakeDomains, this disposes each removed DomainInfo.
        List<KeyValuePair<string, DomainInfo>> removedDomains = TakeDomains(domains);
        //
        if (removedDomains is not null) removedDomains.ForEachSafe(k => k.Value?.Dispose());
    }
    /// <summary>
    /// Returns null for null or empty input; otherwise returns the removed pairs without disposing
    /// them. Example: Domains {a, b, c} and input [b, x] publish {a, c} and return [(b, infoB)]; x
    /// is ignored, and duplicates in the input fold into one through the HashSet.
    /// </summary>
    public List<KeyValuePair<string, DomainInfo>> TakeDomains(IEnumerable<string> domains)
    {
        HashSet<string> remDoms = domains?.ToHashSet();
        if (remDoms is null || remDoms.Count == 0) return null;
        //
        Dictionary<string, DomainInfo> newDomains = Domains.Clone();
        List<KeyValuePair<string, DomainInfo>> removedDomains = [];
        foreach (string remDomain in remDoms)
        {
            if (newDomains.TryGetValue(remDomain, out DomainInfo dInfo))
            {
                newDomains.Remove(remDomain);
                removedDomains.Add(new(remDomain, dInfo));
            }
        }
        //
        Interlocked.Exchange(ref Domains, newDomains.ToFrozenEx());
        // Refreshed after every change to Domains so that name lookups follow the new set.
        Registry.UpdateQuantumSpaceNameSearchList();
        //
        return removedDomains;
    }

    /// <summary>
    /// Accepts the pair list that TakeDomains returns. Null input is a no-op, and an existing key
    /// is overwritten by the incoming DomainInfo.
    /// </summary>
    public void AdoptDomains(List<KeyValuePair<string, DomainInfo>> domains)
    {
        if (domains is null) return;
        //
        Dictionary<string, DomainInfo> newDomains = Domains.Clone();
        foreach(KeyValuePair<string, DomainInfo> domInfoKV in domains) newDomains[domInfoKV.Key] = domInfoKV.Value;
        //
        Interlocked.Exchange(ref Domains, newDomains.ToFrozenEx());
        Registry.UpdateQuantumSpaceNameSearchList();
    }

    /// <summary>
    /// Replaces the whole set with one built from the request, then disposes every DomainInfo of
    /// the previous set, including those whose keys also appear in the new set.
    /// </summary>
    public void UpdateDomains(Dictionary<string, Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.DomainInfo> domainReq)
    {
        var newDomainSet = Helpers.CreateNewDomainSet(domainReq);
        var oldDomainInfo = Interlocked.Exchange(ref Domains, newDomainSet);
        //
        if (oldDomainInfo is not null) oldDomainInfo.ForEachSafe(k => k.Value?.Dispose());
        //
        Registry.UpdateQuantumSpaceNameSearchList();
        //
        DebugEx.TraceLog($"Updating domains for qspace '{Name}' : {string.Join(",", newDomainSet?.Keys.ToList() ?? [])} ");
    }
    //////////////////////////
    public bool TryGetRateLimiterInfo(string key, out RateLimiterInfo limiterInfo) => _cached_RateLimiters.TryGetValue(key, out limiterInfo);
    //////////////////////////

    //
    public RateLimiterInfo CreateRateLimiterInfo(
        string key,
        ServiceDescriptor.RateLimit_Descriptor desc)
    {
        // Returns null when desc is null or the space is disposed. For a key already cached it
        // returns the existing limiter and ignores desc. The lock pairs with the
        // snapshot-and-clear in reloadHandler and DisposeAsync.
        RateLimiterInfo proposal = null;
        if (desc is not null)
        {
            lock (_cached_RateLimiters)
            {
                // The dispose check comes first, so after DisposeAsync no limiter is created and
                // proposal stays null.
                if (
                        _IsDisposed == 0 &&
                        !_cached_RateLimiters.TryGetValue(key, out proposal)
                   )
                    _cached_RateLimiters[key] = proposal = new(desc);
            }
        }
        return proposal;
    }
    //////////////////////////
    private readonly RequestQueueConsumer<(TaskCompletionSource completionTask, Hologram newHolo)> rqc_reloadRequests;
    /// <summary>
    /// Fire-and-forget. A null hologram asks only for a re-check of the enabled state and a
    /// possible redeploy with the current hologram.
    /// </summary>
    public void RequestHologramReload(Hologram newHolo) => rqc_reloadRequests.EnqueueAsync((null, newHolo));
    public void RequestHologramReload() => rqc_reloadRequests.EnqueueAsync((null, null));
    public Task RequestHologramReloadAsync() => RequestHologramReloadAsync(null);
    /// <summary>
    /// Returns a task that reloadHandler completes in its finally block, whether the reload
    /// succeeded or failed.
    /// </summary>
    public Task RequestHologramReloadAsync(Hologram newHolo)
    {
        // RunContinuationsAsynchronously keeps awaiting code from running inline inside
        // reloadHandler's finally block.
        TaskCompletionSource tcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
        rqc_reloadRequests.EnqueueAsync((tcs, newHolo));
        return tcs.Task;
    }
    /// <summary>
    /// Handles one batch of reload requests. It applies enable and disable transitions, picks the
    /// newest hologram, persists it, syncs files for a changed deployment, then resets the router,
    /// middleware and limiter caches, notifies parents and schedules deletion of the old deployment
    /// directories.
    /// </summary>
    private async ValueTask reloadHandler(ArraySegment<(TaskCompletionSource completionTask, Hologram newHolo)> req)
    {
        // Started in the background and not awaited; the reload does not depend on it completing.
        TaskEx.RunSafe(() => { GetQuantumSpaceFiber(); }, null, true).IgnoreWarning();
        // Serializes reloads of this space; the lock is released in finally.
        await locker.GetLockAsync();

        try
        {
            // Read once, so a change to IsEnabledIntent during the reload is applied by the next
            // reload.
            bool isEnabled = IsEnabledIntent;
            bool forceRedeploy = false;
            // Old deployment directories; removed with a delay at the end so files still in use
            // have time to close.
            List<string> dirsToBeDeleted = [];
            //

            Hologram oldHologram = Hologram;
            // Only on the first reload or on a real change of the enabled state.
            if (!wasEnabled.HasValue || wasEnabled.Value != isEnabled)
            {
                if (isEnabled is false)
                {
                    ConsoleEx.WriteLine($"Qspace {Id} ({Name}) marked as disabled, cleaning up deployments...");
                    //
                    #region SignalR Cleanup
                    var conClients = _ConnectedClients.GetAndClear();
                    // The clients are already out of the dictionary, so the disconnect count grows
                    // by all of them in one step.
                    Interlocked.Add(ref Metrics_PushHubDisconnectionsCount, conClients.Length);
                    //
                    if (conClients is not null && conClients.Length != 0)
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                // Clients are disposed in parallel. The surrounding Wait(250)
                                // blocks for at most 250 ms; slower disposals go on in the
                                // background.
                                await Parallel.ForEachAsync(
                                    conClients,
                                    async (client, _ct) => await client.Value.DisposeAsyncSafe()
                                );
                            }
                            catch (Exception ex)
                            {
                                DebugEx.Assert(ex, "Unhandled exception caught while disconnecting clients");
                            }
                        }).Wait(250);
                    #endregion
                    //
                    try
                    {
                        // Virtual parents that list this space as a child are reloaded so they
                        // pick up the change.
                        if (!IsVirtual) await TriggerParents();
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex);
                    }
                }
                else
                {
                    ConsoleEx.WriteLine($"Qspace {Id} ({Name}) marked as enabled, setting up deployments...");
                    // Forces the router and caches to be rebuilt even when the hologram is
                    // unchanged.
                    forceRedeploy = true;
                }
            }
            // A disable takes effect here at once, while an enable becomes visible only in the
            // final assignment after all redeploy steps.
            wasEnabled = isEnabled;
            if (!isEnabled) _IsEnabled = isEnabled;
            //
            var newHologram = req.Where(k => k.newHolo is not null).MaxItem(k => k.newHolo.DeploymentId).newHolo;
            // newHologram is the request hologram with the largest DeploymentId in the batch, when
            // some request carries one. A change in the number of services forces a redeploy even
            // under the same deployment id.
            if (isEnabled && newHologram is not null)
            {
                if (newHologram.PrismSchema?.Services?.Count != oldHologram?.PrismSchema?.Services?.Count)
                    forceRedeploy = true;
            }
            // Reference comparison: an equal but distinct hologram object is still written to
            // disk.
            if (newHologram is not null && !ReferenceEquals(Hologram, newHologram))
            {
                Hologram = newHologram;
                //
                byte[] writeAheadHologram = newHologram.Serialize(true);
                string qspaceDir = Registry.GetDirectory_QSpace(Id);
                // The hologram is written ahead of the redeploy, and only when the space directory
                // already exists.
                if (Directory.Exists(qspaceDir))
                {
                    string hologramFile = EnvironmentEx.PathCombineSafe(qspaceDir, "Hologram.pghologram");
                    // Up to 10 attempts, 1 s apart. If all of them fail, the error is only
                    // asserted and the reload goes on.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            await File.WriteAllBytesAsync(hologramFile, writeAheadHologram).ConfigureAwait(false);
                            break;
                        }
                        catch (Exception ex)
                        {
                            DebugEx.Assert(ex, $"Unhandled exception while updating hologram for qspace {Name}");
                            await Task.Delay(1000).ConfigureAwait(false);
                        }
                    }
                }
            }
            //
            if (!forceRedeploy && (newHologram is null || newHologram.DeploymentId == oldHologram?.DeploymentId))
                return;

            // Reached only when a redeploy is forced or a hologram with a different DeploymentId
            // arrived.
            Hologram deploymentHologram = Hologram;
            // Example: with no previous hologram, oldDepId is -1, so a first hologram with
            // deployment 42 counts as changed, and a missing hologram gives deploymentId 0.
            long deploymentId = deploymentHologram?.DeploymentId ?? 0,
                 oldDepId = oldHologram?.DeploymentId ?? -1;
            Schema schema = deploymentHologram?.PrismSchema;

            if (oldDepId != deploymentId)
            {
                ServiceDescriptor[] oldServices = oldHologram?.PrismSchema?.Services?.ToArray();
                ServiceDescriptor[] services = deploymentHologram?.PrismSchema?.Services?.ToArray();
                if (services != null)
                {
                    for (int i = 0; i < services.Length; i++)
                    {
                        ServiceDescriptor srv = services[i];
                        //
                        string _srvName = srv.Name?.ToLowerInvariant();
                        // Services are matched across deployments by name, compared in lowercase
                        // invariant form.
                        ServiceDescriptor oldServiceDescriptor = oldServices?.FirstOrDefault(sd => sd?.Name?.ToLowerInvariant() == _srvName);
                        if (srv.Files != null)
                        {
                            string _qspaceHoloDir = Registry.GetDirectory_Service(Id, _srvName);
                            if (!Directory.Exists(_qspaceHoloDir)) Directory.CreateDirectory(_qspaceHoloDir);
                            //
                            string srvFilesDir = Registry.GetDirectory_DeploymentFiles(Id, _srvName, deploymentId) + Path.DirectorySeparatorChar;
                            // The old directory path is built even when oldDepId is -1; the
                            // existence checks further on cover that case.
                            string oldSrvFilesDir = Registry.GetDirectory_DeploymentFiles(Id, _srvName, oldDepId) + Path.DirectorySeparatorChar;
                            //

                            if (Directory.Exists(srvFilesDir) && deploymentId != oldDepId && oldDepId > 0)
                            {
                                // A leftover directory for the new deployment is wiped when
                                // switching from a real earlier deployment, so stale files are not
                                // trusted.
                                try { Directory.Delete(srvFilesDir, true); } catch { }
                            }

                            if (!Directory.Exists(srvFilesDir)) Directory.CreateDirectory(srvFilesDir);
                            // move old existing and same-hashed files
                            if (oldServiceDescriptor is not null && oldDepId != 0 && oldDepId != deploymentId)
                            {
                                // Keys are the paths where each new file would sit in the old
                                // directory. Example: new file "lib/a.dll" is looked up as
                                // oldDir/lib/a.dll, and it is reused only if that file exists with
                                // the same size and hash.
                                var oldDirSetLookup = srv.Files.ToDictionaryEx(fd => EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe(oldSrvFilesDir, fd.Filename)));
                                await Parallel.ForEachAsync(
                                    Directory.GetFiles(oldSrvFilesDir, "*", SearchOption.AllDirectories),
                                    async (oldfname, _cs) =>
                                    {
                                        // Files in the old directory that the new deployment does
                                        // not list are left where they are.
                                        if (oldDirSetLookup.TryGetValue(oldfname, out var fInfo))
                                        {
                                            try
                                            {
                                                string newfname = EnvironmentEx.PathCombineSafe(srvFilesDir, fInfo.Filename);
                                                long size = new System.IO.FileInfo(oldfname).Length;
                                                // The size is compared first, so the hash is
                                                // computed only for candidates of the right length.
                                                if (size == fInfo.FileSize && await FileHashing.ComputeFileHashAsync(oldfname) == fInfo.Hash)
                                                {
                                                    // Up to 20 attempts, 1 s apart, to delete a file
                                                    // already at the target.
                                                    for (int retry = 0; retry < 20; retry++) { try { if (File.Exists(newfname)) File.Delete(newfname); break; } catch { await Task.Delay(1000); } }
                                                    if (!Directory.Exists(Path.GetDirectoryName(newfname))) Directory.CreateDirectory(Path.GetDirectoryName(newfname));
                                                    // File.Copy leaves the source in place; the whole
                                                    // old directory is queued for delayed deletion
                                                    // further down.
                                                    File.Copy(oldfname, newfname, true);
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                );
                                // Removes directories left empty in the new deployment folder.
                                Tools.FileSystem.DeleteEmptySubdirectories(srvFilesDir);
                            }
                        }
                        // Queued for every service, including those without files.
                        dirsToBeDeleted.Add(Registry.GetDirectory_DeploymentFiles(Id, _srvName, oldDepId));
                    }
                }
            }

            // Second pass: fetch every file that is still missing or does not match, for each
            // service that has files.
            if ((schema?.Services != null && deploymentId != oldDepId))
            {
                // Services are consumed by ParallelEx.AsyncConsumption with the value 4, as in the
                // per-file pass below.
                await ParallelEx.AsyncConsumption(
                    schema.Services.Where(srv => srv.Files != null),
                    4,
                    async (srv) =>
                    {
                        string srvFilesDir = Registry.GetDirectory_DeploymentFiles(Id, srv.Name, deploymentId) + Path.DirectorySeparatorChar;
                        if (!Directory.Exists(srvFilesDir)) Directory.CreateDirectory(srvFilesDir);
                        //
                        var files = srv.Files.ToDictionaryEx(fd => EnvironmentEx.FixDirectorySeparator(EnvironmentEx.PathCombineSafe(srvFilesDir, fd.Filename)));
                        // Shared by all files of this service. Once set, the files not yet started
                        // return at once, and the loops of running ones stop at their next check.
                        bool stopFileRequests = false;
                        //
                        async Task fileRequestTask(KeyValuePair<string, Glow.SDK.HologramDescriptors.FileInfo> fd)
                        {
                            // A file that exists with the expected size and hash is kept and needs
                            // no request.
                            bool fileExists = true;
                            string fname = fd.Key;
                            //
                            if (stopFileRequests) return;
                            #region Prechecks
                            if (!File.Exists(fname))
                                fileExists = false;
                            else if (new System.IO.FileInfo(fname).Length != fd.Value.FileSize)
                                fileExists = false;
                            else if (await FileHashing.ComputeFileHashAsync(fname) != fd.Value.Hash)
                                fileExists = false;
                            #endregion
                            if (fileExists) return;
                            //
                            var filesyncCall = new GetFileRequest()
                            {
                                QuantumSpaceId = Id,
                                DeploymentId = deploymentId,
                                ServiceName = srv.Name,
                                Filename = fd.Value.Filename,
                                FileHash = fd.Value.Hash,
                                Build = ServiceBuilds.AnyCpu,
                            };
                            // Up to 100 attempts per file. Waiting for a connection below does not
                            // use up an attempt.
                            for (int i = 0; i < 100; i++)
                            {
                                try
                                {
                                    #region Loop prechecks
                                    // Program shutdown halts the remaining file requests of this
                                    // service.
                                    if (!Program.IsRunning || stopFileRequests)
                                    {
                                        stopFileRequests = true;
                                        break;
                                    }
                                    //
                                    var qspaceFiber = Registry.SystemFiberMQ;
                                    // Without a system Fiber MQ there is no channel to ask for
                                    // files, so the service's sync stops.
                                    if (qspaceFiber is null)
                                    {
                                        stopFileRequests = true;
                                        break;
                                    }
                                    // Polls every 3 s until connected; returns at once if the
                                    // program stops.
                                    while (!qspaceFiber.IsConnected)
                                    {
                                        if (!Program.IsRunning)
                                        {
                                            stopFileRequests = true;
                                            return;
                                        }
                                        await Task.Delay(3000);
                                    }
                                    #endregion
                                    DebugEx.TraceLog($"Requesting file '{filesyncCall.Filename}'");
                                    var filesyncServiceName = API.Internal.Fiber.FileBus.Constants.ExchangeName;
                                    // Asks the primary lighthouse over the file bus with a 40 s
                                    // timeout. A reply that is not a GetFileResponse becomes null
                                    // and is retried after 5 s.
                                    var rsp = await qspaceFiber.CallAsync(filesyncServiceName, qspaceFiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.LighthousePrimary), filesyncCall, CancellationToken.None, TimespanEx.FromSeconds(40)) as GetFileResponse;
                                    //
                                    #region Postchecks
                                    if (rsp is null)
                                    {
                                        await Task.Delay(5000);
                                        continue;
                                    }
                                    // Status handling: 500 pauses 5 s and then stops; 417 and 403
                                    // start a hail without awaiting it and stop; 400 stops; 404
                                    // and any other non-200 code retry after 5 s.
                                    if (rsp.StatusCode == 500)
                                    {
                                        DebugEx.TraceLog("Lighthouse error! give some breathing room and retry");
                                        await Task.Delay(5000);
                                        stopFileRequests = true;
                                        break;
                                    }
                                    if (rsp.StatusCode == 417)
                                    {
                                        DebugEx.TraceLog("File version mismatch! need to hail again!");
                                        TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                                        stopFileRequests = true;
                                        break;
                                    }
                                    if (rsp.StatusCode == 403)
                                    {
                                        DebugEx.TraceLog("FileSync forbidden! need to hail again?");
                                        TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                                        stopFileRequests = true;
                                        break;
                                    }
                                    if (rsp.StatusCode == 400)
                                    {
                                        DebugEx.TraceLog("Bad request to lighthouse, something is wrong..");
                                        stopFileRequests = true;
                                        break;
                                    }
                                    if (rsp.StatusCode == 404)
                                    {
                                        DebugEx.TraceLog($"File not found for {filesyncCall.Filename}");
                                        await Task.Delay(5000);
                                        continue;
                                    }
                                    if (rsp.StatusCode != 200)
                                    {
                                        if (rsp.StatusCode == 404) DebugEx.TraceLog($"File not found for {filesyncCall.Filename}");
                                        await Task.Delay(5000);
                                        continue;
                                    }
                                    // A 200 reply carrying neither inline data nor stream info is
                                    // retried after 2 s.
                                    if (rsp.FileData is null && rsp.StreamInfo is null)
                                    {
                                        DebugEx.TraceLog("Null rsp.FileData & rsp.StreamInfo received!");
                                        await Task.Delay(2000);
                                        continue;
                                    }
                                    #endregion
                                    // Inline data is checked for size and hash in memory before
                                    // anything is written to disk.
                                    if (rsp.FileData is not null)
                                    {
                                        if (rsp.FileData.Length == fd.Value.FileSize && FileHashing.ComputeFileHash(rsp.FileData) == fd.Value.Hash)
                                        {
                                            string dirname = Path.GetDirectoryName(fname);
                                            if (!Directory.Exists(dirname)) Directory.CreateDirectory(dirname);
                                            //
                                            bool fileWriteCompleted = false;
                                            //
                                            for (int k = 0; k < 20; k++)
                                            {
                                                // Up to 20 write attempts, 1 s apart; if all fail,
                                                // the whole service's sync stops.
                                                try
                                                {
                                                    await File.WriteAllBytesAsync(fname, rsp.FileData);
                                                    fileWriteCompleted = true;
                                                    break;
                                                }
                                                catch (Exception ex)
                                                {
                                                    DebugEx.Assert(ex, $"Exception caught while attempting to write file '{filesyncCall.Filename}'");
                                                    await Task.Delay(1000);
                                                }
                                            }
                                            //
                                            if (!fileWriteCompleted)
                                            {
                                                DebugEx.TraceLog($"Could not write file {filesyncCall.Filename}");
                                                stopFileRequests = true;
                                                break;
                                            }
                                            //
                                            fileExists = true;
                                            break;
                                        }
                                        // Data with the wrong size or hash is discarded and
                                        // requested again after 2 s.
                                        DebugEx.Assert($"Invalid file received during filesync for file {filesyncCall.Filename}");
                                        await Task.Delay(2000);
                                        continue;
                                    }
                                    else if (rsp.StreamInfo is not null)
                                    {
                                        //
                                        string dirname = Path.GetDirectoryName(fname);
                                        if (!Directory.Exists(dirname)) Directory.CreateDirectory(dirname);

                                        // Opens an incoming stream sized to the expected file
                                        // length; a null stream is retried after 5 s.
                                        Stream fileResponseStream = await qspaceFiber.CreateStream(rsp.StreamInfo, StreamingDirection.In, CancellationToken.None, null, fd.Value.FileSize);
                                        if (fileResponseStream is null)
                                        {
                                            DebugEx.TraceLog($"Could not connect to stream for file {filesyncCall.Filename}");
                                            await Task.Delay(5000);
                                            continue;
                                        }
                                        // The existing file is removed first; FileMode.Create
                                        // would also truncate it.
                                        if (File.Exists(fname)) try { File.Delete(fname); } catch { }
                                        try
                                        {
                                            // Both streams are disposed before the size and hash
                                            // checks below read the file.
                                            await using (fileResponseStream)
                                            await using (var file = new FileStream(fname, FileMode.Create, FileAccess.Write, FileShare.None, 4096, FileOptions.SequentialScan))
                                                await fileResponseStream.CopyToAsync(file);
                                        }
                                        catch (Exception ex)
                                        {
                                            DebugEx.TraceLog($"Unhandled exception ({ex.Message}) while streaming in file {filesyncCall.Filename}");
                                            // A partial file from a failed stream is deleted, so
                                            // the precheck on a later pass cannot mistake it for a
                                            // good one.
                                            try { if (File.Exists(fname)) File.Delete(fname); } catch { }
                                            await Task.Delay(5000);
                                            continue;
                                        }
                                        //
                                        if (new System.IO.FileInfo(fname).Length != fd.Value.FileSize)
                                        {
                                            // A wrong size or hash after streaming deletes the
                                            // file and retries after 2 s.
                                            DebugEx.Assert($"Invalid file received during filesync (invalid file size) for file {filesyncCall.Filename}, should be {fd.Value.FileSize} but received {new System.IO.FileInfo(fname).Length}");
                                            //
                                            await Task.Delay(2000);
                                            if (File.Exists(fname)) try { File.Delete(fname); } catch { }
                                            continue;
                                        }
                                        if (await FileHashing.ComputeFileHashAsync(fname) != fd.Value.Hash)
                                        {
                                            DebugEx.Assert($"Invalid file received during filesync (invalid hash) for file {filesyncCall.Filename}");
                                            await Task.Delay(2000);
                                            if (File.Exists(fname)) try { File.Delete(fname); } catch { }
                                            continue;
                                        }
                                        //
                                        fileExists = true;
                                        //
                                        break;
                                    }
                                    else
                                    {
                                        DebugEx.Assert("Should not be here!");
                                        await Task.Delay(5000);
                                        continue;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any exception, including one from CallAsync, is retried
                                    // after 5 s and uses up one attempt.
                                    await Task.Delay(5000);
                                    continue;
                                }
                            }
                            //
                            if (!fileExists && !stopFileRequests)
                            {
                                // After 100 failed attempts the other files of this service are
                                // skipped too. The reload still goes on to rebuild the router.
                                DebugEx.TraceError($"Failed to sync file '{filesyncCall.Filename}' (all retries failed)");
                                stopFileRequests = true;
                            }
                        }
                        // Per-file pass over the map built above.
                        await ParallelEx.AsyncConsumption(files, 4, fileRequestTask);
                    }
                );
                //
            }


            //
            if (
                    oldDepId != deploymentId
                    || IsVirtual
                    || forceRedeploy
                )
            {
                // Virtual spaces always pass deployment id 0. A failed build is only logged, and
                // the previous router state is whatever SetSchema leaves.
                if (!RESTHookRouter.SetSchema(
                    null,
                    IsVirtual ? 0 : deploymentId,
                    deploymentHologram?.DeploymentVersion ?? 0,
                    schema)) ConsoleEx.WriteLine("Failed to build REST router from schema");
            }
            if (
                (
                    oldDepId != deploymentId
                    || IsVirtual
                )
                ||
                forceRedeploy
            )
            {
                // Both caches are dropped so GetResponseCachingMiddleware builds new middlewares
                // against the new deployment.
                _responseCachingMiddlewares.Clear();
                _cached_responseCachingMiddleware = default;
            }
            if (
                (
                    oldDepId != deploymentId
                    || IsVirtual
                )
                ||
                forceRedeploy
            )
            {
                // Snapshot and clear under the same lock CreateRateLimiterInfo uses; disposal runs
                // outside the lock with a 30 s limit. Later requests create new limiters from the
                // new descriptors.
                RateLimiterInfo[] limiters;
                lock (_cached_RateLimiters)
                {
                    limiters = [.. _cached_RateLimiters.Values];
                    _cached_RateLimiters.Clear();
                }
                if (limiters is not null && limiters.Length != 0) await ParallelEx.AsyncConsumption(
                        limiters,
                        limiter => limiter.DisposeAsyncSafe().AsTask()
                    ).TimeoutAfter(TimespanEx.FromSeconds(30));

            }

            // Parents are notified after the new deployment is in place; virtual spaces skip this.
            if (!IsVirtual)
                await TriggerParents();

            // Each existing old directory is deleted about 5 s later by a task that is not
            // awaited, with up to 30 attempts 1 s apart. After this, _IsEnabled takes the intent
            // value.
            if (dirsToBeDeleted is not null && dirsToBeDeleted.Count > 0)
                foreach (string oldDir in dirsToBeDeleted)
                    if (Directory.Exists(oldDir))
                        Task.Delay(5000).ContinueWith(_ =>
                            {
                                for (int i = 0; i < 30; i++)
                                {
                                    try { if (Directory.Exists(oldDir)) Directory.Delete(oldDir, true); break; }
                                    catch { Task.Delay(1000).Wait(); }
                                }
                            }
                        ).IgnoreWarning();
            //
            _IsEnabled = isEnabled;
        }
        catch (Exception ex)
        {
            // A failed reload is logged. _IsEnabled is then not raised to true, but every queued
            // caller is still completed.
            DebugEx.Assert(ex, $"Failed to reload hologram for '{Name}'");
        }
        finally
        {
            // The lock is released before callers are completed, so a caller that reloads again on
            // completion does not wait on this batch.
            locker.ReleaseLock();

            // Every request in the batch is completed, including those whose hologram lost to a
            // newer one.
            req.ForEach(t => t.completionTask?.TrySetResult());
        }
    }
    //////////////////////////
    private Glow.Fiber.Kaleidoscope.Fiber GetQuantumSpaceFiber() => Helpers.GetFiberForQSpace(this);
    //////////////////////////
    private async Task TriggerParents()
    {
        // Parents are the virtual spaces whose Children contain this Id, other than this space
        // itself. Their reloads are awaited together; since parents are virtual, their reloads do
        // not call TriggerParents again, so the chain stops after one level.
        if (IsVirtual) return;
        List<QuantumSpaceInfo> parents = Registry.QuantumSpaces
            .Where(q => q.Value.IsVirtual && (q.Value.Children?.Contains(Id) ?? false))
            .Select(q => q.Key)
            .Where(q => q != Id)
            .Select(q => Registry.QuantumSpaces.TryGetOrDefault(q))
            .WhereNotNull()
            .ToList();
        //
        if (parents is not null && parents.Count > 0) await Task.WhenAll(
            parents.Select(
                parent => Task.Run(
                    async () => await parent.RequestHologramReloadAsync()
                )
            )
            .ToArray()
        );
    }
    //////////////////////////
    public void GenerateAESKeys()
    {
        // Each key is computed only while still null, with arguments 0 and 12 and a length of 32
        // bytes.
        if (AES_Key is null) AES_Key = KeyGen.ComputeSymmetricKey(RSA_PublicKey, RSA_PrivateKey, 0, 32);
        if (AES_Key_LoggingToken is null) AES_Key_LoggingToken = KeyGen.ComputeSymmetricKey(RSA_PublicKey, RSA_PrivateKey, 12, 32);
    }
    //////////////////////////

    public ResponseCachingMiddleware GetResponseCachingMiddleware(RequestDelegate next, ObjectPoolProvider poolProvider)
    {
        // Fast path: when the delegate matches the single cached pair, the dictionary lookup is
        // skipped.
        if (_cached_responseCachingMiddleware.Next == next) return _cached_responseCachingMiddleware.Middleware;
        //
        if (!_responseCachingMiddlewares.TryGetValue(next, out ResponseCachingMiddleware middleware))
        {
            // Settings from the registry config. Missing values fall back to a 32 MiB maximum body
            // size and a 200 MiB size limit; paths are case-insensitive, and the middleware's
            // logging goes to a no-op factory.
            var respCachingSvcConfig = (Registry.Configs?.ResponseCaching);
            //
            IOptions<ResponseCachingOptions> options = Options.Create(
                new ResponseCachingOptions()
                {
                    MaximumBodySize = respCachingSvcConfig?.MaximumBodySize  ?? (32 * 1024 * 1024),
                    SizeLimit       = respCachingSvcConfig?.SizeLimit        ?? (200 * 1024 * 1024),
                    UseCaseSensitivePaths = false
                }
            );
            //
            _ = _responseCachingMiddlewares.TryAdd(
                    next,
                    middleware = new ResponseCachingMiddleware(
                        next,
                        options,
                        NoopLoggerFactory.Instance,
                        poolProvider
                    )
                );
            //
            lock(this)
            {
                // The fast path is filled only while empty, so the first delegate seen keeps it
                // until a redeploy resets it.
                if (_cached_responseCachingMiddleware.Middleware is null)
                    _cached_responseCachingMiddleware = (next, middleware);
            }
        }
        //
        return middleware;
    }
    //////////////////////////
    public ServiceLogger GetServiceLogger(string serviceName, bool GetOrCreate = true)
    {
        // Checks without locking first, then checks again under the lock before creating, so
        // concurrent callers share one logger. With GetOrCreate false, a missing logger gives
        // null.
        ServiceLogger serviceLogger = ServiceLogs.TryGetOrDefault(serviceName);
        if (serviceLogger is null && GetOrCreate)
        {
            lock (ServiceLogs)
            {
                if (!ServiceLogs.TryGetValue(serviceName, out serviceLogger))
                    ServiceLogs[serviceName] = serviceLogger = new ServiceLogger(this, serviceName);
            }
        }
        return serviceLogger;
    }

    //////////////////////////
    //
    #region Serialization
    public sealed class dbModel_QuantumSpaceInfo
    {
        /// <summary>
        /// Save fills QSpaceId; this Id property is left at its default there.
        /// </summary>
        public int Id { get; set; }
        public long QSpaceId { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsInMaintenance { get; set; }
        public bool IsInInspect { get; set; }
        public string Inspect_UrlFilter { get; set; }
        public bool IsVirtual { get; set; }
        public byte[] RSA_PublicKey { get; set; }
        public byte[] RSA_PrivateKey { get; set; }
        public PIIHandlingModes LoggingHandlingMode_IP { get; set; }
        public PIIHandlingModes LoggingHandlingMode_Email { get; set; }
        public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
        public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }
        public LogLevel LogLevel { get; set; }
        /// <summary>
        /// LoggingFlags stored as an int; LoadFrom casts it back.
        /// </summary>
        public int LoggingFlags2 { get; set; }
        /// <summary>
        /// Domains stored as serialized bytes; LoadFrom parses them back into a dictionary and
        /// loads each certificate.
        /// </summary>
        public byte[] Domains { get; set; }
        public long[] Children { get; set; }
        public string XFrameOptions { get; set; }
        public string[] ExtraCORS { get; set; }
        public int GlobalRateLimit { get; set; }

        public bool ServerTimings { get; set; }
        /// <summary>
        /// A null Enabled value means no policy: LoadFrom then leaves the current policy object as
        /// it is.
        /// </summary>
        public bool? ResponseCompression_Enabled { get; set; }
        public bool? ResponseCompression_EnabledForHttps { get; set; }
        public string[] ResponseCompression_MimeTypes { get; set; }
        public string[] ResponseCompression_ExcludedMimeTypes { get; set; }
        
        // Response Caching Properties
        public bool? ResponseCaching_Enabled { get; set; }
        
        public string[] DisabledServices { get; set; }
        /// <summary>
        /// The compiled filter is stored as it is, HashCode included, so the skip check in
        /// UpdateIPFilters still works after a load.
        /// </summary>
        public IPFilterInfo IPFilters { get; set; }

        public float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }
    }

    //
    public async Task<bool> Save()
    {
        // IsEnabled is saved from the intent, not the applied state; IsDefault is computed against
        // the registry's default id.
        var dbEntry = new dbModel_QuantumSpaceInfo()
        {
            QSpaceId = Id,
            Name = Name,
            IsDefault = Registry.DefaultQuantumSpaceId == Id,
            IsEnabled = IsEnabledIntent,
            IsInMaintenance = IsInMaintenance,
            IsInInspect = IsInInspect,
            Inspect_UrlFilter = Inspect_UrlFilter,
            IsVirtual = IsVirtual,
            RSA_PublicKey = RSA_PublicKey,
            RSA_PrivateKey = RSA_PrivateKey,
            LoggingHandlingMode_IP = LoggingHandlingMode_IP,
            LoggingHandlingMode_Email = LoggingHandlingMode_Email,
            LoggingHandlingMode_Telephone = LoggingHandlingMode_Telephone,
            LoggingHandlingMode_CreditCard = LoggingHandlingMode_CreditCard,
            LogLevel = LogLevel,
            LoggingFlags2 = (int) LoggingFlags,
            Domains = Domains?.ToJSON2Unsafe(false, false, true, false),
            Children = Children.ToArrayOrNull(),
            XFrameOptions = XFrameOptions,
            ExtraCORS = ExtraCORS?.ToArray(),
            GlobalRateLimit = GlobalRateLimit,

            ServerTimings = ServerTimings,
            ResponseCompression_Enabled                         = ResponseCompression?.Enabled,
            ResponseCompression_EnabledForHttps                 = ResponseCompression?.EnableForHttps,
            ResponseCompression_MimeTypes                       = ResponseCompression?.MimeTypes?.ToArray(),
            ResponseCompression_ExcludedMimeTypes               = ResponseCompression?.ExcludedMimeTypes?.ToArray(),
            ResponseCaching_Enabled                             = ResponseCaching?.Enabled,
            DisabledServices = DisabledServices?.ToArray(),
            IPFilters = IPFilters,
            //
            MaLi_AnomalyDetector_RequestCount_Threshold = MaLi_AnomalyDetector_RequestCount_Threshold,
            MaLi_AnomalyDetector_RequestCount_Sensitivity = MaLi_AnomalyDetector_RequestCount_Sensitivity,
            MaLi_AnomalyDetector_RequestDuration_Threshold = MaLi_AnomalyDetector_RequestDuration_Threshold,
            MaLi_AnomalyDetector_RequestDuration_Sensitivity = MaLi_AnomalyDetector_RequestDuration_Sensitivity,
            MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,
            MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,
            MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,
            MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
            MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,
        };
        try
        {
            // The entry is serialized to JSON, encrypted with AES using the registry's hologram
            // password and written to the space info file. Any failure returns false and the
            // exception is swallowed.
            var json = dbEntry.ToJSON2Unsafe(false, false, true, false);
            var encrypted = Cryptography.Symmetric.EncryptBytes_AES(json, Registry.HologramPassword);
            await File.WriteAllBytesAsync(Registry.GetFile_QSpaceInfo(Id), encrypted);
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// Both _IsEnabled and the intent take the stored value. wasEnabled stays as it is, so on a
    /// fresh instance the next reload handles the state as a transition.
    /// </summary>
    public void LoadFrom(dbModel_QuantumSpaceInfo dbEntry)
    {
        Name = dbEntry.Name;
        _IsEnabled = dbEntry.IsEnabled;
        IsEnabledIntent = dbEntry.IsEnabled;
        IsInMaintenance = dbEntry.IsInMaintenance;
        IsInInspect = dbEntry.IsInInspect;
        Inspect_UrlFilter = dbEntry.Inspect_UrlFilter;
        IsVirtual = dbEntry.IsVirtual;
        RSA_PublicKey = dbEntry.RSA_PublicKey;
        RSA_PrivateKey = dbEntry.RSA_PrivateKey;

        LoggingHandlingMode_IP = dbEntry.LoggingHandlingMode_IP;
        LoggingHandlingMode_Email = dbEntry.LoggingHandlingMode_Email;
        LoggingHandlingMode_Telephone = dbEntry.LoggingHandlingMode_Telephone;
        LoggingHandlingMode_CreditCard = dbEntry.LoggingHandlingMode_CreditCard;
        LogLevel = dbEntry.LogLevel;
        // A missing value gives 0, which leaves no flags set.
        LoggingFlags = (LoggingFlags) (dbEntry?.LoggingFlags2 ?? 0);
        // Children is never left null, which TriggerParents relies on when it scans other spaces.
        Children = dbEntry.Children?.ToList() ?? [];
        XFrameOptions = dbEntry.XFrameOptions;
        ExtraCORS = dbEntry.ExtraCORS?.ToList();
        GlobalRateLimit = dbEntry.GlobalRateLimit;
        ServerTimings = dbEntry.ServerTimings;
        DisabledServices = dbEntry.DisabledServices?.ToHashSetTS(StringComparer.OrdinalIgnoreCase, null, true);
        IPFilters = dbEntry.IPFilters;
        //
        MaLi_AnomalyDetector_RequestCount_Threshold = dbEntry.MaLi_AnomalyDetector_RequestCount_Threshold;
        MaLi_AnomalyDetector_RequestCount_Sensitivity = dbEntry.MaLi_AnomalyDetector_RequestCount_Sensitivity;
        MaLi_AnomalyDetector_RequestDuration_Threshold = dbEntry.MaLi_AnomalyDetector_RequestDuration_Threshold;
        MaLi_AnomalyDetector_RequestDuration_Sensitivity = dbEntry.MaLi_AnomalyDetector_RequestDuration_Sensitivity;
        MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;
        MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;
        MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;
        MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = dbEntry.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;

        ////
        Dictionary<string, DomainInfo> domains = dbEntry?.Domains?.FromJSON<Dictionary<string, DomainInfo>>();
        // A certificate that fails to load is logged, and its domain is still kept in the map.
        if (domains is not null)
            foreach (var kv in domains)
                try { kv.Value.LoadCertificate(); }
                catch (Exception ex)
                {
                    DebugEx.Assert(ex, $"Failed to load certificate for domain '{kv.Key}'");
                }
        this.Domains = domains.ToFrozenEx();

        // A policy is replaced only when a stored Enabled value exists.
        if (dbEntry.ResponseCompression_Enabled.HasValue)
        {
            this.ResponseCompression = new ResponseCompressionPolicy()
                {
                    Enabled = dbEntry.ResponseCompression_Enabled,
                    EnableForHttps = dbEntry.ResponseCompression_EnabledForHttps,
                    MimeTypes = dbEntry.ResponseCompression_MimeTypes?.ToHashSet(),
                    ExcludedMimeTypes = dbEntry.ResponseCompression_ExcludedMimeTypes?.ToHashSet(),
                };
        }
        if (dbEntry.ResponseCaching_Enabled.HasValue)
        {
            this.ResponseCaching = new ResponseCachingPolicy()
                {
                    Enabled = dbEntry.ResponseCaching_Enabled,
                };
        }
    }
    #endregion
    //////////////////////////
    public void AddRequestDurationSample(uint duration)
    {
        // A zero duration is recorded as 1, so a 0 ms request still counts as a sample with a
        // nonzero value.
        duration = duration == 0 ? 1 : duration;
        //
        Metrics_RequestDuration.AddSample(duration);
    }
    public MetricsPercentiles1<uint> GetRequestDurationPercentiles()
    {
        // Gives default percentiles when no percentiles can be computed.
        return Metrics_RequestDuration.GetPercentiles1().GetValueOrDefault();
    }
    //////////////////////////
    public void AddRequestStatusSample(HttpStatusCode StatusCode) => AddRequestStatusSample((int)StatusCode);
    public void AddRequestStatusSample(int StatusCode)
    {
        // Only 2xx, 4xx and 5xx get their own buckets; everything else, such as 101 or 304, is
        // counted as 000.
        if (StatusCode >= 200 && StatusCode <= 299) MathTools.ApproximatedCount(ref Metrics_ResponseStatusCodes_2xx);
        else if (StatusCode >= 400 && StatusCode <= 499) MathTools.ApproximatedCount(ref Metrics_ResponseStatusCodes_4xx);
        else if (StatusCode >= 500 && StatusCode <= 599) MathTools.ApproximatedCount(ref Metrics_ResponseStatusCodes_5xx);
        else MathTools.ApproximatedCount(ref Metrics_ResponseStatusCodes_000);
    }
    //////////////////////////
    public uint GetConnectedClients()
    {
        // Returns the count read before reconciliation, then subtracts and resets the
        // disconnections. Example: 10 connections and 3 disconnections return 10 and leave 7 for
        // the next read. Negative values are clamped to 0.
        int rawClients = Metrics_ConnectionsCount;
        Interlocked.Add(ref Metrics_ConnectionsCount, -Interlocked.Exchange(ref Metrics_DisconnectionsCount, 0));
        return (uint)rawClients.Clamp(0, int.MaxValue);
    }
    //////////////////////////
    public uint GetPushHubConnectedClients()
    {
        // Same reconciliation as GetConnectedClients, applied to the push hub counters.
        int rawClients = Metrics_PushHubConnectionsCount;
        Interlocked.Add(ref Metrics_PushHubConnectionsCount, -Interlocked.Exchange(ref Metrics_PushHubDisconnectionsCount, 0));
        return (uint)rawClients.Clamp(0, int.MaxValue);
    }
    public bool AddPushHubConnectedClient(string clientId, PushHub.PushClient client)
    {
        // The connection count grows only when AddOrUpdate reports true, but the revision grows on
        // every call.
        bool proposal = _ConnectedClients.AddOrUpdate(clientId, client);
        if (proposal) Interlocked.Increment(ref Metrics_PushHubConnectionsCount);
        Interlocked.Increment(ref _trackedClientIdsRevision);
        return proposal;
    }
    public bool RemovePushHubConnectedClient(string clientId)
    {
        // The disconnect count grows only when an entry was actually removed.
        bool proposal = _ConnectedClients.Remove(clientId);
        if (proposal) Interlocked.Increment(ref Metrics_PushHubDisconnectionsCount);
        Interlocked.Increment(ref _trackedClientIdsRevision);
        return proposal;
    }

    /// <summary>
    /// Read-only view of _ConnectedClients; it reflects adds and removes as they happen.
    /// </summary>
    public readonly IReadOnlyDictionary<string, PushClient> ConnectedClients;

    public long _trackedClientIdsRevision; // this creates a revision counter that tracks when the Connected clients change.
    /// <summary>
    /// Paired with _trackedClientIdsRevision; nothing in this class writes it.
    /// </summary>
    public long _lastTrackedClientIdsRevisionUpdate;
    //////////////////////////
    public void UpdateIPFilters(IPFilteringRules rules)
    {
         // Unwraps the rule list; a null rules object clears the filters.
         UpdateIPFilters(rules?.Rules);
    }
    public void UpdateIPFilters(List<IPFilteringRule> rules)
    {
        // A null rule list clears the filters.
        var oldIPFilters = IPFilters;
        if (rules is null || rules is null)
        {
            IPFilters = null;
            return;
        }

        // Order-independent hash over each rule's deny and exclude strings, so the same rules in
        // another order give the same hash.
        var hashCode = rules.GetUnorderedSequenceHashCode(e => e.DenyIPs.ComputeSimpleHash() ^ e.ExcludeIPs.ComputeSimpleHash());

        //////////////////////////////////////////////////////
        void addToSet(Dictionary<string, HashSet<string>> set, string key, string[] values)
        {
            // Blank keys are dropped. With no exclusions, the key maps to null only if it is not
            // already present, so exclusions added by an earlier rule for the same key are kept.
            if (key.IsNullOrWhiteSpace()) return;
            if (values is null || values.Length == 0)
            {
                if (!set.TryGetValue(key, out _))
                    set[key] = null;
            }
            else
            {
                if (!set.TryGetValue(key, out var hs) || hs is null)
                {
                    set[key] = hs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                }
                hs.AddFromSource(values);
            }
        }
        // True when there was no previous filter or the hash differs; otherwise the current filter
        // stays.
        bool
            ip_changed = oldIPFilters is null || (oldIPFilters.HashCode != hashCode);

        if (!ip_changed) return;

        IPFilterInfo proposedFilter = new()
        {
            HashCode = hashCode,
            Absolute = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase),
            Wildchar_End = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase),
            Wildchar_Start = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase),
        };
        foreach (var rule in rules)
        {
            string[]
                denyIPs = rule.DenyIPs?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries),
                excludeIPs = rule.ExcludeIPs?.Split(",", StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

            // Rules without deny entries add nothing, and their exclusions are ignored.
            if (denyIPs is null || denyIPs.Length == 0) continue;
            //
            foreach (var ip in denyIPs)
            {
                // A bare "*" denies every address, and the exclusions of that rule are collected
                // into one shared set.
                if (ip == "*")
                {
                    proposedFilter.DenyAll = true;
                    //
                    if (excludeIPs is not null && excludeIPs.Length > 0)
                    {
                        proposedFilter.DenyAll_Exclusions ??= new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        proposedFilter.DenyAll_Exclusions.AddFromSource(excludeIPs);
                    }
                    continue;
                }
                // ex: *.168.1.1
                if (ip.StartsWith("*"))
                {
                    // TrimStart removes every leading asterisk, so "**.1.1" and "*.1.1" both give
                    // ".1.1".
                    addToSet(proposedFilter.Wildchar_Start, ip.TrimStart('*'), excludeIPs);
                }
                else
                // ex: 192.168.*
                if (ip.EndsWith("*"))
                {
                    // Only a trailing asterisk is removed here, so "192.168.*" gives the prefix
                    // "192.168.".
                    addToSet(proposedFilter.Wildchar_End, ip.TrimEnd('*'), excludeIPs);
                }
                // ex: 192.168.1.1, 192.168.1.2, 192.168.1.3
                else addToSet(proposedFilter.Absolute, ip, excludeIPs);
            }
        }

        // Empty maps become null, so a null map means that rule type has no entries.
        if (proposedFilter.Absolute.Count == 0) proposedFilter.Absolute = null;
        if (proposedFilter.Wildchar_Start.Count == 0) proposedFilter.Wildchar_Start = null;
        if (proposedFilter.Wildchar_End.Count == 0) proposedFilter.Wildchar_End = null;

        // The new filter is published in one assignment only after it is fully built.
        IPFilters = proposedFilter;
    }
    //////////////////////////
    public AsyncLocker locker = new();
    //////////////////////////
    public async ValueTask DisposeAsync()
    {
        // Only the first call proceeds. Setting the flag first also stops CreateRateLimiterInfo
        // from adding new limiters.
        int previous = Interlocked.Exchange(ref _IsDisposed, 1);
        if (previous != 0) return;
        //
        periodicWorker_RateLimiterIncomingRequestCounterCleaner.DisposeSafe();
        //
        var conClients = _ConnectedClients.GetAndClear();
        //
        Interlocked.Add(ref Metrics_PushHubDisconnectionsCount, conClients.Length);
        //
        await Parallel.ForEachAsync(conClients, async (e, cs) => await e.Value.DisposeAsyncSafe());
        //
        RateLimiterInfo[] limiters;
        lock (_cached_RateLimiters)
        {
            // Snapshot and clear under the same lock as in reloadHandler; each limiter is then
            // disposed in turn, and its errors are ignored.
            limiters = [.. _cached_RateLimiters.Values];
            _cached_RateLimiters.Clear();
        }
        //
        foreach (var limiter in limiters) { try { await limiter.DisposeAsync(); } catch { } }
    }
    //
    //////////////////////////
};
//////////////////////////////////////////////////////////////
