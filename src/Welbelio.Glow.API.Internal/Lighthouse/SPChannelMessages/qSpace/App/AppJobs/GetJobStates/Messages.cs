using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates;
/// <summary>
/// Provides the states of an Application's Jobs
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
	/// Jobs to check their state
	/// </summary>
    [Key(nameof(Jobs))]
    public List<Guid> Jobs { get; set; }
}

/// <summary>
/// Answer to GetJobStates. Check IsPermissionDenied before States; IsSuccess alone does not say the
/// lookup ran.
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
    /// One descriptor per job whose state was found. Match entries by JobId rather than by position
    /// in the request's Jobs list.
    /// </summary>
    [Key(nameof(States))]
    public List<AppJobQueueEntryDescriptor> States { get; set; }

    /// <summary>
    /// Keyed by integer, so each entry is written as an array. Keep keys 0 and 1 in this order, or
    /// older readers will swap the fields.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct AppJobQueueEntryDescriptor
    {
        /// <summary>
        /// Integer keys are the wire contract. Add new members with new numbers and never reuse or
        /// renumber these.
        /// </summary>
        [Key(0)]
        public Guid JobId { get; set; }
        [Key(1)]
        public AppJobStates State { get; set; }
    }
}
