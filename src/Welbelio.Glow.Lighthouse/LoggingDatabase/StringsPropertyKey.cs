/*
 * Lookup row for a property key name of up to 1024 characters, with two long hash columns. Its int
 * Id is what LogEntryProperty.KeyId refers to. The navigation block holds one collection for each
 * type from LogEntryProperty0 through LogEntryProperty24, 25 in all.
 */
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class StringsPropertyKey : IStringsEntry32
{
    // Table constants
    public const int MaxLength_String = 1024;

    #region Navigation Properties
    /// <summary>
    /// One collection per numbered property type, since each such type has a single Key reference
    /// into this table.
    /// </summary>
    public ICollection<LogEntryProperty0>? LogEntryProperties0 { get; set; }
    public ICollection<LogEntryProperty1>? LogEntryProperties1 { get; set; }
    public ICollection<LogEntryProperty2>? LogEntryProperties2 { get; set; }
    public ICollection<LogEntryProperty3>? LogEntryProperties3 { get; set; }
    public ICollection<LogEntryProperty4>? LogEntryProperties4 { get; set; }
    public ICollection<LogEntryProperty5>? LogEntryProperties5 { get; set; }
    public ICollection<LogEntryProperty6>? LogEntryProperties6 { get; set; }
    public ICollection<LogEntryProperty7>? LogEntryProperties7 { get; set; }
    public ICollection<LogEntryProperty8>? LogEntryProperties8 { get; set; }
    public ICollection<LogEntryProperty9>? LogEntryProperties9 { get; set; }
    public ICollection<LogEntryProperty10>? LogEntryProperties10 { get; set; }
    public ICollection<LogEntryProperty11>? LogEntryProperties11 { get; set; }
    public ICollection<LogEntryProperty12>? LogEntryProperties12 { get; set; }
    public ICollection<LogEntryProperty13>? LogEntryProperties13 { get; set; }
    public ICollection<LogEntryProperty14>? LogEntryProperties14 { get; set; }
    public ICollection<LogEntryProperty15>? LogEntryProperties15 { get; set; }
    public ICollection<LogEntryProperty16>? LogEntryProperties16 { get; set; }
    public ICollection<LogEntryProperty17>? LogEntryProperties17 { get; set; }
    public ICollection<LogEntryProperty18>? LogEntryProperties18 { get; set; }
    public ICollection<LogEntryProperty19>? LogEntryProperties19 { get; set; }
    public ICollection<LogEntryProperty20>? LogEntryProperties20 { get; set; }
    public ICollection<LogEntryProperty21>? LogEntryProperties21 { get; set; }
    public ICollection<LogEntryProperty22>? LogEntryProperties22 { get; set; }
    public ICollection<LogEntryProperty23>? LogEntryProperties23 { get; set; }
    public ICollection<LogEntryProperty24>? LogEntryProperties24 { get; set; }

    #endregion //Navigation Properties

    /// <summary>
    /// An int key, matching LogEntryProperty.KeyId, which is int?.
    /// </summary>
    [Key, System.Text.Json.Serialization.JsonIgnore]
    public int Id { get; set; }
    public long Hashcode1 { get; set; }
    public long Hashcode2 { get; set; }
    /// <summary>
    /// The literal 1024 matches MaxLength_String and LogEntryProperty.MaxLength_Key, but each is
    /// declared separately, so editing one leaves the others unchanged.
    /// </summary>
    [MaxLength(1024)]
    public string String { get; set; } = null!;
}
