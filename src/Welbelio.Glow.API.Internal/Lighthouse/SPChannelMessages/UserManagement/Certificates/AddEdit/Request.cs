/*
 * Carries one certificate to create or change, serialized as a MessagePack map keyed by each
 * property's own name. IsEdit is a flag sent alongside the numeric CertId, and the certificate
 * file itself travels as raw bytes.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.AddEdit;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("IsEdit")]
    public bool IsEdit { get; set; }
    [Key("CertId")]
    public long CertId { get; set; }
    [Key("Name")]
    public string Name { get; set; }
    [Key("Comment")]
    public string Comment { get; set; }
    [Key("CertificateType")]
    public CertificateTypes CertificateType { get; set; }
    [Key("Password")]
    public string Password { get; set; }
    [Key("Domains")]
    public string Domains { get; set; }
    [Key("IsLetsEncrypt")]
    public bool IsLetsEncrypt { get; set; }
    /// <summary>
    /// The key string keeps its underscore, "LE_Email", and a peer must match it exactly.
    /// </summary>
    [Key("LE_Email")]
    public string LE_Email { get; set; }

    /// <summary>
    /// Sent as a MessagePack binary value. Left null, it goes out as nil.
    /// </summary>
    [Key("FileData")]
    public byte[] FileData { get; set; }
}
