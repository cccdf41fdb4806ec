/*
 * Updates a device chosen by its long Id with a new name, description, comment and notification
 * settings. It uses the same key strings the list entry uses for those fields.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.Update;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Id")]
    public long Id { get; set; }

    [Key("Name")]
    public string Name { get; set; }
    [Key("Description")]
    public string Description { get; set; }
    [Key("Comment")]
    public string Comment { get; set; }

    /// <summary>
    /// Both notification fields are enums sent as their numeric values. An unset instance sends
    /// each enum's zero value.
    /// </summary>
    [Key("NotificationsEnabled")]
    public DeviceNotificationTypes NotificationsEnabled { get; set; }
    [Key("NotificationFilter_Incidents_MinLevel")]
    public IncidentTypes NotificationFilter_Incidents_MinLevel { get; set; }
}
