using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJob;
/// <summary>
/// Provides details about an Application's Job
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
	/// Job to return
	/// </summary>
    [Key(nameof(JobId))]
    public Guid JobId { get; set; }
    /// <summary>
	/// Whether to include the RequestData and ResultData in the result
	/// </summary>
    [Key(nameof(IncludeData))]
    public bool IncludeData { get; set; }
}

/// <summary>
/// Answer to GetJob. Every job field sits beside the status flags, so they are only meaningful when
/// the call ran.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    /// <summary>
    /// Whether the operation was successfull. Does not mean that the operation was executed, check <see cref="IsPermissionDenied"/> 
	/// </summary>
    [Key(nameof(IsSuccess))]
    public bool IsSuccess { get; set; }
	/// <summary>
	/// Whether there is not enough permissions to execute the operation
	/// </summary>
    [Key(nameof(IsPermissionDenied))]
    public bool IsPermissionDenied { get; set; }
    /// <summary>
    /// Optional message, usually used if <see cref="IsSuccess"/> and <see cref="IsPermissionDenied"/> are both false
    /// </summary>
    [Key(nameof(Message))]
    public string Message { get; set; }


    /// <summary>
    /// The application queue that owns the job. This is the same kind of id that the other job
    /// requests take as QueueId.
    /// </summary>
    [Key(nameof(QueueId))]
    public long QueueId { get; set; }



    /// <summary>
    /// A flag set from AppJobDesc, so several bits may be set at once.
    /// </summary>
    [Key(nameof(Flags))]
    public AppJobDesc.eFlags Flags { get; set; }
    [Key(nameof(Description))]
    public string Description { get; set; }
    [Key(nameof(JobType))]
    public AppJobTypes JobType { get; set; }
    [Key(nameof(Scope))]
    public GlowAppScope Scope { get; set; }
    [Key(nameof(Serializer))]
    public AppDataSerializer Serializer { get; set; }
    [Key(nameof(State))]
    public AppJobStates State { get; set; }
    /// <summary>
    /// Set only for repeating jobs; single runs may leave it empty.
    /// </summary>
    [Key(nameof(CronExpression))]
    public string CronExpression { get; set; }
    [Key(nameof(Tags))]
    public Dictionary<string, string> Tags { get; set; }
    /// <summary>
    /// Given in milliseconds, as the name states.
    /// </summary>
    [Key(nameof(ExecutionTimeMS))]
    public int ExecutionTimeMS { get; set; }
    /// <summary>
    /// Progress reported by the job itself, expected between 0 and 100.
    /// </summary>
    [Key(nameof(StatusPercentage))]
    public int StatusPercentage { get; set; }
    [Key(nameof(StatusMessage))]
    public string StatusMessage { get; set; }
    /// <summary>
    /// Counts failed runs. Compare it with MaxRetries to see how many retries are left.
    /// </summary>
    [Key(nameof(Failures))]
    public int Failures { get; set; }
    [Key(nameof(FailureMessage))]
    public string FailureMessage { get; set; }
    [Key(nameof(FailureException))]
    public string FailureException { get; set; }
    /// <summary>
    /// Lets this job be traced across services. ParentRayId links it to the job that started it.
    /// </summary>
    [Key(nameof(RayId))]
    public string RayId { get; set; }
    [Key(nameof(ParentRayId))]
    public string ParentRayId { get; set; }
    [Key(nameof(AssignedToEntity))]
    public string AssignedToEntity { get; set; }
    /// <summary>
    /// Null when no entity holds the job.
    /// </summary>
    [Key(nameof(AssignmentTimeoutAt))]
    public DateTime? AssignmentTimeoutAt { get; set; }
    /// <summary>
    /// Filled only when Request.IncludeData was set. The bytes are encoded with Serializer.
    /// </summary>
    [Key(nameof(RequestData))]
    public byte[] RequestData { get; set; }
    [Key(nameof(ResultData))]
    public byte[] ResultData { get; set; }
    [Key(nameof(AddedAt))]
    public DateTime AddedAt { get; set; }
    /// <summary>
    /// Null until the job completes.
    /// </summary>
    [Key(nameof(CompletedAt))]
    public DateTime? CompletedAt { get; set; }
    [Key(nameof(EditAt))]
    public DateTime EditAt { get; set; }
    [Key(nameof(DeploymentId))]
    public long DeploymentId { get; set; }
    [Key(nameof(MaxRetries))]
    public int MaxRetries { get; set; }
    [Key(nameof(RunCount))]
    public int RunCount { get; set; }

}
