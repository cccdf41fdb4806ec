/*
 * Describes a stored user account, with data-annotation attributes that set its key, required
 * fields and length caps. JsonIgnore marks keep ids, timestamps, the avatar, send counters and the
 * password hash out of serialized output. Collection properties link the user to the records that
 * reference it. The unmapped Privileges, IsAdmin and IsGuest values are computed from Role on each
 * read, so they reflect privileges only when Role has been loaded with the user.
 */
using Welbelio.Glow.API.Internal.Lighthouse;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

public class User
{
    /// <summary>
    /// Each constant feeds a MaxLength attribute below, so validation of that field follows the
    /// constant.
    /// </summary>
    public const int MaxLength_CloudUserName = 512;
    public const int MaxLength_Username = 512;
    public const int MaxLength_Name = 512;
    public const int MaxLength_Email = 512;
    public const int MaxLength_AllowedIp = 512;
    public const int MaxLength_Description = 1024;
    public const int MaxLength_Avatar = (1024 * 1024);      //1 MB

    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    [JsonIgnore]
    public Guid? CloudUserId { get; set; }

    [MaxLength(MaxLength_CloudUserName)]
    public string? CloudUserName { get; set; }

    /// <summary>
    /// Required rejects null, empty and whitespace-only names during validation, even though the
    /// property type allows null.
    /// </summary>
    [Required]
    [MaxLength(MaxLength_Username)]
    public string? Username { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsSuspended { get; set; }

    [MaxLength(MaxLength_Name)]
    public string? Name { get; set; }

    /// <summary>
    /// JsonIgnore keeps the hash out of every serialized user. Null for a user who logs in with
    /// an SSH key only (Create with AuthenticationModes.SSHKey).
    /// </summary>
    [MaxLength(256)]
    [JsonIgnore]
    public string? PasswordHash { get; set; }

    [MaxLength(MaxLength_Email)]
    public string? Email { get; set; }

    public bool PushNotifications { get; set; }

    public bool EmailNotifications { get; set; }

    [JsonIgnore]
    public long? RoleId { get; set; }

    [MaxLength(MaxLength_AllowedIp)]
    public string? AllowedIp { get; set; }

    [MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    [JsonIgnore]
    public DateTime CreatedTimestamp { get; set; }

    [JsonIgnore]
    public DateTime LastUpdateTimestamp { get; set; }

    /// <summary>
    /// On a byte array, MaxLength limits the element count, so an avatar may hold up to 1,048,576
    /// bytes.
    /// </summary>
    [JsonIgnore]
    [MaxLength(MaxLength_Avatar)]
    public byte[]? Avatar {  get; set; }

    public DateTime LastOnlinePingTimestamp { get; set; }

    public bool AllowCreatingNewQuantumSpaces { get; set; }
    public bool AllowLighthouseWebAPI { get; set; }

    public ICollection<QuantumSpace>? AllowedQuantumSpaces { get; set; }

    [JsonIgnore]
    public int PushNotificationsSent { get; set; }
    [JsonIgnore]
    public int EmailsSent { get; set; }

    public Role? Role { get; set; }
    public ICollection<UserAuthKey>? UserAuthKeys { get; set; }
    public ICollection<UserDevice>? UserDevices { get; set; }

    public ICollection<QuantumSpace>? QuantumSpacesOwner { get; set; }


    //tables that reference the user.
    public ICollection<Incident>? Incidents { get; set; }
    public ICollection<IncidentFilter>? IncidentFilters { get; set; }
    public ICollection<TimelineEvent>? TimelineEvents { get; set; }
    public ICollection<Audit_UserLogins>? Audit_UserLogins { get; set; }
    public ICollection<QuantumSpaceUserRole>? QuantumSpaceUserRoles { get; set; }
    public ICollection<Job>? Jobs_TargetUser { get; set; }
    public ICollection<Alert>? Alerts { get; set; }
    public ICollection<UserGenericData>? QuantumSpaceUserGenericData { get; set; }




    /// <summary>
    /// Reads through Role each time; a null Role yields the enum value 0 instead of throwing.
    /// </summary>
    [NotMapped]
    public UserPrivileges Privileges => Role?.Privileges ?? 0;

    [NotMapped]
    public bool IsAdmin
    {
        get
        {
            // A null Role makes the null-conditional result null, which the coalesce turns into
            // false.
            return Role?.Privileges.HasFlag(UserPrivileges.Administator) ?? false;
        }
    }

    [NotMapped]
    public bool IsGuest
    {
        get
        {
            // With Role null the lifted comparison is false, so such a user is not a guest even
            // though Privileges reports 0.
            return Role?.Privileges == 0;
        }
    }
}
