/*
 * Abstract row for one property of a log entry, linked by LogEntryId and LogRayId. The key is an
 * id into StringsPropertyKey, the value an optional id into StringsPropertyValue, and NumValue an
 * optional float.
 */
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public abstract class LogEntryProperty
{
    // Table constants
    public const int MaxLength_Key = 1024;
    /// <summary>
    /// Bound to StringsPropertyValue.MaxLength_String, so both stay at 1024 together.
    /// </summary>
    public const int MaxLength_Value = StringsPropertyValue.MaxLength_String;

    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    public long LogEntryId { get; set; }
    public long LogRayId { get; set; }


    public int? KeyId { get; set; }
    public long? ValueId { get; set; }
    public float? NumValue { get; set; }


    #region Navigation Properties
    public StringsPropertyKey Key { get; set; } = null!;
    public StringsPropertyValue? Value { get; set; } = null!;

    #endregion //Navigation Properties

}
