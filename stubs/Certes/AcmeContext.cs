// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls. The certificate authority is an outside server this stand-in does not use for
// anything: TermsOfService names Let's Encrypt's terms page without reading the authority's
// directory, an order is kept locally, each
// http-01 challenge is checked by fetching http://<domain>/.well-known/acme-challenge/<token> as the
// authority would, and the "issued" certificate is SELF-SIGNED for the asked domains. It is NOT a
// publicly trusted certificate.

namespace Certes;

/// <summary>
/// The ACME account context of one certificate authority, found by its directory URL.
/// </summary>
public interface IAcmeContext
{
    /// <summary>
    /// The URL of the authority's terms of service (the authority's directory is not read).
    /// </summary>
    Task<Uri?> TermsOfService();

    /// <summary>Makes the (local) account for this context.</summary>
    Task<Acme.IAccountContext> NewAccount(string email, bool termsOfServiceAgreed);

    /// <summary>Starts a (local) order for the given domain names.</summary>
    Task<Acme.IOrderContext> NewOrder(IList<string> identifiers);
}

public class AcmeContext : IAcmeContext
{
    private readonly Uri directoryUri;
    private Acme.AccountContext? account;

    public AcmeContext(Uri directoryUri)
    {
        this.directoryUri = directoryUri;
    }

    public Task<Uri?> TermsOfService()
        => Task.FromResult<Uri?>(new Uri("https://letsencrypt.org/repository/"));

    public Task<Acme.IAccountContext> NewAccount(string email, bool termsOfServiceAgreed)
    {
        if (!termsOfServiceAgreed)
            throw new InvalidOperationException("The terms of service must be agreed to.");
        account = new Acme.AccountContext(email, KeyFactory.NewKey(KeyAlgorithm.ES256));
        return Task.FromResult<Acme.IAccountContext>(account);
    }

    public Task<Acme.IOrderContext> NewOrder(IList<string> identifiers)
    {
        if (account == null)
            throw new InvalidOperationException("NewAccount must be called before NewOrder.");
        if (identifiers == null || identifiers.Count == 0)
            throw new ArgumentException("At least one domain is needed", nameof(identifiers));
        return Task.FromResult<Acme.IOrderContext>(new Acme.OrderContext(account, identifiers.ToList()));
    }
}
