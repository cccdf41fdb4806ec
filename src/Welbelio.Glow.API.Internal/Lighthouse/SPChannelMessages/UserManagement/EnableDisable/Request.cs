/*
 * Carries both a numeric Id and a Username for the target user, plus NewState. Both identifiers
 * are sent together, and NewState defaults to false.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Id")]
    public long Id { get; set; } 
    [Key("Username")]
    public string Username { get; set; }

    [Key("NewState")]
    public bool NewState { get; set; }
}
