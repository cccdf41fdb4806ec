/*
 * Sets one device's state: Id selects the device and Enable gives the new value. On a new
 * instance, Enable defaults to false.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Device.EnableDisable;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Id")]
    public long Id { get; set; }
    [Key("Enable")]
    public bool Enable { get; set; }
}
