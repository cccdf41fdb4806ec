/*
 * Maps a message row for EF Core with an Int64 key, as IStringsEntry64 requires. It holds two
 * places for text: a String column of up to 256 characters and a CompressedString byte column of
 * up to 65536 bytes. It also exposes inverse collections for the types LogEntry0 through
 * LogEntry24. Through ICompressedStringsEntry it reports the byte limit without adding a column.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class StringsMessage : IStringsEntry64, ICompressedStringsEntry
{
    /// <summary>
    /// Character limit for String only; the byte column has its own limit below.
    /// </summary>
    public const int MaxLength_String = 256;
    /// <summary>
    /// 1024 * 64 = 65536 bytes, used both by the MaxLength attribute and by the interface property
    /// at the end of the class, so the two cannot drift apart.
    /// </summary>
    public const int MaxLength_CompressedString = 1024 * 64;

    /// <summary>
    /// These collections are null until EF Core loads them or code assigns them.
    /// </summary>
    public ICollection<LogEntry0>? LogEntries0 { get; set; }
    public ICollection<LogEntry1>? LogEntries1 { get; set; }
    public ICollection<LogEntry2>? LogEntries2 { get; set; }
    public ICollection<LogEntry3>? LogEntries3 { get; set; }
    public ICollection<LogEntry4>? LogEntries4 { get; set; }
    public ICollection<LogEntry5>? LogEntries5 { get; set; }
    public ICollection<LogEntry6>? LogEntries6 { get; set; }
    public ICollection<LogEntry7>? LogEntries7 { get; set; }
    public ICollection<LogEntry8>? LogEntries8 { get; set; }
    public ICollection<LogEntry9>? LogEntries9 { get; set; }
    public ICollection<LogEntry10>? LogEntries10 { get; set; }
    public ICollection<LogEntry11>? LogEntries11 { get; set; }
    public ICollection<LogEntry12>? LogEntries12 { get; set; }
    public ICollection<LogEntry13>? LogEntries13 { get; set; }
    public ICollection<LogEntry14>? LogEntries14 { get; set; }
    public ICollection<LogEntry15>? LogEntries15 { get; set; }
    public ICollection<LogEntry16>? LogEntries16 { get; set; }
    public ICollection<LogEntry17>? LogEntries17 { get; set; }
    public ICollection<LogEntry18>? LogEntries18 { get; set; }
    public ICollection<LogEntry19>? LogEntries19 { get; set; }
    public ICollection<LogEntry20>? LogEntries20 { get; set; }
    public ICollection<LogEntry21>? LogEntries21 { get; set; }
    public ICollection<LogEntry22>? LogEntries22 { get; set; }
    public ICollection<LogEntry23>? LogEntries23 { get; set; }
    public ICollection<LogEntry24>? LogEntries24 { get; set; }

    /// <summary>
    /// Int64 rather than Int32 here, which matches IStringsEntry64; JsonIgnore keeps the key out of
    /// JSON.
    /// </summary>
    [Key]
    [JsonIgnore]
    public Int64 Id { get; set; }

    public Int64 Hashcode1 { get; set; }
    public Int64 Hashcode2 { get; set; }

    [MaxLength(MaxLength_String)]
    public string? String { get; set; }

    /// <summary>
    /// For a byte array the MaxLength counts bytes, not characters; EF Core does not check it on
    /// save.
    /// </summary>
    [MaxLength(MaxLength_CompressedString)]
    public byte[]? CompressedString { get; set; }

    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an
    /// ICompressedStringsEntry reference; NotMapped keeps EF Core from treating it as a column.
    /// </summary>
    [NotMapped]
    int ICompressedStringsEntry.CompressedStringMaxLength => MaxLength_CompressedString;
}
