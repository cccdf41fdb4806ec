/*
 * Returns the outcome and a list of certificate summaries. Each entry is a nested CertificateInfo
 * carrying identity, audit and deployment fields, along with serial number, validity window,
 * issuer, subject and signature algorithm. The outer object and every entry both encode as
 * MessagePack maps keyed by property name, so fields are matched by key rather than by position.
 * Certificates is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
    [Key("Certificates")]
    public List<CertificateInfo> Certificates { get; set; }

    /// <summary>
    /// A nested plain class that needs its own MessagePackObject attribute so that the list
    /// elements can be serialized.
    /// </summary>
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CertificateInfo
    {
        [Key("Id")]
        public long Id { get; set; }
        [Key("Name")]
        public string Name { get; set; }
        [Key("CertificateType")]
        public CertificateTypes CertificateType { get; set; }
        [Key("LastUpdate")]
        public DateTime LastUpdate { get; set; }
        [Key("Fingerprint")]
        public string Fingerprint { get; set; }
        [Key("LE_Email")]
        public string LE_Email { get; set; }
        /// <summary>
        /// Unsigned, so it spans 0 to 4294967295 and cannot go negative. A new entry reads 0.
        /// </summary>
        [Key("DeploymentVersion")]
        public uint DeploymentVersion { get; set; }
        [Key("Comment")]
        public string Comment { get; set; }
        [Key("Domains")]
        public string Domains { get; set; }
        [Key("AddedBy")]
        public string AddedBy { get; set; }
        [Key("ModifiedBy")]
        public string ModifiedBy { get; set; }
        [Key("Description")]
        public string Description { get; set; }
        [Key("SerialNumber")]
        public string SerialNumber { get; set; }
        /// <summary>
        /// NotBefore and NotAfter bound the validity period. Both are DateTime.MinValue when unset,
        /// so an unfilled entry shows the earliest possible date.
        /// </summary>
        [Key("NotBefore")]
        public DateTime NotBefore { get; set; }
        [Key("NotAfter")]
        public DateTime NotAfter { get; set; }
        [Key("IssuerName")]
        public string IssuerName { get; set; }
        [Key("SubjectName")]
        public string SubjectName { get; set; }
        [Key("SignatureAlgorithm")]
        public string SignatureAlgorithm { get; set; }
    }
}
