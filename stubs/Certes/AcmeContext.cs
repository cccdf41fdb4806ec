// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls. It talks to the real ACME server given to it; it issues no certificates itself.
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
}

public class AcmeContext : IAcmeContext
{
    private static readonly HttpClient http = new() { Timeout = TimeSpan.FromSeconds(30) };

    private readonly Uri directoryUri;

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
}
