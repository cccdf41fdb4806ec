namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// A certificate's id and expiry, as the certificate refresh reads them.
/// </summary>
public sealed record CertificateExpiryEntry<TId, TNotAfter>(TId Id, TNotAfter NotAfter);

/// <summary>
/// A certificate together with the domains that use it.
/// </summary>
public sealed record CertificateWithDomains<TCertificate, TDomains>(TCertificate Certificate, TDomains QuantumSpaceDomains);
