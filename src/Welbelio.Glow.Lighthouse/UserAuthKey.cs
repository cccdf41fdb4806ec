/*
 * Holds one stored key that belongs to a user through UserId, with length caps on each text field.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

public class UserAuthKey
{
    public const int MaxLength_Name = 512;
    public const int MaxLength_PublicKey = 1024; 
    public const int MaxLength_Fingerprint = 512;
    public const int MaxLength_Comment = 1024;

    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    [Required]
    [JsonIgnore]
    public long UserId { get; set; }

    [MaxLength(MaxLength_Name)]
    public string? Name { get; set; }

    /// <summary>
    /// The key text is left out of JSON while Fingerprint below is still serialized, so clients can
    /// identify a key without receiving it.
    /// </summary>
    [Required]
    [MaxLength(MaxLength_PublicKey)]
    [JsonIgnore]
    public string PublicKey { get; set; }

    [Required]
    [MaxLength(MaxLength_Fingerprint)]
    public string Fingerprint { get; set; }

    [MaxLength(MaxLength_Comment)]
    public string? Comment { get; set; }


    public User? User { get; set; }
}
