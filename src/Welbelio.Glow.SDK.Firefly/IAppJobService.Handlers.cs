namespace Welbelio.Glow.SDK.Firefly;

public partial interface IAppJobService {
    /// <summary>
    /// Returned by EnqueueAsync: the job runs as soon as a worker takes it.
    /// </summary>
    interface IAppJobEnqueueHandler : IAppJobAddHandler {
    }

    /// <summary>
    /// Returned by ScheduleAsync: the job runs once at the given time.
    /// </summary>
    interface IAppJobScheduleHandler : IAppJobAddHandler {
    }

    /// <summary>
    /// Returned by RecurringAsync: the job runs on its cron schedule.
    /// </summary>
    interface IAppRecurringJobHandler : IAppJobAddHandler {
    }
}
