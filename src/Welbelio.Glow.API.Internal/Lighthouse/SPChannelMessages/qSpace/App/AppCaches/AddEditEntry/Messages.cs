using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry;
/// <summary>
/// Adds or Edits a cache entry
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// Cache entry's CacheId
    /// </summary>
    [Key(nameof(CacheId))]
    public long CacheId { get; set; }

    /// <summary>
    /// The full entry to write. CacheId above picks the cache it goes into.
    /// </summary>
    [Key(nameof(CacheEntry))]
    public CacheEntry CacheEntry { get; set; }
}

/// <summary>
/// Answer to AddEditEntry. It carries status only and does not return the entry's id.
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
