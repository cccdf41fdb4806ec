namespace Welbelio.Glow.SDK;

// States and options of the app-level services (distributed jobs, state machines, caches and
// feature flags) shared by services, the Lighthouse and the Blaze UI. Where the code base names
// one value in several ways, the extra names are the same value.

/// <summary>
/// Format the data of a job, state machine or cache entry is stored in.
/// </summary>
public enum AppDataSerializer
{
    Json = 0,
    json = Json,
    JSON = Json,

    MsgPack = 1,
    msgpack = MsgPack,
    MessagePack = MsgPack,
}

/// <summary>
/// Life cycle of a distributed job.
/// </summary>
public enum AppJobStates
{
    /// <summary>
    /// Waiting in its queue for a worker.
    /// </summary>
    Created = 0,
    Queued = Created,
    Pending = Created,

    /// <summary>
    /// Handed to a worker and running.
    /// </summary>
    Assigned = 1,
    Running = Assigned,
    Processing = Assigned,

    /// <summary>
    /// A recurring (cron) job waiting for its next run.
    /// </summary>
    Repeat = 2,
    Scheduled = Repeat,

    Completed = 3,
    Success = Completed,

    Faulted = 4,
    Failed = 5,

    Cancelled = 6,
    Canceled = Cancelled,
}

/// <summary>
/// Kind of a distributed job; a value other than Cron is a one-time job.
/// </summary>
public enum AppJobTypes
{
    OneTime = 0,
    Cron = 1,
    Recurring = 2,
}

/// <summary>
/// State of a whole state machine.
/// </summary>
public enum AppStateMachineStates
{
    Pending = 0,

    Running = 1,
    Processing = Running,

    Completed = 2,
    Faulted = 3,

    Cancelled = 4,
    Canceled = Cancelled,
    Aborted = Cancelled,

    /// <summary>
    /// Cancellation requested, not yet done.
    /// </summary>
    AbortPending = 5,
}

[Flags]
public enum AppStateMachineFlags
{
    None = 0,
    DeleteOnComplete = 1 << 0,
    DisableFaultReporting = 1 << 1,
}

/// <summary>
/// State of one step (state) of a state machine.
/// </summary>
public enum AppStateMachineStateStates
{
    Pending = 0,

    InProgress = 1,
    Processing = InProgress,

    Completed = 2,

    Faulted = 3,
    Failed = Faulted,

    Cancelled = 4,
    Aborted = Cancelled,

    /// <summary>
    /// Waiting to be retried (rescheduled after a failure).
    /// </summary>
    Rescheduled = 5,
    Delayed = Rescheduled,
    Requested = Rescheduled,

    AbortPending = 6,
    FailedCompensated = 7,
}

/// <summary>
/// Whether the current step of a state machine waits for a worker, runs, or has run.
/// </summary>
public enum AppStateMachineExecutionStates
{
    Requested = 0,
    InProgress = 1,
    Completed = 2,
}

/// <summary>
/// Kind of value an app feature flag holds (serialized as Int32). Numbered in the order of the
/// SDK's AppFeatureFlag classes; the console's flag editor names them.
/// </summary>
public enum AppFeatureFlagKinds
{
    Int = 0,
    Bool = 1,
    Float = 2,
    String = 3,
    IpAddrList = 4,
    JsonObject = 5,
    Percent = 6,
    Trigger = 7,
    Version = 8,
}
