/*
 * Holds per-domain TLS settings and turns the stored PKCS#12 bytes and password into a loaded
 * certificate plus an SslStream certificate context. The serializable properties describe the
 * certificate and the HSTS flag, while the loaded certificate, the context and the disposal flag
 * are kept out of JSON. LoadCertificate has to run before the context is used, and Dispose or the
 * finalizer releases the certificate.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;
using System.Threading;

using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Prism;

public sealed class DomainInfo : IDisposable, IEquatable<DomainInfo>
{
    [JsonIgnore]
    public X509Certificate2? Certificate;
    /// <summary>
    /// A negative id, such as the default -1, means no certificate is configured, and
    /// LoadCertificate then returns without touching the current certificate.
    /// </summary>
    public long CertificateId { get; set; } = -1;
    public bool StrictTransportSecurity { get; set; }
    public uint CertificateDeploymentVersion { get; set; }
    public CertificateTypes CertificateType { get; set; }
    public string? CertificatePassword { get; set; }
    public byte[]? CertificateFileData { get; set; }
    public string? DefaultService { get; set; }

    [JsonIgnore]
    public SslStreamCertificateContext? SSLCertificateContext;

    public void LoadCertificate()
    {
        if (CertificateId < 0 || CertificateType == CertificateTypes.None)
        {
            return;
        }

        if (CertificateType == CertificateTypes.X509)
        {
            try
            {
                // Takes out and releases any previously loaded certificate before loading the new
                // one, so repeated calls do not pile up key handles; errors from disposing it are
                // ignored.
                Interlocked.Exchange(ref Certificate, null)?.Dispose();
            }
            catch { }
            // A null password is passed to the PKCS#12 loader as an empty string.
            var cert = Certificate = X509CertificateLoader.LoadPkcs12(CertificateFileData, CertificatePassword ?? string.Empty, X509KeyStorageFlags.DefaultKeySet, null);
            if (cert != null)
                SSLCertificateContext = SslStreamCertificateContext.Create(cert, null);
            if (cert != null)
            {
                try
                {
                    using var rsa = cert.GetRSAPrivateKey();
                    if (rsa?.SignatureAlgorithm == "null")
                        ConsoleEx.WriteLine("null SignatureAlgorithm detected");
                }
                catch { }
            }

        }
        else
        {
            // Reached for any certificate type other than None or X509.
            throw new Exception("Unknown certificate type");
        }
    }

    public override bool Equals(object? obj)
    {
        return obj is DomainInfo info && this.Equals(info);
    }

    public override int GetHashCode()
    {
        // Hashes the same seven members that Equals compares.
        return HashCode.Combine(CertificateId, CertificateDeploymentVersion, CertificateType, CertificatePassword, CertificateFileData, StrictTransportSecurity, DefaultService);
    }

    public bool Equals([System.Diagnostics.CodeAnalysis.AllowNull] DomainInfo other)
    {
        if (other == null)
            return false;
        return CertificateId == other.CertificateId && CertificateDeploymentVersion == other.CertificateDeploymentVersion && CertificateType == other.CertificateType
            && CertificatePassword == other.CertificatePassword && CertificateFileData == other.CertificateFileData && StrictTransportSecurity == other.StrictTransportSecurity
            && DefaultService == other.DefaultService;
    }

    [JsonIgnore]
    private bool isDisposed;

    public void Dispose()
    {
        // The flag is checked and set under the lock, so only the first of several concurrent
        // Dispose calls goes on to release resources.
        lock (this)
        {
            if (isDisposed)
            {
                return;
            }

            isDisposed = true;
        }

        GC.SuppressFinalize(this);

        SSLCertificateContext = null;

        try
        {
            // The atomic exchange hands the certificate to one caller only, so it is disposed once
            // even if two threads get here.
            Interlocked.Exchange(ref Certificate, null)?.Dispose();
        }
        catch { }
    }

    ~DomainInfo()
    {
        try
        {
            // Does nothing more when Dispose has already run.
            if (!isDisposed)
            {
                Dispose();
            }
        }
        catch
        {
        }
    }
}
