/*
 * Stores exception text under a long key, next to two 64-bit hash values. The text can be held in
 * a nullable String of up to 256 characters and in a nullable CompressedString byte array of up to
 * 65536 bytes. Through ICompressedStringsEntry it reports that byte limit from the same constant
 * that bounds the column, so the two cannot differ. It links to log entries of all 25 numbered
 * families, 0 through 24. Id is ignored by JSON serialization.
 */
using Welbelio.Glow.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Both String and CompressedString are nullable, unlike String in StringsCategory, so code reading
/// a row must allow either to be null.
/// </summary>
public class StringsException : IStringsEntry64, ICompressedStringsEntry
{
    #region Data limits

    /// <see cref="IStringsEntry.String"/>
    public const int MaxLength_String = 256;

    /// <see cref="ICompressedStringsEntry.CompressedString"/>
    public const int MaxLength_CompressedString = 65536;

    #endregion

    #region Strings properties

    /// <see cref="IStringsEntry64.Id"/>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    /// <see cref="IStringsEntry64.Hashcode1"/>
    public long Hashcode1 { get; set; }

    /// <see cref="IStringsEntry64.Hashcode2"/>
    public long Hashcode2 { get; set; }

    /// <see cref="IStringsEntry64.String"/>
    [MaxLength(MaxLength_String)]
    public string? String { get; set; }

    #endregion

    #region CompressedStringsEntry properties

    /// <see cref="ICompressedStringsEntry.CompressedString"/>
    [MaxLength(MaxLength_CompressedString)]
    public byte[]? CompressedString { get; set; }

    /// <summary>
    /// This is an explicit interface member, reachable only through an ICompressedStringsEntry
    /// reference. [NotMapped] keeps it out of the stored schema because it returns the constant
    /// 65536 rather than per-row data.
    /// </summary>
    [NotMapped]
    int ICompressedStringsEntry.CompressedStringMaxLength { get { return MaxLength_CompressedString; } }

    #endregion

    #region navigation properties

    /// <summary>
    /// These are collections for families 0 through 24, and none is initialised. Each stays null
    /// until it is assigned or loaded.
    /// </summary>
    public ICollection<LogEntry0> LogEntries0 { get; set; }
    public ICollection<LogEntry1> LogEntries1 { get; set; }
    public ICollection<LogEntry2> LogEntries2 { get; set; }
    public ICollection<LogEntry3> LogEntries3 { get; set; }
    public ICollection<LogEntry4> LogEntries4 { get; set; }
    public ICollection<LogEntry5> LogEntries5 { get; set; }
    public ICollection<LogEntry6> LogEntries6 { get; set; }
    public ICollection<LogEntry7> LogEntries7 { get; set; }
    public ICollection<LogEntry8> LogEntries8 { get; set; }
    public ICollection<LogEntry9> LogEntries9 { get; set; }
    public ICollection<LogEntry10> LogEntries10 { get; set; }
    public ICollection<LogEntry11> LogEntries11 { get; set; }
    public ICollection<LogEntry12> LogEntries12 { get; set; }
    public ICollection<LogEntry13> LogEntries13 { get; set; }
    public ICollection<LogEntry14> LogEntries14 { get; set; }
    public ICollection<LogEntry15> LogEntries15 { get; set; }
    public ICollection<LogEntry16> LogEntries16 { get; set; }
    public ICollection<LogEntry17> LogEntries17 { get; set; }
    public ICollection<LogEntry18> LogEntries18 { get; set; }
    public ICollection<LogEntry19> LogEntries19 { get; set; }
    public ICollection<LogEntry20> LogEntries20 { get; set; }
    public ICollection<LogEntry21> LogEntries21 { get; set; }
    public ICollection<LogEntry22> LogEntries22 { get; set; }
    public ICollection<LogEntry23> LogEntries23 { get; set; }
    public ICollection<LogEntry24> LogEntries24 { get; set; }


    #endregion
}
