using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.WebUI.Middleware;
using Xunit;
using LProgram = Welbelio.Glow.Lighthouse.Program;

namespace Lighthouse.Tests;

/// <summary>Program's certificate refresh pass renewing an expired Let's Encrypt certificate through the Certes stand-in.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class CertificateRenewalTests(LighthouseFixture fx)
{
    [Fact]
    public async Task Expired_lets_encrypt_certificate_is_renewed()
    {
        // the http-01 challenge is fetched from port 80 of the domain, answered as the web UI answers it
        var web = WebApplication.CreateSlimBuilder();
        web.WebHost.UseUrls("http://localhost:80");
        await using var app = web.Build();
        app.UseMiddleware<AcmeChallengeAnswerer>();
        await app.StartAsync();

        var cert = new Certificate
        {
            Name = "renew" + Guid.NewGuid().ToString("N")[..8], Domains = "localhost", IsLetsEncrypt = true, Password = "pw",
            LetsEncrypt_RegisteredEmail = "admin@test.local", LetsEncrypt_KeyAlgorithm = Certes.KeyAlgorithm.ES256,
            Fingerprint = "expired", NotAfter = DateTime.UtcNow.AddDays(-1), LastUpdate = DateTime.UtcNow.AddDays(-90),
        };
        await using (var db = Registry.DB_Master.GetDB())
        {
            db.Certificates.Add(cert);
            await db.SaveChangesAsync();
        }

        // one pass of the certificate timer
        typeof(LProgram).GetMethod("certRefreshHandler", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [null]);
        Certificate? renewed = null;
        for (var i = 0; i < 120 && renewed?.Fingerprint is null or "expired"; i++)
        {
            await Task.Delay(500);
            await using var db = Registry.DB_Master.GetDB();
            renewed = await db.Certificates.AsNoTracking().SingleAsync(c => c.Id == cert.Id);
        }
        Assert.NotEqual("expired", renewed!.Fingerprint);
        Assert.True(renewed.NotAfter > DateTime.UtcNow.AddDays(80));
        using var x509 = X509CertificateLoader.LoadPkcs12(renewed.FileData!, "pw");
        Assert.True(x509.HasPrivateKey);
        Assert.Equal(renewed.Fingerprint, x509.Thumbprint);
    }
}
