/*
 * Describes a key to add as three strings: KeyName, PublicKey and Comment. Each is written to
 * MessagePack under its own name as the map key, and an unset string goes out as nil.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Add;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("KeyName")]
    public string KeyName { get; set; }
    [Key("PublicKey")]
    public string PublicKey { get; set; }
    [Key("Comment")]
    public string Comment { get; set; }
}
