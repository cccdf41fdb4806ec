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

/// <summary>Program's certificate refresh pass renewing Let's Encrypt certificates through the Certes stand-in.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class CertificateRenewalTests(LighthouseFixture fx)
{
    [Fact]
    public async Task Expired_lets_encrypt_certificate_is_renewed()
    {
        await using var app = await StartChallengeAnswererAsync();
        var cert = await AddCertificateAsync(true, DateTime.UtcNow.AddDays(-1));

        var renewed = await RunPassAsync(cert);
        Assert.NotEqual("expired", renewed!.Fingerprint);
        Assert.True(renewed.NotAfter > DateTime.UtcNow.AddDays(80));
        using var x509 = X509CertificateLoader.LoadPkcs12(renewed.FileData!, "pw");
        Assert.True(x509.HasPrivateKey);
        Assert.Equal(renewed.Fingerprint, x509.Thumbprint);
    }

    [Fact]
    public async Task Lets_encrypt_certificate_expiring_within_30_days_is_renewed_but_an_uploaded_one_is_not()
    {
        await using var app = await StartChallengeAnswererAsync();
        var uploaded = await AddCertificateAsync(false, DateTime.UtcNow.AddDays(10));
        var cert = await AddCertificateAsync(true, DateTime.UtcNow.AddDays(10));

        Assert.NotEqual("expired", (await RunPassAsync(cert))!.Fingerprint);
        await using var db = Registry.DB_Master.GetDB();
        Assert.Equal("expired", (await db.Certificates.AsNoTracking().SingleAsync(c => c.Id == uploaded.Id)).Fingerprint);
    }

    // the http-01 challenge is fetched from port 80 of the domain, answered as the web UI answers it
    static async Task<WebApplication> StartChallengeAnswererAsync()
    {
        var web = WebApplication.CreateSlimBuilder();
        web.WebHost.UseUrls("http://localhost:80");
        var app = web.Build();
        app.UseMiddleware<AcmeChallengeAnswerer>();
        await app.StartAsync();
        return app;
    }

    static async Task<Certificate> AddCertificateAsync(bool isLetsEncrypt, DateTime notAfter)
    {
        var cert = new Certificate
        {
            Name = "renew" + Guid.NewGuid().ToString("N")[..8], Domains = "localhost", IsLetsEncrypt = isLetsEncrypt, Password = "pw",
            LetsEncrypt_RegisteredEmail = isLetsEncrypt ? "admin@test.local" : null, LetsEncrypt_KeyAlgorithm = Certes.KeyAlgorithm.ES256,
            Fingerprint = "expired", NotAfter = notAfter, LastUpdate = DateTime.UtcNow.AddDays(-90),
        };
        await using var db = Registry.DB_Master.GetDB();
        db.Certificates.Add(cert);
        await db.SaveChangesAsync();
        return cert;
    }

    // one pass of the certificate timer, waiting until it has renewed cert (or 60 s)
    static async Task<Certificate?> RunPassAsync(Certificate cert)
    {
        typeof(LProgram).GetMethod("certRefreshHandler", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [null]);
        Certificate? renewed = null;
        for (var i = 0; i < 120 && renewed?.Fingerprint is null or "expired"; i++)
        {
            await Task.Delay(500);
            await using var db = Registry.DB_Master.GetDB();
            renewed = await db.Certificates.AsNoTracking().SingleAsync(c => c.Id == cert.Id);
        }
        return renewed;
    }
}
