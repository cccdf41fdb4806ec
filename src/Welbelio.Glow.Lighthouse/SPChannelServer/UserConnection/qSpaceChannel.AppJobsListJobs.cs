/*
 * Lists the jobs of one app job queue in the caller's quantum space, one page at a time, along
 * with per-state and per-type counts for the whole queue. The handler checks the View permission
 * and finds the space's slot. It confirms that the queue belongs to this space and then builds one
 * query from the cursor, id, state, type, time and tag filters. It reads at most 300 entries, then
 * starts nine count tasks and awaits them into the response. Any exception becomes a failed
 * response, and a permission denial is marked as such.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Exceptions;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using ListJobs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    
    {
        /// <summary>
        /// Returns a failure response with a message instead of throwing; on success, Jobs holds
        /// the filtered page and the Counts fields cover the whole queue, whatever the filters.
        /// </summary>
        private async Task<ListJobs.Response> handle_qSpace_App_AppJobs_ListJobs(ListJobs.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A denial here throws PermissionDeniedException, which the catch below turns into
                // a response with IsPermissionDenied set.
                await CheckPermission(QuantumSpacePermissions.App_AppJobPermissions.View);

                // Copied into a local so the query lambdas below capture a fixed value.
                long _qSpaceId = qSpaceId;

                await using (dbAppDataSchemaContext? ctx = Registry.DB_AppData.GetDB())
                {
                    long queueId = req.QueueId;
                    // Only a non-null result switches on the id filter further down.
                    string? filterById = req.FilterBy_Id?.TrimOrNull();

                    // Queue and job tables are reached by slot, so a space without one cannot be
                    // queried.
                    if (qSpace.SlotId == null)
                    {
                        return new ListJobs.Response()
                        {
                            IsSuccess = false,
                            Message = "No slot id for qspace"
                        };
                    }

                    int slotId = qSpace.SlotId.Value;

                    // Filtering on QuantumSpaceId as well as Id makes a queue id from another
                    // space come back as "Queue not found". The result is cached for only 25 ms.
                    var qds = ctx.GetAppJobQueues(slotId).Where(e => e.QuantumSpaceId == _qSpaceId && e.Id == queueId).Select(e => new { ServiceName = e.ServiceName, QueueName = e.Name, Scope = e.Scope, IsEnabled = e.IsEnabled, IsPaused = e.IsPaused }).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25)).FirstOrDefaultAsync(cancellationToken: cancellationToken);
                    var qd = await qds;

                    if (qd == null)
                    {
                        return new ListJobs.Response()
                        {
                            IsSuccess = false,
                            Message = "Queue not found"
                        };
                    }


                    // Jobs are filtered by queue id alone; the ownership check above is what keeps
                    // them in this space.
                    var jobs_entries = ctx.GetAppJobs(slotId).Where(e => e.QueueId == queueId);

                    // A valid last added index was given, use this as the starting point
                    if (req.FromLastAddedTick != null)
                    {
                        // The cursor continues from the last page. With Added_New2Old it keeps
                        // older entries and with the reversed rule it keeps newer ones. Any other
                        // rule pages backwards like Added_New2Old, but the ordering step below
                        // sorts nothing for it.
                        if (req.SortingRule == ListJobs.Request.SortingRules.Added_New2Old)
                            jobs_entries = jobs_entries.Where(c => c.AddedAtTicks < req.FromLastAddedTick!.Value);
                        else if (req.SortingRule == ListJobs.Request.SortingRules.Added_Old2New)
                            jobs_entries = jobs_entries.Where(c => c.AddedAtTicks > req.FromLastAddedTick!.Value);
                        else
                            jobs_entries = jobs_entries.Where(c => c.AddedAtTicks < req.FromLastAddedTick!.Value);
                    }

                    // Search for specific id
                    if (filterById != null)
                    {
                        // ParseToGuid returns the given default when it fails, so a result equal
                        // to that default is treated as an unparseable id.
                        Guid filter_id = filterById.ParseToGuid(default(Guid));
                        if (filter_id == Guid.Empty)
                        {
                            return new ListJobs.Response()
                            {
                                IsSuccess = false,
                                Message = "Invalid Id set for filter"
                            };
                        }
                        jobs_entries = jobs_entries.Where(c => c.Id == filter_id);
                    }


                    // Each flag that is false removes one state (or job type) from the results,
                    // and every removal is ANDed. If all state flags are true, no state is
                    // removed. If all are false, nothing matches. For example, clearing only
                    // Filter_Completed lists every state except Completed.
                    if (!req.Filter_Completed)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Completed);
                    if (!req.Filter_Pending)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Pending);
                    if (!req.Filter_Scheduled)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Scheduled);
                    if (!req.Filter_Running)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Running);
                    if (!req.Filter_Failed)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Failed);
                    if (!req.Filter_Faulted)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Faulted);
                    if (!req.Filter_Canceled)
                        jobs_entries = jobs_entries.Where(c => c.State != AppJobStates.Canceled);
                    if (!req.Filter_OneTime)
                        jobs_entries = jobs_entries.Where(c => c.JobType != AppJobTypes.OneTime);
                    if (!req.Filter_Recurring)
                        jobs_entries = jobs_entries.Where(c => c.JobType != AppJobTypes.Recurring);


                    // Only the two Added rules get an ordering. For any other rule, the 300 rows
                    // taken below come in whatever order the database returns.
                    if (req.SortingRule == ListJobs.Request.SortingRules.Added_New2Old)
                        jobs_entries = jobs_entries.OrderByDescending(f => f.AddedAtTicks);
                    else if (req.SortingRule == ListJobs.Request.SortingRules.Added_Old2New)
                        jobs_entries = jobs_entries.OrderBy(f => f.AddedAtTicks);


                    // Both bounds compare against AddedAtTicks and are inclusive. Adding Where
                    // after OrderBy still narrows the same sorted query.
                    if (req.Filter_TimestampFrom != null)
                        jobs_entries = jobs_entries.Where(f => f.AddedAtTicks >= req.Filter_TimestampFrom.Value.Ticks);
                    if (req.Filter_TimestampTo != null)
                        jobs_entries = jobs_entries.Where(f => f.AddedAtTicks <= req.Filter_TimestampTo.Value.Ticks);



                    // Each tag entry adds its own condition, so a job must match all of the given
                    // entries, though each entry may be met by a different tag.
                    if (req.Filter_Tags != null && req.Filter_Tags.Count > 0)
                    {
                        foreach (var i in req.Filter_Tags)
                        {
                            if (i != null && !string.IsNullOrEmpty(i.Key))
                            {
                                // The key is lowercased to compare against NameNormalized. The
                                // value keeps its case.
                                var k = i.Key.Trim()?.ToLowerInvariant();
                                var v = i.Value?.TrimOrNull();

                                if (v != null)
                                {
                                    // Wildcards are only leading and trailing: "*abc*" means
                                    // contains "abc", "abc*" means starts with it, and "*abc"
                                    // means ends with it. The length checks keep the stripped text
                                    // non-empty. A lone "*" is matched exactly, and "**" takes the
                                    // trailing branch, which searches for values starting with a
                                    // literal "*".
                                    if (v.Length > 2 && v.StartsWith('*') && v.EndsWith('*'))
                                    {
                                        string searchString = v[1..^1];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == k && t.Value.Contains(searchString)));
                                    }
                                    else if (v.Length > 1 && v.EndsWith('*'))
                                    {
                                        string searchString = v[0..^1];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == k && t.Value.StartsWith(searchString)));
                                    }
                                    else if (v.Length > 1 && v.StartsWith('*'))
                                    {
                                        string searchString = v[1..];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == k && t.Value.EndsWith(searchString)));
                                    }
                                    else
                                    {
                                        // With no asterisk at either end, the value must equal the
                                        // tag's value exactly.
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == k && t.Value == v));
                                    }
                                }
                                else
                                {
                                    // With no value given, the key patterns apply to tag names
                                    // alone, with the same wildcard rules as values, so "*abc"
                                    // finds jobs having any tag whose name ends with "abc".
                                    if (k.Length > 2 && k.StartsWith('*') && k.EndsWith('*'))
                                    {
                                        string searchString = k[1..^1];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.Contains(searchString)));
                                    }
                                    else if (k.Length > 1 && k.EndsWith('*'))
                                    {
                                        string searchString = k[0..^1];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.StartsWith(searchString)));
                                    }
                                    else if (k.Length > 1 && k.StartsWith('*'))
                                    {
                                        string searchString = k[1..];
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.EndsWith(searchString)));
                                    }
                                    else{
                                        // A plain key matches jobs that carry that tag, whatever
                                        // its value.
                                        jobs_entries = jobs_entries.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == k));
                                    }
                                }
                            }
                        }

                    }

                    // Only the listed columns are read. The page is cached for one second and
                    // capped at 300 rows.
                    var jobs = await jobs_entries.Select(c => new ListJobs.Response.AppJobQueueEntryDescriptor()
                    {
                        Id = c.Id,
                        Type = c.JobType,
                        State = c.State,
                        AddedTicks = c.AddedAtTicks,
                        Description = c.Description,
                    }
                    ).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(1)).Take(300).ToListAsync(cancellationToken);

                    // These counts ignore the request's filters and cursor, and each covers the
                    // whole queue. Each task starts here and is awaited only after the response
                    // has been built.
                    Task<int> cnt_complete = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Completed));
                    Task<int> cnt_pending = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Pending));
                    Task<int> cnt_scheduled = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Scheduled));
                    Task<int> cnt_running = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Running));
                    Task<int> cnt_failed = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Failed));
                    Task<int> cnt_faulted = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Faulted));
                    Task<int> cnt_canceled = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.State == AppJobStates.Canceled));

                    Task<int> cnt_onetime = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.JobType == AppJobTypes.OneTime));
                    Task<int> cnt_recurring = CountAppJobsInQueueAsync(slotId, queueId, q => q.Where(j => j.JobType == AppJobTypes.Recurring));

                    var rsp = new ListJobs.Response()
                    {
                        IsSuccess = true,
                        Jobs = jobs,
                        HasMoreEntries = jobs.Count >= 300,
                        IsEnabled = qd.IsEnabled,
                        IsPaused = qd.IsPaused
                    };

                    // The tasks are awaited in a fixed order. The first one to fault throws into
                    // the catch below, and the partly built response is discarded.
                    rsp.Counts_Completed = await cnt_complete;
                    rsp.Counts_Pending = await cnt_pending;
                    rsp.Counts_Scheduled = await cnt_scheduled;
                    rsp.Counts_Running = await cnt_running;
                    rsp.Counts_Failed = await cnt_failed;
                    rsp.Counts_Faulted = await cnt_faulted;
                    rsp.Counts_Canceled = await cnt_canceled;

                    rsp.Counts_OneTime = await cnt_onetime;
                    rsp.Counts_Recurring = await cnt_recurring;

                    return rsp;
                }
            }
            catch (Exception se)
            {
                // A permission denial is an expected outcome, so only other exceptions are
                // reported through DebugEx.Assert.
                if (!(se is PermissionDeniedException))
                    DebugEx.Assert(se, "Unhandled exception");
                // The message prefers the inner exception's text when there is one, since wrapped
                // database errors usually carry their cause there.
                return new ListJobs.Response()
                    {
                    IsSuccess = false,
                    IsPermissionDenied = se is PermissionDeniedException,
                    Message = se.InnerException?.Message ?? se.Message
                    };
            }
        }
    }
}
