/*
 * Stores a named block of user data that may be tied to a quantum space, with a type, a subtype,
 * flags and a public switch. The payload, the normalized name and the dates are left out of JSON
 * output.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

public class UserGenericData
{
    public const int MaxLength_Name = 1024;


    public const int MaxLength_Description = (1024 * 4);
    public const int MaxLength_Data = (1024 * 1024);

    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    public long UserId { get; set; }

    /// <summary>
    /// Nullable, so a record need not belong to a quantum space.
    /// </summary>
    public long? QuantumSpaceId { get; set; }

    [MaxLength(MaxLength_Name)]
    public string? Name { get; set; }

    /// <summary>
    /// Shares Name's length cap, so the normalized form stays within the same 1024-character limit.
    /// </summary>
    [MaxLength(MaxLength_Name)]
    [JsonIgnore]
    public string? NameNormalized { get; set; }

    [MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    public UserGenericDataTypes DataType { get; set; }
    public int DataSubType { get; set; }

    public int Flags { get; set; }

    public bool IsPublic { get; set; }

    [MaxLength(MaxLength_Data)]
    [JsonIgnore]
    public byte[]? Data { get; set; }

    [JsonIgnore]
    public DateTime CreatedDate { get; set; }
    [JsonIgnore]
    public DateTime EditDate { get; set; }


    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
}
