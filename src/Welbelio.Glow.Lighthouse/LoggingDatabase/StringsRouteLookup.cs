/*
 * Maps a string row for EF Core with a String of up to 4000 characters, two Int64 hash columns and
 * an Int32 key. Unlike a table with a single collection per LogRay type, it declares three inverse
 * collections for each of LogRay0 through LogRay24. That gives 75 navigations in all, one for each
 * relationship through which a LogRayN row can point at a string here. A loaded row can therefore
 * be traced back through any of those three relationships separately.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

public class StringsRouteLookup : IStringsEntry32
{
    /// <summary>
    /// 4000 characters, used only by the MaxLength attribute on String.
    /// </summary>
    public const int MaxLength_String = 4000;

    /// <summary>
    /// Suffixes _1, _2 and _3 mark three separate relationships between LogRay0 and this entity,
    /// and the same pattern repeats for every LogRay type below. EF Core will not pair several
    /// navigations between the same two entity types by convention, so each must be matched to its
    /// own counterpart on the LogRay side. Renaming or reordering one breaks that matching. All 75
    /// collections are null until loaded or assigned.
    /// </summary>
    public ICollection<LogRay0>? LogRays0_1 { get; set; }
    public ICollection<LogRay0>? LogRays0_2 { get; set; }
    public ICollection<LogRay0>? LogRays0_3 { get; set; }
    public ICollection<LogRay1>? LogRays1_1 { get; set; }
    public ICollection<LogRay1>? LogRays1_2 { get; set; }
    public ICollection<LogRay1>? LogRays1_3 { get; set; }
    public ICollection<LogRay2>? LogRays2_1 { get; set; }
    public ICollection<LogRay2>? LogRays2_2 { get; set; }
    public ICollection<LogRay2>? LogRays2_3 { get; set; }
    public ICollection<LogRay3>? LogRays3_1 { get; set; }
    public ICollection<LogRay3>? LogRays3_2 { get; set; }
    public ICollection<LogRay3>? LogRays3_3 { get; set; }
    public ICollection<LogRay4>? LogRays4_1 { get; set; }
    public ICollection<LogRay4>? LogRays4_2 { get; set; }
    public ICollection<LogRay4>? LogRays4_3 { get; set; }
    public ICollection<LogRay5>? LogRays5_1 { get; set; }
    public ICollection<LogRay5>? LogRays5_2 { get; set; }
    public ICollection<LogRay5>? LogRays5_3 { get; set; }
    public ICollection<LogRay6>? LogRays6_1 { get; set; }
    public ICollection<LogRay6>? LogRays6_2 { get; set; }
    public ICollection<LogRay6>? LogRays6_3 { get; set; }
    public ICollection<LogRay7>? LogRays7_1 { get; set; }
    public ICollection<LogRay7>? LogRays7_2 { get; set; }
    public ICollection<LogRay7>? LogRays7_3 { get; set; }
    public ICollection<LogRay8>? LogRays8_1 { get; set; }
    public ICollection<LogRay8>? LogRays8_2 { get; set; }
    public ICollection<LogRay8>? LogRays8_3 { get; set; }
    public ICollection<LogRay9>? LogRays9_1 { get; set; }
    public ICollection<LogRay9>? LogRays9_2 { get; set; }
    public ICollection<LogRay9>? LogRays9_3 { get; set; }
    public ICollection<LogRay10>? LogRays10_1 { get; set; }
    public ICollection<LogRay10>? LogRays10_2 { get; set; }
    public ICollection<LogRay10>? LogRays10_3 { get; set; }
    public ICollection<LogRay11>? LogRays11_1 { get; set; }
    public ICollection<LogRay11>? LogRays11_2 { get; set; }
    public ICollection<LogRay11>? LogRays11_3 { get; set; }
    public ICollection<LogRay12>? LogRays12_1 { get; set; }
    public ICollection<LogRay12>? LogRays12_2 { get; set; }
    public ICollection<LogRay12>? LogRays12_3 { get; set; }
    public ICollection<LogRay13>? LogRays13_1 { get; set; }
    public ICollection<LogRay13>? LogRays13_2 { get; set; }
    public ICollection<LogRay13>? LogRays13_3 { get; set; }
    public ICollection<LogRay14>? LogRays14_1 { get; set; }
    public ICollection<LogRay14>? LogRays14_2 { get; set; }
    public ICollection<LogRay14>? LogRays14_3 { get; set; }
    public ICollection<LogRay15>? LogRays15_1 { get; set; }
    public ICollection<LogRay15>? LogRays15_2 { get; set; }
    public ICollection<LogRay15>? LogRays15_3 { get; set; }
    public ICollection<LogRay16>? LogRays16_1 { get; set; }
    public ICollection<LogRay16>? LogRays16_2 { get; set; }
    public ICollection<LogRay16>? LogRays16_3 { get; set; }
    public ICollection<LogRay17>? LogRays17_1 { get; set; }
    public ICollection<LogRay17>? LogRays17_2 { get; set; }
    public ICollection<LogRay17>? LogRays17_3 { get; set; }
    public ICollection<LogRay18>? LogRays18_1 { get; set; }
    public ICollection<LogRay18>? LogRays18_2 { get; set; }
    public ICollection<LogRay18>? LogRays18_3 { get; set; }
    public ICollection<LogRay19>? LogRays19_1 { get; set; }
    public ICollection<LogRay19>? LogRays19_2 { get; set; }
    public ICollection<LogRay19>? LogRays19_3 { get; set; }
    public ICollection<LogRay20>? LogRays20_1 { get; set; }
    public ICollection<LogRay20>? LogRays20_2 { get; set; }
    public ICollection<LogRay20>? LogRays20_3 { get; set; }
    public ICollection<LogRay21>? LogRays21_1 { get; set; }
    public ICollection<LogRay21>? LogRays21_2 { get; set; }
    public ICollection<LogRay21>? LogRays21_3 { get; set; }
    public ICollection<LogRay22>? LogRays22_1 { get; set; }
    public ICollection<LogRay22>? LogRays22_2 { get; set; }
    public ICollection<LogRay22>? LogRays22_3 { get; set; }
    public ICollection<LogRay23>? LogRays23_1 { get; set; }
    public ICollection<LogRay23>? LogRays23_2 { get; set; }
    public ICollection<LogRay23>? LogRays23_3 { get; set; }
    /// <summary>
    /// The last group, for LogRay24, completes the 25 types × 3 = 75 navigations; a new LogRay type
    /// needs all three added here, each with its own pairing.
    /// </summary>
    public ICollection<LogRay24>? LogRays24_1 { get; set; }
    public ICollection<LogRay24>? LogRays24_2 { get; set; }
    public ICollection<LogRay24>? LogRays24_3 { get; set; }

    /// <summary>
    /// Int32 primary key, hidden from System.Text.Json by JsonIgnore; a row that has not been saved
    /// yet has the default 0.
    /// </summary>
    [Key]
    [JsonIgnore]
    public Int32 Id { get; set; }

    /// <summary>
    /// Plain 64-bit columns with no index or uniqueness declared in this class; whatever sets
    /// String is responsible for their values.
    /// </summary>
    public Int64 Hashcode1 { get; set; }
    public Int64 Hashcode2 { get; set; }

    /// <summary>
    /// MaxLength sets the column width to 4000; EF Core does not enforce it when saving, so the
    /// database decides what happens to a longer value.
    /// </summary>
    [MaxLength(MaxLength_String)]
    public string? String { get; set; }
}
