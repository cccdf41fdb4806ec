/*
 * Three channel request handlers for the current quantum space: one lists its app feature flags,
 * one edits their current values, and one lists its app caches with optional usage metrics. Each
 * handler first calls CheckPermission, which throws PermissionDeniedException when access is
 * missing. Every exception is caught and turned into a response with IsSuccess false, with
 * IsPermissionDenied set for denials; any other exception also goes to DebugEx.Assert. Flags are
 * read and written in the master database, and caches are read from the app-data database under
 * the qspace's slot id. An edit is saved under AppFeatureValueChangeLocker, then logged to the
 * timeline, then announced on the fiber bus.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Fiber.AnnouncementBus;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Lighthouse.SubSystems;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using static Welbelio.SPChannel.Protocol;
using Certes;
using Certes.Acme;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Connections;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Extensions;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Services.Glow.Report.v1.API;
using Task = System.Threading.Tasks.Task;
using System.Linq.Expressions;
using System.Text.Json.Nodes;
using Microsoft.EntityFrameworkCore.Storage;
using Welbelio.Glow.Fiber;
using Microsoft.AspNetCore.WebUtilities;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags;
using SPChannelMessages = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
    using Timeline = Welbelio.Glow.API.Internal.Lighthouse.Timeline;

sealed partial class qSpaceChannel : CustomAsyncChannel
{
    /// <summary>
    /// Builds a flag query limited to this qspace and picks one of two filters: service-scoped or
    /// qspace-scoped. It projects the rows in the database, then probes the Edit permission so the
    /// client knows whether to offer editing.
    /// </summary>
    public async Task<SPChannelMessages.qSpace.App.AppFeatureFlags.List.Response> handle_qSpace_App_AppFeatureFlags_List(SPChannelMessages.qSpace.App.AppFeatureFlags.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // throws PermissionDeniedException if not allowed:
            await CheckPermission(QuantumSpacePermissions.App_AppFeatureFlagsPermissions.List);

            // The query lambdas capture this local rather than the member, so every filter uses
            // the id read at this point.
            var _qSpaceId = qSpaceId;
            await using var db = Registry.DB_Master.GetDB();
            // The value is trimmed and lower-cased, so " Mail " becomes "mail" and the exact
            // comparison below matches only services stored in that form. A whitespace-only value
            // becomes "" rather than null, so it still takes the service branch.
            var forService = req.ForService?.Trim()?.ToLowerInvariant();
            IQueryable<AppFeatureFlag> query = db.AppFeatureFlags.Where(f => f.QuantumSpaceId == _qSpaceId);

            // When a service is named, no Scope filter is applied, so every flag of that service
            // in this qspace is returned whatever its scope.
            if (forService != null)
            {
                // return app-scoped flags for this service only
                query = query.Where(f => f.Service == forService);
            }
            else
            {
                // return qspace-scoped flags:
                query = query.Where(f => f.Scope == GlowAppScope.QSpace);
            }
            
            // Sorted by Order descending with Id as a tie-break. For example, (Id 9, Order 5), (Id
            // 3, Order 5) and (Id 1, Order 2) come back as 3, 9, 1.
            var appFeatures = await
                query
                    .OrderByDescending(f => f.Order)
                    .ThenBy(k => k.Id)
                    .Select(appFeature => new SPChannelMessages.qSpace.App.AppFeatureFlags.List.Response.AppFeatureDescriptor
                    {
                        Id = appFeature.Id,
                        Key = appFeature.Key,
                        Kind = appFeature.Kind,
                        Scope = appFeature.Scope,
                        Title = appFeature.Title,
                        Description = appFeature.Description,
                        DefaultValue = appFeature.DefaultValue,
                        Category = appFeature.Category,
                        Group = appFeature.Group,
                        Order = appFeature.Order,
                        MinValue = appFeature.MinValue,
                        MaxValue = appFeature.MaxValue,
                        Lines = appFeature.Lines,
                        ExtraData = appFeature.ExtraData,
                        EditDate = appFeature.EditDate,
                        CurrentValue = appFeature.CurrentValue,
                    })
                    .ToListAsync();
            // Any exception from this second check, not only a denial, yields false, and the list
            // is still returned successfully.
            bool hasEditAccess;
            try
            {
                await CheckPermission(QuantumSpacePermissions.App_AppFeatureFlagsPermissions.Edit);
                hasEditAccess = true;
            }
            catch
            {
                hasEditAccess = false;
            }
            return new SPChannelMessages.qSpace.App.AppFeatureFlags.List.Response
            {
                IsSuccess = true,
                HasEditAccess = hasEditAccess,
                AppFeatures = appFeatures,
            };
        }
        catch (Exception e)
        {
            // Denials are an expected outcome, so only other exceptions are asserted. The message
            // prefers the inner exception's text when there is one.
            if (e is not PermissionDeniedException)
                DebugEx.Assert(e, "Unhandled exception");
            return new SPChannelMessages.qSpace.App.AppFeatureFlags.List.Response
            {
                IsSuccess = false,
                IsPermissionDenied = e is PermissionDeniedException,
                Message = e.InnerException?.Message ?? e.Message,
            };
        }
    }

    /// <summary>
    /// Applies a batch of value changes, each identified by flag id. Ids that do not belong to this
    /// qspace's flags are skipped without error.
    /// </summary>
    public async Task<SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Response> handle_qSpace_App_AppFeatureFlags_Edit(SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // throws PermissionDeniedException if not allowed:
            await CheckPermission(QuantumSpacePermissions.App_AppFeatureFlagsPermissions.Edit);

            var _qSpaceId = qSpaceId;
            
            await using var db = Registry.DB_Master.GetDB();
            // An empty or null batch succeeds without taking the lock. It is still subject to the
            // Edit permission check above.
            if (req.Changes == null || req.Changes.Count == 0)
                return new SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Response { IsSuccess = true };
            
            // The lock is taken outside the try and released in the finally. Concurrent edits
            // reaching it therefore run one at a time, including their timeline writes and
            // announcements.
            await AppFeatureValueChangeLocker.GetLockAsync();
            // One timestamp is shared by every change in the batch, so the stored EditDate and the
            // announced EditDate match.
            var now = DateTime.UtcNow;
            try
            {
                // Filtering by QuantumSpaceId first means an id from another qspace finds no row
                // and falls through the null check below.
                var featureIds = req.Changes.Select(f => f.Id).ToArray();
                var features = await
                    db.AppFeatureFlags
                        .Where(f => f.QuantumSpaceId == _qSpaceId)
                        .Where(f => featureIds.Contains(f.Id))
                        .ToListAsync();
                
                var timelineChanges = new List<(GlowAppScope scope, string key, string title, string oldValue, string newValue)>();
                var announceChanges = new List<AppFeatureFlagsValueChangedAnnouncement.ChangeDesc>();
                // Changes are applied in request order against the tracked entities. If the same
                // id appears twice with values "a" then "b", the database ends with "b". Both
                // changes are announced and logged, and the second entry's old value is "a",
                // because the in-memory entity was already updated.
                foreach (var change in req.Changes)
                {
                    var feature = features.FirstOrDefault(f => f.Id == change.Id);
                    if (feature != null)
                    {
                        var oldValue = feature.CurrentValue;
                        feature.CurrentValue = change.NewValue;
                        feature.EditDate = now;
                        feature.EditedByUserId = User.Id;
                        announceChanges.Add(new AppFeatureFlagsValueChangedAnnouncement.ChangeDesc
                        {
                            Key = feature.Key,
                            NewValue = change.NewValue,
                            EditDate = now,
                        });
                        // Only the timeline copy is shortened through Clamp(1024, "..."). The
                        // database and the announcement keep the full NewValue.
                        timelineChanges.Add((
                            scope: feature.Scope, 
                            key: feature.Key, 
                            title: feature.Title, 
                            oldValue: oldValue?.Clamp( 1024, "..."), 
                            newValue: change.NewValue?.Clamp(1024, "...")));
                    }
                }
                // All changes are saved in one call. If it throws, nothing is logged or announced,
                // the finally releases the lock, and a failure response is returned.
                await db.SaveChangesAsync();
                
                // This 50 ms wait and the later one-second wait both run while the lock is held,
                // which lengthens how long other edits wait.
                await Task.Delay(50);
                // One timeline entry is written per applied change, one after another. If a
                // submission fails partway, the saved values and the earlier entries remain, but
                // the response reports failure.
                foreach (var timelineChange in timelineChanges)
                {
                    // add timeline entries:
                    await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, Timeline.eMessages.user_edited_appfeatureflag)
                        .WithValue_User("user", User)
                        .WithValue_QuantumSpace("qspace", qSpace)
                        .WithValue("feature", timelineChange.title, timelineChange.key)
                        .WithActionContext(new { scope = timelineChange.scope.ToStringInvariant(), timelineChange.key, timelineChange.title })
                        .WithChangeSet(timelineChange.oldValue, timelineChange.newValue)
                        .ForDeploymentId(qSpace.DeploymentId)
                        .SubmitAsync(Registry.DB_Master);
                }
                
                // announce via fiber on the broadcast and qspace topics:
                if (Registry.SystemFiberMQ is {} fiber)
                {
                    // The broadcast and qspace messages carry the same QuantumSpaceId and share
                    // the same Changes list instance.
                    var msgBroadcast = new AppFeatureFlagsValueChangedAnnouncement
                    {
                        QuantumSpaceId = _qSpaceId,
                        Changes = announceChanges,
                    };
                    var routingKeyBroadcast = fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, cacheIt: true);

                    // The broadcast send is started here but not awaited until the qspace send has
                    // also started, so the two sends run concurrently.
                    var t = fiber.SendMessage(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKeyBroadcast, Message: msgBroadcast).AsTask();
                    
                    var msgQspace = new AppFeatureFlagsValueChangedAnnouncement
                    {
                        QuantumSpaceId = _qSpaceId,
                        Changes = announceChanges,
                    };
                    // The qspace topic key adds the qspace id, formatted with the invariant
                    // culture, to the QuantumSpace token.
                    var routingKeyQspace = fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicQuantumSpaceToken, qSpaceId.ToStringInvariant(), cacheIt: true);

                    var u = fiber.SendMessage(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, routingKeyQspace, Message: msgQspace).AsTask();
                    
                    await Task.WhenAll(t, u);

                    // Without a SystemFiberMQ this block is skipped: changes are still saved and
                    // logged, and neither the announcement nor this wait happens.
                    await Task.Delay(1000); // give it a second...
                }
            }
            finally
            {
                // Runs on every path after the lock was taken, including exceptions from saving,
                // logging or sending.
                AppFeatureValueChangeLocker.ReleaseLock();
            }
            return new SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Response
            {
                IsSuccess = true,
            };
        }
        catch (Exception e)
        {
            if (e is not PermissionDeniedException)
                DebugEx.Assert(e, "Unhandled exception");
            return new SPChannelMessages.qSpace.App.AppFeatureFlags.Edit.Response
            {
                IsSuccess = false,
                IsPermissionDenied = e is PermissionDeniedException,
                Message = e.InnerException?.Message ?? e.Message,
            };
        }
    }

    /// <summary>
    /// Lists the caches visible in the requested scope, optionally adds the names of services that
    /// own caches, and can attach recent metrics samples from the distributed cache.
    /// </summary>
    public async Task<SPChannelMessages.qSpace.App.AppCaches.List.Response> handle_qSpace_App_AppCaches_List(SPChannelMessages.qSpace.App.AppCaches.List.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // throws PermissionDeniedException if not allowed:
            await CheckPermission(QuantumSpacePermissions.App_AppCachesPermissions.View);

            var _qSpaceId = qSpaceId;
            // Caches live in the app-data database, not the master database used for flags, and
            // rows are reached through the qspace's slot id.
            await using var db = Registry.DB_AppData.GetDB();
            
            // get all app caches
            if (!qSpace.SlotId.HasValue)
                return new SPChannelMessages.qSpace.App.AppCaches.List.Response { IsSuccess = false, Message = "No slot id for qspace" };

            // This trimmed, lower-cased name is used only for the metrics lookup. The Service
            // filter below lower-cases req.ForService without trimming, so " Mail" filters on "
            // mail" but looks up metrics under "mail".
            var forService = req.ForService?.Trim()?.ToLowerInvariant();
            var slotId = qSpace.SlotId.Value;
            IQueryable<Welbelio.Glow.Lighthouse.AppDataDatabase.AppCache> query = db.GetAppCaches(slotId);
            // Only QSpace and Service scopes are accepted; any other value returns "Unsupported
            // scope".
            if (req.Scope == GlowAppScope.QSpace)
            {
                query = query.Where(c => c.Scope == GlowAppScope.QSpace && c.QuantumSpaceId == _qSpaceId);
            }
            else if (req.Scope == GlowAppScope.Service)
            {
                // Only null is rejected here; an empty name passes and simply matches the rows
                // stored with that normalized name.
                if (req.ForService == null)
                {
                    return new SPChannelMessages.qSpace.App.AppCaches.List.Response { IsSuccess = false, Message = "Invalid service name" };
                }
                var serviceNameNormalized = req.ForService.ToLowerInvariant();
                query = query.Where(c => c.Scope == GlowAppScope.Service && c.QuantumSpaceId == _qSpaceId && c.ServiceNameNormalized == serviceNameNormalized);
            }
            else
            {
                return new SPChannelMessages.qSpace.App.AppCaches.List.Response { IsSuccess = false, Message = "Unsupported scope" };
            }
            
            // Names starting with "$sys$-" are hidden. The second-level cache keeps this result
            // for an absolute 5 seconds, so a cache created in that window may not appear yet.
            var caches = await
                query
                    .Where(c => !c.Name.StartsWith("$sys$-"))
                    .OrderBy(f => f.Id)
                    .Select(c => new SPChannelMessages.qSpace.App.AppCaches.List.Response.AppCacheDescriptor
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Description = c.Description,
                        Scope = c.Scope,
                    })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5))
                    .ToListAsync(cancellationToken);

            // Services stays null unless requested. The query is not limited by req.Scope: it
            // groups this qspace's service-scoped caches by normalized name and reports one row's
            // ServiceName per group. The result is cached for 10 seconds.
            List<SPChannelMessages.qSpace.App.AppCaches.List.Response.ServiceInfoDescriptor>? svcs = null;
            if (req.GetServicesWithCaches)
            {
                svcs = await
                    db.GetAppCaches(slotId).Where(c => c.QuantumSpaceId == _qSpaceId && c.Scope == GlowAppScope.Service && c.ServiceNameNormalized != null)
                        .OrderBy(f => f.Id)
                        .GroupBy(c => c.ServiceNameNormalized)
                        .Select(c => new SPChannelMessages.qSpace.App.AppCaches.List.Response.ServiceInfoDescriptor
                        {
                            Name = c.FirstOrDefault().ServiceName,
                        })
                        .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10))
                        .ToListAsync(cancellationToken);
            }

            // A MetricsSamples value of 0 or less leaves every MetricsLog unset.
            if (req.MetricsSamples > 0)
            {
                foreach (var cache in caches)
                {
                    if (cache.Name.StartsWith("$sys$-"))
                        continue;
                    // Metadata is keyed by qspace id, normalized service name and cache name. For
                    // a QSpace-scope request without ForService, the service is null. A cache with
                    // no metadata gets no MetricsLog.
                    var cacheInfo = Registry.AppDistributedCache.GetCacheMetadata(qSpaceId, forService, cache.Name);
                    if (cacheInfo != null)
                    {
                        // With exactly one sample requested, only the entry returned by
                        // FrontOrDefault is copied, instead of projecting the whole log.
                        if (req.MetricsSamples == 1)
                        {
                            var sample = cacheInfo.MetricsLog.FrontOrDefault();
                            cache.MetricsLog = new List<SPChannelMessages.qSpace.App.AppCaches.List.Response.AppCacheDescriptor.MetricsSample>(1)
                            {
                                new ()
                                {
                                    Timestamp = sample.Timestamp,
                                    Writes = sample.Writes,
                                    Reads = sample.Reads,
                                    DataWrite = sample.DataWrite,
                                    DataRead = sample.DataRead,
                                },
                            };
                        }
                        else
                        {
                            // The requested count is clamped to 1..200 and TakeLast keeps that
                            // many entries from the end of the log. A request for 500 returns the
                            // last 200, and a log of 30 entries returns all 30.
                            cache.MetricsLog = cacheInfo.MetricsLog.Select(sample => new SPChannelMessages.qSpace.App.AppCaches.List.Response.AppCacheDescriptor.MetricsSample
                            {
                                Timestamp = sample.Timestamp,
                                Writes = sample.Writes,
                                Reads = sample.Reads,
                                DataWrite = sample.DataWrite,
                                DataRead = sample.DataRead,
                            }).TakeLast(req.MetricsSamples.Clamp(1, 200)).ToList();
                        }
                    }
                }
            }
            // Caches and Services go back as built; Services is null when GetServicesWithCaches
            // was false.
            return new SPChannelMessages.qSpace.App.AppCaches.List.Response()
            {
                IsSuccess = true,
                Caches = caches,
                Services = svcs,
            };
        }
        catch (Exception e)
        {
            // Same failure mapping as the other handlers: denials are not asserted, and the inner
            // exception's message is preferred.
            if (e is not PermissionDeniedException)
                DebugEx.Assert(e, "Unhandled exception");
            return new SPChannelMessages.qSpace.App.AppCaches.List.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = e is PermissionDeniedException,
                Message = e.InnerException?.Message ?? e.Message,
            };
        }
    }
}
