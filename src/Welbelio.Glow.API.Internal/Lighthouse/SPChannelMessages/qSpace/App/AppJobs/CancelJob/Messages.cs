using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.CancelJob;
/// <summary>
/// Cancels a job. If the job is in process it will be chanceled any any repetition will based stopped.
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
    /// Job to stop
    /// </summary>
    [Key(nameof(JobId))]
    public Guid JobId { get; set; }
}

/// <summary>
/// Answer to CancelJob. It carries status only, so to learn the job's resulting state, query
/// GetJobStates.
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
}
