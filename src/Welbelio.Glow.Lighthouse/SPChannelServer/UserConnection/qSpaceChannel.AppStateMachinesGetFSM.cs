/*
 * Answers a request for one app state machine in the channel's quantum space. It first checks view
 * permission, then loads the machine, its bucket scope and its state history from the slot's
 * app-data database. Each tag id is resolved to a name, and everything is mapped into a response.
 * Any exception, including a permission denial, comes back as an unsuccessful response instead of
 * propagating. The database context is opened per call and disposed in a finally block on every
 * path.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.SPChannel.Channels;
using GetFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        //packet handling
        async Task<GetFSM.Response> 
            handle_qSpace_App_AppStateMachines_GetFSM(GetFSM.Request req, CancellationToken cancellationToken)
        {
            GetFSM.Response resp;
            try
            {
                // This runs before the database is opened, so a denial never touches it;
                // PermissionDeniedException lands in the outer catch, which sets
                // IsPermissionDenied.
                await CheckPermission(App_AppStateMachinePermissions.View);
                var qSpaceId = this.qSpaceId;

                // This method owns the context; the finally below disposes it after both early
                // returns and the normal path.
                var appData = Registry.DB_AppData.GetDB();
                try
                {
                    var jobId = req.JobId;
                    var includeData = req.IncludeData;

                    // Machine and tag tables are reached through the slot id, so without one
                    // nothing can be queried and the request fails at once.
                    if (!this.qSpace.SlotId.HasValue)
                    {
                        resp = new()
                        {
                            IsSuccess = false,
                            Message = "No slot id for qspace",
                        };
                        return resp;
                    }
                    var slotId = this.qSpace.SlotId.Value;

                    // Filtering on both the quantum space and the id means a job id belonging to
                    // another space gives "Not found" instead of its data.
                    var q = appData.GetAppFSMMachines(slotId)
                        .Include(j => j.Tags)
                        .Where(e =>
                                        e.Bucket.QuantumSpaceId == qSpaceId
                                        && e.Id == jobId);

                    // One projection fetches the entry, its bucket scope and all states. When
                    // includeData is false, RequestData and ResultData stay null in every
                    // StateInfo. The result is cached with a 25 ms absolute expiry, so two
                    // requests within that window may see the same snapshot.
                    var f = await q.Select(e => new
                    {
                        Entry = e,
                        e.Bucket.Scope,
                        States = e.States.Select(s => new GetFSM.Response.StateInfo
                        {
                            Id = s.Id,
                            State = s.State,
                            UserStateId = s.UserStateId,
                            AddedAtTicks = s.AddedAtTicks,
                            CompletedAtTicks = s.CompletedAtTicks,
                            ExecutionTimeMS = s.ExecutionTimeMS,
                            ParentRayId = s.ParentRayId,
                            StatusPercentage = s.StatusPercentage,
                            StatusMessage = s.StatusMessage,
                            Failures = s.Failures,
                            FailureMessage = s.FailureMessage,
                            FailureException = s.FailureException,
                            MaxRetries = s.MaxRetries,
                            RequestData = includeData ? s.RequestData : null,
                            ResultData = includeData ? s.ResultData : null,
                            Serializer = s.Serializer,
                        }).ToList()
                    })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);

                    // FirstOrDefaultAsync yields null when no row matches the space and id.
                    if (f == null || f.Entry == null)
                    {
                        resp = new()
                        {
                            IsSuccess = false,
                            Message = "Not found",
                        };
                        return resp;
                    }

                    Dictionary<string, string>? tags = null;
                    // Tags stays null, not an empty dictionary, when the machine has no tags or
                    // the collection is null.
                    if (f.Entry.Tags?.Any() == true)
                    {
                        tags = new Dictionary<string, string>();
                        // Tags are applied in TagId order, so if two ids resolve to the same name
                        // the later one wins: ids 3 and 7 both named "env" leave the value of tag
                        // 7.
                        var orderedTags = f.Entry.Tags.OrderBy(t => t.TagId);
                        foreach (var entry in orderedTags)
                        {
                            // This runs one cached lookup per tag; a tag id with no matching name
                            // row is skipped.
                            var tagNameQuery = appData.GetAppFSMBucketTags(slotId)
                                .Where(t => t.Id == entry.TagId)
                                .Select(t => t.Name)
                                .Cacheable();

                            var tagName = await tagNameQuery.FirstOrDefaultAsync();
                            if(tagName != null)
                            {
                                tags[tagName] = entry.Value;
                            }
                        }
                    }

                    var e = f.Entry;

                    // Stored tick counts become UTC DateTime values, and AssignmentTimeoutAt is
                    // null when no ticks are stored. UserStates is deserialized from JSON and is
                    // null when no JSON is stored.
                    resp = new()
                    {
                        IsSuccess = true,
                        BucketId = e.BucketId,
                        Scope = f.Scope,
                        Flags = e.Flags,
                        Description = e.Description,
                        MaxTransitionCount = e.MaxTransitionCount,
                        State = e.State,
                        UserStates = e.UserStatesJson?.FromJSON<Dictionary<int, string>>(),
                        Tags = tags,
                        RayId = e.RayId,
                        ParentRayId = e.ParentRayId,
                        AssignedToEntity = e.AssignedToEntity,
                        AssignmentTimeoutAt = e.AssignmentTimeoutAtTicks.HasValue ? new DateTime(e.AssignmentTimeoutAtTicks.Value, DateTimeKind.Utc) : null,
                        AddedAt = new DateTime(e.AddedAtTicks, DateTimeKind.Utc),
                        EditAt = new DateTime(e.EditAtTicks, DateTimeKind.Utc),
                        DeploymentId = e.DeploymentId,
                        States = f.States,
                    };
                }
                finally
                {
                    if (appData != null)
                    {
                        await appData.DisposeAsync();
                    }
                }
            }
            catch (Exception e)
            {
                // Permission denials are expected outcomes; every other exception also raises a
                // debug assertion before being reported.
                if (e is not PermissionDeniedException)
                    DebugEx.Assert(e, "Unhandled exception");

                // The message prefers the inner exception's text when there is one.
                resp = new()
                {
                    IsSuccess = false,
                    IsPermissionDenied = e is PermissionDeniedException,
                    Message = e.InnerException?.Message ?? e.Message
                };
            }

            return resp;
        }
    }
}
