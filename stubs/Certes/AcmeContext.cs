// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls. The certificate authority is an outside server this stand-in does not use for
// issuing: TermsOfService reads the authority's directory, but an order is kept locally, each
// http-01 challenge is checked by fetching http://<domain>/.well-known/acme-challenge/<token> as the
// authority would, and the "issued" certificate is SELF-SIGNED for the asked domains. It is NOT a
// publicly trusted certificate.
using System.Text.Json;

namespace Certes;

/// <summary>
/// The ACME account context of one certificate authority, found by its directory URL.
/// </summary>
public interface IAcmeContext
{
    /// <summary>
    /// The URL of the authority's terms of service, read from its directory (meta.termsOfService);
    /// null when the directory names none.
    /// </summary>
    Task<Uri?> TermsOfService();

    /// <summary>Makes the (local) account for this context.</summary>
    Task<Acme.IAccountContext> NewAccount(string email, bool termsOfServiceAgreed);

    /// <summary>Starts a (local) order for the given domain names.</summary>
    Task<Acme.IOrderContext> NewOrder(IList<string> identifiers);
}

public class AcmeContext : IAcmeContext
{
    private static readonly HttpClient http = new() { Timeout = TimeSpan.FromSeconds(30) };

    private readonly Uri directoryUri;
    private Acme.AccountContext? account;

    public AcmeContext(Uri directoryUri)
    {
        this.directoryUri = directoryUri;
    }

    public async Task<Uri?> TermsOfService()
    {
        using var stream = await http.GetStreamAsync(directoryUri);
        using var directory = await JsonDocument.ParseAsync(stream);
        if (directory.RootElement.TryGetProperty("meta", out var meta)
            && meta.TryGetProperty("termsOfService", out var tos)
            && tos.ValueKind == JsonValueKind.String)
            return new Uri(tos.GetString()!);
        return null;
    }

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
