using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;
using Certificates = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates;
using Components = Welbelio.Glow.Base.Blaze.ViewModels.Components;
using static Lighthouse.Tests.BlazeTests;

namespace Lighthouse.Tests;

/// <summary>
/// A PFX certificate added and then replaced by one with another NotBefore on Blaze's certificate
/// page (its view model); Blaze's timeline viewer shows the renewal with the certificate's domains.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class CertificateTimelineTests(LighthouseFixture fx)
{
    [Fact]
    public async Task RenewedCertificate_TimelineShowsItsDomains()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);
        var name = "renew" + Guid.NewGuid().ToString("N")[..8];
        const string domain = "renew.example.com";

        // a self-signed PFX as a user would upload it, picked as the page picks a file
        async Task pick(Certificates.AddEditCertificateViewModel vm, int daysBack)
        {
            using var rsa = RSA.Create(2048);
            var req = new CertificateRequest("CN=" + domain, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName(domain);
            req.CertificateExtensions.Add(san.Build());
            using var selfSigned = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-daysBack), DateTimeOffset.UtcNow.AddDays(30));
            var pfx = selfSigned.Export(X509ContentType.Pfx, "pw");
            await vm.SelectPfxFile(name + ".pfx", X509CertificateLoader.LoadPkcs12(pfx, "pw"), pfx, "pw");
        }

        var add = new Certificates.AddEditCertificateViewModel(page, manager, true, null);
        await pick(add, 1);
        Assert.True(await add.btn_Save_Click(0, _ => { }), string.Join(" / ", page.Errors));

        // the edit loads a PFX whose NotBefore differs: a renewal
        var list = new Certificates.MainViewModel(page, manager);
        await list.UpdateCertificates();
        var edit = new Certificates.AddEditCertificateViewModel(page, manager, false, list.Certificates.Single(c => c.Model.Name == name).Model.Id);
        await edit.Load();
        await pick(edit, 2);
        Assert.True(await edit.btn_Save_Click(0, _ => { }), string.Join(" / ", page.Errors));

        // an admin's timeline, neither space nor user filtered
        var timeline = new Components.TimelineViewerViewModel(page, manager) { QuantumSpaceId = null, UserId = null, EventBatchSize = 500 };
        await timeline.Reload();
        var renewed = Assert.Single(timeline.Items_Filtered, e => e.Text!.StartsWith($"Certificate {name} "));
        Assert.Equal($"Certificate {name} has been Renewed (domains {domain})", renewed.Text);
    }
}
