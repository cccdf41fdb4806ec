/*
 * Handles deploy file uploads and holds the small state and predicate objects used by other qSpace
 * channel handlers. Files arrive either inline as one compressed message or as a
 * deflate-compressed stream channel. Each file is checked against the hologram's file hashes and
 * the set of hashes still pending, stored in filesDir as <hash>.dat, and counted in filesReceived.
 * Any rejection sets hadError, which makes the context ignore every later request. The remaining
 * classes match services, prefixed keys, entities and groups by name, map log rows to descriptors,
 * fill entity deployment info over the system fiber bus, and load log strings from the logging
 * database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal.Helpers;
using static Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers.LogDBWriter;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using qSpaceMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using GetDeploymentInfo = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using EntityBusConstants = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
    using ServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;
#region

#nullable disable

#endregion

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    private sealed partial class DeployRequestContext
    {
        /// <summary>
        /// Dispatches on the concrete message type and returns the response to send back. It
        /// returns null once the context has failed, or for an unknown message.
        /// </summary>
        internal async ValueTask<object> HandleDeployRequestAsync(IConnection con, CommonRPCChannel chan,
            object req, CancellationToken cancelToken)
        {
            // One failed upload stops the whole deploy context, so a client cannot keep sending
            // files after an error.
            if (hadError) return null;

            switch (req)
            {
                case qSpaceMessages.Deploy.FileSyncUploadRequest fsp:
                {
                    // A missing Data payload and a failed decompression both end up as null and
                    // are rejected the same way.
                    var data = fsp.Data?.Decompress(100);
                    if (data == null)
                    {
                        hadError = true;
                        DebugEx.TraceError("Failed to decompress received file!");
                        return new qSpaceMessages.Deploy.FileSyncResponse()
                            {IsSuccess = false, Message = "Failed to decompress received file"};
                    }

                    // The hash of the decompressed content is the file's key, so the client cannot
                    // choose the name under which the file is stored.
                    var hash = FileHashing.ComputeFileHash(data);
                    if (userHologramFiles == null || !userHologramFiles.Contains(hash))
                    {
                        hadError = true;
                        DebugEx.TraceError("Received file hash not contained in hologram!");
                        return new qSpaceMessages.Deploy.FileSyncResponse()
                            {IsSuccess = false, Message = "Received file hash not contained in hologram"};
                    }

                    // The pending set is shared with streamed uploads that run on background
                    // tasks, so the membership test and the removal are done together under its
                    // lock.
                    lock (fileHashesToReceive)
                    {
                        if (!fileHashesToReceive.Contains(hash) || userHologramFiles == null ||
                            !userHologramFiles.Contains(hash))
                        {
                            hadError = true;
                            return new qSpaceMessages.Deploy.FileSyncResponse()
                                {IsSuccess = false, Message = "Received unexpected file hash"};
                        }

                        // The hash stops being pending before the write starts, so a second upload
                        // of the same content is refused as an unexpected file hash.
                        fileHashesToReceive.Remove(hash);
                    }

                    try
                    {
                        // Uses the <hash>.dat naming that MissingFileFilter checks for.
                        await File.WriteAllBytesAsync(Path.Combine(filesDir, hash + ".dat"), data);
                    }
                    catch (Exception e)
                    {
                        hadError = true;
                        // Reports the inner exception's message when there is one, otherwise the
                        // exception's own message.
                        DebugEx.Assert(e, "Error while writing new file!");
                        return new qSpaceMessages.Deploy.FileSyncResponse()
                            {IsSuccess = false, Message = e.InnerException?.Message ?? e.Message};
                    }

                    // Atomic because streamed uploads increment the same counter from their
                    // background tasks.
                    Interlocked.Increment(ref filesReceived);
                    return new qSpaceMessages.Deploy.FileSyncResponse() {IsSuccess = true};
                }
                // Validates the announced key, accepts a stream channel and returns the accept
                // response at once, while the actual copy runs as a task added to awaitingStreams.
                case qSpaceMessages.Deploy.FileSyncStreamStartRequest fstreamStart:
                {
                    var fileKey = fstreamStart.Hash?.Trim();
                    // Trimmed keys shorter than 20 characters are refused before any set lookup;
                    // for example, a 12-character key is denied here.
                    if (string.IsNullOrEmpty(fileKey) || fileKey.Length < 20)
                    {
                        hadError = true;
                        DebugEx.TraceError("Invalid file key!");
                        return fileSyncChannel.DenyNewChannel("Invalid file key");
                    }

                    // Only checks the key. It stays pending until the streamed content has been
                    // hashed and verified.
                    lock (fileHashesToReceive)
                    {
                        if (!fileHashesToReceive.Contains(fileKey) || userHologramFiles == null ||
                            !userHologramFiles.Contains(fileKey))
                        {
                            hadError = true;
                            DebugEx.TraceError("Invalid file key (not prepared for receive)");
                            return fileSyncChannel.DenyNewChannel("Invalid file key (not prepared for receive)");
                        }
                    }

                    var fileName = fileKey + ".dat";

                    var filepath = Path.Combine(filesDir!, fileName);
                    // acceptChannelRsp is the reply that opens the stream on the client side, and
                    // it is what the handler returns.
                    var streamChannel =
                        fileSyncChannel.AcceptNewChannel<StreamInChannel>(fstreamStart, out var acceptChannelRsp);

                    // The lock guards the shared task list while this request adds its copy task.
                    lock (awaitingStreams)
                    {
                        awaitingStreams.Add(Task.Run(async () =>
                        {
                            try
                            {
                                // The using declarations inside this block dispose in reverse
                                // order (deflate, limiter, file), and then the channel stream is
                                // disposed. The file is therefore closed before it is hashed
                                // below.
                                await using (var s = streamChannel.Stream!)
                                {
                                    using var fStream =
                                        new FileStream(filepath, FileMode.Create, FileAccess.Write);
                                    // Caps the decompressed output written to disk at 4 GiB (4 ×
                                    // 1024 × 1024 × 1024 = 4,294,967,296 bytes).
                                    using var fLimited =
                                        new LimitedStream(fStream, 4L * 1024 * 1024 * 1024);
                                    // leaveOpen is true, so the outer await using block, not the
                                    // deflate stream, disposes the channel stream.
                                    using var deflate = new DeflateStream(s, CompressionMode.Decompress,
                                        true);
                                    // The same cancelToken is given to Task.Run and to the copy,
                                    // so cancelling it stops the transfer.
                                    await deflate.CopyToAsync(fLimited, cancelToken);
                                }

                                // The stored bytes must hash to the key they were announced under.
                                // If they do not, the file is removed and the task returns false
                                // instead of throwing.
                                if (await FileHashing.ComputeFileHashAsync(filepath) != fileKey)
                                {
                                    try
                                    {
                                        // Delete failures are ignored so that the mismatch result
                                        // is still returned.
                                        File.Delete(filepath);
                                    }
                                    catch
                                    {
                                    }

                                    hadError = true;
                                    return false;
                                }

                                // The key leaves the pending set only after verification, under
                                // the same lock the inline path uses.
                                lock (fileHashesToReceive)
                                {
                                    fileHashesToReceive.Remove(fileKey);
                                }

                                Interlocked.Increment(ref filesReceived);
                                return true;
                            }
                            catch (Exception e)
                            {
                                // Logs the failure with the key, removes the file and rethrows, so
                                // the task faults with the original exception.
                                DebugEx.Assert(e,
                                    "Exception while streaming file (file-key:" + fileKey +
                                    ")");
                                try
                                {
                                    // A partial file must not remain under the hash name.
                                    File.Delete(filepath);
                                }
                                catch
                                {
                                }

                                throw;
                            }
                        }, cancelToken));
                    }

                    // The client receives channel acceptance before any data has been copied; the
                    // outcome lives only in the queued task.
                    return acceptChannelRsp;
                }
                default:
                    // Unrecognised messages are asserted and answered with null without setting
                    // hadError.
                    DebugEx.Assert("Unknown message received");
                    return null;
            }
        }
    }

    /// <summary>
    /// Pairs an archive id with the in-process request it belongs to.
    /// </summary>
    private sealed class ArchiveRequestState
    {
        public long archiveId;
        public CommonRPCChannel.InProcessRequestInfo RequestContext;
    }

    /// <summary>
    /// Matches services by exact, case-sensitive name, unlike ServiceNameFilter, which ignores
    /// case.
    /// </summary>
    private sealed class NewServiceFilter
    {
        public ServiceDescriptor newSrv;

        internal bool MatchesNewService(ServiceDescriptor s)
        {
            return s.Name == newSrv.Name;
        }
    }

    /// <summary>
    /// Holds a shared key prefix. The two delegate fields can hold the predicate and mapper that
    /// the methods below provide.
    /// </summary>
    private sealed class ServiceGroupStore
    {
        public string srv_shared_prefix;
        public Func<KeyValuePair<string, string>, bool> ServicePrefixPredicate;
        public Func<KeyValuePair<string, string>, KeyValuePair<string, string>> ServicePrefixMapper;

        internal bool MatchesSharedPrefix(KeyValuePair<string, string> s)
        {
            // Selects key/value pairs whose key starts with the shared prefix, passing true as the
            // second argument to StartsWith.
            return s.Key.StartsWith(srv_shared_prefix, true);
        }

        internal KeyValuePair<string, string> MapToSharedPrefixKey(KeyValuePair<string, string> s)
        {
            // Rewrites only the key through NormalizeServiceKey with the shared prefix; the value
            // is kept unchanged.
            return KeyValuePair.Create(NormalizeServiceKey(srv_shared_prefix, s.Key), s.Value);
        }
    }

    private sealed class ServiceNameFilter
    {
        public string srvName;

        internal bool MatchesServiceName(ServiceDescriptor s)
        {
            // Case-insensitive ordinal comparison, so "Api" matches a service named "API".
            return string.Equals(s.Name, srvName, StringComparison.OrdinalIgnoreCase);
        }
    }

    private sealed class PrefixFilter
    {
        public string srv_prefix;

        internal bool MatchesPrefix(KeyValuePair<string, string> s)
        {
            // Same prefix test as ServiceGroupStore, but for a single service's prefix.
            return s.Key.StartsWith(srv_prefix, true);
        }

        internal KeyValuePair<string, string> MapToPrefixKey(KeyValuePair<string, string> s)
        {
            // Rewrites the key through NormalizeServiceKey with srv_prefix and keeps the value.
            return KeyValuePair.Create(NormalizeServiceKey(srv_prefix, s.Key), s.Value);
        }
    }

    private sealed class ServiceInfoFilter
    {
        public HologramServiceDescriptor srvInfo;

        /// <summary>
        /// Exact, case-sensitive match against the hologram service's name.
        /// </summary>
        internal bool MatchesServiceInfo(ServiceDescriptor _s)
        {
            return _s.Name == srvInfo.Name;
        }
    }

    private sealed class DeployIdHolder
    {
        public long? deployId;
    }

    private sealed class MissingFileFilter
    {
        public string filesDir;

        /// <summary>
        /// Returns true when filesDir has no &lt;hash&gt;.dat for the given hash, which is the
        /// naming the upload handler writes.
        /// </summary>
        internal bool IsFileMissing(string fhash)
        {
            return !File.Exists(Path.Combine(filesDir, fhash + ".dat"));
        }
    }

    private sealed class EntityDeploymentInfoLoader
    {
        public qSpaceChannel OwnerChannel;
        public qSpaceMessages.GetEntities.Request req;

        /// <summary>
        /// Asks the entity over the system fiber bus for its deployment in this qSpace and copies
        /// the answer into the descriptor. Any failure returns quietly and leaves the descriptor
        /// untouched.
        /// </summary>
        internal async Task LoadDeploymentInfoAsync(qSpaceMessages.GetEntities.EntityDescriptor e)
        {
            try
            {
                var fiber = Registry.SystemFiberMQ;
                // Without a system fiber bus, no entity is queried.
                if (fiber == null)
                    return;

                GetDeploymentInfo.Response rsp;
                try
                {
                    // The routing key is built from the entity's type and id. The timeout is the
                    // request's DeploymentInfoRequestTimeout when it is positive, otherwise 30
                    // seconds (for example 12 gives 12 s, while 0 or -5 gives 30 s). A reply of
                    // any other type becomes null through the as cast.
                    rsp = await fiber.CallAsync(EntityBusConstants.ExchangeName,
                        fiber.BuildRoutingKey(e.Type, e.Id), new GetDeploymentInfo.Request()
                        {
                            qSpaceId = OwnerChannel.qSpaceId
                        }, CancellationToken.None, TimespanEx.FromSeconds(req.DeploymentInfoRequestTimeout > 0
                            ? req.DeploymentInfoRequestTimeout
                            : 30)) as GetDeploymentInfo.Response;
                }
                catch
                {
                    // Call failures, including timeouts, are swallowed, so one unresponsive entity
                    // does not fail the whole listing.
                    return;
                }

                if (rsp == null || !rsp.IsSuccess)
                    return;

                e.SDK_Compatibility_Version = rsp.SDK_Compatibility_Version;
                e.HologramDeploymentId = rsp.DeploymentId;
                e.Services = rsp.Services;

                // Set last, so Responded is true only when all three fields above came from a
                // successful reply.
                e.Responded = true;
            }
            catch (Exception ex)
            {
                // Permission errors are expected for some entities and are skipped without an
                // assert.
                if (ex is PermissionDeniedException)
                    return;

                DebugEx.Assert(ex,
                    "Unhandled exception caught in handle_qSpace_GetEntities->ParallelEx.AsyncConsumption(rsp.Entities)");
            }
        }
    }

    private sealed class EntityFilter
    {
        public HashSet<string> filterTypes;
        public HashSet<string> filterIds;

        /// <summary>
        /// filterTypes must be non-null when this predicate is used.
        /// </summary>
        internal bool MatchesType(EntityManager.EntityRuntimeInfo e)
        {
            return filterTypes.Contains(e.TypeStr);
        }

        internal bool MatchesId(EntityManager.EntityRuntimeInfo e)
        {
            // filterIds must be non-null when this predicate is used.
            return filterIds.Contains(e.Id);
        }

        internal bool MatchesTypeAndId(EntityManager.EntityRuntimeInfo e)
        {
            // Both sets must be non-null, and an entity passes only if both its type and its id
            // are listed.
            return filterTypes.Contains(e.TypeStr) && filterIds.Contains(e.Id);
        }
    }

    private sealed class ServiceGroupQuery
    {
        public string EntityId;

        internal Task<List<string>> QueryGroupNamesAsync(dbMasterSchemaContext db)
        {
            // Returns the lower-cased names of all groups that contain the entity, as an untracked
            // query. The task is returned without being awaited, so db must stay undisposed until
            // it completes.
            return db.ServiceGroups.Where(g => g.Entities.Any(e => e.Id == EntityId))
                .Select(g => g.NameLower)
                .AsNoTracking()
                .ToListAsync();
        }
    }

    private sealed class QSpaceIdContext
    {
        public long _qSpaceId;
    }

    private sealed class ArchivesListContext
    {
        public long _qSpaceId;
    }

    private sealed class ServiceListFilter
    {
        public HashSet<string> srvFilter;
        public long _qSpaceId;

        internal bool MatchesServiceFilter(string s)
        {
            // A null filter means no filtering, and every service name matches.
            return srvFilter == null || srvFilter.Contains(s);
        }
    }

    private sealed class ServiceGroupLookup
    {
        public qSpaceMessages.Service.List.Response.ServiceDescriptor Service;

        internal bool MatchesServiceGroupName(NamedServiceGroups<string, List<ServiceGroup>> s)
        {
            // Links a named service-group set to the listed service by case-insensitive name.
            return string.Equals(s.Name, Service.Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    private sealed class ServiceEnableQuery
    {
        public long _qSpaceId;
        public string serviceName;
    }

    private sealed class QSpaceScope
    {
        public long _qSpaceId;
    }

    private sealed class GetGroupScope
    {
        public long _qSpaceId;
        public long gId;
    }

    private sealed class ServiceGroupDeleteContext
    {
        public qSpaceChannel OwnerChannel;
        public qSpaceMessages.ServiceGroups.Delete.Request req;
    }

    private sealed class DeleteGroupScope
    {
        public string groupNameLower;
        public Func<string, bool> GroupNamePredicate;

        /// <summary>
        /// Services without groups never match. The predicate is created on first use and cached in
        /// GroupNamePredicate for later calls.
        /// </summary>
        internal bool MatchesGroupName(ServiceDescriptor srv)
        {
            var groups = srv.ServiceGroups;
            if (groups == null)
                return false;
            return groups.Any(GroupNamePredicate ??= new Func<string, bool>(MatchesLowerInvariantGroup));
        }

        internal bool MatchesLowerInvariantGroup(string g)
        {
            // Only the candidate is lower-cased, so groupNameLower must already be lower-case; for
            // example, "Admins" matches "admins" but not "Admins".
            return g.ToLowerInvariant() == groupNameLower;
        }
    }

    private sealed class LogListContext
    {
        public long _qSpaceId;
        public long _userId;
        public HashSet<string> savedLogs;

        /// <summary>
        /// Builds one ray descriptor from a list result row. IsSaved is true when the ray's RayId
        /// is in savedLogs, which must be non-null. Interned string fields become null when absent,
        /// and LogEntriesCount comes from the row's count.
        /// </summary>
        internal qSpaceMessages.Logs.List.Response.LogRayDescriptor MapToLogRay(_logListResults m)
        {
            return new qSpaceMessages.Logs.List.Response.LogRayDescriptor()
            {
                Id = m.Ray.Id,
                RayId = m.Ray.RayId,
                IsSaved = savedLogs.Contains(m.Ray.RayId),
                Flags = m.Ray.Flags,
                TimestampTicks = m.Ray.TimestampTicks,
                LogLevel = m.LogLevel,
                ClientId = m.Ray.ClientId,
                Tag = m.Ray.Tag?.String,
                DeploymentId = m.Ray.DeploymentId,
                SourceIP = m.Ray.SourceIP,
                LogEntriesCount = m.Count,
                Entry_Protocol = m.Ray.Entry_Protocol?.String,
                Entry_Resource = m.Ray.Entry_Resource?.String,
                Entry_Method = Helpers.ToMethods(m.Ray.Entry_Method),
                Exit_ResultCode = m.Ray.Exit_ResultCode,
                Exit_Result = m.Ray.Exit_Result?.String,
                Exit_ProcessingDuration = m.Ray.Exit_ProcessingDuration,
                Exit_TotalDuration = m.Ray.Exit_TotalDuration,
                AppUserId = m.Ray.App_UserId?.String,
                AppUserName = m.Ray.App_UserName?.String,
                AppUserEmail = m.Ray.App_UserEmail?.String,
            };
        }
    }

    /// <summary>
    /// Holds the optional source IP, client, deployment and route lookup criteria applied to a log
    /// query.
    /// </summary>
    private sealed class LogFilterCriteria
    {
        public string sourceIP;
        public string clientId;
        public long? filter_DeploymentId;
        public long? routeLookupId;
    }

    private sealed class RayServiceNameFilter
    {
        public string stripped;
    }

    private sealed class ModuleNameFilter
    {
        public string stripped;
    }

    private sealed class ActionNameFilter
    {
        public string stripped;
    }

    private sealed class CategoryFilter
    {
        public string stripped;
    }

    private sealed class AppUserIdFilter
    {
        public string stripped;
    }

    private sealed class AppUserNameFilter
    {
        public string stripped;
    }

    private sealed class AppUserEmailFilter
    {
        public string stripped;
    }

    private sealed class LogMessageFilter
    {
        public string stripped;
    }

    /// <summary>
    /// Pairs a string key with the id it resolved to, which is null when no id was found.
    /// </summary>
    private sealed class LogListFilterContext
    {
        public StringKey hashcodes;
        public long? stringId;
    }

    private sealed class KeyedStrippedScope
    {
        public string key;
        public string stripped;
    }

    private sealed class RayIdFilter
    {
        public string stripped;
    }

    /// <summary>
    /// Holds the key and value string keys of a property filter together with their resolved ids,
    /// each of which may be null.
    /// </summary>
    private sealed class KeyValueStringIds
    {
        public StringKey key_hashcodes;
        public StringKey value_hashcodes;
        public long? key_StringId;
        public long? value_StringId;
    }

    private sealed class RayTagFilter
    {
        public string stripped;
    }

    private sealed class EntryMethodFilter
    {
        public Methods2 filter_EntryMethod2;
    }

    private sealed class ByteValueScope
    {
        public byte Value;
    }

    private sealed class ByteValueHolder
    {
        public byte Value;
    }

    private sealed class TicksScope
    {
        public long ticks;
    }

    private sealed class TicksHolder
    {
        public long ticks;
    }

    private sealed class RouteKeyQuery
    {
        public string routeKeyLookup;
    }

    private sealed partial class ListRayEntriesState
    {
        public CancellationToken cancellationToken;
        public long rayId;
        public HashSet<int> metadataIds;
        public List<LogEntry> logs;
        public int slotId;
        public Dictionary<int, string> stringCategoryLookup;
        public Dictionary<long, string> stringMessageLookup;
        public Dictionary<long, Dictionary<string, string>> propertiesLookup;
        public Dictionary<long, string> stringStateLookup;
        public Dictionary<int, string> stringStateTypeLookup;
        public Dictionary<long, string> stringExceptionLookup;

        /// <summary>
        /// Loads the category strings referenced by the loaded log entries, keyed by category id.
        /// It requires logs to be set and honours cancellationToken.
        /// </summary>
        internal async Task<Dictionary<int, string>> LoadStringCategoriesAsync()
        {
            // The logging context is disposed when the method returns, after the query has been
            // fully materialised.
            await using var logdb = Registry.DB_Logging.GetDB();

            // Duplicate category ids across entries collapse into one lookup key.
            var _ids = Welbelio.Extensions.ToHashSet(logs.Select(e => e.CategoryId));
            var categories = await logdb.StringsCategory
                .Where(g => _ids.Contains(g.Id))
                .AsNoTracking()
                .ToListAsync(cancellationToken);

            return categories != null ? categories.ToDictionaryEx(kv => kv.Id, kv => kv.String) : null;
        }
    }
}
