using Welbelio;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.Prism;
using Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.Maintenance;
using Xunit;

namespace Prism.Tests;

/// <summary>
/// The maintenance cookie: /$glow$/maintenance/cookie/set takes a token (MaintenanceCookieTokenData,
/// MessagePack, RSA-encrypted with the space's public key, base64) and sets the cookie;
/// VerifyCookie then lets that cookie through and refuses a tampered one.
/// </summary>
[Collection("Prism")]
public sealed class MaintenanceCookieTests
{
    static QuantumSpaceInfo NewSpaceInMaintenance(long id, string host)
    {
        var qs = PrismEnv.NewQuantumSpace(id, host);
        RSA.GenerateKeyPair(RSA.KeySizes.RSA_2048, out byte[] pub, out byte[] priv);
        qs.RSA_PublicKey = pub;
        qs.RSA_PrivateKey = priv;
        qs.IsInMaintenance = true;
        return qs;
    }

    static string MakeToken(QuantumSpaceInfo qs, long qspaceId, DateTimeOffset expiresAt)
    {
        var data = new MaintenanceCookieTokenData { Nonce = 12345, qspace = qspaceId, ExpiresAt = expiresAt };
        return Convert.ToBase64String(RSA.RSAEncrypt(qs.RSA_PublicKey, data.ToMsgPack()));
    }

    static async Task<(int status, string? cookie)> SetCookie(string host, string token)
    {
        var ctx = PrismEnv.NewContext(host, "/$glow$/maintenance/cookie/set", "10.9.9.9", "GET",
            "?token=" + Uri.EscapeDataString(token));
        await MaintenanceCookieMiddleware.InvokeAsync(ctx, _ => Task.CompletedTask);
        string? cookie = null;
        foreach (var sc in ctx.Response.Headers.SetCookie)
        {
            var prefix = MaintenanceCookieMiddleware.CookieName + "=";
            if (sc != null && sc.StartsWith(prefix, StringComparison.Ordinal))
                cookie = Uri.UnescapeDataString(sc.Substring(prefix.Length).Split(';')[0]);
        }
        return (ctx.Response.StatusCode, cookie);
    }

    static string Tamper(string base64)
    {
        var bytes = Convert.FromBase64String(base64);
        bytes[bytes.Length / 2] ^= 0x5A;
        return Convert.ToBase64String(bytes);
    }

    [Fact]
    public async Task Valid_token_sets_a_cookie_that_verifies()
    {
        var qs = NewSpaceInMaintenance(7201, "maint1.test");
        var (status, cookie) = await SetCookie("maint1.test", MakeToken(qs, qs.Id, DateTimeOffset.UtcNow.AddMinutes(10)));

        Assert.Equal(200, status);
        Assert.NotNull(cookie);
        Assert.True(MaintenanceCookieMiddleware.VerifyCookie(qs, cookie));
    }

    [Fact]
    public async Task Tampered_cookie_is_refused()
    {
        var qs = NewSpaceInMaintenance(7202, "maint2.test");
        var (_, cookie) = await SetCookie("maint2.test", MakeToken(qs, qs.Id, DateTimeOffset.UtcNow.AddMinutes(10)));
        Assert.NotNull(cookie);

        Assert.False(MaintenanceCookieMiddleware.VerifyCookie(qs, Tamper(cookie!)));
        Assert.False(MaintenanceCookieMiddleware.VerifyCookie(qs, "not-a-cookie"));
        // a cookie of another space (other keys) is refused too
        var other = NewSpaceInMaintenance(7203, "maint3.test");
        Assert.False(MaintenanceCookieMiddleware.VerifyCookie(other, cookie));
    }

    [Fact]
    public async Task Tampered_expired_or_foreign_tokens_set_no_cookie()
    {
        var qs = NewSpaceInMaintenance(7204, "maint4.test");

        var tampered = await SetCookie("maint4.test", Tamper(MakeToken(qs, qs.Id, DateTimeOffset.UtcNow.AddMinutes(10))));
        Assert.Null(tampered.cookie);
        Assert.NotEqual(200, tampered.status);

        var expired = await SetCookie("maint4.test", MakeToken(qs, qs.Id, DateTimeOffset.UtcNow.AddMinutes(-1)));
        Assert.Null(expired.cookie);
        Assert.Equal(406, expired.status);

        var foreign = await SetCookie("maint4.test", MakeToken(qs, qs.Id + 1, DateTimeOffset.UtcNow.AddMinutes(10)));
        Assert.Null(foreign.cookie);
        Assert.Equal(406, foreign.status);
    }
}
