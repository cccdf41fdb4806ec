using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete;
/// <summary>
/// Deletes a queue entry. If the job is in process it will be chanceled any any repetition will based stopped.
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
    /// Target Jobs's QueueIds. If this field is filled then <see cref="QueueId"/> is ignored
    /// </summary>
    [Key(nameof(QueueIds))]
    public long[] QueueIds { get; set; }
}

/// <summary>
/// Answer to Delete. When QueueIds was sent, no result is given for each id.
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
