using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Services.Glow.Report.v1.API;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Holds one quantum space's deployed hologram, its service index, metrics and logger. Services and
/// ServicesLookup are replaced as a whole by RebuildServiceInfo, never edited in place.
/// </summary>
internal sealed class QuantumSpaceInfo : IAsyncDisposable
{
    /// <summary>
    /// The user-specified name of the entity.
    /// </summary>
    public string Name;

    /// <summary>
    /// The unique identifier of the quantum space.
    /// </summary>
    public readonly long Id;

    /// <summary>
    /// The unique identifier of the owner
    /// </summary>
    public long OwnerId;

    /// <summary>
    /// Contains the hologram info.
    /// </summary>
    public Welbelio.Glow.SDK.Hologram Hologram;

    /// <summary>
    /// This is the directory on which the persistent contents of the service are kept.
    /// </summary>
    public string Directory;

    /// <summary>
    /// Determines whether this entity is virtual.
    /// Virtual services only exist in the memory of the Lighthouse and are not registered and do not respond in external queries.
    /// </summary>
    public bool IsVirtual;

    /// <summary>
    /// The slot ID this quantum space should use in order to be accessible from the outside.
    /// </summary>
    public int? SlotId;

    public bool IsEnabled = true;

    private bool _IsDisposed;

    public bool IsDisposed => _IsDisposed;

    public readonly AsyncLocker DeploymentLocker = new AsyncLocker();

    public readonly HashSetTS<QuantumSpaceInfo> Children = new HashSetTS<QuantumSpaceInfo>();

    public readonly HashSetTS<QuantumSpaceInfo> Parents = new HashSetTS<QuantumSpaceInfo>();

    public long? DeploymentId;

    public readonly AsyncLocker FileSystemLocker = new AsyncLocker();

    /// <summary>
    /// One service from the current hologram. Files is keyed "architecture:filename", lowercased,
    /// and Modules is keyed case-insensitively.
    /// </summary>
    public sealed class ServiceInfo
    {
        public QuantumSpaceInfo QuantumSpace;
        public long Id;
        public string Name;
        public HologramServiceDescriptor Descriptor;
        public bool IsEnabled = true;
        public readonly Dictionary<string, Welbelio.Glow.SDK.HologramDescriptors.FileInfo> Files = new Dictionary<string, Welbelio.Glow.SDK.HologramDescriptors.FileInfo>();

        /// <summary>
        /// Endpoints/Interops info indexed first by module name, then by action name.
        /// </summary>
        public readonly Dictionary<string, ModuleInfo> Modules = new Dictionary<string, ModuleInfo>(StringComparer.OrdinalIgnoreCase);

        public sealed class ModuleInfo
        {
            public string Name;

            /// <summary>
            /// All endpoints indexed by action name.
            /// These include Interops as well.
            /// </summary>
            public readonly Dictionary<string, ActionInfo> Endpoints = new Dictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// All interops indexed by action name.
            /// </summary>
            public readonly Dictionary<string, ActionInfo> Interops = new Dictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// All actions (both endpoints and interops) indexed by action name.
            /// </summary>
            public readonly Dictionary<string, ActionInfo> Actions = new Dictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// IsInterop is true for entries built from module interops and false for module
            /// actions.
            /// </summary>
            public sealed class ActionInfo
            {
                public string Name;
                public bool IsInterop;
            }
        }
    }

    public Dictionary<string, ServiceInfo> Services = new Dictionary<string, ServiceInfo>(StringComparer.OrdinalIgnoreCase);
    public Dictionary<long, ServiceInfo> ServicesLookup = new Dictionary<long, ServiceInfo>();

