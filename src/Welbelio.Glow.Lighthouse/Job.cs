/*
 * Describes a stored job that can be scheduled: name, description, enabled and running switches,
 * category, flags, a cron expression and free-form metadata. Data annotations mark the key and cap
 * string lengths. The enum properties are written to JSON as names. Ids, NameNormalized and all
 * three timestamps are left out of JSON output.
 */
using System.Text.Json.Serialization;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse;

public class Job
{
    public const int MaxLength_Name = 512;
    public const int MaxLength_Description = 1024;
    /// <summary>
    /// 128 * 1024 gives a cap of 131072 characters for Metadata.
    /// </summary>
    public const int MaxLength_Metadata = 128 * 1024;

    [System.ComponentModel.DataAnnotations.Key]
    [JsonIgnore]
    public long Id { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Name)]
    public string? Name { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Name)]
    [JsonIgnore]
    public string? NameNormalized { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    [JsonIgnore]
    public long? QuantumSpaceId { get; set; }

    [JsonIgnore]
    public long? UserId { get; set; }

    public bool IsEnabled { get; set; }
    public bool IsRunning { get; set; }

    /// <summary>
    /// JsonStringEnumConverter reads and writes the enum member name instead of its number, and
    /// Flags uses the same converter.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public JobCategories Category { get; set; }

    /// <summary>
    /// Has no converter, so it is written to JSON as a number.
    /// </summary>
    public int SubCategory { get; set; }

    /// <summary>
    /// The limit here is written directly as 512 and not taken from a constant.
    /// </summary>
    [System.ComponentModel.DataAnnotations.MaxLength(512)]
    public string? CronExpression { get; set; } // Cron expression

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public JobFlags Flags { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Metadata)]
    public string? Metadata { get; set; }

    public long? CreatedByUserId { get; set; }
    public long? EditedByUserId { get; set; }

    [JsonIgnore]
    public DateTime CreatedDate { get; set; }

    [JsonIgnore]
    public DateTime EditDate { get; set; }

    /// <summary>
    /// The type is non-nullable, so a job whose time was never set holds default(DateTime).
    /// </summary>
    [JsonIgnore]
    public DateTime LastRunTimestamp { get; set; }

    public QuantumSpace? QuantumSpace { get; set; }

    public User? User { get; set; }
}
