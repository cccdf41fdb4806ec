/*
 * Returns the outcome and a list of DeviceInfo entries. Each entry gives a device's numeric Id and
 * Guid DeviceId, its online and enabled flags, descriptive text, notification settings, type and
 * platform, and last login details. Entries encode as MessagePack maps keyed by property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.List;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
    [Key("Devices")]
    public List<DeviceInfo> Devices { get; set; }

    /// <summary>
    /// Carries its own MessagePackObject attribute so list elements can be serialized. It uses the
    /// same key strings and types as the device update request for Name, Description, Comment and
    /// the two notification settings.
    /// </summary>
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DeviceInfo
    {
        [Key("Id")]
        public long Id { get; set; }
        /// <summary>
        /// Each device has two identifiers: Id is a long and DeviceId is a Guid. The delete,
        /// enable/disable and update requests all take the long Id.
        /// </summary>
        [Key("DeviceId")]
        public Guid DeviceId { get; set; }
        [Key("IsOnline")]
        public bool IsOnline { get; set; }

        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }

        [Key("Name")]
        public string Name { get; set; }
        [Key("Description")]
        public string Description { get; set; }
        [Key("Comment")]
        public string Comment { get; set; }

        [Key("NotificationsEnabled")]
        public DeviceNotificationTypes NotificationsEnabled { get; set; }
        [Key("NotificationFilter_Incidents_MinLevel")]
        public IncidentTypes NotificationFilter_Incidents_MinLevel { get; set; }

        [Key("DeviceType")]
        public DeviceTypes DeviceType { get; set; }
        [Key("DevicePlatform")]
        public string DevicePlatform { get; set; }

        [Key("LastKnownIP")]
        public string LastKnownIP { get; set; }
        /// <summary>
        /// When unset it is DateTime.MinValue, and LastKnownIP stays null.
        /// </summary>
        [Key("LastKnownLoginTimestamp")]
        public DateTime LastKnownLoginTimestamp { get; set; }
    }
}
