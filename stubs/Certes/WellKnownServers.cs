// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls: the directory URLs of the well-known ACME servers.
namespace Certes.Acme;

public static class WellKnownServers
{
    /// <summary>Let's Encrypt production (ACME v2) directory.</summary>
    public static Uri LetsEncryptV2 { get; } = new("https://acme-v02.api.letsencrypt.org/directory");
}
