using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.WebUI.Middleware;
using Xunit;
using Certificates = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates;
using LRegistry = Welbelio.Glow.Lighthouse.Registry;
using static Lighthouse.Tests.BlazeTests;

namespace Lighthouse.Tests;

/// <summary>
/// A new Let's Encrypt certificate asked for on Blaze's Add SSL Certificate page (its view model,
/// Let's Encrypt tab) against the fixture's Lighthouse, issued through the Certes stand-in.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class LetsEncryptCertificateTests(LighthouseFixture fx)
{
    [Fact]
    public async Task NewLetsEncryptCertificate_IsIssued()
    {
        // the http-01 challenge is fetched from port 80 of the domain, answered as the web UI answers it
        var web = WebApplication.CreateSlimBuilder();
        web.WebHost.UseUrls("http://localhost:80");
        await using var app = web.Build();
        app.UseMiddleware<AcmeChallengeAnswerer>();
        await app.StartAsync();

        var page = new TestPage(); // the terms of service prompt is accepted
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);
        var name = "le" + Guid.NewGuid().ToString("N")[..8];
        var add = new Certificates.AddEditCertificateViewModel(page, manager, true, null) { CertName = name, CertDomains = "localhost", LE_Email = "admin@test.local" };
        Assert.True(await add.btn_Save_Click(1, _ => { }), string.Join(" / ", page.Errors));

        await using var db = LRegistry.DB_Master.GetDB();
        var cert = await db.Certificates.AsNoTracking().SingleAsync(c => c.Name == name);
        Assert.Equal((true, "localhost", "CN=localhost"), (cert.IsLetsEncrypt, cert.Domains, cert.SubjectName));
        Assert.True(cert.NotAfter > DateTime.UtcNow.AddDays(80));
    }
}
