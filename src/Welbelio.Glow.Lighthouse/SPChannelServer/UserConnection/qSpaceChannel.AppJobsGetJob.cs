/*
 * Answers a request for one app job in the channel's quantum space. It checks view permission,
 * opens an app-data database context, loads the job by id from the space's slot tables, resolves
 * the job's tag ids to names, and maps the row into a response. Missing slots, missing jobs and
 * thrown exceptions all come back as a response with IsSuccess false, not as an exception to the
 * caller.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.Hologram;
using GetJob = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJob;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
#pragma warning disable SPChannel002
#pragma warning disable SPChannel003

internal sealed partial class qSpaceChannel : Welbelio.SPChannel.Channels.CustomAsyncChannel
{
    public async Task<GetJob.Response> handle_qSpace_App_AppJobs_GetJob(GetJob.Request req,
        CancellationToken cancellationToken)
    {
        try
        {
            // The permission check sits inside the outer try, so a PermissionDeniedException
            // becomes a failure response with IsPermissionDenied set.
            await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.View);

            var qSpaceId = this.qSpaceId;

            dbAppDataSchemaContext? db = null;
            try
            {
                // The context is disposed in the finally below, and db stays null there if GetDB
                // itself throws.
                db = Registry.DB_AppData.GetDB();
                var jobId = req.JobId;
                if (!this.qSpace.SlotId.HasValue) return new GetJob.Response { IsSuccess = false, Message = "No slot id for qspace"};
                // The slot id chooses which per-slot job and tag tables the queries read.
                int slotId = this.qSpace.SlotId.Value;

                // Matching on the queue's QuantumSpaceId as well as the job id means a job from
                // another space is reported as not found, even when its id matches.
                var jobsQuery = db.GetAppJobs(slotId)
                    .Include(j => j.Tags)
                    .Where(e => e.Queue.QuantumSpaceId == qSpaceId && e.Id == jobId);

                // Scope is read from the queue in the same query. The result is cached for 25 ms
                // absolute, so repeated calls inside that window can return the same snapshot.
                var res = await jobsQuery
                    .Select(e => new { Entry = e, e.Queue.Scope })
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);
                
                if (res == null|| res.Entry==null) return new GetJob.Response { IsSuccess = false, Message = "Not found" };

                // Tags stays null, not an empty dictionary, when the job has no tags.
                Dictionary<string, string>? tags = null;
                if (res.Entry.Tags?.Any() == true)
                {
                    tags = new Dictionary<string, string>();
                    foreach (var tagEntry in res.Entry.Tags.OrderBy(t=>t.TagId))
                    {
                        // Each tag's name is fetched with its own cached query. Tags ordered by
                        // TagId means that if ids 3 and 7 share a name, the value from 7
                        // overwrites the one from 3.
                        var key = await db.GetAppJobQueueTags(slotId)
                            .Where(t=>t.Id==tagEntry.TagId)
                            .Select(t=>t.Name)
                            .Cacheable()
                            .FirstOrDefaultAsync();
                        // A tag id with no matching name row is skipped.
                        if (key!=null)
                            tags[key] = tagEntry.Value;
                    }
                }

                var entry = res.Entry!;
                // Tick fields are turned into UTC DateTimes. CompletedAtTicks of 0 means the job
                // has not completed and maps to null. Request and result payloads are returned
                // only when IncludeData is set.
                return new GetJob.Response
                {
                    IsSuccess = true,
                    QueueId = entry.QueueId,
                    Scope = res.Scope,
                    Flags = entry.Flags,
                    Description = entry.Description,
                    JobType = entry.JobType,
                    CronExpression = entry.CronExpression,
                    Serializer = entry.Serializer,
                    State = entry.State,
                    Tags = tags,

                    ExecutionTimeMS = entry.ExecutionTimeMS,
                    StatusPercentage = entry.StatusPercentage,
                    StatusMessage = entry.StatusMessage,

                    Failures = entry.Failures,
                    FailureMessage = entry.FailureMessage,
                    FailureException = entry.FailureException,

                    RayId = entry.RayId,
                    ParentRayId = entry.ParentRayId,

                    MaxRetries = entry.MaxRetries,
                    RunCount = entry.RunCount,
                    
                    AssignedToEntity = entry.AssignedToEntity,
                    AssignmentTimeoutAt = entry.AssignmentTimeoutAtTicks.HasValue
                        ? new DateTime(entry.AssignmentTimeoutAtTicks.Value, DateTimeKind.Utc)
                        : null,

                    RequestData = req.IncludeData? entry.RequestData : null,
                    ResultData = req.IncludeData? entry.ResultData : null,

                    AddedAt = new DateTime(entry.AddedAtTicks, DateTimeKind.Utc),
                    CompletedAt = entry.CompletedAtTicks!=0
                        ? new DateTime(entry.CompletedAtTicks, DateTimeKind.Utc)
                        : null,
                    EditAt = new DateTime(entry.EditAtTicks, DateTimeKind.Utc),

                    DeploymentId = entry.DeploymentId
                };

            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }



        }
        catch (Exception ex)
        {
            // Permission denials are expected, so only other exceptions reach the debug assert.
            // The message prefers the inner exception's text.
            if (ex is not PermissionDeniedException) DebugEx.Assert(ex, "Unhandled exception");
            return new GetJob.Response { IsSuccess = false, IsPermissionDenied = ex is PermissionDeniedException, Message = ex.InnerException?.Message ?? ex.Message };
        }
    }
}
