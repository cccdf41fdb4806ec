/*
 * Lookup row holding one app-data string of up to 1024 characters under an int key, with two long
 * hash columns stored beside it. LogRay's App_UserIdId, App_UserNameId and App_UserEmailId refer
 * to these rows by type. The navigation block holds three collections for each type from LogRay0
 * through LogRay24, one per UserId, UserName and UserEmail reference. That gives 75 collections in
 * all.
 */
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Implements IStringsEntry32, matching the int Id below.
/// </summary>
public class StringsAppData : IStringsEntry32
{
    // Table constants
    public const int MaxLength_String = 1024;

    #region Navigation Properties
    /// <summary>
    /// A single ray type can point at this table up to three times. Each of those relationships
    /// needs its own collection so that EF Core can tell the three apart.
    /// </summary>
    public ICollection<LogRay0>? LogRays0_UserId { get; set; }
    public ICollection<LogRay0>? LogRays0_UserName { get; set; }
    public ICollection<LogRay0>? LogRays0_UserEmail { get; set; }
    /// <summary>
    /// The same UserId, UserName and UserEmail triple repeats for every numbered ray type, in that
    /// order. Any further numbered type would need its own triple.
    /// </summary>
    public ICollection<LogRay1>? LogRays1_UserId { get; set; }
    public ICollection<LogRay1>? LogRays1_UserName { get; set; }
    public ICollection<LogRay1>? LogRays1_UserEmail { get; set; }
    public ICollection<LogRay2>? LogRays2_UserId { get; set; }
    public ICollection<LogRay2>? LogRays2_UserName { get; set; }
    public ICollection<LogRay2>? LogRays2_UserEmail { get; set; }
    public ICollection<LogRay3>? LogRays3_UserId { get; set; }
    public ICollection<LogRay3>? LogRays3_UserName { get; set; }
    public ICollection<LogRay3>? LogRays3_UserEmail { get; set; }
    public ICollection<LogRay4>? LogRays4_UserId { get; set; }
    public ICollection<LogRay4>? LogRays4_UserName { get; set; }
    public ICollection<LogRay4>? LogRays4_UserEmail { get; set; }
    public ICollection<LogRay5>? LogRays5_UserId { get; set; }
    public ICollection<LogRay5>? LogRays5_UserName { get; set; }
    public ICollection<LogRay5>? LogRays5_UserEmail { get; set; }
    public ICollection<LogRay6>? LogRays6_UserId { get; set; }
    public ICollection<LogRay6>? LogRays6_UserName { get; set; }
    public ICollection<LogRay6>? LogRays6_UserEmail { get; set; }
    public ICollection<LogRay7>? LogRays7_UserId { get; set; }
    public ICollection<LogRay7>? LogRays7_UserName { get; set; }
    public ICollection<LogRay7>? LogRays7_UserEmail { get; set; }
    public ICollection<LogRay8>? LogRays8_UserId { get; set; }
    public ICollection<LogRay8>? LogRays8_UserName { get; set; }
    public ICollection<LogRay8>? LogRays8_UserEmail { get; set; }
    public ICollection<LogRay9>? LogRays9_UserId { get; set; }
    public ICollection<LogRay9>? LogRays9_UserName { get; set; }
    public ICollection<LogRay9>? LogRays9_UserEmail { get; set; }
    public ICollection<LogRay10>? LogRays10_UserId { get; set; }
    public ICollection<LogRay10>? LogRays10_UserName { get; set; }
    public ICollection<LogRay10>? LogRays10_UserEmail { get; set; }
    public ICollection<LogRay11>? LogRays11_UserId { get; set; }
    public ICollection<LogRay11>? LogRays11_UserName { get; set; }
    public ICollection<LogRay11>? LogRays11_UserEmail { get; set; }
    public ICollection<LogRay12>? LogRays12_UserId { get; set; }
    public ICollection<LogRay12>? LogRays12_UserName { get; set; }
    public ICollection<LogRay12>? LogRays12_UserEmail { get; set; }
    public ICollection<LogRay13>? LogRays13_UserId { get; set; }
    public ICollection<LogRay13>? LogRays13_UserName { get; set; }
    public ICollection<LogRay13>? LogRays13_UserEmail { get; set; }
    public ICollection<LogRay14>? LogRays14_UserId { get; set; }
    public ICollection<LogRay14>? LogRays14_UserName { get; set; }
    public ICollection<LogRay14>? LogRays14_UserEmail { get; set; }
    public ICollection<LogRay15>? LogRays15_UserId { get; set; }
    public ICollection<LogRay15>? LogRays15_UserName { get; set; }
    public ICollection<LogRay15>? LogRays15_UserEmail { get; set; }
    public ICollection<LogRay16>? LogRays16_UserId { get; set; }
    public ICollection<LogRay16>? LogRays16_UserName { get; set; }
    public ICollection<LogRay16>? LogRays16_UserEmail { get; set; }
    public ICollection<LogRay17>? LogRays17_UserId { get; set; }
    public ICollection<LogRay17>? LogRays17_UserName { get; set; }
    public ICollection<LogRay17>? LogRays17_UserEmail { get; set; }
    public ICollection<LogRay18>? LogRays18_UserId { get; set; }
    public ICollection<LogRay18>? LogRays18_UserName { get; set; }
    public ICollection<LogRay18>? LogRays18_UserEmail { get; set; }
    public ICollection<LogRay19>? LogRays19_UserId { get; set; }
    public ICollection<LogRay19>? LogRays19_UserName { get; set; }
    public ICollection<LogRay19>? LogRays19_UserEmail { get; set; }
    public ICollection<LogRay20>? LogRays20_UserId { get; set; }
    public ICollection<LogRay20>? LogRays20_UserName { get; set; }
    public ICollection<LogRay20>? LogRays20_UserEmail { get; set; }
    public ICollection<LogRay21>? LogRays21_UserId { get; set; }
    public ICollection<LogRay21>? LogRays21_UserName { get; set; }
    public ICollection<LogRay21>? LogRays21_UserEmail { get; set; }
    public ICollection<LogRay22>? LogRays22_UserId { get; set; }
    public ICollection<LogRay22>? LogRays22_UserName { get; set; }
    public ICollection<LogRay22>? LogRays22_UserEmail { get; set; }
    public ICollection<LogRay23>? LogRays23_UserId { get; set; }
    public ICollection<LogRay23>? LogRays23_UserName { get; set; }
    public ICollection<LogRay23>? LogRays23_UserEmail { get; set; }
    public ICollection<LogRay24>? LogRays24_UserId { get; set; }
    public ICollection<LogRay24>? LogRays24_UserName { get; set; }
    /// <summary>
    /// LogRay24 closes the range that starts at LogRay0, giving 25 numbered types.
    /// </summary>
    public ICollection<LogRay24>? LogRays24_UserEmail { get; set; }
    #endregion //Navigation Properties

    /// <summary>
    /// Ids here are ints, like StringsPropertyKey and unlike the long ids of StringsPropertyValue.
    /// </summary>
    [Key, System.Text.Json.Serialization.JsonIgnore]
    public int Id { get; set; }
    /// <summary>
    /// Two long hash values are stored alongside String for each row.
    /// </summary>
    public long Hashcode1 { get; set; }
    public long Hashcode2 { get; set; }
    /// <summary>
    /// The literal 1024 equals MaxLength_String; changing the constant does not change this
    /// attribute, so both must be edited together.
    /// </summary>
    [MaxLength(1024)]
    public string String { get; set; } = null!;
}
