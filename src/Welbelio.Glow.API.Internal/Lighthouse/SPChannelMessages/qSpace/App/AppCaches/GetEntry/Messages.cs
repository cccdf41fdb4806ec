using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.GetEntry;
/// <summary>
/// Returns a cache entry's details
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// The Id of an AppCacheKeyDescriptor from ListKeys.
    /// </summary>
    [Key(nameof(CacheEntryId))]
    public long CacheEntryId { get; set; }
}

/// <summary>
/// Answer to GetEntry. Of the Value_ fields, only the one that matches the entry's kind is expected
/// to be set.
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

    [Key(nameof(CacheId))]
    public long CacheId { get; set; }

    [Key(nameof(Key))]
    public string Key { get; set; }

    [Key(nameof(Flags))]
    public CacheEntry.eFlags Flags { get; set; }
    [Key(nameof(Scope))]
    public GlowAppScope Scope { get; set; }
    [Key(nameof(Serializer))]
    public AppDataSerializer Serializer { get; set; }
    /// <summary>
    /// A raw long, not a DateTime, unlike AddedAt and EditAt.
    /// </summary>
    [Key(nameof(Timestamp))]
    public long Timestamp { get; set; }
    [Key(nameof(Value_String))]
    public string Value_String { get; set; }
    [Key(nameof(Value_Buffer))]
    public byte[] Value_Buffer { get; set; }
    /// <summary>
    /// Nullable, so a missing number is told apart from zero.
    /// </summary>
    [Key(nameof(Value_Number))]
    public long? Value_Number { get; set; }
    /// <summary>
    /// Configured lifetimes in seconds. Null means that kind of expiry is not set.
    /// </summary>
    [Key(nameof(AbsoluteExpirationSeconds))]
    public int? AbsoluteExpirationSeconds { get; set; }
    [Key(nameof(SlidingExpirationSeconds))]
    public int? SlidingExpirationSeconds { get; set; }
    /// <summary>
    /// Computed expiry points as raw longs. Null when the matching Seconds value is null.
    /// </summary>
    [Key(nameof(AbsoluteExpirationAt))]
    public long? AbsoluteExpirationAt { get; set; }
    [Key(nameof(SlidingExpirationAt))]
    public long? SlidingExpirationAt { get; set; }
    [Key(nameof(AddedAt))]
    public DateTime AddedAt { get; set; }
    [Key(nameof(EditAt))]
    public DateTime EditAt { get; set; }
    [Key(nameof(DeploymentId))]
    public long DeploymentId { get; set; }
    [Key(nameof(Tags))]
    public List<string> Tags { get; set; }
}
