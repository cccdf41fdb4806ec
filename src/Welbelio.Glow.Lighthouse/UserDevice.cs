/*
 * Records one device registered to a user: its identity, enabled state, notification settings,
 * platform details and last-seen data. Enum properties are serialized as their names, while the
 * ids and push tokens are left out of JSON.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK;

using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

public class UserDevice
{
    /// <summary>
    /// IsCloudSynced is bit value 1, so flags combine with | and are tested with HasFlag; with the
    /// string converter, a combined value serializes as comma-separated names.
    /// </summary>
    [Flags]
    public enum DeviceFlags
    {
        None = 0,
        IsCloudSynced = (1 << 0),
    }

    public const int MaxLength_DeviceName = 1024;
    public const int MaxLength_DevicePlatform = 512;
    public const int MaxLength_DeviceDescription = 1024 * 4;
    public const int MaxLength_Comment = 1024 * 4;

    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    [Required]
    [JsonIgnore]
    public long UserId { get; set; }

    [JsonIgnore]
    public Guid DeviceId { get; set; }

    public bool IsEnabled { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DeviceFlags Flags { get; set; }

    [MaxLength(MaxLength_DeviceName)]
    public string? Name { get; set; }

    [MaxLength(MaxLength_DeviceDescription)]
    public string? Description { get; set; }

    [MaxLength(MaxLength_Comment)]
    public string? Comment { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DeviceNotificationTypes NotificationsEnabled { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public IncidentTypes NotificationFilter_Incidents_MinLevel { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DeviceTypes DeviceType { get; set; }

    [MaxLength(MaxLength_DevicePlatform)]
    public string? DevicePlatform { get; set; }

    /// <summary>
    /// 64 characters is enough for any textual IPv4 or IPv6 address.
    /// </summary>
    [MaxLength(64)]
    public string? LastKnownIP { get; set; }

    public DateTime LastKnownLoginTimestamp { get; set; }

    public DateTime LastOnlinePingTimestamp { get; set; }

    /// <summary>
    /// Both tokens are JsonIgnored, so System.Text.Json output for a device omits them.
    /// </summary>
    [MaxLength(1024)]
    [JsonIgnore]
    public string? FirebaseRegistrationToken { get; set; }
    
    [MaxLength(512)]
    [JsonIgnore]
    public string? NotificationChannelToken { get; set; }


    [JsonIgnore]
    public User? User { get; set; }
}
