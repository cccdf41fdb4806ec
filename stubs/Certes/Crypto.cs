// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls: keys, the certificate signing request info and the PFX export. Certificates made
// here are SELF-SIGNED (see AcmeContext.cs), not publicly trusted.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Certes;

/// <summary>Key algorithms (stored by callers as their int value).</summary>
public enum KeyAlgorithm
{
    RS256 = 0,
    ES256 = 1,
    ES384 = 2,
    ES512 = 3,
}

/// <summary>A private key.</summary>
public interface IKey
{
    KeyAlgorithm Algorithm { get; }
    AsymmetricAlgorithm Native { get; }
}

internal sealed class Key : IKey
{
    public KeyAlgorithm Algorithm { get; init; }
    public AsymmetricAlgorithm Native { get; init; } = null!;
}

public static class KeyFactory
{
    public static IKey NewKey(KeyAlgorithm algorithm)
    {
        AsymmetricAlgorithm native = algorithm switch
        {
            KeyAlgorithm.RS256 => RSA.Create(2048),
            KeyAlgorithm.ES256 => ECDsa.Create(ECCurve.NamedCurves.nistP256),
            KeyAlgorithm.ES384 => ECDsa.Create(ECCurve.NamedCurves.nistP384),
            KeyAlgorithm.ES512 => ECDsa.Create(ECCurve.NamedCurves.nistP521),
            _ => throw new ArgumentOutOfRangeException(nameof(algorithm)),
        };
        return new Key { Algorithm = algorithm, Native = native };
    }
}

/// <summary>Subject fields of a certificate request.</summary>
public class CsrInfo
{
    public string? CommonName { get; set; }
    public string? Organization { get; set; }
    public string? CountryName { get; set; }
}

/// <summary>A certificate (here: self-signed) with the chain it came with (here: none).</summary>
public class CertificateChain
{
    internal CertificateChain(X509Certificate2 certificate)
    {
        Certificate = certificate;
    }

    internal X509Certificate2 Certificate { get; }

    public Pkcs.PfxBuilder ToPfx(IKey key)
    {
        return new Pkcs.PfxBuilder(Certificate, key);
    }
}
