using MessagePack;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys;
/// <summary>
/// Returns cache keys from a cache
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// The Id of an AppCacheDescriptor from the List response.
    /// </summary>
    [Key(nameof(CacheId))]
    public long CacheId { get; set; }

    /// <summary>
    /// Optional; null means no key filter.
    /// </summary>
    [Key(nameof(FilterBy_KeyName))]
    public string? FilterBy_KeyName { get; set; }
}

/// <summary>
/// Answer to ListKeys. The result may be cut short; see HasMoreKeys.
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
    /// Each entry's Id is what GetEntry and DeleteEntry take.
    /// </summary>
    [Key(nameof(Keys))]
    public List<AppCacheKeyDescriptor> Keys { get; set; }
    /// <summary>
    /// True when more keys matched than were returned. Narrow FilterBy_KeyName to see the rest.
    /// </summary>
    [Key(nameof(HasMoreKeys))]
    public bool HasMoreKeys { get; set; }

    /// <summary>
    /// Uses integer keys, so it is written as an array. Do not change the numbers 0 and 1.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppCacheKeyDescriptor : SafeType
    {
        [Key(0)]
        public long Id { get; set; }
        [Key(1)]
        public string Key { get; set; }
    }
}
