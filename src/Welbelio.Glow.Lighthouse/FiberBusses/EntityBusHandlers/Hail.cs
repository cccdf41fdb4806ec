/*
 * Handles an entity's hail: it checks the entity id and type, gets the four anomaly detector
 * settings through a 10-second static cache, inserts or updates the entity row and its group links
 * in the master database, stamps the entity's runtime timestamp, then loads the enabled quantum
 * spaces and maps each into a QuantumSpaceInfo for the reply. The cache fields are static, so
 * every hail shares them: `locker` guards `cachedData` and `lastUpdated` together, while
 * `asyncLocker` lets only one caller at a time read the configs. The entity is saved before the
 * timestamp is updated, so a failed save leaves the timestamp untouched.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
    public static partial class Hail
    {
        /// <summary>
        /// Taken only briefly, never across an await, so a reader always sees `cachedData` and
        /// `lastUpdated` as the same pair.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Makes callers that miss the cache wait their turn, since a plain `lock` cannot be held
        /// across the awaited config reads.
        /// </summary>
        private static readonly Welbelio.AsyncLocker asyncLocker = new Welbelio.AsyncLocker();

        /// <summary>
        /// Starts far in the past, but the first call reads the configs anyway because `cachedData`
        /// is still null.
        /// </summary>
        private static Welbelio.TimespanEx lastUpdated = Welbelio.TimespanEx.GetTimeStamp() - 10000f;
        /// <summary>
        /// A null value means the config is unset, since each read passes null as its default.
        /// </summary>
        private sealed record cached_MaLi_configs(float? CPU_Threshold, float? CPU_Sensitivity, float? Memory_Threshold, float? Memory_Sensitivity);
        /// <summary>
        /// Stays null until the first successful read in getMaLiConfigs.
        /// </summary>
        private static cached_MaLi_configs cachedData = default;

        /// <summary>
        /// Ignores the fiber and forwards only the request and token.
        /// </summary>
        public static Task<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request req, CancellationToken cancellationToken)
        {
            return Handle(req, cancellationToken);
        }

        /// <summary>
        /// Registers the hailing entity (its row in dbMaster and its runtime timestamp) and answers
        /// with the anomaly detector configs (cached for 10 s) and the enabled quantum spaces the
        /// entity serves (all of them, or only ServeOnlyQuantumSpace when it is set), each with its
        /// services' IsEnabled.
        /// </summary>
        public static async Task<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response> Handle(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request req, CancellationToken cancellationToken)
        {
            // A null request yields null id and type, so it ends in BadRequest instead of
            // throwing.
            var entityId = req?.GetEntityId();
            var entityType = req?.GetEntityType();
            if (string.IsNullOrWhiteSpace(entityId) || string.IsNullOrWhiteSpace(entityType))
                return new() { StatusCode = Welbelio.Glow.SDK.HttpStatusCode.BadRequest };

            var configs = await getMaLiConfigs(cancellationToken).ConfigureAwait(false);

            // `await using` disposes the context when the method returns, after both the save and
            // the spaces query.
            var db = Registry.DB_Master.GetDB();
            await using var __ = db!;

            // EntityGroups is loaded so the duplicate check below can see the links the entity
            // already has.
            var entity = await db.Entities.Include(e => e.EntityGroups).FirstOrDefaultAsync(e => e.Id == entityId, cancellationToken).ConfigureAwait(false);
            if (entity == null)
            {
                // The new row is only tracked here and is inserted by SaveChangesAsync below.
                entity = new Entity() { Id = entityId, Type = entityType, EntityGroups = new List<EntityGroup>() };
                db.Entities.Add(entity);
            }
            // Overwritten on every hail, so an existing row takes the type the latest request
            // reports.
            entity.Type = entityType;
            entity.MachineName = req.MachineName;
            entity.UserName = req.UserName;
            entity.DataPath = req.DataPath;
            entity.Other = req.Other;
            // Recomputed each hail, so omitting the flag clears a previous true.
            entity.IsEphemeral = req.Flags.HasFlag(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request.RequestFlags.IsEphemeral);
            // A null HardwareInfo keeps whatever JSON was stored before.
            if (req.HardwareInfo != null)
                entity.HadwareInfoJson = req.HardwareInfo;
            // Groups are only ever added here, never removed, and names with no matching group row
            // are ignored.
            if (req.EntityGroups?.Count > 0)
            {
                // Lowercased to match NameLower. For example, ["Web","web"] becomes ["web","web"],
                // finds one row, and links it once.
                var names = req.EntityGroups.Select(g => g.ToLowerInvariant()).ToList();
                var groups = await db.EntityGroups.Where(g => names.Contains(g.NameLower)).ToListAsync(cancellationToken).ConfigureAwait(false);
                entity.EntityGroups ??= new List<EntityGroup>();
                // Skips groups already linked by Id, so re-hailing the same groups adds nothing.
                foreach (var g in groups.Where(g => entity.EntityGroups.All(eg => eg.Id != g.Id)))
                    entity.EntityGroups.Add(g);
            }
            await db.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

            // Runs only after the save succeeds, because a throwing SaveChangesAsync leaves the
            // method first.
            Registry.EntityManager.UpdateEntityTimestamp(entityId, entityType);

            // Only enabled spaces are loaded, with the children, domains and certificates, IP
            // filters and services that the reply needs.
            var spacesQuery = db.QuantumSpaces.Include(q => q.Children).Include(q => q.QuantumSpaceDomains).ThenInclude(d => d.Certificate).Include(q => q.IPFilters).Include(q => q.Services).Where(q => q.IsEnabled);
            if (!string.IsNullOrWhiteSpace(req.ServeOnlyQuantumSpace))
            {
                // The requested name is lowercased and compared to Name by equality; if nothing
                // matches, the reply lists no spaces.
                var serveOnly = req.ServeOnlyQuantumSpace.ToLowerInvariant();
                spacesQuery = spacesQuery.Where(q => q.Name == serveOnly);
            }
            var spaces = await spacesQuery.ToListAsync(cancellationToken).ConfigureAwait(false);

            // A value of 0 is sent as null below.
            var defaultQuantumSpace = await Registry.DefaultQuantumSpace.ConfigureAwait(false);

            // NewHologramAvailable is set when the space has a nonzero DeploymentId that the
            // entity does not report: with DeploymentId 7, reporting 5 or leaving the space out
            // sets it, and reporting 7 does not. LogLevel and LoggingFlags pick the Firefly, Prism
            // or Kaleidoscope setting by entity type, and any other type gets the Lighthouse one.
            // Children follow their Order, and services without a name are left out.
            return new()
            {
                StatusCode = Welbelio.Glow.SDK.HttpStatusCode.OK,
                DefaultQuantumSpace = defaultQuantumSpace == 0 ? null : defaultQuantumSpace,
                LighthouseVersion = Registry.VersionStr,
                MaLi_AnomalyDetector_CPU_Threshold = configs.CPU_Threshold,
                MaLi_AnomalyDetector_CPU_Sensitivity = configs.CPU_Sensitivity,
                MaLi_AnomalyDetector_Memory_Threshold = configs.Memory_Threshold,
                MaLi_AnomalyDetector_Memory_Sensitivity = configs.Memory_Sensitivity,
                QuantumSpaces = spaces.Select(q => new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo()
                {
                    Id = q.Id,
                    Name = q.Name,
                    IsEnabled = q.IsEnabled,
                    IsVirtual = q.IsVirtual,
                    Flags = (q.IsEnabled ? Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo.qFlags.IsEnabled : 0) |
                            (q.IsVirtual ? Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo.qFlags.IsVirtual : 0) |
                            // a deployment the entity does not report holding yet: it fetches the hologram (GetHologram)
                            ((q.DeploymentId ?? 0) != 0 && req.QuantumSpaces?.FirstOrDefault(s => s.Id == q.Id)?.DeploymentId != q.DeploymentId ? Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo.qFlags.NewHologramAvailable : 0),
                    RSA_PublicKey = q.RSA_PublicKey,
                    RSA_PrivateKey = q.RSA_PrivateKey,
                    IsInMaintenance = q.IsInMaintenance,
                    IsInInspect = q.IsInInspect,
                    Inspect_UrlFilter = q.InspectUrlFilter,
                    MaLi_AnomalyDetector_RequestCount_Threshold = q.MaLi_AnomalyDetector_RequestCount_Threshold,
                    MaLi_AnomalyDetector_RequestCount_Sensitivity = q.MaLi_AnomalyDetector_RequestCount_Sensitivity,
                    MaLi_AnomalyDetector_RequestDuration_Threshold = q.MaLi_AnomalyDetector_RequestDuration_Threshold,
                    MaLi_AnomalyDetector_RequestDuration_Sensitivity = q.MaLi_AnomalyDetector_RequestDuration_Sensitivity,
                    MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = q.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
                    MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = q.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,
                    MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = q.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
                    MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = q.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,
                    MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = q.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
                    MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = q.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,
                    MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = q.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
                    MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = q.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,
                    LoggingHandlingMode_IP = q.LoggingHandlingMode_IP,
                    LoggingHandlingMode_Email = q.LoggingHandlingMode_Email,
                    LoggingHandlingMode_Telephone = q.LoggingHandlingMode_Telephone,
                    LoggingHandlingMode_CreditCard = q.LoggingHandlingMode_CreditCard,
                    LogLevel = entityType switch
                    {
                        "Firefly" => q.LogLevel_Firefly,
                        "Prism" => q.LogLevel_Prism,
                        "Kaleidoscope" => q.LogLevel_Kaleidoscope,
                        _ => q.LogLevel_Lighthouse,
                    },
                    LoggingFlags = entityType switch
                    {
                        "Firefly" => (uint)q.LoggingFlags_Firefly,
                        "Prism" => (uint)q.LoggingFlags_Prism,
                        "Kaleidoscope" => (uint)q.LoggingFlags_Kaleidoscope,
                        _ => (uint)q.LoggingFlags_Lighthouse,
                    },
                    DeploymentId = q.DeploymentId ?? 0,
                    Children = q.Children?.OrderBy(c => c.Order).Select(c => c.ChildId).ToList(),
                    XFrameOptions = q.XFrameOptions,
                    ExtraCORS = q.ExtraCORS?.FromJSON<List<string>>(throwOnError: false),
                    GlobalRateLimit = q.GlobalRateLimit,
                    ServerTimings = q.ServerTimings,
                    // the space's domains with their certificates, and its IP filters, as BroadcastQspaceUpdate sends them
                    Domains = q.QuantumSpaceDomains?.ToDictionary(d => d.Domain, d => new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.DomainInfo
                    {
                        CertificateId = d.Certificate?.Id ?? -1,
                        CertificateDeploymentVersion = d.Certificate?.DeploymentVersion ?? 0,
                        CertificateType = d.Certificate?.CertificateType ?? default,
                        CertificatePassword = d.Certificate?.Password,
                        CertificateFileData = d.Certificate?.FileData,
                        StrictTransportSecurity = d.StrictTransportSecurity,
                        DefaultService = d.DefaultService,
                    }),
                    IPFiltering = new()
                    {
                        [q.Id] = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IPFilteringRules
                        {
                            Rules = q.IPFilters?.Where(f => f.IsEnabled).Select(f => new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IPFilteringRule { DenyIPs = f.DenyList, ExcludeIPs = f.ExcludeList }).ToList(),
                        },
                    },
                    // each service's switch (Services page Enable/Disable): Prism refuses a disabled one, Firefly stops its host
                    Services = q.Services?.Where(s => s.Name != null).ToDictionary(s => s.Name!, s => new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo.ServiceRuntimeInfo { IsEnabled = s.IsEnabled }),
                }).ToList(),
            };
        }

        /// <summary>
        /// Returns the cached settings while they are under 10 seconds old. Otherwise the caller
        /// waits for asyncLocker and reads all four settings itself. A caller that was waiting
        /// reloads again instead of rechecking the cache.
        /// </summary>
        private static async Task<cached_MaLi_configs> getMaLiConfigs(CancellationToken cancellationToken)
        {
            lock (locker)
            {
                // For example, a read made 4 seconds ago is returned, while one made 12 seconds
                // ago falls through to a reload.
                if (cachedData != null && Welbelio.TimespanEx.GetTimeStamp() - lastUpdated < Welbelio.TimespanEx.Seconds_10)
                    return cachedData;
            }
            // If the wait is cancelled, it throws before the try block, so no release happens for
            // a lock that was never taken.
            await asyncLocker.GetLockAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                // The four reads run one after another, and a missing key gives null.
                var data = new cached_MaLi_configs(
                    await Registry.ReadConfig<float?>("mali.cpu.threshold", null).ConfigureAwait(false),
                    await Registry.ReadConfig<float?>("mali.cpu.sensitivity", null).ConfigureAwait(false),
                    await Registry.ReadConfig<float?>("mali.mem.threshold", null).ConfigureAwait(false),
                    await Registry.ReadConfig<float?>("mali.mem.sensitivity", null).ConfigureAwait(false));
                // The data and its timestamp are published together under the same lock the fast
                // path reads with.
                lock (locker)
                {
                    cachedData = data;
                    lastUpdated = Welbelio.TimespanEx.GetTimeStamp();
                }
                return data;
            }
            finally
            {
                // Released even when a config read throws; in that case the cache keeps its
                // previous data and timestamp.
                asyncLocker.ReleaseLock();
            }
        }
    }
}
