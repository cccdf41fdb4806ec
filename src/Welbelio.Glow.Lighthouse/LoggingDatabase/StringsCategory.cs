/*
 * Stores one category string under an int key, next to two 64-bit hash values. It links that row
 * to log entries of every numbered family, 0 through 24, with one typed collection per family, so
 * a single category row can be reached from 25 separate entry types. Id carries [JsonIgnore], so
 * serialized output holds only the hashes and the text, and a deserialized instance keeps Id at 0.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// String is limited to 4000 characters through [MaxLength]. IStringsEntry32 fixes Id as int,
/// unlike the long Id that StringsException and StringsState take from IStringsEntry64.
/// </summary>
public class StringsCategory : IStringsEntry32
{
    #region Data limits

    /// <see cref="IStringsEntry.String"/>
    public const int MaxLength_String = 4000;

    #endregion

    #region Strings properties

    /// <see cref="IStringsEntry32.Id"/>
    [Key]
    [JsonIgnore]
    public int Id { get; set; }

    /// <see cref="IStringsEntry32.Hashcode1"/>
    public long Hashcode1 { get; set; }

    /// <see cref="IStringsEntry32.Hashcode2"/>
    public long Hashcode2 { get; set; }

    /// <see cref="IStringsEntry32.String"/>
    [MaxLength(MaxLength_String)]
    public string String { get; set; }

    #endregion

    #region navigation properties

    /// <summary>
    /// None of these collections has an initializer, so each stays null until it is assigned or
    /// loaded, and callers must check for null before adding to one.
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
