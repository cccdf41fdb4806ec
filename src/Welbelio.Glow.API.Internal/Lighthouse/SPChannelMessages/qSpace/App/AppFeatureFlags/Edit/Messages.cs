using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit;
/// <summary>
/// Update one or multiple App's Feature Flags
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// Several flags may change in one request. An empty list changes nothing.
    /// </summary>
    [Key(nameof(Changes))]
    public List<ChangeRequest> Changes { get; set; }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ChangeRequest : SafeType
    {
        /// <summary>
        /// The Id of an AppFeatureDescriptor from the List response.
        /// </summary>
        [Key(nameof(Id))]
        public long Id { get; set; }
        /// <summary>
        /// Nullable. A null value is sent as-is and carries a meaning separate from an empty
        /// string.
        /// </summary>
        [Key(nameof(NewValue))]
        public string? NewValue { get; set; }
    }
}

/// <summary>
/// Answer to Edit. Status is given for the whole batch and not for each change.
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
