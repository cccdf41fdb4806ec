using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Xunit;
using LighthouseHelpers = Welbelio.Glow.API.Internal.Lighthouse.Helpers;

namespace Base.Tests;

/// <summary>Hologram encryption and login password hashing.</summary>
public class SecretsTests
{
    static SecretsTests() => Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

    [Fact]
    public async Task Hologram_encrypted_with_the_generated_password_opens_only_with_it()
    {
        // the password as the Lighthouse derives it from its entity type and seed
        var password = HologramHelpers.GeneratePassword("Lighthouse", "seed-1");
        Assert.Equal(32, password.Length);
        Assert.Equal(password, HologramHelpers.GeneratePassword("Lighthouse", "seed-1"));
        var other = HologramHelpers.GeneratePassword("Lighthouse", "seed-2");
        Assert.NotEqual(password, other);

        var holo = new Hologram { DeploymentId = 42, DeploymentVersion = 3, QuantumSpaceName = "space", Description = "test", Services = [] };
        var blob = HologramTools.Serialize(holo, true, password);
        Assert.NotNull(blob);

        var opened = await HologramTools.DeserializeAsync(blob!, password);
        Assert.NotNull(opened);
        Assert.Equal((42L, 3UL, "space", "test"), (opened!.DeploymentId, opened.DeploymentVersion, opened.QuantumSpaceName, opened.Description));

        Assert.Null(await HologramTools.DeserializeAsync(blob!, other));
        Assert.Null(await HologramTools.DeserializeAsync(blob!, null));
    }

    [Fact]
    public void Login_password_hash_phases_match_for_the_same_password_only()
    {
        // the client sends phase 1; phase 2 over it gives the stored full hash
        var phase1 = LighthouseHelpers.PasswordHashPhase1("S3cret!pass");
        Assert.Equal(phase1, LighthouseHelpers.PasswordHashPhase1(" S3cret!pass "));
        var full = LighthouseHelpers.PasswordHashPhase2(phase1);
        Assert.Equal(LighthouseHelpers.PasswordHash("S3cret!pass"), full);

        Assert.NotEqual(phase1, LighthouseHelpers.PasswordHashPhase1("S3cret!pasS"));
        Assert.NotEqual(full, LighthouseHelpers.PasswordHashPhase2(LighthouseHelpers.PasswordHashPhase1("S3cret!pasS")));
        Assert.Null(LighthouseHelpers.PasswordHashPhase1(" "));
    }
}
