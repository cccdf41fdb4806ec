/*
 * Asks for one certificate by its numeric Id, a long that stays zero when left unset.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Id")]
    public long Id { get; set; }
}
