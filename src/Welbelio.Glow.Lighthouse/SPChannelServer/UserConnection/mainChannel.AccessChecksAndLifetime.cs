/*
 * Holds the quantum-space access checks, a periodic liveness stamp for the device, a handler that
 * fetches the ACME terms of service, disposal, and static helpers that map metrics samples and
 * build log and timeline queries. The access checks find a space by lower-cased name or by id in
 * the in-memory registry, read the space's role user ids from the master database, and pass them
 * to ___HasAccess. That method grants admins and owners first, then listed users. The query
 * helpers only compose IQueryable filters and sums, and the database runs them when the caller
 * awaits or enumerates the result. Dispose only stops the alive-monitor worker.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Http.Connections.Internal;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.SPChannel.Channels;
using System.Buffers;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using white_hole = Welbelio.Glow.Lighthouse.EntityManager;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {

        /// <summary>
        /// Stamps the device's LastOnlinePingTimestamp with the current UTC time, but only while
        /// the channel is open. Each tick opens its own database context. If the device row is
        /// missing, nothing is written. Any exception, including a database failure, is swallowed
        /// here and not reported.
        /// </summary>
        private async ValueTask aliveMonitorPeriodicWorkEntry(CancellationToken ct)
        {
            try
            {
                if (_mainChannel.IsOpen)
                {
                    await using(var db = Registry.DB_Master.GetDB())
                    {
                        // The row is loaded again by id in this context, so the save writes only
                        // the changed timestamp of this tracked entity.
                        var userDeviceEntry = await db.UserDevices.FirstOrDefaultAsync(d => d.Id == userDevice.Id);
                        if(userDeviceEntry != null)
                        {
                            userDeviceEntry.LastOnlinePingTimestamp = DateTime.UtcNow;
                            await db.SaveChangesAsync();
                        }
                    }
                }
            }
            catch
            {

            }            
        } 

        /// <summary>
        /// Asks the Let's Encrypt v2 ACME directory for its terms-of-service URI through Certes;
        /// the request's contents are not read. On failure the exception goes to DebugEx.Assert,
        /// and the response carries IsSuccess false with the inner exception's message when there
        /// is one, or the outer message otherwise.
        /// </summary>
        async Task<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Response?> handle_Others_GetAcmeTOS(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Request req, CancellationToken cancellationToken)
        {
            try
            {
                var ctx = new Certes.AcmeContext(Certes.Acme.WellKnownServers.LetsEncryptV2);

                var uri = await ctx.TermsOfService();

                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Response
                {
                    IsSuccess = true,
                    TOS_Uri = uri.ToString(),
                };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception in handle_Others_GetAcmeTOS");
                return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS.Response
                {
                    IsSuccess = false,
                    Message = ex.InnerException?.Message ?? ex.Message,
                }; ;
            }
        }


        /// <summary>
        /// Characters allowed in an environment name: those in Extensions.AlphaNumeric plus
        /// underscore, dot and hyphen, collected in a HashSet and frozen for fast lookups.
        /// </summary>
        static readonly FrozenSet<char> EnvironmentName_CharacterSet = (
            new HashSet<char>([
                .. Extensions.AlphaNumeric,
                '_', '.', '-'
            ])
        ).ToFrozenSet();
        /// <summary>
        /// The name "own" is refused before any lookup. Id receives the space id, or 0 when no
        /// space matches, before the null check, so a caller that passes Id always gets a value.
        /// For example, an unknown name sets Id to 0 and returns false.
        /// </summary>
        public static async ValueTask<bool> HasBasicAccessAsync(User user, string qSpaceNameLower, AsyncRef<long>? Id = null)
        {
            if (qSpaceNameLower == "own")
                return false;

            var qSpace = Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault(qSpaceNameLower);

            Id?.SetValue(qSpace?.Id ?? 0);
            if (qSpace == null)
                return false;

            return ___HasAccess(user, qSpace!.OwnerId, await qSpaceUserIdsAsync(qSpace.Id));
        }

        /// <summary>
        /// Same check keyed by numeric id, but it looks up Registry.QuantumSpaces rather than
        /// QuantumSpaces2, which the name lookup uses.
        /// </summary>
        public static async ValueTask<bool> HasBasicAccessAsync(User user, long qSpaceId)
        {
            var qSpace = Glow.Lighthouse.Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace == null)
                return false;
            return ___HasAccess(user, qSpace.OwnerId, await qSpaceUserIdsAsync(qSpace.Id));
        }

        /// <summary>
        /// Ids of the users given a role on the space (QuantumSpace.Users), read from the master
        /// database; the in-memory QuantumSpaceInfo keeps no copy of them.
        /// </summary>
        static async Task<System.Collections.Generic.ICollection<long>> qSpaceUserIdsAsync(long qSpaceId)
            => await Registry.DB_Master.ExecuteQueryAsync(db => db.QuantumSpaces
                .Where(q => q.Id == qSpaceId)
                .SelectMany(q => q.Users!)
                .Select(u => u.UserId)
                .ToListAsync());

        /// <summary>
        /// Synchronous despite its name: the caller supplies the allowed user ids, so there is no
        /// database call. A null space returns false.
        /// </summary>
        public static bool HasBasicAccessAsync(User user, QuantumSpace qSpace, System.Collections.Generic.ICollection<long> allowed_users)
        {
            if (qSpace == null)
                return false;
            return ___HasAccess(user, qSpace.OwnerId, allowed_users);
        }

        /// <summary>
        /// Admins and the owner pass at once; anyone else passes only if their id is in
        /// allowed_users, and a null list counts as empty. Example: non-admin user 7, owner 3,
        /// allowed [7]: the owner test fails, control jumps to next, Contains(7) is true, so the
        /// result is true. Because the owner id is nullable, a space with no owner matches no user
        /// as owner.
        /// </summary>
        static bool ___HasAccess(User user, long? qspaceOwnerId, System.Collections.Generic.ICollection<long> allowed_users)
        {
            if (!user.IsAdmin)
                if (user.Id != qspaceOwnerId)
                    goto next;

            return true;

        next:
            if (allowed_users != null)
                if (allowed_users.Contains(user.Id))
                    return true;

            return false;
        }

        /// <summary>
        /// Reads membership from the entity's Users navigation. If Users is null, for example when
        /// it was not loaded, only admins and the owner pass. Example: userId 9, owner 2, Users
        /// null gives false.
        /// </summary>
        public static bool HasBasicAccessAsync(QuantumSpace qs, long userId, bool isAdmin)
        {
            if (!isAdmin)
                if (qs.OwnerId != userId)
                    if (!((qs.Users)?.Any(qu => qu.UserId == userId) ?? false))
                        return false;

            return true;
        }

        /// <summary>
        /// Role membership is ignored here. An id missing from the registry leaves srv null, so
        /// only admins pass.
        /// </summary>
        public bool HasAdminOrOwnerAccess(User user, long qSpaceId)
        {
            var srv = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (user.IsAdmin || ((srv != null) && user.Id == srv.OwnerId))
                return true;
            return false;
        }

        /// <summary>
        /// Runs a request as the given user through a temporary channel, with null for
        /// RequestHandler's first two arguments. The using declaration disposes the channel after
        /// the awaited result returns.
        /// </summary>
        public static async ValueTask<object?> RunImpesonated<Tin>(User user, Tin req, CancellationToken cancellationToken)
            where Tin : class
        {
            using var channel = new mainChannel(user);
            return await channel.RequestHandler(null, null, req, cancellationToken);
        }
            

        /// <summary>
        /// Errors while stopping the worker are swallowed, so Dispose does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                aliveMonitorPeriodicWorker?.DisposeSafe();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Copies the sample field by field; the two client counts are cast to ulong to fit the
        /// response type.
        /// </summary>
        internal static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.ServiceData MapMetricsSampleToHealth(EntityManager.MetricsSample m)
        {
            return new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.ServiceData
            {
                Timestamp = m.Timestamp,
                Health = m.Health,
                CPU_Usage = m.CPU_Usage,
                Memory_Usage = m.Memory_Usage,
                MemoryUsed_MB = m.Memory_Used_MB,
                Disk_Free = m.Disk_Free,
                Disk_Usage = m.Disk_Usage,

                // HTTP
                RequestCount = m.RequestCount,
                RequestDuration = m.RequestDuration,

                ResponseStatusCodes_000 = m.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = m.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = m.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = m.ResponseStatusCodes_5xx,


                // DB
                DBQueryDuration = m.DBQueryDuration,

                // Network
                NetworkTx = m.NetworkTx,
                NetworkRx = m.NetworkRx,

                // ClientConnection
                ConnectedClients = (ulong)m.ConnectedClients,
                ConnectedPushHubClients = (ulong)m.ConnectedPushHubClients
            };
        }

        /// <summary>
        /// A null list leaves the query unfiltered. Otherwise a ray is kept when any of its three
        /// route lookup ids is in the list; for example, [5] keeps a ray whose RouteLookup2Id is 5.
        /// </summary>
        internal static IQueryable<LogRay> FilterRaysByRouteLookups(
            IQueryable<LogRay> rays, 
            List<int>? RouteLookups)
        {
            if (RouteLookups != null)
                rays = rays.Where(srv => 
                    RouteLookups.Contains(srv.RouteLookup1Id!.Value)
                    || RouteLookups.Contains(srv.RouteLookup2Id!.Value)
                    || RouteLookups.Contains(srv.RouteLookup3Id!.Value)
                );

            return rays;
        }


        /// <summary>
        /// Counts the matching entries in each ray, then sums those counts across all rays in one
        /// query. This counter covers levels below Warning.
        /// </summary>
        internal static Task<int>? CountInfoLogEntriesAsync(IQueryable<LogRay> rays)
        {
            return rays.Select(r =>
                r.LogEntries.Count(e =>
                    e.LogLevel < LogLevel.Warning
                )
            ).SumAsync();
        }
        /// <summary>
        /// Covers levels from Warning up to, but not including, Error. With the info and error
        /// counters, each level falls into exactly one of the three bands.
        /// </summary>
        internal static Task<int>? CountWarningLogEntriesAsync(IQueryable<LogRay> rays)
        {
            return rays.Select(r =>
                r.LogEntries.Count(e =>
                    e.LogLevel >= LogLevel.Warning &&
                    e.LogLevel < LogLevel.Error
                )
            ).SumAsync();
        }
        /// <summary>
        /// Covers Error and every level above it.
        /// </summary>
        internal static Task<int>? CountErrorLogEntriesAsync(IQueryable<LogRay> rays)
        {
            return rays.Select(r =>
                r.LogEntries.Count(e => 
                    e.LogLevel >= LogLevel.Error
                )
            ).SumAsync();
        }

        /// <summary>
        /// Always filters by space. A null qspaceId compares to null, which EF Core's default null
        /// semantics translate to IS NULL. Adding a userId narrows the result to that user's events
        /// within the space.
        /// </summary>
        internal static IQueryable<TimelineEvent> FilterTimelineEvents(
            IQueryable<TimelineEvent> query,
            long? qspaceId,
            long? userId)
        {
            if (userId == null)
            {
                query = query.Where(u => u.QuantumSpaceId == qspaceId);
            }
            else
            {
                query = query.Where(u => u.QuantumSpaceId == qspaceId && u.UserId == userId);
            }

            return query;
        }
    }
}