    public async Task RebuildServiceInfo()
    {
        // The index is built in fresh dictionaries and swapped in at the end, so readers never see
        // a half-filled dictionary.
        var newServices = new Dictionary<string, ServiceInfo>(StringComparer.OrdinalIgnoreCase);

        //Build service info
        await using (var db = Registry.DB_Master.GetDB_NoTracking())
        {
            var services = Hologram?.Services;
            if (services != null)
            {
                foreach (var srvDesc in services)
                {
                    if (string.IsNullOrWhiteSpace(srvDesc.Name))
                        continue;

                    var serviceInfo = new ServiceInfo
                    {
                        QuantumSpace = this,
                        Name = srvDesc.Name,
                        Descriptor = srvDesc,
                    };

                    //update ID from database
                    var normName = srvDesc.Name.ToLowerInvariant();
                    // Matched on the lowercased name against the normalized column. With no row,
                    // Id stays 0 and the service stays enabled.
                    var dbService = await db.Services.Where(s => s.QuantumSpaceId == this.Id && s.NameNORMALIZED == normName)
                                                     .Select(s => new { s.Id, s.IsEnabled })
                                                     .FirstOrDefaultAsync();
                    if (dbService != null)
                    {
                        serviceInfo.IsEnabled = dbService.IsEnabled;
                        serviceInfo.Id = dbService.Id;
                    }

                    //Build files dic
                    var srvDescr = Hologram?.Services?.FirstOrDefault(s => s.Name == srvDesc.Name);
                    if (srvDescr != null)
                    {
                        foreach (var build in srvDescr.Builds.EmptyIfNull())
                        {
                            if (build.Files != null)
                            {
                                // The key is the lowercased build name, then a colon, then the
                                // lowercased file name. For example, a build printing as X64 with
                                // file App.dll gives "x64:app.dll". Interning shares the
                                // architecture string across all files of that build.
                                var architecture = string.Intern(build.Build.ToString().ToLowerInvariant());
                                foreach (var file in build.Files)
                                {
                                    string key = Helpers.WeakInternSafe(architecture + ":" + file.Filename.ToLowerInvariant()); //Key is [architecture:filename]
                                    // Add throws if one service lists the same architecture and
                                    // file name twice, even in different letter case. That aborts
                                    // the whole rebuild before the swap below, so the previous
                                    // dictionaries stay in place.
                                    serviceInfo.Files.Add(key, file);
                                }
                            }
                        }
                    }

                    //Build modules/endpoints/interops dic
                    var srvFSDesc = Hologram?.FireflySchema?.Services?.FirstOrDefault(s => s.Name == srvDesc.Name);
                    if (srvFSDesc?.Modules != null)
                    {
                        foreach (var (moduleName, moduleDesc) in srvFSDesc.Modules)
                        {
                            // Module names differing only in case merge into one ModuleInfo, and
                            // their actions are combined.
                            var moduleInfo = serviceInfo.Modules.TryGetOrDefault(moduleName);
                            if (moduleInfo == null)
                                serviceInfo.Modules[moduleName] = (moduleInfo = new ServiceInfo.ModuleInfo() { Name = moduleName });

                            if (moduleDesc?.Actions != null)
                            {
                                foreach (var actionDesc in moduleDesc.Actions)
                                {
                                    if (actionDesc?.Info != null)
                                    {
                                        var actionName = actionDesc.Info.ActionName;
                                        if (actionName != null)
                                        {
                                            var actionInfo = new ServiceInfo.ModuleInfo.ActionInfo { Name = actionName, IsInterop = false };
                                            // The same ActionInfo instance is stored in both
                                            // dictionaries. A later action with the same name,
                                            // ignoring case, replaces the earlier one.
                                            moduleInfo.Endpoints[actionName] = actionInfo;
                                            moduleInfo.Actions[actionName] = actionInfo;
                                        }
                                    }
                                }
                            }

                            if (moduleDesc?.Interops != null)
                            {
                                foreach (var interopDesc in moduleDesc.Interops)
                                {
                                    if (interopDesc != null)
                                    {
                                        var interopName = interopDesc.Name;
                                        if (interopName != null)
                                        {
                                            var interopInfo = new ServiceInfo.ModuleInfo.ActionInfo { Name = interopName, IsInterop = true };
                                            // Interops also go into Endpoints and Actions. An
                                            // interop named like an action replaces that action's
                                            // Endpoints and Actions entries.
                                            moduleInfo.Endpoints[interopName] = interopInfo;
                                            moduleInfo.Interops[interopName] = interopInfo;
                                            moduleInfo.Actions[interopName] = interopInfo;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Add throws on two services whose names differ only in case. As above, the
                    // rebuild aborts and the old index is kept.
                    newServices.Add(srvDesc.Name.ToLowerInvariant(), serviceInfo);
                }
            }
        }

        //Update new services info
        Interlocked.Exchange(ref ServicesLookup, newServices.ToDictionaryEx(kv => kv.Value.Id, kv => kv.Value));
        Interlocked.Exchange(ref Services, newServices);
    }

    public readonly ListTS<TempMetricsSample> AccumulatedPeriodSamples = new ListTS<TempMetricsSample>();

    /// <summary>
    /// Keeps at most 300 samples, stored in the shared metrics file.
    /// </summary>
    public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new FileCircularBufferTS<MetricsSample>(300, Registry.GetSharedMetricsFile());

    /// <summary>
    /// Only the latest 20 HUD samples are kept.
    /// </summary>
    public readonly LatestSet<HUDSampleInfo> HUDSamples = new LatestSet<HUDSampleInfo>(20);

    public readonly DictionaryTS<string, ServiceMetricsInfo> ServiceMetricsLog = new DictionaryTS<string, ServiceMetricsInfo>(StringComparer.OrdinalIgnoreCase);

    public readonly ServiceLogger Logger;

    /// <summary>
    /// The counter is a uint, so it wraps past 4294967295 if it is not reset.
    /// </summary>
    public uint Metrics_RequestCounter; //Number of requests received since last log.

    public ulong HudSample_Info;
    public ulong HudSample_Warnings;
    public ulong HudSample_Errors;
    public FiberBusses.LoggingBusHandlers.LogDBWriter? RayLogDBWriter;

    /// <summary>
    /// Field initializers have run by now, but Name, Hologram and the other public fields are still
    /// unset when the logger is created.
    /// </summary>
    public QuantumSpaceInfo(long Id)
    {
        this.Id = Id;
        Logger = new ServiceLogger(this, null);
    }

    async public Task CleanupFiles()
    {
        // This does not wait. If another cleanup holds the lock, it returns at once. The return
        // comes before the try, so ReleaseLock only runs once the lock was taken.
        if (!FileSystemLocker.TryGetLock())
            return;
        try
        {
            //Get deployed hologram IDs
            var holoGramIds = await Registry.DB_Master.ExecuteQueryAsync(db => db.Holograms.Where(h => h.QuantumSpaceId == this.Id)
                                                                                           .Select(h => h.Id)
                                                                                           .ToListAsync());

            // With no hologram rows nothing is deleted, not even unreferenced files.
            if (holoGramIds == null || holoGramIds.Count == 0) //If no hologram exists, exit.
                return;

            //pre-load deployed holograms
            var holorgrams = new List<Welbelio.Glow.SDK.Hologram>();
            foreach (var holoGramId in holoGramIds)
            {
                var hologramFilePath = Registry.GetDirectory_HologramFile(Id, holoGramId);
                // An id whose file is missing adds no references, so files only it used are
                // removed.
                if (System.IO.File.Exists(hologramFilePath))
                {
                    try
                    {
                        // A hologram file that throws or yields null is deleted. Its build files
                        // then count as unreferenced, so the loop further down deletes them too.
                        Welbelio.Glow.SDK.Hologram? hologram = await HologramTools.DeserializeAsync(hologramFilePath, Registry.HologramPassword);
                        if (hologram == null)
                            throw new Exception($"Could not load hologram from '{hologramFilePath}'");

                        holorgrams.Add(hologram);
                    }
                    catch
                    {
                        DebugEx.TraceLog($"Deleting invalid hologram '{hologramFilePath}'");

                        //Delete this hologram as it is deemed invalid
                        try
                        {
                            System.IO.File.Delete(hologramFilePath);
                        }
                        catch { }
                    }
                }
            }

            //Find build files in all holograms
            var deploymentFiles = new HashSet<string>();
            foreach (var holorgram in holorgrams)
            {
                if (holorgram?.Services != null)
                {
                    foreach (var service in holorgram.Services)
                    {
                        if (service == null)
                            continue;

                        foreach (var serviceBuildDescriptor in service.Builds.EmptyIfNull())
                        {
                            foreach (var serviceBuildFileInfo in serviceBuildDescriptor.Files.EmptyIfNull())
                            {
                                // Files are stored as "<hash>.dat". The set compares
                                // case-sensitively, so the file name must match the hash exactly
                                // to be kept.
                                deploymentFiles.Add(serviceBuildFileInfo.Hash); //File hash is the unique name of the file.
                            }
                        }
                    }
                }
            }

            //Get files present in the deployment files folder
            string deploymentFolder = Registry.GetDirectory_DeploymentFiles(Id);
            if (System.IO.Path.Exists(deploymentFolder))
            {
                // Only .dat files are considered; anything else in the folder is left alone.
                var existingDeploymentFiles = System.IO.Directory.GetFiles(deploymentFolder, "*.dat");
                foreach (var existingDeploymentFile in existingDeploymentFiles)
                {
                    //Is the file not referenced in the holograms?
                    //If so, delete it.
                    if (!deploymentFiles.Contains(System.IO.Path.GetFileNameWithoutExtension(existingDeploymentFile)))
                    {
                        try
                        {
                            // A failed delete is ignored, and the file is tried again on the next
                            // cleanup.
                            System.IO.File.Delete(existingDeploymentFile);
                        }
                        catch { }
                    }
                }
            }
        }
        catch (Exception error)
        {
            // Any other error is logged and swallowed, so callers never see a cleanup failure.
            DebugEx.TraceError(error, "Exception while cleaning up virtual file-system files.");
        }
        finally
        {
            FileSystemLocker.ReleaseLock();
        }
    }

    async public Task<bool> ReserveSlot()
    {
        // Virtual spaces never get a slot but still report success. An existing slot is kept and
        // never re-reserved.
        if (this.SlotId != null || this.IsVirtual) //If this quantum space already has a slot id or it is virtual then exit
            return true;

        // A null result means no slot was reserved. The method returns false, and a later call
        // tries again.
        this.SlotId = await Helpers.ReserveSlotForQuantumSpace(Id);
        return this.SlotId != null;
    }

    public async ValueTask DisposeAsync()
    {
        // The flag is checked and set under the lock, so the cleanup below runs once even with
        // concurrent calls.
        lock (this)
        {
            if (_IsDisposed)
                return;
            _IsDisposed = true;
        }

        IsEnabled = false;

        try
        {
            // Errors from the writer are swallowed so disposal always finishes.
            RayLogDBWriter?.Dispose();
        }
        catch { }
    }

    public struct TempMetricsSample
    {
        public float Health { get; set; }
        public float CPU_Usage { get; set; } //CPU usage in the range 0..1 (0 = no use, 1 = all cores 100%)
        public float Memory_Usage { get; set; }
        public uint Memory_Used_MB { get; set; }
        public float Disk_Free { get; set; }
        public float Disk_Usage { get; set; }
        public ulong RequestCount { get; set; }
        public ulong BlockedRequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; }
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public uint ResponseStatusCodes_000 { get; set; } //0 = error
        public uint ResponseStatusCodes_2xx { get; set; } //200=OK, 201=Created, 204=No Content
        public uint ResponseStatusCodes_4xx { get; set; } //400=Bad Request, 401=Unauthorized, 403=Forbidden, 404=Not Found
        public uint ResponseStatusCodes_5xx { get; set; } //500=Internal Server Error, 502=Bad Gateway, 503=Service Unavailable
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
        public ulong NetworkTx { get; set; } //Data sent in bytes.
        public ulong NetworkRx { get; set; } //Data received in bytes.
        public uint ConnectedClients { get; set; } //Connected SP Clients
        public uint ConnectedPushHubClients { get; set; } //Connected PushHub Clients
        public EntityTypes EntityType { get; set; }
        public string EntityId { get; set; } //The name for services and the ID for quantum spaces.
    }

    public struct MetricsSample
    {
        public DateTime Timestamp { get; set; }
        public MetricsPercentiles1<float> Health { get; set; }
        public MetricsPercentiles1<float> CPU_Usage { get; set; } //CPU usage in the range 0..1 (0 = no use, 1 = all cores 100%)
        public MetricsPercentiles1<float> Memory_Usage { get; set; }
        public MetricsPercentiles1<uint> Memory_Used_MB { get; set; }
        public MetricsPercentiles1<float> Disk_Free { get; set; }
        public MetricsPercentiles1<float> Disk_Usage { get; set; }
        public ulong RequestCount { get; set; }
        public ulong BlockedRequestCount { get; set; } //Number of incoming network requests blocked by the firewall.
        public ulong IncomingRequestCount { get; set; } //Number of incoming requests. This also counts requests that were blocked by the firewall.
        public MetricsPercentiles1<uint> RequestDuration { get; set; } //Duration of the entities response
        public ulong ResponseStatusCodes_000 { get; set; } //0 = error
        public ulong ResponseStatusCodes_2xx { get; set; } //200=OK, 201=Created, 204=No Content
        public ulong ResponseStatusCodes_4xx { get; set; } //400=Bad Request, 401=Unauthorized, 403=Forbidden, 404=Not Found
        public ulong ResponseStatusCodes_5xx { get; set; } //500=Internal Server Error, 502=Bad Gateway, 503=Service Unavailable
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; } //How much time DB queries are taking.
        public ulong NetworkTx { get; set; } //Data sent in bytes.
        public ulong NetworkRx { get; set; } //Data received in bytes.
        public ulong ConnectedClients { get; set; } //Connected SP Clients
        public ulong ConnectedPushHubClients { get; set; } //Connected PushHub Clients
        public EntityTypes EntityTypes { get; set; }
    }

    public struct HUDSampleInfo
    {
        public DateTime Timestamp { get; set; }
        public ulong Log_Info { get; set; }
        public ulong Log_Warnings { get; set; }
        public ulong Log_Errors { get; set; }
    }

    public struct EndpointMetricsSample
    {
        public DateTime Timestamp { get; set; }
        public ulong RequestCount { get; set; }
        public ulong IncomingRequestCount { get; set; } //Number of incoming requests. This also counts requests that were blocked by the firewall.
        public MetricsPercentiles1<uint>? RequestDuration { get; set; } //Duration of the entities response
        public ulong ResponseStatusCodes_000 { get; set; } //0 = error
        public ulong ResponseStatusCodes_2xx { get; set; } //200=OK, 201=Created, 204=No Content
        public ulong ResponseStatusCodes_4xx { get; set; } //400=Bad Request, 401=Unauthorized, 403=Forbidden, 404=Not Found
        public ulong ResponseStatusCodes_5xx { get; set; } //500=Internal Server Error, 502=Bad Gateway, 503=Service Unavailable
        public MetricsPercentiles1<uint>? DBQueryDuration { get; set; } //How much time DB queries are taking.
    }

    public sealed class ServiceModuleActionMetricsInfo
    {
        public readonly FileCircularBufferTS<EndpointMetricsSample> MetricsLog = new FileCircularBufferTS<EndpointMetricsSample>(300, Registry.GetSharedMetricsFile());

        /// <summary>
        /// Accumulated samples for the next period.
        /// </summary>
        public readonly FileDumpAndGrabTS<TempMetricsSample> AccumulatedPeriodSamples = new FileDumpAndGrabTS<TempMetricsSample>(1000, Registry.GetSharedMetricsFile());

        public struct TempMetricsSample
        {
            public ulong RequestCount { get; set; }
            public ulong IncomingRequestCount { get; set; }
            public MetricsPercentiles1<uint> RequestDuration { get; set; }
            public uint ResponseStatusCodes_000 { get; set; } //0 = error
            public uint ResponseStatusCodes_2xx { get; set; } //200=OK, 201=Created, 204=No Content
            public uint ResponseStatusCodes_4xx { get; set; } //400=Bad Request, 401=Unauthorized, 403=Forbidden, 404=Not Found
            public uint ResponseStatusCodes_5xx { get; set; } //500=Internal Server Error, 502=Bad Gateway, 503=Service Unavailable
            public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
            public EntityTypes EntityType { get; set; } //Will determine whether this is an endpoint or an interop.
        }
    }

    public sealed class ServiceModuleMetricsInfo
    {
        /// <summary>
        /// Older samples go to the head of the queue.
        /// </summary>
        public readonly FileCircularBufferTS<EndpointMetricsSample> MetricsLog = new FileCircularBufferTS<EndpointMetricsSample>(300, Registry.GetSharedMetricsFile());

        /// <summary>
        /// Contains endpoint info.
        /// Endpoints indexed by endpoint name.
        /// </summary>
        public readonly DictionaryTS<string, ServiceModuleActionMetricsInfo> Endpoints = new DictionaryTS<string, ServiceModuleActionMetricsInfo>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed class ServiceMetricsInfo
    {
        /// <summary>
        /// Older samples go to the head of the queue.
        /// </summary>
        public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new FileCircularBufferTS<MetricsSample>(300, Registry.GetSharedMetricsFile());


        /// <summary>
        /// A negative start marks a new service as starting up, per the comment on
        /// ConsecutiveUnhealthySamples.
        /// </summary>
        public const int DefaultConsecutiveUnhealthySamplesInit = -100;
        /// <summary>
        /// Contains the consecutive unhealthy samples.
        /// If this is positive then the service is unhealthy.
        /// If this is negative then the service is starting up.
        /// If this is zero then the service is healthy.
        /// </summary>
        public int ConsecutiveUnhealthySamples = DefaultConsecutiveUnhealthySamplesInit;

        /// <summary>
        /// Accumulated samples for the next period.
        /// </summary>
        public readonly ListTS<TempMetricsSample> AccumulatedPeriodSamples = new ListTS<TempMetricsSample>();

        /// <summary>
        /// Contains endpoint info.
        /// Endpoints indexed by endpoint name.
        /// </summary>
        public readonly DictionaryTS<string, ServiceModuleMetricsInfo> Modules = new DictionaryTS<string, ServiceModuleMetricsInfo>(StringComparer.OrdinalIgnoreCase);
    }
}

/// <summary>
/// Look-ups of the in-memory quantum spaces (Registry.QuantumSpaces) by id or by name (case
/// insensitive); null when not loaded.
/// </summary>
internal static class QuantumSpacesLookupExtensions
{
    public static QuantumSpaceInfo? GetQuantumSpace(this DictionaryTS<long, QuantumSpaceInfo> spaces, long qSpaceId)
        => spaces.TryGetOrDefault(qSpaceId);

    public static QuantumSpaceInfo? GetQuantumSpace(this DictionaryTS<long, QuantumSpaceInfo> spaces, string? qSpaceName)
        => qSpaceName == null ? null : spaces.Values.FirstOrDefault(q => string.Equals(q.Name, qSpaceName, StringComparison.OrdinalIgnoreCase));
}
