/*
 * Returns the outcome plus the certificate as raw bytes in Certificate, with a Password string
 * beside it. Both stay null, and are sent as nil, unless they are set.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.Get;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
    [Key("Certificate")]
    public byte[] Certificate { get; set; }
    [Key("Password")]
    public string Password { get; set; }
}
