using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.DisableEnable;
/// <summary>
/// Disables or Enables a queue entry.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// Target Job's QueueId
    /// </summary>
    [Key(nameof(QueueId))]
    public long QueueId { get; set; }
    /// <summary>
    /// Disables or Enables the Job.
    /// </summary>
    [Key(nameof(Enable))]
    public bool Enable { get; set; }
}

/// <summary>
/// Answer to DisableEnable. It carries only the status flags, so nothing about the job's new state
/// comes back.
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
