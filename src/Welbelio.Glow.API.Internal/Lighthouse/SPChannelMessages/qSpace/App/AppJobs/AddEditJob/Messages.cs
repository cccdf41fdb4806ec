using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.AddEditJob;
/// <summary>
/// Adds or Edits a job.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
	/// Application (QueueId) Id
	/// </summary>
    [Key(nameof(QueueId))]
    public long QueueId { get; set; }

    /// <summary>
    /// Target job to add or modify
    /// </summary>
    [Key(nameof(Job))]
    public AppJobDesc Job { get; set; }
}

/// <summary>
/// Answer to AddEditJob. The status flags must be checked before JobId is used.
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
    /// Id of the job that was added or edited. Use it in later GetJob, CancelJob or DeleteJob
    /// calls.
    /// </summary>
    [Key(nameof(JobId))]
    public Guid JobId { get; set; }
}
