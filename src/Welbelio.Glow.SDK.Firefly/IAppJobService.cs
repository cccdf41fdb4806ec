/*
 * Defines how background jobs are submitted to named queues and how they are managed afterwards.
 * Enqueue, schedule and recurring calls each take either a queue name or only the job object, and
 * each returns a handler. ManageQueue gives control over a whole queue, such as enabling, pausing,
 * counting and listing its jobs. ManageJob works on one job by its id. Every call defaults to
 * GlowAppScope.Client, and the nested types carry the results and listing options these calls use.
 */
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK.Firefly;

public partial interface IAppJobService {
    string GetQueueNameFromType(Type jobType);

    IAppJobEnqueueHandler EnqueueAsync(object job, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client);
    IAppJobEnqueueHandler EnqueueAsync(string queue, object job, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client);

    IAppJobScheduleHandler ScheduleAsync(object job, DateTimeOffset runAt, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client);
    /// <summary>
    /// A default interface method that turns a relative delay into an absolute UTC time at the
    /// moment of the call. For example, a runAfter of 5 minutes at 12:00:00 UTC gives runAt
    /// 12:05:00 UTC, which is then passed to the DateTimeOffset overload.
    /// </summary>
    public IAppJobScheduleHandler ScheduleAsync(object job, TimeSpan runAfter, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client) {
        return ScheduleAsync(job, DateTimeOffset.UtcNow.Add(runAfter), cancellationToken, scope);
    }
    IAppJobScheduleHandler ScheduleAsync(string queue, object job, DateTimeOffset runAt, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client);
    /// <summary>
    /// Same conversion as the overload without a queue: the delay is counted from UtcNow at the
    /// moment of this call.
    /// </summary>
    public IAppJobScheduleHandler ScheduleAsync(string queue, object job, TimeSpan runAfter, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Client) {
        return ScheduleAsync(queue, job, DateTimeOffset.UtcNow.Add(runAfter), cancellationToken, scope);
    }

    /// <summary>
    /// The cron expression is passed on as a string; this interface does not check it.
    /// </summary>
    IAppRecurringJobHandler RecurringAsync(object job, string cronExpression, CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Client);
    IAppRecurringJobHandler RecurringAsync(string queue, object job, string cronExpression, CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Client);

    IAppJobQueueManagment ManageQueue<TJobType>(GlowAppScope scope = GlowAppScope.Client);
    IAppJobQueueManagment ManageQueue(Type jobType, GlowAppScope scope = GlowAppScope.Client);
    IAppJobQueueManagment ManageQueue(string queue, GlowAppScope scope = GlowAppScope.Client);
    IAppJobManagment ManageJob<TJobType>(Guid jobId, GlowAppScope scope = GlowAppScope.Client);
    IAppJobManagment ManageJob(Type jobType, Guid jobId, GlowAppScope scope = GlowAppScope.Client);
    IAppJobManagment ManageJob(string queue, Guid jobId, GlowAppScope scope = GlowAppScope.Client);

    /// <summary>
    /// The values needed to find a submitted job again, for example through ManageJob(queue, JobId,
    /// scope). The members are required and init-only, so all three must be set when the struct is
    /// created and cannot change afterwards.
    /// </summary>
    readonly struct AppJobSubmitResult {
        public required string Queue { get; init; }
        public required GlowAppScope Scope { get; init; }
        public required Guid JobId { get; init; }
    }

    /// <summary>
    /// A fluent builder: each With or option method returns a handler so the calls can be chained.
    /// ApplyAsync then submits the job and returns its AppJobSubmitResult.
    /// </summary>
    interface IAppJobAddHandler {
        IAppJobAddHandler AddOrUpdate(Guid? jobId);
        IAppJobAddHandler WithRetries(int retries);
        IAppJobAddHandler WithDescription(string description);
        IAppJobAddHandler SuppressIncidents(bool sSuppressIncidents = true);
        IAppJobAddHandler AutoDelete(bool autoDelete = true);
        IAppJobAddHandler WithTag(string tag);
        IAppJobAddHandler WithTags(IEnumerable<string> tags);
        IAppJobAddHandler WithTag(string tag, string value);
        IAppJobAddHandler WithTags(IEnumerable<(string tag, string value)> tags);

        Task<AppJobSubmitResult> ApplyAsync();
        Task<AppJobSubmitResult> ApplyAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Having GetAwaiter lets callers write await directly on the handler instead of calling
        /// ApplyAsync, because C# await finds this method by pattern.
        /// </summary>
        TaskAwaiter<AppJobSubmitResult> GetAwaiter();
    }

    interface IAppJobManagment {
        Task DeleteJobAsync(CancellationToken cancellationToken);
        Task CancelJobAsync(CancellationToken cancellationToken);
        Task ReRunJobAsync(CancellationToken cancellationToken);
        /// <summary>
        /// loadDataPayload defaults to true; passing false asks for the job info without its data
        /// payload.
        /// </summary>
        Task<AppJobInfo> GetJobInfoAsync(CancellationToken cancellationToken, bool loadDataPayload = true);
    }

    interface IAppJobQueueManagment {
        Task EnableAsync(CancellationToken cancellationToken);
        Task DisableAsync(CancellationToken cancellationToken);
        Task PauseAsync(CancellationToken cancellationToken);
        Task ResumeAsync(CancellationToken cancellationToken);
        Task<long> CountAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Offers three ways to set filters: no options, a callback that sets up an options object,
        /// or a ready AppJobListingOptions instance.
        /// </summary>
        Task<long> CountAsync(Action<AppJobListingOptions> options, CancellationToken cancellationToken);
        Task<long> CountAsync(AppJobListingOptions options, CancellationToken cancellationToken);
        IAsyncEnumerable<AppJobInfo> ListAsync(CancellationToken cancellationToken);
        IAsyncEnumerable<AppJobInfo> ListAsync(Action<AppJobListingOptions> options, CancellationToken cancellationToken);
        IAsyncEnumerable<AppJobInfo> ListAsync(AppJobListingOptions options, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Every Filter_ flag starts true, Limit starts null and SortingRule starts at Added_New2Old,
    /// so a fresh instance sets no restriction of its own.
    /// </summary>
    class AppJobListingOptions {
        public long? Limit { get; set; }
        
        public enum SortingRules {
            Added_New2Old,
            Added_Old2New
        }
        public SortingRules SortingRule { get; set; } = SortingRules.Added_New2Old;

        public bool                          LoadData        { get; set; } = true; // if true, the data (result etc.) will be included in the response
        public bool                          Filter_Completed { get; set; } = true;
        public bool                          Filter_Pending { get; set; } = true;
        public bool                          Filter_Scheduled { get; set; } = true;
        public bool                          Filter_Running { get; set; } = true;
        public bool                          Filter_Failed { get; set; } = true;
        public bool                          Filter_Faulted { get; set; } = true;
        public bool                          Filter_Canceled { get; set; } = true;
        public bool                          Filter_OneTime { get; set; } = true;
        public bool                          Filter_Recurring { get; set; } = true;
        /// <summary>
        /// The property has only a getter and starts as an empty dictionary, so callers add tag
        /// pairs to it rather than replacing it.
        /// </summary>
        public Dictionary<string, string>    Filter_Tags { get; } = [];
        public DateTimeOffset?               Filter_Date_From { get; set; }
        public DateTimeOffset?               Filter_Date_To { get; set; }
    }
}
