using MessagePack;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry;
/// <summary>
/// Deletes cached item(s)
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
	/// <see cref="Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List.Response.AppCacheDescriptor.Id"/>
	/// </summary>
    [Key(nameof(CacheId))]
    public long CacheId { get; set; }
    /// <summary>
    /// <see cref="Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response.AppCacheKeyDescriptor.Id"/>
    /// </summary>
    [Key(nameof(EntryId))]
    public long? EntryId { get; set; }
}

/// <summary>
/// Answer to DeleteEntry. Deleted gives a count because one request can remove many items.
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
    /// Number of entries removed. 0 means nothing matched.
    /// </summary>
    [Key(nameof(Deleted))]
    public long Deleted { get; set; }
}
