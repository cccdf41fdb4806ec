/*
 * Answers a paged listing request for the jobs of one distributed job queue. The handler settles
 * the caller's scope, looks the queue up through Registry.AppDistributedJobs, then builds an EF
 * Core query over that queue's jobs. The query is narrowed step by step by a cursor, state and
 * type flags, a timestamp range and tag patterns, then ordered by added time, cut to a page and
 * projected into response entries. The AddedAtTicks at the edge of the page becomes NextId, which
 * a caller can send back as StartId for the next page.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq.Expressions;
using Welbelio;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using static Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;
public static class ListJobs
{
    public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request req, System.Threading.CancellationToken cancellationToken)
    {
        var entityId = req.GetEntityId();
        var entityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var unitName = req.GetServiceName();

        var scope = req.Scope;
        // Service scope keeps the caller's service name for the queue lookup, and System scope
        // clears it to null so the lookup is made with no service name. Any other scope throws
        // here, before the try, so the exception reaches the caller instead of becoming a failed
        // response.
        if (scope != Welbelio.Glow.SDK.GlowAppScope.Service)
        {
            if (scope == Welbelio.Glow.SDK.GlowAppScope.System)
                unitName = null;
            else
                throw new Exception("Unknown scope");
        }

        IQueryable<AppJob> q;
        List<JobData> l;
        long nextId;

        try
        {
            // The context is disposed when the try block ends. ToListAsync has fully read the page
            // before that point, so the returned entries do not depend on the context.
            await using var db = Registry.DB_AppData.GetDB();
            var queueResult = await Registry.AppDistributedJobs.GetQueueMetadata(quantumSpaceFence, unitName, req.Queue, cancellationToken: cancellationToken);
            var queue = queueResult;
            // A null queue throws, and the catch below turns that into IsSuccess false with no
            // message.
            if (queue == null)
                throw new Exception("Could not find or create queue");

            // Jobs are read from the queue's slot and then restricted to this queue's id.
            q = db.GetAppJobs(queue.SlotId).Where(j => j.QueueId == queue.Id);

            // StartId is an exclusive AddedAtTicks cursor: newest-first paging continues below it,
            // oldest-first paging above it, and any other rule below it. Example: with
            // Added_Old2New and StartId 1000, a job added at tick 1000 is skipped and one added at
            // 1001 is kept.
            if (req.StartId != null)
            {
                if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_New2Old)
                    q = q.Where(c => c.AddedAtTicks < req.StartId.Value);
                else if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_Old2New)
                    q = q.Where(c => c.AddedAtTicks > req.StartId.Value);
                else
                    q = q.Where(c => c.AddedAtTicks < req.StartId.Value);
            }

            // A Filter_ flag set to true keeps jobs of that state or type, and a false flag adds a
            // Where that excludes them. The conditions combine with AND, so clearing every state
            // flag gives an empty page.
            if (!req.Filter_Completed)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Completed);

            if (!req.Filter_Pending)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Pending);

            if (!req.Filter_Scheduled)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Scheduled);

            if (!req.Filter_Running)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Running);

            if (!req.Filter_Failed)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Failed);

            if (!req.Filter_Faulted)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Faulted);

            if (!req.Filter_Canceled)
                q = q.Where(c => c.State != Welbelio.Glow.SDK.AppJobStates.Canceled);

            if (!req.Filter_OneTime)
                q = q.Where(c => c.JobType != Welbelio.Glow.SDK.AppJobTypes.OneTime);

            if (!req.Filter_Recurring)
                q = q.Where(c => c.JobType != Welbelio.Glow.SDK.AppJobTypes.Recurring);

            // Only the two Added rules set an order, and other rule values add no OrderBy.
            if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_New2Old)
                q = q.OrderByDescending(f => f.AddedAtTicks);
            else if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_Old2New)
                q = q.OrderBy(f => f.AddedAtTicks);


            // The timestamp bounds compare the Ticks of the given values with AddedAtTicks and are
            // inclusive at both ends. They stack with the StartId cursor.
            if (req.Filter_TimestampFrom != null)
                q = q.Where(f => f.AddedAtTicks >= req.Filter_TimestampFrom.Value.Ticks);

            if (req.Filter_TimestampTo != null)
                q = q.Where(f => f.AddedAtTicks <= req.Filter_TimestampTo.Value.Ticks);

            // Each tag entry adds its own condition, so a job must match every entry, and entries
            // that are null or have an empty key are skipped. The key is trimmed and lower-cased
            // to match NameNormalized, while the value is only trimmed.
            if(req.Filter_Tags != null && req.Filter_Tags.Count > 0)
            {
                foreach(var tag in req.Filter_Tags)
                {
                    if(tag != null && !string.IsNullOrEmpty(tag.Key))
                    {
                        var key = tag.Key.Trim().ToLowerInvariant();
                        var value = tag.Value?.TrimOrNull();

                        // When a value is given, the tag name must match exactly and the value
                        // accepts a leading and/or trailing '*' wildcard. Example: '*abc*' becomes
                        // Contains("abc"), 'abc*' becomes StartsWith("abc"), '*abc' becomes
                        // EndsWith("abc"), and a lone '*' has length 1, so it is compared
                        // literally.
                        if (value != null)
                        {
                            // The length checks keep at least one character between the stars.
                            // '**' has length 2, so it skips this branch and the next one turns it
                            // into StartsWith("*").
                            if (value.Length > 2 && value.StartsWith('*') && value.EndsWith('*'))
                            {
                                var searchString = value.Substring(1, value.Length - 2);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key && t.Value.Contains(searchString)));
                            }
                            else if (value.Length > 1 && value.EndsWith('*'))
                            {
                                var searchString = value.Substring(0, value.Length - 1);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key && t.Value.StartsWith(searchString)));
                            }
                            else if (value.Length > 1 && value.StartsWith('*'))
                            {
                                var searchString = value.Substring(1, value.Length - 1);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key && t.Value.EndsWith(searchString)));
                            }
                            else 
                            {
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key && t.Value == value));
                            }
                        }
                        else
                        {
                            // When no value is given, the same wildcard rules apply to the
                            // normalized tag name, so a job with a matching tag name passes
                            // whatever the tag's value.
                            if (key.Length > 2 && key.StartsWith('*') && key.EndsWith('*'))
                            {
                                var searchString = key.Substring(1, key.Length - 2);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.Contains(searchString)));
                            }
                            else if (key.Length > 1 && key.EndsWith('*'))
                            {
                                var searchString = key.Substring(0, key.Length - 1);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.StartsWith(searchString)));
                            }
                            else if (key.Length > 1 && key.StartsWith('*'))
                            {
                                var searchString = key.Substring(1, key.Length - 1);
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.EndsWith(searchString)));
                            }
                            else
                            {
                                q = q.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key));
                            }
                        }
                    }
                }
            }

            // The page size is Count passed through Clamp(0, 200) before Take. The projection is
            // part of the query, so only the listed columns are read. RequestData and ResultData
            // are filled only when LoadDataPayload equals true, and are null otherwise. Tags are
            // keyed by the display Name, not NameNormalized.
            l = await q.Take(req.Count.Clamp(0, 200)).Select(j => new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response.JobData()
            {
                Job = new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.AppJobDesc()
                {
                    Id = j.Id,
                    Flags = j.Flags,
                    JobType = j.JobType,
                    MaxRetries = j.MaxRetries,
                    RunCount = j.RunCount,
                    CronExpression = j.CronExpression,
                    DeploymentId = j.DeploymentId,
                    RayId = j.RayId,
                    ParentRayId = j.ParentRayId,
                    Description = j.Description,
                    Serializer = j.Serializer,
                    RequestData = (req.LoadDataPayload == true)? j.RequestData : null,
                    ResultData = (req.LoadDataPayload == true) ? j.ResultData : null,
                    Tags = j.Tags.Select(t => new System.Collections.Generic.KeyValuePair<string, string>(t.Tag.Name, t.Value)).ToDictionary(),
                },
                State = j.State,
                ExecutionTimeMs = j.ExecutionTimeMS,
                StatusPercentage = j.StatusPercentage,
                StatusMessage = j.StatusMessage,
                Failures = j.Failures,
                FailureMessage = j.FailureMessage,
                FailureException = j.FailureException,
                AssignedToEntity = j.AssignedToEntity,
                AssignmentTimeoutAtTicks = j.AssignmentTimeoutAtTicks,
                AddedAtTicks = j.AddedAtTicks,
                EditAtTicks = j.EditAtTicks,
            }).ToListAsync();

            // NextId stays 0 for an empty page. For newest-first it is the smallest AddedAtTicks
            // on the page, and otherwise it is the last entry's value, which under oldest-first
            // order is the largest. Example: an oldest-first page with ticks 10, 20 and 30 gives
            // NextId 30, and StartId 30 then resumes above 30.
            nextId = 0;
            if (l.Count > 0)
            {
                if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_New2Old)
                    nextId = l.Min(x => x.AddedAtTicks);
                else if (req.SortingRule == Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request.SortingRules.Added_New2Old)
                    nextId = l.Max(x => x.AddedAtTicks);
                else
                    nextId = l.Last()?.AddedAtTicks ?? 0;
            }

        }
        catch
        {
            // Any exception from the queue lookup, the query building or the database read lands
            // here and is reported only as IsSuccess false, without a message.
            return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response()
            {
                IsSuccess = false,
            };
        }

        return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response()
        {
            IsSuccess = true,
            Entries = l,
            NextId = nextId,
        };
    }
}
