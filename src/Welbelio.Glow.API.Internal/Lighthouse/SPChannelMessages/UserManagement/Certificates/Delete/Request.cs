/*
 * Identifies the certificate to delete only by its Name string, unlike Get, which uses a numeric
 * Id.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Delete;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Name")]
    public string Name { get; set; }
}
