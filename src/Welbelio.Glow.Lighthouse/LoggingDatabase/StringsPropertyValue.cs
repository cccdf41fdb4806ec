/*
 * Lookup row for a property value, held as plain text of up to 1024 characters and/or as
 * compressed bytes of up to 65536, with two long hash columns. Its long Id is what
 * LogEntryProperty.ValueId refers to. The class reports its compressed cap only through the
 * ICompressedStringsEntry interface. The navigation block mirrors StringsPropertyKey with 25
 * collections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class StringsPropertyValue : IStringsEntry64, ICompressedStringsEntry
{
    // Table constants
    public const int MaxLength_String = 1024;
    /// <summary>
    /// 65536 is 2^16 bytes, and the same value is repeated as a literal on CompressedString.
    /// </summary>
    public const int MaxLength_CompressedString = 65536;

    #region Navigation Properties
    /// <summary>
    /// One collection per numbered property type, each matching that type's single Value reference.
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
    /// A long key, unlike the int keys of the other strings tables, matching
    /// LogEntryProperty.ValueId, which is long?.
    /// </summary>
    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }
    public long Hashcode1 { get; set; }
    public long Hashcode2 { get; set; }
    /// <summary>
    /// Nullable here, unlike the key and app-data tables, so a row is allowed to have no plain
    /// text.
    /// </summary>
    [MaxLength(1024)]
    public string? String { get; set; }

    [MaxLength(65536)]
    public byte[]? CompressedString { get; set; }

    /// <summary>
    /// An explicit interface member, so it is reachable only through an ICompressedStringsEntry
    /// reference; NotMapped keeps it from becoming a column.
    /// </summary>
    [NotMapped]
    int ICompressedStringsEntry.CompressedStringMaxLength => MaxLength_CompressedString;
}
