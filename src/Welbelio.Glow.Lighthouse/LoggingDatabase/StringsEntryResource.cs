/*
 * Maps one row of text for EF Core: a String of at most 16384 characters, two Int64 hash columns
 * and an Int32 key. It also carries inverse collections for LogRay0 through LogRay24. The longer
 * limit is what sets this row apart from similar string tables.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class StringsEntryResource : IStringsEntry32
{
    /// <summary>
    /// 16 * 1024 = 16384 characters, the size EF Core gives the String column through MaxLength.
    /// </summary>
    public const int MaxLength_String = 16 * 1024;

    /// <summary>
    /// These collections are null by default and are filled only when EF Core loads them or code
    /// sets them.
    /// </summary>
    public ICollection<LogRay0>? LogRays0 { get; set; }
    public ICollection<LogRay1>? LogRays1 { get; set; }
    public ICollection<LogRay2>? LogRays2 { get; set; }
    public ICollection<LogRay3>? LogRays3 { get; set; }
    public ICollection<LogRay4>? LogRays4 { get; set; }
    public ICollection<LogRay5>? LogRays5 { get; set; }
    public ICollection<LogRay6>? LogRays6 { get; set; }
    public ICollection<LogRay7>? LogRays7 { get; set; }
    public ICollection<LogRay8>? LogRays8 { get; set; }
    public ICollection<LogRay9>? LogRays9 { get; set; }
    public ICollection<LogRay10>? LogRays10 { get; set; }
    public ICollection<LogRay11>? LogRays11 { get; set; }
    public ICollection<LogRay12>? LogRays12 { get; set; }
    public ICollection<LogRay13>? LogRays13 { get; set; }
    public ICollection<LogRay14>? LogRays14 { get; set; }
    public ICollection<LogRay15>? LogRays15 { get; set; }
    public ICollection<LogRay16>? LogRays16 { get; set; }
    public ICollection<LogRay17>? LogRays17 { get; set; }
    public ICollection<LogRay18>? LogRays18 { get; set; }
    public ICollection<LogRay19>? LogRays19 { get; set; }
    public ICollection<LogRay20>? LogRays20 { get; set; }
    public ICollection<LogRay21>? LogRays21 { get; set; }
    public ICollection<LogRay22>? LogRays22 { get; set; }
    public ICollection<LogRay23>? LogRays23 { get; set; }
    public ICollection<LogRay24>? LogRays24 { get; set; }

    /// <summary>
    /// Int32 primary key, left out of JSON output by JsonIgnore.
    /// </summary>
    [Key]
    [JsonIgnore]
    public Int32 Id { get; set; }

    /// <summary>
    /// Stored as plain 64-bit columns; this class computes neither value and does not tie either
    /// one to String.
    /// </summary>
    public Int64 Hashcode1 { get; set; }
    public Int64 Hashcode2 { get; set; }

    /// <summary>
    /// The limit shapes the column, but EF Core does not enforce it on save; a longer value is left
    /// to the database.
    /// </summary>
    [MaxLength(MaxLength_String)]
    public string? String { get; set; }
}
