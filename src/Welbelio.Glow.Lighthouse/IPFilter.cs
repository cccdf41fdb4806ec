/*
 * Describes a stored IP filter with a name, description, enabled switch, and deny and exclude
 * lists held as text. Data annotations mark the key and cap string lengths. Id, QuantumSpaceId,
 * NameNormalized and both timestamps are left out of JSON output.
 */
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

public class IPFilter
{
    public const int MaxLength_Name = 512;
    public const int MaxLength_Description = 1024;
    /// <summary>
    /// 32 * 1024 gives a cap of 32768 characters for the deny list, and the exclude list below gets
    /// the same cap.
    /// </summary>
    public const int MaxLength_DenyList = 32 * 1024;
    public const int MaxLength_ExcludeList = 32 * 1024;

    [System.ComponentModel.DataAnnotations.Key]
    [JsonIgnore]
    public long Id { get; set; }

    [JsonIgnore]
    public long? QuantumSpaceId { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Name)]
    public string? Name { get; set; }

    /// <summary>
    /// Uses the same length cap as Name and is left out of JSON.
    /// </summary>
    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Name)]
    [JsonIgnore]
    public string? NameNormalized { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    public bool IsEnabled { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_DenyList)]
    public string? DenyList { get; set; }

    [System.ComponentModel.DataAnnotations.MaxLength(MaxLength_ExcludeList)]
    public string? ExcludeList { get; set; }

    public long? CreatedByUserId { get; set; }
    public long? EditedByUserId { get; set; }

    [JsonIgnore]
    public DateTime CreatedDate { get; set; }

    [JsonIgnore]
    public DateTime EditDate { get; set; }

    /// <summary>
    /// QuantumSpaceId is nullable, so a filter can exist without a linked space.
    /// </summary>
    public QuantumSpace? QuantumSpace { get; set; }

    public User? User { get; set; }
}
