/*
 * Keeps an in-memory tree of every entity that pings the lighthouse, nested as entity, quantum
 * space, service, module and endpoint, and turns those pings into metrics. UpdateEntity and
 * UpdateFireflyService take ping requests and create missing nodes on demand under double-checked
 * locks. They stamp last-ping times and append raw samples to each node's
 * AccumulatedPeriodSamples, to Registry.MetricsManager and to the space's own service logs.
 * Initialize seeds entities from the master database and starts two periodic workers, which
 * StopAsync disposes. On each snapshot tick the workers fold a node's buffered samples into one
 * sample pushed onto its MetricsLog, with missed periods lowering health; the other worker deletes
 * ephemeral entities that have been offline too long.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Request.QuantumSpaceDescriptor.ServiceDescriptor;
using static Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Request.QuantumSpaceDescriptor.ServiceDescriptor.ModuleDescriptor;
using Constants = Welbelio.Glow.API.Internal.Lighthouse.Constants;
using FiberMessages = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Holds the entity tree in the public Entities map and keeps it current from pings, from the
/// database at start-up, and from its two periodic workers.
/// </summary>
internal sealed class EntityManager
{
    public EntityManager() { }

    /// <summary>
    /// Entities whose last ping lies within maxTimeout of now, as decided by
    /// EntityRuntimeInfo.IsOnline at the time each entry is checked.
    /// </summary>
    public IEnumerable<EntityRuntimeInfo> OnlineEntities => Entities.Values.Where2(e => e.IsOnline);

    /// <summary>
    /// Keyed by entity id. Entries are added by getOrCreateEntityInfo and removed by Remove and the
    /// ephemeral cleanup. Entities preloaded by Initialize keep a zero LastPingTimestamp and so
    /// stay offline until their first ping.
    /// </summary>
    public readonly DictionaryTS<string, EntityRuntimeInfo> Entities = new(true);

    private const string IncidentCategory = "Lighthouse.EntityManager";




    /// <summary>
    /// Preloads every entity known to the master database so that it shows up, offline, before it
    /// pings, then starts the cleanup and snapshot workers.
    /// </summary>
    public async Task Initialize()
    {
        // Only Id and Type are projected, because getOrCreateEntityInfo needs nothing else;
        // timestamps and samples start empty.
        var ents =
            await Registry.DB_Master.ExecuteQueryAsync(async (db) => await db.Entities.Select(e => new { Id = e.Id, Type = e.Type }).ToListAsync().ConfigureAwait(false));

        // A null query result is tolerated: no entity is preloaded, but both workers are still
        // started below.
        if(ents != null)
            foreach(var e in ents)
            {
                // Duplicate ids are harmless here, since getOrCreateEntityInfo returns the
                // existing entry instead of adding a second one.
                getOrCreateEntityInfo(e.Id, e.Type);
            }

        // The cleanup worker is built with maxTimeout * 2, twice the window in which an entity
        // still counts as online.
        ephemeralEntityTimeoutMonitor = new(ephemeralEntityTimeoutMonitorHandler, maxTimeout * 2, true);

        // Each call of the snapshot handler closes one sampling period: it takes out whatever the
        // Update methods buffered since the previous call and folds it into one sample per node.
        metricSnaphostPeriodicWorker = new(metricSnaphostPeriodicHandler, Registry.MetricsSamplingInterval, true);
    }



    /// <summary>
    /// Created in Initialize and disposed in StopAsync; null before Initialize, which StopAsync
    /// tolerates through its null-conditional call.
    /// </summary>
    private PeriodicWorker ephemeralEntityTimeoutMonitor;


    /// <summary>
    /// Deletes ephemeral entities that have gone silent, both from the in-memory map and from the
    /// master database. Non-ephemeral entities are never removed here, however long they are
    /// offline.
    /// </summary>
    private async ValueTask ephemeralEntityTimeoutMonitorHandler(CancellationToken ct)
    {
        // One timestamp is taken for the whole pass, so every entity is judged against the same
        // instant.
        TimespanEx now = TimespanEx.GetTimeStamp();
        foreach (var (k, e) in Entities)
        {
            // Three conditions must all hold: the entity flagged itself ephemeral in its last
            // ping, it is offline, and it has been silent for more than 1.5 times maxTimeout. With
            // a ping interval of 5 s, maxTimeout is 50 s, IsOnline turns false after 50 s and
            // deletion becomes possible after 75 s.
            if (e.IsEphemeral && !e.IsOnline && now > e.LastPingTimestamp + maxTimeout * 1.5f)
            {
                try
                {
                    // The in-memory entry is removed before the database row, so even if the
                    // database step throws, the entity is already gone from Entities and from
                    // OnlineEntities.
                    Entities.Remove(k);
                    // A fresh database context is opened for each expired entity and disposed when
                    // this try block ends.
                    await using var db = Registry.DB_Master.GetDB();
                    var dbEntity = db.Entities.FirstOrDefault(e => e.Id == k);
                    // An entity with no database row is still dropped from memory; only the save
                    // is skipped.
                    if (dbEntity != null)
                    {
                        db.Entities.Remove(dbEntity);
                        await db.SaveChangesAsync();
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one entity is reported and swallowed so the loop continues
                    // with the remaining entities.
                    DebugEx.Assert(ex, $"Unhandled exception while cleaning up expired ephemeral entity {k}");
                    //ignore
                }

            }
        }
    }



    /// <summary>
    /// Null ids are looked up as the empty string instead of being passed on as a null key; an
    /// unknown id yields false.
    /// </summary>
    public bool IsOnline(string id)
        => Entities?.TryGetOrDefault(id ?? string.Empty, null)?.IsOnline == true;




    /// <summary>
    /// Drops the entity only from the in-memory map; its database row is left untouched, and a
    /// later ping recreates the entry through getOrCreateEntityInfo.
    /// </summary>
    public void Remove(string id)
    {
        Entities?.Remove(id ?? string.Empty);
    }






    /// <summary>
    /// True when the given entity has a runtime entry for the space and the named service there
    /// pinged less than 60 seconds ago. The entity's own online state is not consulted, only the
    /// service timestamp.
    /// </summary>
    public bool IsServiceOnline(string id, long qSpace, string serviceName)
    {
        // Each missing level, entity, quantum space or service, ends the lookup with false instead
        // of throwing.
        var e = Entities?.TryGetOrDefault(id ?? string.Empty, null);
        if (e is null)
            return false;

        var qSpaceInfo = e.QuantumSpaces.TryGetOrDefault(qSpace, null);
        if (qSpaceInfo is null)
            return false;

        // The name is lowercased before lookup; Services is built with an OrdinalIgnoreCase
        // comparer, so mixed-case names still match.
        var s = qSpaceInfo.Services.TryGetOrDefault(serviceName?.ToLowerInvariant() ?? string.Empty, null);
        if (s is null)
            return false;

        // SecondsI is compared with a fixed 60 seconds, independent of Constants.PingInterval and
        // maxTimeout.
        return (TimespanEx.GetTimeStamp() - s.LastPingTimestamp).SecondsI < 60;
    }




    /// <summary>
    /// Returns the runtime entry for an id, creating it when absent; blank or null ids give null,
    /// which every caller checks. The type is used only when the entry is created, so an existing
    /// entry keeps the type it was first created with.
    /// </summary>
    private EntityRuntimeInfo getOrCreateEntityInfo(string id, string type)
    {
        if (string.IsNullOrWhiteSpace(id))
            return null;

        // First check runs without the lock so the common case, an entity that already exists,
        // costs no locking.
        if (!Entities.TryGetValue(id, out var e))
        {
            lock (Entities)
            {
                // Second check under the lock: two pings for a new id can both miss the first
                // check, and only the one that enters the lock first adds the entry; the other
                // finds it here and reuses it.
                if (!Entities.TryGetValue(id, out e))
                {
                    Entities.Add(id, e = new(id, type));
                }
            }
        }

        return e;
    }



    /// <summary>
    /// Names of the services in a quantum space that pinged recently through any Firefly entity,
    /// deduplicated by GetUnique and sorted ordinally by OrderBy.
    /// </summary>
    public IEnumerable<string> GetActiveServices(long qSpaceId, TimespanEx? cuttof = null)
    {
        TimespanEx now = TimespanEx.GetTimeStamp();
        // With no explicit cutoff a service must have pinged within 1.5 ping intervals; with a 5 s
        // interval only services seen in the last 7.5 s are returned.
        TimespanEx cutofftimestamp = now - (cuttof ?? Constants.PingInterval * 1.5f);

        // Entities of other types are skipped, and entities that have no entry for this space drop
        // out at WhereNotNull before their services are flattened.
        return Entities.Values
            .Where(e => e.Type == EntityTypes.Firefly) // services report through their Firefly entity (ServicePing)
            .Select(e => e.QuantumSpaces.TryGetOrDefault(qSpaceId))
            .WhereNotNull()
            .ExpandAs<EntityQuantumSpaceRuntimeInfo, EntityServiceRuntimeInfo>(e => e.Services.Values)
            .Where(s => s.LastPingTimestamp > cutofftimestamp)
            .Select(s => s.Name)
            .GetUnique(s => s)
            .OrderBy(s => s);
    }



    /// <summary>
    /// Maps each recently pinged service name in the space to the highest deployment id and version
    /// reported by any Firefly host, with case-insensitive lookup on the returned dictionary.
    /// </summary>
    public Dictionary<string, (long DeploymentId, ulong DeploymentVersion)> GetActiveServiceDeploymentId(long qSpaceId, TimespanEx? cuttof = null)
    {
        TimespanEx now = TimespanEx.GetTimeStamp();
        // The default window is wider than GetActiveServices: 2.5 ping intervals, so 12.5 s with a
        // 5 s interval.
        TimespanEx cutofftimestamp = now - (cuttof ?? Constants.PingInterval * 2.5f);

        // Id and version are maximised independently per name: hosts reporting (5, 3) and (4, 9)
        // give (5, 9). A missing id or version counts as 0.
        return Entities.Values
            .Where(e => e.Type == EntityTypes.Firefly) // services report through their Firefly entity (ServicePing)
            .Select(e => e.QuantumSpaces.TryGetOrDefault(qSpaceId))
            .WhereNotNull()
            .ExpandAs<EntityQuantumSpaceRuntimeInfo, EntityServiceRuntimeInfo>(e => e.Services.Values)
            .Where(s => s.LastPingTimestamp > cutofftimestamp)
            .GroupBy(s => s.Name)
            .Where(s => s.Any())
            .ToDictionary(s => s.Key, s => (s.Max(se => se.DeploymentId ?? 0), s.Max(se => se.DeploymentVersion ?? 0)), StringComparer.OrdinalIgnoreCase);
    }



    /// <summary>
    /// Returns the entity's entry for a quantum space, creating it on first use, but only for
    /// spaces present in Registry.QuantumSpaces; otherwise null, so pings for unknown spaces are
    /// ignored by both Update methods.
    /// </summary>
    private EntityQuantumSpaceRuntimeInfo? getOrCreateEntityQuantumSpaceInfo(EntityRuntimeInfo entityInfo, long qSpaceId)
    {
        if (entityInfo is null)
            return null;

        // Registry.QuantumSpaces is checked before the entity's own map, so an unknown space id
        // never gets an entry even if the entity reports it.
        var qSpaceInfo = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
        if (qSpaceInfo is null)
            return null;


        var qSpaces = entityInfo.QuantumSpaces;
        if (!qSpaces.TryGetValue(qSpaceId, out var x))
        {
            lock (qSpaces)
            {
                if (!qSpaces.TryGetValue(qSpaceId, out x))
                {
                    // The new entry links back to its owning entity and to the shared
                    // QuantumSpaceInfo, which the snapshot handler later reads for IsEnabled,
                    // IsDisposed and the configured services.
                    qSpaces.Add(qSpaceId, x = new EntityQuantumSpaceRuntimeInfo { Owner = entityInfo, Id = qSpaceInfo.Id, Info = qSpaceInfo });
                }
            }
        }

        return x;
    }



    /// <summary>
    /// Same double-checked creation as getOrCreateEntityInfo, one level down: returns the endpoint
    /// entry of a module, or null when the module is null or the name is blank, which callers skip
    /// with continue.
    /// </summary>
    private EntityServiceModuleEndpointRuntimeInfo getOrCreateEntityServiceModuleEndpointInfo(EntityServiceModuleRuntimeInfo moduleInfo, string actionName)
    {
        if (moduleInfo is null || string.IsNullOrWhiteSpace(actionName))
            return null;

        // Endpoints uses an OrdinalIgnoreCase comparer, so names differing only in case share one
        // entry and the first spelling is kept as Name.
        var actions = moduleInfo.Endpoints;
        if (!actions.TryGetValue(actionName, out var s))
        {
            lock (actions)
            {
                if (!actions.TryGetValue(actionName, out s))
                {
                    // The lock is taken on the endpoint map itself, so creation in one module
                    // never blocks creation in another.
                    actions.Add(actionName, s = new EntityServiceModuleEndpointRuntimeInfo() { Name = actionName });
                }
            }
        }

        return s;
    }




    /// <summary>
    /// Returns the module entry of a service, creating it on first use; null for a null service or
    /// a blank module name, so callers can pass a possibly null request name straight in.
    /// </summary>
    private EntityServiceModuleRuntimeInfo getOrCreateEntityServiceModuleInfo(EntityServiceRuntimeInfo srvInfo, string moduleName)
    {
        if (srvInfo is null || string.IsNullOrWhiteSpace(moduleName))
            return null;

        // Modules is case-insensitive; the first spelling seen becomes the stored Name.
        var modules = srvInfo.Modules;
        if (!modules.TryGetValue(moduleName, out var s))
        {
            lock (modules)
            {
                if (!modules.TryGetValue(moduleName, out s))
                {
                    modules.Add(moduleName, s = new EntityServiceModuleRuntimeInfo() { Name = moduleName });
                }
            }
        }

        return s;
    }




    /// <summary>
    /// Returns the service entry inside an entity's quantum space, creating it on first use; null
    /// when the space entry is null or the service name is blank.
    /// </summary>
    private EntityServiceRuntimeInfo? getOrCreateEntityServiceInfo(EntityQuantumSpaceRuntimeInfo qSpaceInfo, string serviceName)
    {
        if (qSpaceInfo is null || string.IsNullOrWhiteSpace(serviceName))
            return null;

        // Services is case-insensitive, which the snapshot handler relies on when it removes a
        // service by its lowercased name.
        var services = qSpaceInfo.Services;
        if (!services.TryGetValue(serviceName, out var s))
        {
            lock (services)
            {
                if (!services.TryGetValue(serviceName, out s))
                {
                    services.Add(serviceName, s = new EntityServiceRuntimeInfo() { Name = serviceName });
                }
            }
        }

        return s;
    }




    /// <summary>
    /// Convenience overload; a null entity turns into a null id, which getOrCreateEntityInfo
    /// rejects, so the result is null.
    /// </summary>
    public EntityRuntimeInfo UpdateEntityTimestamp(Entity entity) => UpdateEntityTimestamp(entity?.Id, entity?.Type);

    /// <summary>
    /// Marks an entity as just seen without recording any metrics sample; unknown ids are created
    /// first, so this can also register a new entity.
    /// </summary>
    public EntityRuntimeInfo UpdateEntityTimestamp(string id, string type)
    {
        var e = getOrCreateEntityInfo(id, type);
        if (e is null)
            return null;

        // Two clocks are kept: the TimespanEx stamp drives IsOnline and the cleanup, the UTC
        // DateTime is a wall-clock copy of the same moment.
        e.LastPingTimestamp = TimespanEx.GetTimeStamp();
        e.LastPingTimestamp2 = DateTime.UtcNow;

        return e;
    }






    /// <summary>
    /// A ping of one Firefly-hosted service (ServicePing): records it as a service sample under the
    /// entity and quantum space that sent it, as UpdateEntity does for the services of an entity
    /// ping. An entity that never sent its own ping is unknown here, so its service ping is dropped.
    /// </summary>
    public void UpdateFireflyService(string entityId, long qSpaceFence, string serviceName, FiberMessages.ServicePing.Request req)
    {
        // Each of the three required inputs being null makes the ping a no-op, without creating
        // anything.
        if (entityId is null || serviceName is null || req is null)
            return;
        // Unlike UpdateEntity this does not go through getOrCreateEntityInfo, so only entities
        // already in the map are updated.
        var e = Entities.TryGetOrDefault(entityId);
        if (e is null)
            return;
        // Stops here when the space is not in Registry.QuantumSpaces; no service entry is created
        // for such a space.
        var i = getOrCreateEntityQuantumSpaceInfo(e, qSpaceFence);
        if (i is null)
            return;
        var j = getOrCreateEntityServiceInfo(i, serviceName);
        if (j is null)
            return;

        // Both timestamps are taken once so every sample from this ping carries the same time.
        var nt = TimespanEx.GetTimeStamp();
        var now = DateTime.UtcNow;
        // The service ping's deployment id overwrites the space-level id as well as the service's
        // own id and version.
        i.DeploymentId = req.DeploymentId;
        j.DeploymentId = req.DeploymentId;
        j.DeploymentVersion = req.DeploymentVersion;
        // Only the service's TimespanEx stamp is refreshed, which is what IsServiceOnline and the
        // two GetActive queries read; the space receives the wall-clock stamp only.
        j.LastPingTimestamp = nt;
        i.LastPingTimestamp2 = now;

        // Raw sample for the entity's service buffer, drained into the service's MetricsLog by the
        // next snapshot pass.
        j.AccumulatedPeriodSamples.Add(new MetricsSample
        {
            Timestamp = now,

            Health = unwrapNorm(req.Health),
            CPU_Usage = Extensions.Saturate(unwrapNorm(req.CPU_Usage)),
            Memory_Used_MB = req.MemoryUsed_MB,
            RequestCount = req.RequestCount,
            RequestDuration = req.RequestDuration,
            ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
            ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
            ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
            ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,
            NetworkTx = req.NetworkTx,
            NetworkRx = req.NetworkRx
        });

        // The same ping goes to the central metrics manager with the disk and database fields that
        // the buffered sample above leaves out, tagged with the entity's own type.
        Registry.MetricsManager.AddServiceSample(qSpaceFence, e.Type, e.Id, serviceName,
            new()
            {
                Health = Extensions.Saturate(unwrapNorm(req.Health)),
                CPU_Usage = Extensions.Saturate(unwrapNorm(req.CPU_Usage)),
                Memory_Used_MB = req.MemoryUsed_MB,
                Disk_Free = Extensions.Saturate(unwrapNorm(req.Disk_Free)),
                Disk_Usage = Extensions.Saturate(unwrapNorm(req.Disk_Usage)),

                RequestCount = req.RequestCount,
                RequestDuration = req.RequestDuration,

                ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,
                DBQueryDuration = req.DBQueryDuration,

                NetworkTx = req.NetworkTx,
                NetworkRx = req.NetworkRx,

                EntityType = EntityNames.ToSdk(e.TypeStr),
                EntityId = entityId
            });

        // The space's own service log (the services page and the dashboard read it) and the
        // module/endpoint levels, as UpdateEntity keeps them for the services of an entity ping.
        // These samples come from the service's own host, which serves its endpoints: the
        // snapshot pass counts a service healthy when its period holds such samples.
        var entityType = EntityNames.ToSdk(e.TypeStr);
        var serviceSampleType = EntityTypes.FireflySrvHostDotNet | EntityTypes.Endpoint;
        // Null when the registry or the space is missing; in that case the space-level logs below
        // are skipped but entity-level samples are still recorded.
        var serviceLog = Registry.QuantumSpaces?.TryGetOrDefault(qSpaceFence)?.ServiceMetricsLog;
        QuantumSpaceInfo.ServiceMetricsInfo serviceInfo = null;
        if (serviceLog != null)
        {
            // The service log map is locked directly, so concurrent pings for two new services of
            // one space cannot both insert.
            lock (serviceLog)
            {
                if (!serviceLog.TryGetValue(serviceName, out serviceInfo))
                    serviceLog[serviceName] = serviceInfo = new QuantumSpaceInfo.ServiceMetricsInfo();
            }
            // The space-level sample is tagged with serviceSampleType instead of the entity's
            // type.
            serviceInfo.AccumulatedPeriodSamples.Add(new()
            {
                Health = Extensions.Saturate(unwrapNorm(req.Health)),
                CPU_Usage = Extensions.Saturate(unwrapNorm(req.CPU_Usage)),
                Memory_Used_MB = req.MemoryUsed_MB,
                Disk_Free = Extensions.Saturate(unwrapNorm(req.Disk_Free)),
                Disk_Usage = Extensions.Saturate(unwrapNorm(req.Disk_Usage)),
                RequestCount = req.RequestCount,
                RequestDuration = req.RequestDuration,
                ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,
                DBQueryDuration = req.DBQueryDuration,
                NetworkTx = req.NetworkTx,
                NetworkRx = req.NetworkRx,
                EntityType = serviceSampleType,
                EntityId = entityId
            });
        }

        // Module and endpoint samples are written in the same three places as the service sample:
        // entity tree, metrics manager and space log.
        if (req.Modules != null)
            foreach (var mdc in req.Modules)
            {
                // A null module has a null name, for which getOrCreateEntityServiceModuleInfo
                // returns null, so the check below skips it before mdc.Actions is read.
                var entityModule = getOrCreateEntityServiceModuleInfo(j, mdc?.Name);
                if (entityModule is null || mdc.Actions is null) continue;

                // Stays null when the space has no service log, so space-level endpoint samples
                // are skipped while entity-level ones are still kept.
                QuantumSpaceInfo.ServiceModuleMetricsInfo spaceModule = null;
                if (serviceInfo != null)
                    lock (serviceInfo)
                    {
                        if (!serviceInfo.Modules.TryGetValue(mdc.Name, out spaceModule))
                            serviceInfo.Modules[mdc.Name] = spaceModule = new QuantumSpaceInfo.ServiceModuleMetricsInfo();
                    }

                // A null action gives a null name and is skipped by the null check right after the
                // lookup, before any field of acdc is read.
                foreach (var acdc in mdc.Actions)
                {
                    var a = getOrCreateEntityServiceModuleEndpointInfo(entityModule, acdc?.Name);
                    if (a is null) continue;

                    // Raw endpoint sample, summed into the endpoint's and the module's MetricsLog
                    // by the next snapshot pass.
                    a.AccumulatedPeriodSamples.Add(new EndpointMetricsSample { Timestamp = now, RequestCount = acdc.RequestCount, RequestDuration = acdc.RequestDuration, ResponseStatusCodes_000 = acdc.ResponseStatusCodes_000, ResponseStatusCodes_2xx = acdc.ResponseStatusCodes_2xx, ResponseStatusCodes_4xx = acdc.ResponseStatusCodes_4xx, ResponseStatusCodes_5xx = acdc.ResponseStatusCodes_5xx });

                    Registry.MetricsManager.AddEndpointSample(qSpaceFence, e.Type, e.Id, serviceName, mdc.Name, acdc.Name,
                        new()
                        {
                            RequestCount = acdc.RequestCount,
                            RequestDuration = acdc.RequestDuration,
                            ResponseStatusCodes_000 = acdc.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = acdc.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = acdc.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = acdc.ResponseStatusCodes_5xx,
                            DBQueryDuration = acdc.DBQueryDuration,
                            EntityType = entityType,
                            EntityId = entityId
                        });

                    // Endpoint entries are created under the module's lock, matching the locking
                    // of the service and module levels above.
                    if (spaceModule != null)
                    {
                        QuantumSpaceInfo.ServiceModuleActionMetricsInfo spaceAction;
                        lock (spaceModule)
                        {
                            if (!spaceModule.Endpoints.TryGetValue(acdc.Name, out spaceAction))
                                spaceModule.Endpoints[acdc.Name] = spaceAction = new QuantumSpaceInfo.ServiceModuleActionMetricsInfo();
                        }
                        spaceAction.AccumulatedPeriodSamples.Add(new QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample
                        {
                            RequestCount = acdc.RequestCount,
                            RequestDuration = acdc.RequestDuration,
                            ResponseStatusCodes_000 = acdc.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = acdc.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = acdc.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = acdc.ResponseStatusCodes_5xx,
                            DBQueryDuration = acdc.DBQueryDuration,
                            EntityType = serviceSampleType
                        });
                    }
                }
            }
    }

    /// <summary>
    /// Convenience overload; a null entity becomes null id and type, which the guard in the main
    /// overload turns into a no-op.
    /// </summary>
    public void UpdateEntity(Entity entity, FiberMessages.Ping.Request req) => UpdateEntity(entity?.Id, entity?.Type, req);

    /// <summary>
    /// Records a full entity ping: refreshes the entity, stores one entity-plus-system sample, then
    /// for every quantum space and service it reports stores space, service, module and endpoint
    /// samples in the entity tree, in Registry.MetricsManager and in the space's logs.
    /// </summary>
    public void UpdateEntity(string entityId, string type, FiberMessages.Ping.Request req)
    {
        // Here, unlike UpdateFireflyService, an unknown entity is created, so an entity ping is
        // what makes an entity known.
        if (entityId is null || type is null || req is null)
            return;


        var e = getOrCreateEntityInfo(entityId, type);
        if (e is null)
            return;


        // Converted once from the stored type string and reused as the EntityType of every sample
        // this ping produces.
        var entityType = EntityNames.ToSdk(e.TypeStr);


        /*****/
        var nt = TimespanEx.GetTimeStamp();
        // A single pair of timestamps is shared by all samples from this ping, so entity, space
        // and service samples line up in time.
        var now = DateTime.UtcNow;


        // Memory shares are ratios of used to total host memory: 4000 MB used of 16000 MB gives
        // 0.25. A total of 0 gives 0 instead of dividing by zero, and Saturate caps the result at
        // 1.
        var totMemMB = req.HostMachine_TotalPhysicalMemory_MB;
        var entityMemUsedP = totMemMB == 0 ? 0 : Extensions.Saturate((float)req.Entity_MemoryUsed_MB / totMemMB);
        var machineMemUsedP = totMemMB == 0 ? 0 : Extensions.Saturate((float)req.HostMachine_MemoryUsed_MB / totMemMB);

        // Re-read on every ping, so an entity can enter or leave the ephemeral cleanup from one
        // ping to the next.
        e.IsEphemeral = req.Flags.HasFlag(FiberMessages.Ping.Request.eFlags.IsEphemeral);
        e.LastPingTimestamp = nt;
        e.LastPingTimestamp2 = now;
        e.HostMachine_TotalPhysicalMemory_MB = req.HostMachine_TotalPhysicalMemory_MB;
        // Entity-level buffer sample; the System part describes the host machine, the Entity part
        // the process itself.
        e.AccumulatedPeriodSamples.Add(new()
        {
            System = new()
            {
                CPU_Usage = unwrapNorm(req.HostMachine_CPU_Usage),
                Memory_Usage = machineMemUsedP,
                Memory_Used_MB = req.HostMachine_MemoryUsed_MB
            },

            Entity = new()
            {
                Timestamp = now,

                Health = Extensions.Saturate(unwrapNorm(req.Health)),
                CPU_Usage = Extensions.Saturate(unwrapNorm(req.Entity_CPU_Usage)),
                Memory_Usage = entityMemUsedP,
                Memory_Used_MB = req.Entity_MemoryUsed_MB,
                Disk_Free = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Free)),
                Disk_Usage = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Usage)),

                RequestCount = req.RequestCount,
                RequestDuration = req.RequestDuration,

                ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,

                NetworkTx = req.NetworkTx,
                NetworkRx = req.NetworkRx
            }
        });



        var m = Registry.MetricsManager;
        // The metrics manager receives the same entity values without the System part.
        m.AddEntitySample(e.Type, e.Id,
            new()
            {
                Health = Extensions.Saturate(unwrapNorm(req.Health)),
                CPU_Usage = Extensions.Saturate(unwrapNorm(req.Entity_CPU_Usage)),
                Memory_Usage = entityMemUsedP,
                Memory_Used_MB = req.Entity_MemoryUsed_MB,
                Disk_Free = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Free)),
                Disk_Usage = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Usage)),

                RequestCount = req.RequestCount,
                RequestDuration = req.RequestDuration,

                ResponseStatusCodes_000 = req.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = req.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = req.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = req.ResponseStatusCodes_5xx,

                NetworkTx = req.NetworkTx,
                NetworkRx = req.NetworkRx,

                EntityType = entityType,
                EntityId = entityId
            });


        // Read once before the loop; null-conditional access below keeps a missing registry from
        // throwing.
        var qSpaceInfo_Registry = Registry.QuantumSpaces;
        if (req.QuantumSpaces != null)
            foreach (var qsd in req.QuantumSpaces)
            {
                // Null space descriptors in the request are skipped instead of aborting the
                // remaining spaces.
                if (qsd is null)
                    continue;

                // Returns null for spaces unknown to the registry, so those are skipped before any
                // sample is written.
                var i = getOrCreateEntityQuantumSpaceInfo(e, qsd.Id);
                if (i is null)
                    continue;


                // Needed in addition to the entry above because the space-wide sample buffer and
                // service log live on the registry's QuantumSpaceInfo.
                var qSpaceInfo = qSpaceInfo_Registry?.TryGetOrDefault(qsd.Id);
                if (qSpaceInfo is null)
                    continue;


                // The entity ping sets both the TimespanEx and the wall-clock stamp of the space
                // entry, unlike a service ping.
                i.DeploymentId = qsd.DeploymentId;
                i.LastPingTimestamp = nt;
                i.LastPingTimestamp2 = now;

                // Per-entity space sample, later combined with the entity's own sample in the
                // snapshot pass.
                i.AccumulatedPeriodSamples.Add(new()
                {
                    Timestamp = now,

                    Health = Extensions.Saturate(unwrapNorm(qsd.Health)),

                    RequestCount = qsd.RequestCount,
                    RequestDuration = qsd.RequestDuration,

                    ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                    ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                    ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                    ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,

                    NetworkTx = qsd.NetworkTx,
                    NetworkRx = qsd.NetworkRx,

                    ConnectedClients = qsd.ConnectedClients,
                    ConnectedPushHubClients = qsd.ConnectedPushHubClients
                });


                // The manager's space sample also carries BlockedRequestCount, which the
                // per-entity buffer sample above leaves out.
                m.AddQuantumSpaceSample(qsd.Id, e.Type, e.Id,
                    new()
                    {
                        Health = Extensions.Saturate(unwrapNorm(qsd.Health)),

                        RequestCount = qsd.RequestCount,
                        BlockedRequestCount = qsd.BlockedRequestCount,

                        RequestDuration = qsd.RequestDuration,

                        ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                        ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                        ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                        ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,

                        NetworkTx = qsd.NetworkTx,
                        NetworkRx = qsd.NetworkRx,

                        ConnectedClients = qsd.ConnectedClients,
                        ConnectedPushHubClients = qsd.ConnectedPushHubClients,

                        EntityType = entityType,
                        EntityId = entityId
                    });

                // The space-wide buffer on QuantumSpaceInfo receives one sample from every entity
                // serving the space, each tagged with the sending entity.
                qSpaceInfo.AccumulatedPeriodSamples.Add(
                    new()
                    {
                        Health = Extensions.Saturate(unwrapNorm(qsd.Health)),

                        RequestCount = qsd.RequestCount,
                        BlockedRequestCount = qsd.BlockedRequestCount,

                        RequestDuration = qsd.RequestDuration,

                        ResponseStatusCodes_000 = qsd.ResponseStatusCodes_000,
                        ResponseStatusCodes_2xx = qsd.ResponseStatusCodes_2xx,
                        ResponseStatusCodes_4xx = qsd.ResponseStatusCodes_4xx,
                        ResponseStatusCodes_5xx = qsd.ResponseStatusCodes_5xx,

                        NetworkTx = qsd.NetworkTx,
                        NetworkRx = qsd.NetworkRx,

                        ConnectedClients = qsd.ConnectedClients,
                        ConnectedPushHubClients = qsd.ConnectedPushHubClients,

                        EntityType = entityType,
                        EntityId = entityId
                    }
                );


                // Services listed under a space in an entity ping are recorded like those of a
                // service ping, but without deployment data.
                if (qsd.Services != null)
                {
                    foreach (var srv in qsd.Services)
                    {
                        // Blank names yield null from getOrCreateEntityServiceInfo and the service
                        // is skipped.
                        var j = getOrCreateEntityServiceInfo(i, srv.Name);
                        if (j is null)
                            continue;


                        // The service's stamp is the one IsServiceOnline and GetActiveServices
                        // compare with their cutoffs.
                        j.LastPingTimestamp = nt;
                        i.LastPingTimestamp2 = now;

                        // Kept in a local because its values are copied again into the space's
                        // service log below; fields not set here stay at their defaults.
                        var smpl = new MetricsSample
                        {
                            Timestamp = now,

                            Health = unwrapNorm(srv.Health),
                            RequestCount = srv.RequestCount,
                            RequestDuration = srv.RequestDuration,
                            ResponseStatusCodes_000 = srv.ResponseStatusCodes_000,
                            ResponseStatusCodes_2xx = srv.ResponseStatusCodes_2xx,
                            ResponseStatusCodes_4xx = srv.ResponseStatusCodes_4xx,
                            ResponseStatusCodes_5xx = srv.ResponseStatusCodes_5xx,
                            NetworkTx = srv.NetworkTx,
                            NetworkRx = srv.NetworkRx
                        };

                        j.AccumulatedPeriodSamples.Add(smpl);

                        // The manager receives Health saturated a second time; unwrapNorm already
                        // keeps it within 0..1, so the value is the same.
                        m.AddServiceSample(qsd.Id, e.Type, e.Id, srv.Name,
                            new()
                            {
                                Health = Extensions.Saturate(unwrapNorm(srv.Health)),

                                RequestCount = srv.RequestCount,
                                RequestDuration = srv.RequestDuration,

                                ResponseStatusCodes_000 = srv.ResponseStatusCodes_000,
                                ResponseStatusCodes_2xx = srv.ResponseStatusCodes_2xx,
                                ResponseStatusCodes_4xx = srv.ResponseStatusCodes_4xx,
                                ResponseStatusCodes_5xx = srv.ResponseStatusCodes_5xx,

                                NetworkTx = srv.NetworkTx,
                                NetworkRx = srv.NetworkRx,

                                EntityType = entityType,
                                EntityId = entityId
                            }
                        );



                        // Null when the space has no service log, and then module-level space
                        // samples below are skipped too.
                        QuantumSpaceInfo.ServiceMetricsInfo serviceInfo = null;
                        if (qSpaceInfo?.ServiceMetricsLog != null)
                        {
                            // Unlocked lookup first; the lock is taken only when the service is
                            // new to the space.
                            serviceInfo = qSpaceInfo.ServiceMetricsLog.TryGetOrDefault(srv.Name);
                            if (serviceInfo is null)
                            {
                                lock(qSpaceInfo.ServiceMetricsLog)
                                {
                                    if (!qSpaceInfo.ServiceMetricsLog.TryGetValue(srv.Name, out serviceInfo))
                                        qSpaceInfo.ServiceMetricsLog[srv.Name] = serviceInfo = new QuantumSpaceInfo.ServiceMetricsInfo();
                                }
                            }
                            // CPU and memory are copied from smpl, which does not set them, so
                            // they stay at their defaults, while disk values come from the
                            // entity-level fields of the ping.
                            serviceInfo.AccumulatedPeriodSamples.Add(new()
                            {
                                Health = smpl.Health,
                                CPU_Usage = smpl.CPU_Usage,
                                Memory_Usage = smpl.Memory_Usage,
                                Memory_Used_MB = smpl.Memory_Used_MB,
                                Disk_Free = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Free)),
                                Disk_Usage = Extensions.Saturate(unwrapNorm(req.Entity_Disk_Usage)),

                                RequestCount = smpl.RequestCount,
                                RequestDuration = smpl.RequestDuration,

                                ResponseStatusCodes_000 = smpl.ResponseStatusCodes_000,
                                ResponseStatusCodes_2xx = smpl.ResponseStatusCodes_2xx,
                                ResponseStatusCodes_4xx = smpl.ResponseStatusCodes_4xx,
                                ResponseStatusCodes_5xx = smpl.ResponseStatusCodes_5xx,
                                NetworkTx = smpl.NetworkTx,
                                NetworkRx = smpl.NetworkRx,

                                EntityType = entityType,
                                EntityId = entityId
                            });
                        }



                        // Modules and endpoints follow the same pattern: entity tree entry,
                        // buffered sample, manager sample and space-level sample.
                        if (srv.Modules != null)
                        {
                            foreach (var mdc in srv.Modules)
                            {
                                var entityModule = getOrCreateEntityServiceModuleInfo(j, mdc.Name);
                                if (entityModule is null) continue;


                                //fetch in-memory;
                                QuantumSpaceInfo.ServiceModuleMetricsInfo spaceModule = serviceInfo != null ?
                                    serviceInfo.Modules?.TryGetOrDefault(mdc.Name) :
                                    null;

                                // Creation under the service-info lock mirrors the double-checked
                                // pattern used for the entity tree.
                                if (spaceModule is null && serviceInfo != null)
                                {
                                    lock(serviceInfo)
                                    {
                                        if (!serviceInfo.Modules.TryGetValue(mdc.Name, out spaceModule))
                                            serviceInfo.Modules[mdc.Name] = spaceModule = new QuantumSpaceInfo.ServiceModuleMetricsInfo();
                                    }
                                }


                                // A module with no actions still gets its entity entry above, but
                                // contributes no endpoint samples.
                                if (mdc.Actions != null)
                                    foreach (var acdc in mdc.Actions)
                                    {
                                        var a = getOrCreateEntityServiceModuleEndpointInfo(entityModule, acdc.Name);
                                        if (a is null) continue;


                                        // Kept in a local so the space-level sample below copies
                                        // exactly the same values.
                                        var edpSmpl = new EndpointMetricsSample { Timestamp = now, RequestCount = acdc.RequestCount, RequestDuration = acdc.RequestDuration, ResponseStatusCodes_000 = acdc.ResponseStatusCodes_000, ResponseStatusCodes_2xx = acdc.ResponseStatusCodes_2xx, ResponseStatusCodes_4xx = acdc.ResponseStatusCodes_4xx, ResponseStatusCodes_5xx = acdc.ResponseStatusCodes_5xx };
                                        a.AccumulatedPeriodSamples.Add(edpSmpl);



                                        // The manager's endpoint sample is keyed by space, entity,
                                        // service, module and action name.
                                        m.AddEndpointSample(qsd.Id, e.Type, e.Id, srv.Name, mdc.Name, acdc.Name,
                                            new()
                                            {
                                                RequestCount = acdc.RequestCount,

                                                RequestDuration = acdc.RequestDuration,

                                                ResponseStatusCodes_000 = acdc.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = acdc.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = acdc.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = acdc.ResponseStatusCodes_5xx,

                                                EntityType = entityType,
                                                EntityId = entityId
                                            });



                                        // Skipped when the space has no service log, because
                                        // spaceModule then stays null.
                                        if (spaceModule != null)     //add to quantumspace Info
                                        {
                                            var spaceAction = spaceModule.Endpoints.TryGetOrDefault(acdc.Name);
                                            if (spaceAction == null)
                                            {
                                                lock(spaceModule)
                                                {
                                                    if (!spaceModule.Endpoints.TryGetValue(acdc.Name, out spaceAction))
                                                        spaceModule.Endpoints[acdc.Name] = spaceAction = new QuantumSpaceInfo.ServiceModuleActionMetricsInfo();
                                                }
                                            }

                                            spaceAction.AccumulatedPeriodSamples.Add(new QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample
                                            {
                                                RequestCount = edpSmpl.RequestCount,
                                                RequestDuration = edpSmpl.RequestDuration,
                                                ResponseStatusCodes_000 = edpSmpl.ResponseStatusCodes_000,
                                                ResponseStatusCodes_2xx = edpSmpl.ResponseStatusCodes_2xx,
                                                ResponseStatusCodes_4xx = edpSmpl.ResponseStatusCodes_4xx,
                                                ResponseStatusCodes_5xx = edpSmpl.ResponseStatusCodes_5xx,
                                                EntityType = entityType
                                            });
                                        }
                                    }
                            }

                        }
                    }
                }
            }
    }


    /// <summary>
    /// Maps a byte to a fraction of 255: 0 gives 0, 128 gives about 0.502, 255 gives 1. Saturate
    /// keeps the result within 0..1.
    /// </summary>
    private static float unwrapNorm(byte v) => Extensions.Saturate(v * invByteMax);





    /// <summary>
    /// One snapshot pass: for each online entity it drains the buffered samples of the entity, its
    /// spaces, services, modules and endpoints, folds each set into one sample, merges lower levels
    /// upward and pushes the results onto the MetricsLog buffers.
    /// </summary>
    private async ValueTask metricSnaphostPeriodicHandler(CancellationToken ct)
    {

        // One database context serves the whole pass; it is used only when a space or service has
        // no samples and its assignment has to be checked.
        await using var db = Registry.DB_Master.GetDB();

        // Each entity is handled in its own try block, so a failure for one entity does not stop
        // the rest of the pass.
        foreach (var (_, e) in Entities)
        {
            try
            {
                // Offline entities are skipped entirely: their buffers are not drained and their
                // logs receive no entry for this period.
                if (!e.IsOnline)
                    continue;

                // Only for entities of type Service are database query durations merged into space
                // and entity-with-space samples.
                var isService = e.Type == EntityTypes.Service;

                // Spaces the registry has disposed are dropped from the entity before they are
                // aggregated.
                e.QuantumSpaces.RemoveWhere(kv => kv.Value.Info.IsDisposed);


                //entity and system samples
                var metricsSample_srvEntity = new MetricsSample();
                var sMemUsed_Snapshot = new SystemMetricsSample();
                // RentAndClear hands over the samples buffered since the last pass and leaves the
                // buffer empty for the next period.
                using (var rs = e.AccumulatedPeriodSamples.RentAndClear(out var s))
                {
                    var hasSample = s.Count > 0;
                    // With no samples a single default sample stands in, so Min and Max get one
                    // element and do not throw on an empty sequence; numeric results come out as
                    // zero.
                    if (!hasSample)
                        s = noop_compositeSamples;

                    // Host metrics are averaged over the period; disk takes the worst case, lowest
                    // free and highest usage.
                    sMemUsed_Snapshot = new SystemMetricsSample
                    {
                        CPU_Usage = s.AverageEx(i => i.System.CPU_Usage, 0),
                        Memory_Usage = s.AverageEx(i => i.System.Memory_Usage, 0),
                        Memory_Used_MB = s.AverageEx(i => i.System.Memory_Used_MB, 0),

                        Disk_Free = s.Min(i => i.System.Disk_Free),
                        Disk_Usage = s.Max(i => i.System.Disk_Usage)
                    };

                    // Health is the worst value of the period, usages are averages, counters are
                    // sums and duration percentiles are merged. Disk_Free ignores zero readings
                    // and falls back to 1 when all are zero.
                    metricsSample_srvEntity = new MetricsSample
                    {
                        Timestamp = s.AverageEx(i => i.Entity.Timestamp, default),

                        Health = s.Min(i => i.Entity.Health),
                        CPU_Usage = s.AverageEx(i => i.Entity.CPU_Usage, 0),
                        Memory_Usage = s.AverageEx(i => i.Entity.Memory_Usage, 0),
                        Memory_Used_MB = s.AverageEx(i => i.Entity.Memory_Used_MB, 0),
                        Disk_Free = s.Where(p => p.Entity.Disk_Free > 0).MinOrDefault(p => p.Entity.Disk_Free, 1),
                        Disk_Usage = s.Max(i => i.Entity.Disk_Usage),

                        RequestCount = s.SumEx(i => i.Entity.RequestCount),
                        RequestDuration = s.Select(i => i.Entity.RequestDuration).Merge(),

                        ResponseStatusCodes_000 = s.SumEx(i => i.Entity.ResponseStatusCodes_000),
                        ResponseStatusCodes_2xx = s.SumEx(i => i.Entity.ResponseStatusCodes_2xx),
                        ResponseStatusCodes_4xx = s.SumEx(i => i.Entity.ResponseStatusCodes_4xx),
                        ResponseStatusCodes_5xx = s.SumEx(i => i.Entity.ResponseStatusCodes_5xx),

                        DBQueryDuration = s.Select(i => i.Entity.DBQueryDuration).Merge(),

                        NetworkTx = s.SumEx(i => i.Entity.NetworkTx),
                        NetworkRx = s.SumEx(i => i.Entity.NetworkRx),

                        ConnectedClients = s.Max(i => i.Entity.ConnectedClients),
                        ConnectedPushHubClients = s.Max(i => i.Entity.ConnectedPushHubClients)
                    };

                    // IsValid reflects only whether real samples arrived; the health formula below
                    // applies only to periods without samples.
                    metricsSample_srvEntity.IsValid = hasSample;
                    if (hasSample)
                        e.ConsecutiveMissedSamples = 0;
                    else
                    {
                        e.ConsecutiveMissedSamples++;
                        // Missed periods lower health only after a grace: the counter starts at
                        // -10 and is clamped to 0..7. From -10, health stays 1 for ten missed
                        // periods; at count 1 it is 1 - 1/7, about 0.857, and at 7 or more it is
                        // 0. Any period with a sample resets the counter to 0, so after that a gap
                        // costs health at once.
                        metricsSample_srvEntity.Health = 1 - Extensions.Saturate(Extensions.Clamp(e.ConsecutiveMissedSamples, 0, MaxConsecutiveMissedSamples) * invMaxConsecutiveMissedSamples);
                    }
                }

                // MetricsSample is a struct, so this is a copy: later merges into the global
                // sample leave metricsSample_srvEntity unchanged.
                var metricsSample_srvGlobal = metricsSample_srvEntity;



                //quantumspaces sample
                foreach (var (qsid, qs) in e.QuantumSpaces)
                {
                    // A disabled space gets no snapshot this pass, and its services' counters go
                    // back to the initial grace value, so re-enabling starts with full health
                    // again.
                    if (!qs.Info.IsEnabled)
                    {
                        qs.Services.ForEachSafe(s => s.Value.ConsecutiveMissedSamples = DefaultConsecutiveMissedSamplesInit);
                        continue;
                    }

                    var metricsSample_qSpace = new MetricsSample();
                    var qsFound = true;
                    // The space buffer holds this entity's per-space samples from UpdateEntity.
                    using (var rq = qs.AccumulatedPeriodSamples.RentAndClear(out var q))
                    {
                        var hasSpaceSample = q.Count > 0;
                        if (!hasSpaceSample)
                        {
                            // As for the entity, a single default sample keeps the aggregates
                            // below from throwing.
                            q = noop_metricsSamples;

                            var _eId = e.Id;
                            var _qsId = qs.Id;
                            // No samples this period: the database tells whether the entity still
                            // belongs to an entity group linked to this space.
                            qsFound = await db.Entities.Where(e => e.Id == _eId && e.EntityGroups.Any(g => g.QuantumSpaces.Any(q => q.Id == _qsId))).AnyAsync();

                            // An unassigned space is removed from the entity, but this pass still
                            // finishes aggregating and logging it.
                            if (!qsFound)
                                e.QuantumSpaces.Remove(qs.Id);
                        }

                        // Same folding rules as the entity sample; database query durations are
                        // merged only for entities of type Service.
                        metricsSample_qSpace = new MetricsSample
                        {
                            Timestamp = q.AverageEx(i => i.Timestamp, default),

                            Health = q.Min(i => i.Health),
                            CPU_Usage = q.AverageEx(i => i.CPU_Usage, 0),
                            Memory_Usage = q.AverageEx(i => i.Memory_Usage, 0),
                            Memory_Used_MB = q.AverageEx(i => i.Memory_Used_MB, 0),
                            Disk_Free = q.Where(p => p.Disk_Free > 0).MinOrDefault(p => p.Disk_Free, 1),
                            Disk_Usage = q.Max(i => i.Disk_Usage),

                            RequestCount = q.SumEx(i => i.RequestCount),
                            RequestDuration = q.Select(i => i.RequestDuration).Merge(),

                            ResponseStatusCodes_000 = q.SumEx(i => i.ResponseStatusCodes_000),
                            ResponseStatusCodes_2xx = q.SumEx(i => i.ResponseStatusCodes_2xx),
                            ResponseStatusCodes_4xx = q.SumEx(i => i.ResponseStatusCodes_4xx),
                            ResponseStatusCodes_5xx = q.SumEx(i => i.ResponseStatusCodes_5xx),

                            DBQueryDuration = isService ? q.Select(i => i.DBQueryDuration).Merge() : default,

                            NetworkTx = q.SumEx(i => i.NetworkTx),
                            NetworkRx = q.SumEx(i => i.NetworkRx),

                            ConnectedClients = q.Max(i => i.ConnectedClients),
                            ConnectedPushHubClients = q.Max(i => i.ConnectedPushHubClients)
                        };
                        // A space the entity no longer belongs to is reported healthy and valid,
                        // so its removal does not read as an outage.
                        metricsSample_qSpace.IsValid = hasSpaceSample;
                        if (!qsFound)
                        {
                            metricsSample_qSpace.Health = 1;
                            metricsSample_qSpace.IsValid = true;
                        }

                        //merge entity metrics into qs metrics
                        metricsSample_qSpace.Timestamp = metricsSample_qSpace.Timestamp > metricsSample_srvEntity.Timestamp ? metricsSample_qSpace.Timestamp : metricsSample_srvEntity.Timestamp;
                        // Entity sample merged into the space: worst health and disk free, highest
                        // usages, summed counters, larger duration percentiles, and the larger
                        // client counts, not their sum.
                        metricsSample_qSpace.Health = Math.Min(metricsSample_qSpace.Health, metricsSample_srvEntity.Health);
                        metricsSample_qSpace.CPU_Usage = Math.Max(metricsSample_qSpace.CPU_Usage, metricsSample_srvEntity.CPU_Usage);
                        metricsSample_qSpace.Memory_Usage = Math.Max(metricsSample_qSpace.Memory_Usage, metricsSample_srvEntity.Memory_Usage);
                        metricsSample_qSpace.Memory_Used_MB = Math.Max(metricsSample_qSpace.Memory_Used_MB, metricsSample_srvEntity.Memory_Used_MB);
                        metricsSample_qSpace.Disk_Free = Math.Min(metricsSample_qSpace.Disk_Free, metricsSample_srvEntity.Disk_Free);
                        metricsSample_qSpace.Disk_Usage = Math.Max(metricsSample_qSpace.Disk_Usage, metricsSample_srvEntity.Disk_Usage);
                        metricsSample_qSpace.RequestCount += metricsSample_srvEntity.RequestCount;
                        metricsSample_qSpace.RequestDuration = metricsSample_qSpace.RequestDuration.Max(metricsSample_srvEntity.RequestDuration);
                        metricsSample_qSpace.ResponseStatusCodes_000 += metricsSample_srvEntity.ResponseStatusCodes_000;
                        metricsSample_qSpace.ResponseStatusCodes_2xx += metricsSample_srvEntity.ResponseStatusCodes_2xx;
                        metricsSample_qSpace.ResponseStatusCodes_4xx += metricsSample_srvEntity.ResponseStatusCodes_4xx;
                        metricsSample_qSpace.ResponseStatusCodes_5xx += metricsSample_srvEntity.ResponseStatusCodes_5xx;
                        if (isService)
                            metricsSample_qSpace.DBQueryDuration = metricsSample_qSpace.DBQueryDuration.Max(metricsSample_srvEntity.DBQueryDuration);
                        metricsSample_qSpace.NetworkTx += metricsSample_srvEntity.NetworkTx;
                        metricsSample_qSpace.NetworkRx += metricsSample_srvEntity.NetworkRx;
                        metricsSample_qSpace.ConnectedClients = Math.Max(metricsSample_qSpace.ConnectedClients, metricsSample_srvEntity.ConnectedClients);
                        metricsSample_qSpace.ConnectedPushHubClients = Math.Max(metricsSample_qSpace.ConnectedPushHubClients, metricsSample_srvEntity.ConnectedPushHubClients);
                        metricsSample_qSpace.IsValid |= metricsSample_srvEntity.IsValid;
                    }


                    //qs services samples
                    foreach (var (srvName, srv) in qs.Services)
                    {
                        var srvFound = true;

                        // Services that the space's configuration does not list are skipped and
                        // get no snapshot.
                        var srvInfo = qs.Info.Services.TryGetOrDefault(srv.Name);
                        if (srvInfo is null)
                            continue;

                        // A disabled service gets the same counter reset as a disabled space and
                        // no log entry this pass.
                        if (!srvInfo.IsEnabled)
                        {
                            srv.ConsecutiveMissedSamples = DefaultConsecutiveMissedSamplesInit;
                            continue;
                        }


                        // The using declaration returns the rented buffer when this loop iteration
                        // ends.
                        using var srv_rq = srv.AccumulatedPeriodSamples.RentAndClear(out var srv_q);

                        var hasServiceSample = srv_q.Count > 0;
                        if (!hasServiceSample)   //no samples in memory; check in database that the service is still assigned to this entity
                        {
                            srv_q = noop_metricsSamples;

                            var _eId = e.Id;
                            var _qsId = qs.Id;
                            // The lowercased name is compared with NameNORMALIZED in the query
                            // below and is also the key removed from qs.Services.
                            var _srvNameNorm = Helpers.WeakInternSafe(srv.Name.ToLowerInvariant());

                            // Looks up the ids of the service groups that contain the service in
                            // this space; null when the service has no row.
                            var groups = await db.Services
                                .Where(s => s.QuantumSpaceId == _qsId && s.NameNORMALIZED == _srvNameNorm)
                                .Select(s => s.ServiceGroups.Select(sg => sg.Id).ToList())
                                .FirstOrDefaultAsync();

                            // Without a row or without groups nothing is checked and srvFound
                            // stays true, so the service is still counted as missed.
                            if (groups != null && groups.Count > 0)
                            {
                                // The service is still assigned to this entity when any of its
                                // groups in this space includes the entity.
                                srvFound = await db.ServiceGroups
                                    .Where(sg => sg.QuantumSpaceId == _qsId && groups.Contains(sg.Id))
                                    .Where(sg => sg.Entities.Any(e => e.Id == _eId))
                                    .AnyAsync();

                                // Services is case-insensitive, so removing by the lowercased name
                                // removes the entry whatever its stored spelling.
                                if (!srvFound)
                                    qs.Services.Remove(_srvNameNorm);
                            }
                        }



                        // Same folding rules as for the space sample, with database durations
                        // always merged at this level.
                        var metricsSample_qSpaceService = new MetricsSample
                        {
                            Timestamp = srv_q.AverageEx(i => i.Timestamp, default),

                            Health = srv_q.Min(i => i.Health),
                            CPU_Usage = srv_q.AverageEx(i => i.CPU_Usage, 0),
                            Memory_Usage = srv_q.AverageEx(i => i.Memory_Usage, 0),
                            Memory_Used_MB = srv_q.AverageEx(i => i.Memory_Used_MB, 0),
                            Disk_Free = srv_q.Where(p => p.Disk_Free > 0).MinOrDefault(p => p.Disk_Free, 1),
                            Disk_Usage = srv_q.Max(i => i.Disk_Usage),

                            RequestCount = srv_q.SumEx(i => i.RequestCount),
                            RequestDuration = srv_q.Select(i => i.RequestDuration).Merge(),

                            ResponseStatusCodes_000 = srv_q.SumEx(i => i.ResponseStatusCodes_000),
                            ResponseStatusCodes_2xx = srv_q.SumEx(i => i.ResponseStatusCodes_2xx),
                            ResponseStatusCodes_4xx = srv_q.SumEx(i => i.ResponseStatusCodes_4xx),
                            ResponseStatusCodes_5xx = srv_q.SumEx(i => i.ResponseStatusCodes_5xx),

                            DBQueryDuration = srv_q.Select(i => i.DBQueryDuration).Merge(),


                            NetworkTx = srv_q.SumEx(i => i.NetworkTx),
                            NetworkRx = srv_q.SumEx(i => i.NetworkRx)
                        };

                        // Health and validity are overridden in three cases: a space or service no
                        // longer assigned counts as healthy and valid, a real sample resets the
                        // miss counter, and otherwise the miss counter lowers health as for the
                        // entity.
                        metricsSample_qSpaceService.IsValid = hasServiceSample;
                        if (!qsFound || !srvFound)  //quantum space or service was not found
                        {
                            metricsSample_qSpaceService.Health = 1;
                            metricsSample_qSpaceService.IsValid = true;
                        }
                        else if (hasServiceSample)
                            srv.ConsecutiveMissedSamples = 0;
                        else
                        {
                            srv.ConsecutiveMissedSamples++;
                            metricsSample_qSpaceService.Health = 1 - Extensions.Saturate(Extensions.Clamp(srv.ConsecutiveMissedSamples, 0, MaxConsecutiveMissedSamples) * invMaxConsecutiveMissedSamples);
                        }


                        //merge service metrics into qs metrics
                        metricsSample_qSpace.Timestamp = metricsSample_qSpace.Timestamp > metricsSample_qSpaceService.Timestamp ? metricsSample_qSpace.Timestamp : metricsSample_qSpaceService.Timestamp;
                        // Service merged into the space sample with the same rules as the entity
                        // merge, except that client counts are summed here.
                        metricsSample_qSpace.Health = Math.Min(metricsSample_qSpace.Health, metricsSample_qSpaceService.Health);
                        metricsSample_qSpace.CPU_Usage = Math.Max(metricsSample_qSpace.CPU_Usage, metricsSample_qSpaceService.CPU_Usage);
                        metricsSample_qSpace.Memory_Usage = Math.Max(metricsSample_qSpace.Memory_Usage, metricsSample_qSpaceService.Memory_Usage);
                        metricsSample_qSpace.Memory_Used_MB = Math.Max(metricsSample_qSpace.Memory_Used_MB, metricsSample_qSpaceService.Memory_Used_MB);
                        metricsSample_qSpace.Disk_Free = Math.Min(metricsSample_qSpace.Disk_Free, metricsSample_qSpaceService.Disk_Free);
                        metricsSample_qSpace.Disk_Usage = Math.Max(metricsSample_qSpace.Disk_Usage, metricsSample_qSpaceService.Disk_Usage);
                        metricsSample_qSpace.RequestCount += metricsSample_qSpaceService.RequestCount;
                        metricsSample_qSpace.RequestDuration = metricsSample_qSpace.RequestDuration.Max(metricsSample_qSpaceService.RequestDuration);
                        metricsSample_qSpace.ResponseStatusCodes_000 += metricsSample_qSpaceService.ResponseStatusCodes_000;
                        metricsSample_qSpace.ResponseStatusCodes_2xx += metricsSample_qSpaceService.ResponseStatusCodes_2xx;
                        metricsSample_qSpace.ResponseStatusCodes_4xx += metricsSample_qSpaceService.ResponseStatusCodes_4xx;
                        metricsSample_qSpace.ResponseStatusCodes_5xx += metricsSample_qSpaceService.ResponseStatusCodes_5xx;
                        if (isService)
                            metricsSample_qSpace.DBQueryDuration = metricsSample_qSpace.DBQueryDuration.Max(metricsSample_qSpaceService.DBQueryDuration);
                        metricsSample_qSpace.NetworkTx += metricsSample_qSpaceService.NetworkTx;
                        metricsSample_qSpace.NetworkRx += metricsSample_qSpaceService.NetworkRx;
                        metricsSample_qSpace.ConnectedClients += metricsSample_qSpaceService.ConnectedClients;
                        metricsSample_qSpace.ConnectedPushHubClients += metricsSample_qSpaceService.ConnectedPushHubClients;
                        metricsSample_qSpace.IsValid |= metricsSample_qSpaceService.IsValid;



                        //module samples
                        foreach (var (_, m) in srv.Modules)
                        {
                            // Modules without endpoints are skipped and get no log entry this
                            // period.
                            if (m.Endpoints is null || m.Endpoints.Count == 0)
                                continue;

                            // Starts at default values and accumulates the endpoint snapshots
                            // below.
                            EndpointMetricsSample moduleMetricsSample = new();
                            foreach (var (endpointName, endpoint) in m.Endpoints)
                            {
                                // Each endpoint buffer is taken out separately; with no samples a
                                // single default sample stands in, as at the other levels.
                                using var srv_input = endpoint.AccumulatedPeriodSamples.RentAndClear(out var srv_input_samples);
                                var hasSample = srv_input_samples.Count > 0;
                                if (!hasSample)
                                    srv_input_samples = noop_endpointSamples;



                                // An endpoint without samples still gets a log entry, marked
                                // invalid, so its log keeps one entry per pass.
                                var metricsSample_srvEndpoint = new EndpointMetricsSample
                                {
                                    Timestamp = srv_input_samples.AverageEx(i => i.Timestamp, default),

                                    RequestCount = srv_input_samples.SumEx(i => i.RequestCount),

                                    RequestDuration = srv_input_samples.Select(i => i.RequestDuration).Merge(),

                                    ResponseStatusCodes_000 = srv_input_samples.SumEx(i => i.ResponseStatusCodes_000),
                                    ResponseStatusCodes_2xx = srv_input_samples.SumEx(i => i.ResponseStatusCodes_2xx),
                                    ResponseStatusCodes_4xx = srv_input_samples.SumEx(i => i.ResponseStatusCodes_4xx),
                                    ResponseStatusCodes_5xx = srv_input_samples.SumEx(i => i.ResponseStatusCodes_5xx),

                                    DBQueryDuration = srv_input_samples.Select(i => i.DBQueryDuration).Merge(),

                                    IsValid = hasSample
                                };
                                endpoint.MetricsLog.PushFront(metricsSample_srvEndpoint);


                                // Module totals: counts and status codes are summed over
                                // endpoints, duration percentiles keep the larger one, and the
                                // timestamp is the latest endpoint timestamp.
                                moduleMetricsSample.Timestamp = moduleMetricsSample.Timestamp > metricsSample_srvEndpoint.Timestamp ? moduleMetricsSample.Timestamp : metricsSample_srvEndpoint.Timestamp;
                                moduleMetricsSample.RequestCount += metricsSample_srvEndpoint.RequestCount;
                                moduleMetricsSample.RequestDuration = moduleMetricsSample.RequestDuration.Max(metricsSample_srvEndpoint.RequestDuration);
                                moduleMetricsSample.ResponseStatusCodes_000 += metricsSample_srvEndpoint.ResponseStatusCodes_000;
                                moduleMetricsSample.ResponseStatusCodes_2xx += metricsSample_srvEndpoint.ResponseStatusCodes_2xx;
                                moduleMetricsSample.ResponseStatusCodes_4xx += metricsSample_srvEndpoint.ResponseStatusCodes_4xx;
                                moduleMetricsSample.ResponseStatusCodes_5xx += metricsSample_srvEndpoint.ResponseStatusCodes_5xx;
                                moduleMetricsSample.DBQueryDuration = moduleMetricsSample.DBQueryDuration.Max(metricsSample_srvEndpoint.DBQueryDuration);
                                moduleMetricsSample.IsValid |= metricsSample_srvEndpoint.IsValid;
                            }
                            // One module entry per pass, valid if any endpoint had samples.
                            m.MetricsLog.PushFront(moduleMetricsSample);

                        }


                        // The service's log gets its snapshot after its modules, so the service
                        // snapshot does not include module data.
                        srv.MetricsLog.PushFront(metricsSample_qSpaceService);
                    }


                    // The space log holds this entity's space snapshot, already merged with the
                    // entity and service samples, paired with the host snapshot.
                    qs.MetricsLog.PushFront(new() { System = sMemUsed_Snapshot, Entity = metricsSample_qSpace });


                    //combine qs metrics with entity metrics
                    var metricsSample_qSpaceWithEntity = metricsSample_srvEntity;
                    // Another struct copy of the entity sample, made fresh for each space, so
                    // combining with one space never leaks into the next.
                    metricsSample_qSpaceWithEntity.Health = Math.Min(metricsSample_qSpaceWithEntity.Health, metricsSample_qSpace.Health);
                    metricsSample_qSpaceWithEntity.CPU_Usage = Math.Max(metricsSample_qSpaceWithEntity.CPU_Usage, metricsSample_qSpace.CPU_Usage);
                    metricsSample_qSpaceWithEntity.Memory_Usage = Math.Max(metricsSample_qSpaceWithEntity.Memory_Usage, metricsSample_qSpace.Memory_Usage);
                    metricsSample_qSpaceWithEntity.Memory_Used_MB = Math.Max(metricsSample_qSpaceWithEntity.Memory_Used_MB, metricsSample_qSpace.Memory_Used_MB);
                    metricsSample_qSpaceWithEntity.Disk_Free = Math.Min(metricsSample_qSpaceWithEntity.Disk_Free, metricsSample_qSpace.Disk_Free);
                    metricsSample_qSpaceWithEntity.Disk_Usage = Math.Max(metricsSample_qSpaceWithEntity.Disk_Usage, metricsSample_qSpace.Disk_Usage);
                    metricsSample_qSpaceWithEntity.RequestCount += metricsSample_qSpace.RequestCount;
                    metricsSample_qSpaceWithEntity.RequestDuration = metricsSample_qSpaceWithEntity.RequestDuration.Max(metricsSample_qSpace.RequestDuration);
                    metricsSample_qSpaceWithEntity.ResponseStatusCodes_000 += metricsSample_qSpace.ResponseStatusCodes_000;
                    metricsSample_qSpaceWithEntity.ResponseStatusCodes_2xx += metricsSample_qSpace.ResponseStatusCodes_2xx;
                    metricsSample_qSpaceWithEntity.ResponseStatusCodes_4xx += metricsSample_qSpace.ResponseStatusCodes_4xx;
                    metricsSample_qSpaceWithEntity.ResponseStatusCodes_5xx += metricsSample_qSpace.ResponseStatusCodes_5xx;
                    if (isService)
                        metricsSample_qSpaceWithEntity.DBQueryDuration = metricsSample_qSpaceWithEntity.DBQueryDuration.Max(metricsSample_qSpace.DBQueryDuration);
                    metricsSample_qSpaceWithEntity.NetworkTx += metricsSample_qSpace.NetworkTx;
                    metricsSample_qSpaceWithEntity.NetworkRx += metricsSample_qSpace.NetworkRx;
                    metricsSample_qSpaceWithEntity.ConnectedClients += metricsSample_qSpace.ConnectedClients;
                    metricsSample_qSpaceWithEntity.ConnectedPushHubClients += metricsSample_qSpace.ConnectedPushHubClients;
                    metricsSample_qSpaceWithEntity.IsValid |= metricsSample_qSpace.IsValid;
                    qs.MetricsLogWithEntity.PushFront(new() { System = sMemUsed_Snapshot, Entity = metricsSample_qSpaceWithEntity });


                    //copy qs metrics to global entity metrics
                    metricsSample_srvGlobal.Health = Math.Min(metricsSample_srvGlobal.Health, metricsSample_qSpace.Health);
                    metricsSample_srvGlobal.CPU_Usage = Math.Max(metricsSample_srvGlobal.CPU_Usage, metricsSample_qSpace.CPU_Usage);
                    metricsSample_srvGlobal.Memory_Usage = Math.Max(metricsSample_srvGlobal.Memory_Usage, metricsSample_qSpace.Memory_Usage);
                    metricsSample_srvGlobal.Memory_Used_MB = Math.Max(metricsSample_srvGlobal.Memory_Used_MB, metricsSample_qSpace.Memory_Used_MB);
                    metricsSample_srvGlobal.Disk_Free = Math.Min(metricsSample_srvGlobal.Disk_Free, metricsSample_qSpace.Disk_Free);
                    metricsSample_srvGlobal.Disk_Usage = Math.Max(metricsSample_srvGlobal.Disk_Usage, metricsSample_qSpace.Disk_Usage);

                    metricsSample_srvGlobal.RequestCount += metricsSample_qSpace.RequestCount;
                    metricsSample_srvGlobal.RequestDuration = metricsSample_srvGlobal.RequestDuration.Max(metricsSample_qSpace.RequestDuration);

                    metricsSample_srvGlobal.ResponseStatusCodes_000 += metricsSample_qSpace.ResponseStatusCodes_000;
                    metricsSample_srvGlobal.ResponseStatusCodes_2xx += metricsSample_qSpace.ResponseStatusCodes_2xx;
                    metricsSample_srvGlobal.ResponseStatusCodes_4xx += metricsSample_qSpace.ResponseStatusCodes_4xx;
                    metricsSample_srvGlobal.ResponseStatusCodes_5xx += metricsSample_qSpace.ResponseStatusCodes_5xx;

                    // Unlike the isService-guarded merges above, database durations are merged
                    // into the global sample for every entity type.
                    metricsSample_srvGlobal.DBQueryDuration = metricsSample_srvGlobal.DBQueryDuration.Max(metricsSample_qSpace.DBQueryDuration);

                    metricsSample_srvGlobal.NetworkTx += metricsSample_qSpace.NetworkTx;
                    metricsSample_srvGlobal.NetworkRx += metricsSample_qSpace.NetworkRx;

                    metricsSample_srvGlobal.ConnectedClients += metricsSample_qSpace.ConnectedClients;
                    metricsSample_srvGlobal.ConnectedPushHubClients += metricsSample_qSpace.ConnectedPushHubClients;

                    // The global sample is valid when the entity or any of its spaces had real
                    // samples this period.
                    metricsSample_srvGlobal.IsValid |= metricsSample_qSpace.IsValid;
                }


                // Two logs per entity: MetricsLog holds only the entity's own period sample,
                // MetricsLogGlobal the same sample merged with all of its spaces.
                e.MetricsLog.PushFront(new() { System = sMemUsed_Snapshot, Entity = metricsSample_srvEntity });
                e.MetricsLogGlobal.PushFront(new() { System = sMemUsed_Snapshot, Entity = metricsSample_srvGlobal });
            }
            catch (Exception ex)
            {
                // Reports the exception for this entity; the loop goes on with the next one.
                DebugEx.Assert(ex);
            }
        }

    }






    /// <summary>
    /// Single-element placeholders used when a buffer is empty; their default values make averages,
    /// sums and Min/Max come out as zeros.
    /// </summary>
    private static readonly CompositeMetricsSample[] noop_compositeSamples = [new()];
    private static readonly MetricsSample[] noop_metricsSamples = [new()];
    private static readonly EndpointMetricsSample[] noop_endpointSamples = [new()];






    /// <summary>
    /// Disposes both workers created in Initialize, ignoring any exception from either, and
    /// finishes synchronously.
    /// </summary>
    public Task StopAsync()
    {
        try
        {
            // Each disposal has its own try so a failure in one does not prevent the other.
            metricSnaphostPeriodicWorker?.Dispose();
        }
        catch { }
        try
        {
            ephemeralEntityTimeoutMonitor?.Dispose();
        }
        catch { }

        return Task.CompletedTask;
    }









    //info
    public struct MetricsSample
    {
        /// <summary>
        /// Besides real samples, the snapshot handler also sets it when a space or service is
        /// reported healthy because it is no longer assigned.
        /// </summary>
        public bool IsValid { get; set; }  //set to true if there is at least one sample in memory
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Fractions produced through unwrapNorm, Saturate or the memory ratios lie within 0..1;
        /// health 1 is fully healthy and 0 is the worst.
        /// </summary>
        public float Health { get; set; }
        public float CPU_Usage { get; set; }
        public float Memory_Usage { get; set; }
        /// <summary>
        /// Absolute megabytes, as reported by the ping; averaged across a period in the snapshot
        /// handler.
        /// </summary>
        public uint Memory_Used_MB { get; set; }
        public float Disk_Free { get; set; }
        public float Disk_Usage { get; set; }

        public uint RequestCount { get; set; }
        /// <summary>
        /// Merged across samples with Merge and across levels with Max, not summed.
        /// </summary>
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

        public uint ResponseStatusCodes_000 { get; set; }
        public uint ResponseStatusCodes_2xx { get; set; }
        public uint ResponseStatusCodes_4xx { get; set; }
        public uint ResponseStatusCodes_5xx { get; set; }

        public uint NetworkTx { get; set; }
        public uint NetworkRx { get; set; }

        public uint ConnectedClients { get; set; }
        public uint ConnectedPushHubClients { get; set; }
    }

    /// <summary>
    /// Host-machine values of an entity ping, kept apart from the entity's own figures.
    /// </summary>
    public struct SystemMetricsSample
    {
        public float CPU_Usage { get; set; }
        public float Memory_Usage { get; set; }
        public uint Memory_Used_MB { get; set; }
        public float Disk_Free { get; set; }
        public float Disk_Usage { get; set; }
    }

    /// <summary>
    /// Counterpart of MetricsSample for modules and endpoints, holding only request counters and
    /// durations.
    /// </summary>
    public struct EndpointMetricsSample
    {
        public bool IsValid { get; set; }  //set to true if there is at least one sample in memory
        public DateTime Timestamp { get; set; }

        public uint RequestCount { get; set; }
        public MetricsPercentiles1<uint> RequestDuration { get; set; }
        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }

        public uint ResponseStatusCodes_000 { get; set; }
        public uint ResponseStatusCodes_2xx { get; set; }
        public uint ResponseStatusCodes_4xx { get; set; }
        public uint ResponseStatusCodes_5xx { get; set; }
    }

    /// <summary>
    /// Pairs host-machine values with entity or space values, so one log entry carries both.
    /// </summary>
    public struct CompositeMetricsSample
    {
        public SystemMetricsSample System { get; set; }
        public MetricsSample Entity { get; set; }
    }





    /// <summary>
    /// Leaf of the entity tree: one endpoint of a service module.
    /// </summary>
    public sealed class EntityServiceModuleEndpointRuntimeInfo
    {
        public string Name;

        /// <summary>
        /// Receives one snapshot per pass via PushFront, so the front entry is the latest period.
        /// </summary>
        public readonly FileCircularBufferTS<EndpointMetricsSample> MetricsLog = new(300, Registry.GetSharedMetricsFile());

        /// <summary>
        /// Raw samples from pings, taken out and cleared by each snapshot pass.
        /// </summary>
        public readonly FileDumpAndGrabTS<EndpointMetricsSample> AccumulatedPeriodSamples = new(1000, Registry.GetSharedMetricsFile());
    }
    /// <summary>
    /// A module inside a service, holding its endpoints by case-insensitive name.
    /// </summary>
    public sealed class EntityServiceModuleRuntimeInfo
    {
        public string Name;

        /// <summary>
        /// Module totals of its endpoints, pushed once per pass when the module has endpoints.
        /// </summary>
        public readonly FileCircularBufferTS<EndpointMetricsSample> MetricsLog = new(300, Registry.GetSharedMetricsFile());
        public readonly DictionaryTS<string, EntityServiceModuleEndpointRuntimeInfo> Endpoints = new(StringComparer.OrdinalIgnoreCase, true);
    }
    /// <summary>
    /// A service as seen through one entity in one quantum space.
    /// </summary>
    public sealed class EntityServiceRuntimeInfo
    {
        public string Name;

        /// <summary>
        /// Refreshed by both Update methods; read by IsServiceOnline and the GetActive queries
        /// against their cutoffs.
        /// </summary>
        public TimespanEx LastPingTimestamp;

        /// <summary>
        /// Set only by UpdateFireflyService; null until a service ping arrives.
        /// </summary>
        public long? DeploymentId { get; set; }

        public ulong? DeploymentVersion { get; set; }

        public List<AppHealthCheckReportEntry> AppHealthCheckReports { get; set; }

        /// <summary>
        /// Starts at the grace value, so a new service can miss ten periods before its health
        /// drops.
        /// </summary>
        public int ConsecutiveMissedSamples = DefaultConsecutiveMissedSamplesInit;

        public readonly DictionaryTS<string, EntityServiceModuleRuntimeInfo> Modules = new(StringComparer.OrdinalIgnoreCase, true);

        public readonly FileCircularBufferTS<MetricsSample> MetricsLog = new(300, Registry.GetSharedMetricsFile());
        public readonly FileDumpAndGrabTS<MetricsSample> AccumulatedPeriodSamples = new(1000, Registry.GetSharedMetricsFile());
    }
    /// <summary>
    /// The part of one quantum space that a single entity serves, linked to the registry's
    /// QuantumSpaceInfo.
    /// </summary>
    public sealed class EntityQuantumSpaceRuntimeInfo
    {
        public EntityRuntimeInfo Owner;

        public QuantumSpaceInfo Info;

        public long Id;

        public TimespanEx LastPingTimestamp;

        public DateTime LastPingTimestamp2;

        /// <summary>
        /// Overwritten by each entity ping and each service ping for this space.
        /// </summary>
        public long DeploymentId;

        /// <summary>
        /// Case-insensitive by service name; entries are removed by the snapshot handler when the
        /// database shows the service is no longer assigned to this entity.
        /// </summary>
        public readonly DictionaryTS<string, EntityServiceRuntimeInfo> Services = new(StringComparer.OrdinalIgnoreCase, true);

        /// <summary>
        /// Space snapshot merged with the entity and its services.
        /// </summary>
        public readonly FileCircularBufferTS<CompositeMetricsSample> MetricsLog = new(300, Registry.GetSharedMetricsFile());
        /// <summary>
        /// The same snapshot combined once more with the entity's own sample.
        /// </summary>
        public readonly FileCircularBufferTS<CompositeMetricsSample> MetricsLogWithEntity = new(300, Registry.GetSharedMetricsFile());
        public readonly FileDumpAndGrabTS<MetricsSample> AccumulatedPeriodSamples = new(1000, Registry.GetSharedMetricsFile());
    }

    /// <summary>
    /// Runtime state of one entity: ping clocks, ephemeral flag, miss counter, logs and its quantum
    /// spaces.
    /// </summary>
    public sealed class EntityRuntimeInfo
    {
        public readonly string Id;
        public readonly string TypeStr;
        public readonly EntityTypes Type;
        public TimespanEx LastPingTimestamp;
        public DateTime LastPingTimestamp2;
        public bool IsEphemeral = false;
        /// <summary>
        /// Online while a ping has been seen and the last one is younger than maxTimeout; a zero
        /// timestamp, as after preloading, counts as never seen.
        /// </summary>
        public bool IsOnline => !LastPingTimestamp.IsZero && TimespanEx.GetTimeStamp() - LastPingTimestamp < maxTimeout;

        /// <summary>
        /// Reads the front of MetricsLog, the most recent snapshot.
        /// </summary>
        public float Health => MetricsLog.FrontOrDefault().Entity.Health;

        public uint HostMachine_TotalPhysicalMemory_MB { get; set; }

        /// <summary>
        /// Starts at the grace value and is reset to 0 by the first period that carries a sample.
        /// </summary>
        public int ConsecutiveMissedSamples = DefaultConsecutiveMissedSamplesInit;

        public readonly FileCircularBufferTS<CompositeMetricsSample> MetricsLog = new(300, Registry.GetSharedMetricsFile());
        public readonly FileCircularBufferTS<CompositeMetricsSample> MetricsLogGlobal = new(300, Registry.GetSharedMetricsFile());
        /// <summary>
        /// Filled by UpdateEntity with one composite sample per ping.
        /// </summary>
        public readonly FileDumpAndGrabTS<CompositeMetricsSample> AccumulatedPeriodSamples = new(1000, Registry.GetSharedMetricsFile());

        /// <summary>
        /// Keyed by quantum space id; entries are created by getOrCreateEntityQuantumSpaceInfo and
        /// removed by the snapshot handler for disposed or unassigned spaces.
        /// </summary>
        public readonly DictionaryTS<long, EntityQuantumSpaceRuntimeInfo> QuantumSpaces = new(true);


        /// <summary>
        /// Type is converted from the string once here and used for type checks such as Firefly and
        /// Service; the string is kept for later conversions.
        /// </summary>
        public EntityRuntimeInfo(string id, string type)
        {
            this.Id = id;
            this.TypeStr = type;
            this.Type = EntityNames.ToSdk(type);
        }
    }




    /// <summary>
    /// Ten ping intervals; it bounds IsOnline, and the ephemeral cleanup uses 1.5 times it.
    /// </summary>
    private static readonly TimespanEx maxTimeout = Constants.PingInterval * 10;


    /// <summary>
    /// Negative start of every miss counter; with the 0..7 clamp it gives ten missed periods before
    /// health starts to drop.
    /// </summary>
    const int DefaultConsecutiveMissedSamplesInit = -10;
    /// <summary>
    /// A counter clamped at 7 drives health to 0.
    /// </summary>
    const int MaxConsecutiveMissedSamples = 7;
    /// <summary>
    /// Precomputed so health is counter * (1/7) instead of a division per service.
    /// </summary>
    const float invMaxConsecutiveMissedSamples = 1f / MaxConsecutiveMissedSamples;

    /// <summary>
    /// Scale factor for unwrapNorm, turning a byte into a fraction of 255.
    /// </summary>
    const float invByteMax = 1f / byte.MaxValue;


    /// <summary>
    /// Created in Initialize with the snapshot handler and disposed in StopAsync.
    /// </summary>
    private PeriodicWorker metricSnaphostPeriodicWorker;



}
