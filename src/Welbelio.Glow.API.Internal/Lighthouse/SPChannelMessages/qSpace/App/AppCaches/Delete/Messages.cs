using MessagePack;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete;
/// <summary>
/// Deletes a cache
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
}

/// <summary>
/// Answer to cache Delete. It carries status only.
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
