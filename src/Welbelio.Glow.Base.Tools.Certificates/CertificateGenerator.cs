/*
 * Builds a self-signed RSA certificate meant for TLS server use. Generate fixes a validity window
 * and passes it to CreateCertificate, which assembles the name and the extensions.
 * CreateSelfSignedCertificate then signs a request with a new key from CreateKeyMaterial. One
 * distinguished name serves as both subject and issuer, so the issuer argument becomes the
 * certificate's common name, and the domain list only feeds the subject alternative names.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Welbelio.Glow.Base.Tools.Certificates;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class CertificateGenerator
{
    /// <summary>
    /// Key size requested for every generated certificate. CreateKeyMaterial refuses any key that
    /// comes back smaller than this.
    /// </summary>
    public const int RSAMinimumKeySizeInBits = 2048;

    private const string ServerAuthenticationEnhancedKeyUsageOid         = "1.3.6.1.5.5.7.3.1";
    private const string ServerAuthenticationEnhancedKeyUsageOidFriendlyName = "Server Authentication";

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static X509Certificate2 Generate(string domain, string issuer, string friendlyName)
    {
        // The window starts one year before now, so the certificate is already valid on machines
        // whose clocks lag behind. It ends ten years from now.
        return CreateCertificate(domain,
                                 issuer,
                                 friendlyName,
                                 DateTime.UtcNow.Subtract(TimeSpan.FromDays(365)),
                                 DateTime.UtcNow.AddYears(10));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static X509Certificate2 CreateCertificate(string domain, string issuer, string friendlyName, DateTimeOffset notBefore, DateTimeOffset notAfter)
    {
        var issuerName = new X500DistinguishedName($"CN={issuer}");

        var alternativeNameBuilder = new SubjectAlternativeNameBuilder();
        // Domain is a comma-separated list. For example, "localhost, api.test" yields two entries,
        // and each is trimmed before it is added as a DNS name. Empty pieces, such as one after a
        // trailing comma, are dropped by RemoveEmptyEntries.
        foreach (var dn in domain.Split(",", StringSplitOptions.RemoveEmptyEntries))
            alternativeNameBuilder.AddDnsName(dn?.Trim());

        var x509extensions = new List<X509Extension>();
        var keyUsage =
                new X509KeyUsageExtension(X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.DigitalSignature,
                                          critical: true);
        var enhancedKeyUsage = new X509EnhancedKeyUsageExtension(new OidCollection
                                                                         {
                                                                                 new Oid(ServerAuthenticationEnhancedKeyUsageOid, ServerAuthenticationEnhancedKeyUsageOidFriendlyName)
                                                                         },
                                                                 critical: true);

        // Marks the certificate as an end entity rather than a certificate authority, with no path
        // length constraint.
        var basicConstraints = new X509BasicConstraintsExtension(false, false, 0, critical: true);

        x509extensions.Add(basicConstraints);
        x509extensions.Add(keyUsage);
        x509extensions.Add(enhancedKeyUsage);
        // Every extension here is marked critical, including the subject alternative names. Under
        // X.509 rules, a client that cannot process one of them must reject the certificate.
        x509extensions.Add(alternativeNameBuilder.Build(true));

        var cert = CreateSelfSignedCertificate(issuerName, x509extensions, notBefore, notAfter);
        // FriendlyName can only be set on Windows; on other platforms its setter throws, so it is
        // skipped there.
        if (EnvironmentEx.IsRunningOnWindows)
            cert.FriendlyName = friendlyName;

        return cert;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static X509Certificate2 CreateSelfSignedCertificate(X500DistinguishedName              subject,
                                                                IEnumerable<X509Extension>         extensions,
                                                                DateTimeOffset                     notBefore,
                                                                DateTimeOffset                     notAfter)
    {
        using var key = CreateKeyMaterial(RSAMinimumKeySizeInBits);

        // Signs with SHA-256 and PKCS#1 v1.5 padding. CreateSelfSigned signs with this same key,
        // which makes the subject name its own issuer.
        var request = new CertificateRequest(subject,
                                             key,
                                             HashAlgorithmName.SHA256,
                                             RSASignaturePadding.Pkcs1);

        foreach (var extension in extensions)
            request.CertificateExtensions.Add(extension);

        return request.CreateSelfSigned(notBefore, notAfter);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static RSA CreateKeyMaterial(int minimumKeySize)
    {
        var rsa = RSA.Create(minimumKeySize);
        // Guards against a provider returning a key shorter than requested. A larger key is
        // accepted.
        if (rsa.KeySize < minimumKeySize)
            throw new InvalidOperationException($"Failed to create a key with a size of {minimumKeySize} bits");

        return rsa;
    }
}
