/*
 * Names the key to delete by KeyName and PublicKey. These are the same key strings the add request
 * uses, so both messages encode these fields alike.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Delete;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("KeyName")]
    public string KeyName { get; set; }
    [Key("PublicKey")]
    public string PublicKey { get; set; }
}
