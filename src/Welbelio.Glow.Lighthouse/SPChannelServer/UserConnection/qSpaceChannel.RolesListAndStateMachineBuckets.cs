/*
 * Serves three request handlers on a connection channel bound to one quantum space: listing that
 * space's roles, listing its app state machine buckets with optional service names and metrics,
 * and deleting buckets. Each handler checks a permission first and then opens a database context
 * from Registry, which it disposes in a finally block. Every failure, including a denied
 * permission, is returned as a response with IsSuccess false rather than thrown. Only exceptions
 * other than PermissionDeniedException reach the debug assertion, and the reported message prefers
 * the inner exception's text.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Extensions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.SubSystems;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.SPChannel.Channels;
using System.Linq;
using System.Linq.Expressions;
using AddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob;
using AddReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Add;
using CancelReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob;
using EditReq = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Edit;
using FSMList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List;
using QSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

internal sealed partial class qSpaceChannel : CustomAsyncChannel
{
    #region App/AppJobs

    #endregion

    #region Manage/Roles

    /// <summary>
    /// Returns every role of the current quantum space, ordered by Id, with each permission column
    /// copied into the response; a space with no roles still yields a successful, empty list.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response> handle_qSpace_Manage_Roles_List(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Request req, CancellationToken cancellationToken)
    {
        // The outer try also covers the permission check, so a denial comes back as a response
        // instead of an exception.
        try
        {
            // Runs before GetDB, so a call that fails the check never opens a database context.
            await CheckPermission(QSpacePermissions.ManagementRolesPermissions.View);

            // Copies the member into a local so the query captures a plain value that EF Core can
            // send as a parameter.
            long _qSpaceId = qSpaceId;
            // The context belongs to this method alone and is released in the finally block below.
            dbMasterSchemaContext db = Registry.DB_Master.GetDB();
            try
            {
                var roles = await (from k in db.QuantumSpaceRoles
                                   where k.QuantumSpaceId == _qSpaceId
                                   orderby k.Id
                                   select new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response.Role()
                                   {
                                       Id = k.Id,
                                       Name = k.Name,
                                       Description = k.Description,
                                       General = k.General,
                                       Logs = k.Logs,
                                       Entities = k.Entities,
                                       Holograms = k.Holograms,
                                       Services = k.Services,
                                       Management = k.Management,
                                       Incidents = k.Incidents,
                                       Management_Jobs = k.Management_Jobs,
                                       Management_Alerts = k.Management_Alerts,
                                       Management_Users = k.Management_Users,
                                       Management_Roles = k.Management_Roles,
                                       Management_IPFiltering = k.Management_IPFiltering,
                                       App_AppFeatureFlags = k.App_AppFeatureFlags,
                                       App_AppCaches = k.App_AppCaches,
                                       App_AppJobs = k.App_AppJobs,
                                       App_AppStateMachine = k.App_AppStateMachines,
                                       CreatedAt = k.CreatedAt,
                                   }).ToListAsync();

                return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response()
                {
                    IsSuccess = true,
                    Roles = roles,
                };
            }
            finally
            {
                // Runs on the successful return and when the query throws, so the catch below
                // always sees an already disposed context.
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            // A permission denial is an expected outcome, so it is reported without tripping the
            // assertion.
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.List.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    #endregion
    #region App/AppStateMachines
    /// <summary>
    /// Lists buckets in the slot of the current quantum space, filtered by the requested scope and
    /// projected through a 5 second second-level cache. If asked, it also lists service names under
    /// a 10 second cache. When MetricsSamples is positive, it attaches metrics read from
    /// AppDistributedFSM.
    /// </summary>
    public async Task<FSMList.Response> handle_qSpace_App_AppStateMachines_List(FSMList.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // Checked before the context is created, as in the roles handler.
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.View);

            long _qSpaceId = qSpaceId;
            dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();
            try
            {
                // Trimmed and lowercased copy of the service name, used only for the metadata
                // lookup below; null when the request names no service.
                var forService = req.ForService?.Trim()?.ToLowerInvariant();

                // Without a slot id there is no bucket set to query, so the method answers before
                // running any query.
                if (qSpace.SlotId is not int slotId)
                {
                    return new FSMList.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                // Nothing runs yet: the scope filters below compose onto this query, which
                // executes once at ToListAsync.
                var buckets = db.GetAppFSMBuckets(slotId);

                // Quantum space scope keeps only buckets of that scope that belong to this space.
                if (req.Scope == Glow.SDK.GlowAppScope.QuantumSpace)
                {
                    buckets = buckets.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.QuantumSpace &&
                        c.QuantumSpaceId == _qSpaceId);
                }
                else if (req.Scope == Glow.SDK.GlowAppScope.Service)
                {
                    // Service scope needs a name; a null name is rejected, while an empty string
                    // passes this check.
                    if (req.ForService is null)
                    {
                        return new FSMList.Response()
                        {
                            IsSuccess = false,
                            Message = "Invalid service name"
                        };
                    }

                    // For example, "Billing" becomes "billing" and matches buckets whose
                    // ServiceNameNormalized is "billing".
                    string serviceNameNormalized = req.ForService.ToLowerInvariant();
                    buckets = buckets.Where(c =>
                        c.Scope == Glow.SDK.GlowAppScope.Service &&
                        c.QuantumSpaceId == _qSpaceId &&
                        c.ServiceNameNormalized == serviceNameNormalized);
                }
                else
                {
                    // Any other scope value is refused rather than returning every bucket.
                    return new FSMList.Response()
                    {
                        IsSuccess = false,
                        Message = "Unsupported scope",
                    };
                }

                // With absolute expiration, an identical query can be answered from the cache for
                // up to 5 seconds, so changes to IsEnabled or IsPaused may appear that much later.
                var queues = await EFCachedQueryExtensions.Cacheable((from c in buckets
                                                                      orderby c.Id
                                                                      select new FSMList.Response.AppQueueDescriptor()
                                                                      {
                                                                          Id = c.Id,
                                                                          Name = c.Name,
                                                                          DisplayName = c.DisplayName,
                                                                          Description = c.Description,
                                                                          IsEnabled = c.IsEnabled,
                                                                          IsPaused = c.IsPaused,
                                                                          Scope = c.Scope,
                                                                      })
                                                                      , CacheExpirationMode.Absolute, TimeSpan.FromSeconds(5)).ToListAsync(cancellationToken: cancellationToken);

                // Stays null unless requested, so a null Services field means "not asked for" and
                // an empty list means "no services".
                List<FSMList.Response.ServiceInfoDescriptor>? services = null;
                if (req.GetAvailableServices)
                {
                    // Starts from a fresh bucket query rather than the scope-filtered one, so
                    // services are listed whatever the request's scope. Grouping by normalized
                    // name means buckets named "Billing" and "billing" give a single entry, whose
                    // display name is taken from one bucket in the group.
                    services = await EFCachedQueryExtensions.Cacheable((from c in db.GetAppFSMBuckets(slotId).Where(c =>
                                                                            c.QuantumSpaceId == _qSpaceId &&
                                                                            c.Scope == Glow.SDK.GlowAppScope.Service &&
                                                                            c.ServiceNameNormalized != null)
                                                                        orderby c.Id
                                                                        select c)
                                                                        .GroupBy(c => c.ServiceNameNormalized)
                                                                        .Select(c => new FSMList.Response.ServiceInfoDescriptor()
                                                                        {
                                                                            Name = c.FirstOrDefault()!.ServiceName!
                                                                        })
                                                                        , CacheExpirationMode.Absolute, TimeSpan.FromSeconds(10))
                                                                        .ToListAsync(cancellationToken: cancellationToken);
                }

                // Queues whose name starts with this prefix are skipped when metrics are attached,
                // so their MetricsLog stays as projected.
                const string sysQueuePrefix = "$sys$-";
                // Zero or a negative count skips all metadata lookups.
                if (req.MetricsSamples > 0)
                {
                    foreach (var queue in queues)
                    {
                        if (queue.Name.StartsWith(sysQueuePrefix))
                            continue;

                        // Looked up one queue at a time with the request's normalized service
                        // name, which is null when none was given; null metadata leaves the queue
                        // without metrics.
                        var metadata = await Registry.AppDistributedFSM.GetBucketMetadata(qSpaceId, forService, queue.Name, cancellationToken);
                        if (metadata is not null)
                        {
                            // A request for one sample copies only the entry that FrontOrDefault
                            // returns from the log.
                            if (req.MetricsSamples == 1)
                            {
                                var last = metadata.MetricsLog.FrontOrDefault();
                                queue.MetricsLog =
                                [
                                    new FSMList.Response.AppQueueDescriptor.MetricsSample()
                                    {
                                        Timestamp = last.Timestamp,
                                        Enqueues = last.Enqueues,
                                        Dequeues = last.Dequeues,
                                        DataWrite = last.DataWrite,
                                        DataRead = last.DataRead,
                                    }
                                ];
                            }
                            else
                            {
                                // For larger requests the count is clamped to 1..200 before
                                // TakeLast: asking for 500 returns the newest 200 samples, and a
                                // log shorter than the count is returned whole.
                                queue.MetricsLog = [.. metadata.MetricsLog
                                    .Select(sample => new FSMList.Response.AppQueueDescriptor.MetricsSample()
                                    {
                                        Timestamp = sample.Timestamp,
                                        Enqueues = sample.Enqueues,
                                        Dequeues = sample.Dequeues,
                                        DataWrite = sample.DataWrite,
                                        DataRead = sample.DataRead,
                                    })
                                    .TakeLast(req.MetricsSamples.Clamp(1, 200))];
                            }
                        }
                    }
                }

                // Queues may be empty when no bucket matches the scope; that is still a success.
                return new FSMList.Response()
                {
                    IsSuccess = true,
                    Queues = queues,
                    Services = services,
                };
            }
            finally
            {
                // Disposed after all metadata lookups, which use Registry.AppDistributedFSM rather
                // than this context.
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            // Same reporting rule as the roles handler: denials are returned quietly.
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            return new FSMList.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }

    /// <summary>
    /// Deletes either the single BucketId or each id in BucketIds through DeleteBucketAsync, with
    /// every call sharing one database context.
    /// </summary>
    public async Task<Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response> handle_qSpace_App_AppStateMachines_Delete(Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Request req, CancellationToken cancellationToken)
    {
        try
        {
            // Requires the delete permission, not the view permission used by the list handler.
            await CheckPermission(QSpacePermissions.App_AppStateMachinePermissions.Delete);
            var db = Registry.DB_AppData.GetDB();
            try
            {
                // Rejects the request before any deletion when the quantum space has no slot.
                if (qSpace.SlotId is not int slotId)
                {
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
                    {
                        IsSuccess = false,
                        Message = "No slot id for qspace",
                    };
                }

                // When no list is supplied, the single BucketId is used and DeleteBucketAsync's
                // response is returned unchanged.
                if (req.BucketIds is null)
                {
                    return await DeleteBucketAsync(this.qSpace, this.User, db, req.BucketId, cancellationToken);
                }
                else
                {
                    // Ids are processed in order, and the first failed result is returned at once.
                    // The loop does not undo earlier deletions, and ids after the failure are not
                    // attempted.
                    foreach (long bucketId in req.BucketIds)
                    {
                        var r = await DeleteBucketAsync(this.qSpace, this.User, db, bucketId, cancellationToken);
                        if (!r.IsSuccess)
                            return r;
                    }

                    // Reached only when every id succeeded; an empty BucketIds list also lands
                    // here, with nothing deleted.
                    return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
                    {
                        IsSuccess = true
                    };
                }
            }
            finally
            {
                // The context shared by all DeleteBucketAsync calls is released only after the
                // whole loop ends.
                await db.DisposeAsync();
            }
        }
        catch (Exception ex)
        {
            if (ex is not PermissionDeniedException)
                DebugEx.Assert(ex, "Unhandled exception");

            // Exceptions thrown inside DeleteBucketAsync end up here too, so a partly processed
            // list reports only the exception's message.
            return new Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response()
            {
                IsSuccess = false,
                IsPermissionDenied = ex is PermissionDeniedException,
                Message = ex.InnerException?.Message ?? ex.Message,
            };
        }
    }


    #endregion
}
