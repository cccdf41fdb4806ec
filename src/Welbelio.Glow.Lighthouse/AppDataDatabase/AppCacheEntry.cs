/*
 * Abstract row for one keyed value inside a cache, tied to that cache by CacheId and to a
 * deployment by DeploymentId. The value can sit in a string column, a byte buffer or a number
 * column, with Flags and Serializer stored beside it. Expiration is kept both as second counts and
 * as At values. Tag links go through the abstract CreateTagList, GetTags, SetTags and AddTag,
 * which a derived class implements; the Tags property forwards to GetTags and SetTags.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract class AppCacheEntry : IHasInt64Id
{
    // Table constants
    public const int MaxLength_Key = 16384;
    /// <summary>
    /// Both value caps are 16,777,216, which is 2^24.
    /// </summary>
    public const int MaxLength_Value_String = 16777216;
    public const int MaxLength_Value_Buffer = 16777216;


    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    public long CacheId { get; set; }

    [MaxLength(MaxLength_Key)]
    public string Key { get; set; } = null!;


    /// <summary>
    /// JsonStringEnumConverter writes the flags by enum name rather than as a number.
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public API.Internal.Fiber.AppBus.Messages.DistributedCache.CacheEntry.eFlags Flags { get; set; }
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public AppDataSerializer Serializer { get; set; }


    /// <summary>
    /// Excluded from JSON output, as are AddedAt and EditAt below.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public long Timestamp { get; set; }


    #region ValueBuffer
    [MaxLength(MaxLength_Value_String)]
    public string? Value_String { get; set; }
    [MaxLength(MaxLength_Value_Buffer)]
    public byte[]? Value_Buffer { get; set; }
    public long? Value_Number { get; set; }
    #endregion //ValueBuffer


    #region Expiration
    /// <summary>
    /// The second counts and the At values below are separate columns, and setting one does not
    /// change the other.
    /// </summary>
    public int? AbsoluteExpirationSeconds { get; set; }
    public int? SlidingExpirationSeconds { get; set; }

    public long? AbsoluteExpirationAt { get; set; }
    public long? SlidingExpirationAt { get; set; }
    #endregion //Expiration

    public long DeploymentId { get; set; }


    [System.Text.Json.Serialization.JsonIgnore]
    public DateTime AddedAt { get; set; }

    [System.Text.Json.Serialization.JsonIgnore]
    public DateTime EditAt { get; set; }

    #region Navigation Properties
    [NotMapped]
    public AppCache Cache { get; set; } = null!;
    /// <summary>
    /// Not mapped. Every get or set calls GetTags or SetTags, so the result depends wholly on the
    /// derived class, and each read calls GetTags again.
    /// </summary>
    [NotMapped]
    public IEnumerable<AppCacheEntryTag> Tags
    {
        get => GetTags();
        set => SetTags(value);
    }

    #endregion //Navigation Properties


    /// <summary>
    /// Abstract, so each derived entry type decides how its tag list is created and stored.
    /// </summary>
    public abstract void CreateTagList();
    public abstract IEnumerable<AppCacheEntryTag> GetTags();
    public abstract void SetTags(IEnumerable<AppCacheEntryTag> tags);
    public abstract void AddTag(AppCacheEntryTag tag);

}
