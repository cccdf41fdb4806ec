using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Blaze;
using Xunit;
using Account = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account;
using AdminUsers = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using Certificates = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates;
using Entities = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;
using Manage = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Manage;
using Login = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using static Lighthouse.Tests.BlazeTests;

namespace Lighthouse.Tests;

/// <summary>
/// Blaze's admin console against the fixture's Lighthouse, through the view models its pages use:
/// a connection profile edited from the login page (the app in headless Chromium), the account edit, a certificate's edit, MaLi settings read back, the Lighthouse entity page's
/// GetInfo over a Blaze tunnel, and the master password of Blaze's own database.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class AdminConsoleTests
{
    readonly LighthouseFixture fx;

    public AdminConsoleTests(LighthouseFixture fx) => this.fx = fx;

    /// <summary>A user who is not an administrator loads and saves their own account.</summary>
    [Fact]
    public async Task AccountEdit_SavesNameAndEmail()
    {
        var page = new TestPage();
        var admin = new AdminUsers.AddViewModel(page, await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword));
        await admin.LoadAsync();
        admin.UserName = "u" + Guid.NewGuid().ToString("N")[..10];
        admin.Name = "Plain User";
        admin.Password1 = admin.Password2 = "Plain-Pass-1234";
        Assert.True(await admin.btn_Save_Click(0), string.Join(" / ", page.Errors));

        var manager = await loginAsync(admin.UserName, admin.Password1);
        Assert.Equal("User", Registry.ConnectionInfo.UserRole);
        var edit = new Account.EditViewModel(page, manager, Registry.UserId!.Value);
        await edit.Load();
        Assert.Equal((admin.UserName, "Plain User"), (edit.UserName, edit.Name));
        edit.Name = "Edited Name";
        edit.Email = "edited@example.com";
        Assert.True(await edit.btn_Save_Click(), string.Join(" / ", page.Errors));

        var reloaded = new Account.EditViewModel(page, manager, Registry.UserId!.Value);
        await reloaded.Load();
        Assert.Equal(("Edited Name", "edited@example.com"), (reloaded.Name, reloaded.Email));
    }

    [Fact]
    public async Task CertificateEdit_KeepsThePfxAndShowsCommentAndDomains()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=edit.example.com", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var selfSigned = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        var pfx = selfSigned.Export(X509ContentType.Pkcs12, "");
        var name = "cert" + Guid.NewGuid().ToString("N")[..8];

        var add = new Certificates.AddEditCertificateViewModel(page, manager, true, null);
        await add.SelectPfxFile(name + ".pfx", X509CertificateLoader.LoadPkcs12(pfx, ""), pfx, "");
        add.CertComment = "first comment";
        Assert.True(await add.btn_Save_Click(0, _ => { }), string.Join(" / ", page.Errors));

        var list = new Certificates.MainViewModel(page, manager);
        await list.UpdateCertificates();
        var cert = list.Certificates.Single(c => c.Model.Name == name).Model;
        Assert.Equal(("edit.example.com", "first comment"), (cert.Domains, cert.Comment));

        // an edit that loads no new PFX keeps the stored one
        var edit = new Certificates.AddEditCertificateViewModel(page, manager, false, cert.Id);
        await edit.Load();
        Assert.Equal("first comment", edit.CertComment);
        edit.CertComment = "edited comment";
        Assert.True(await edit.btn_Save_Click(0, _ => { }), string.Join(" / ", page.Errors));

        await list.UpdateCertificates();
        cert = list.Certificates.Single(c => c.Model.Name == name).Model;
        Assert.Equal(("edited comment", selfSigned.Thumbprint), (cert.Comment, cert.Fingerprint));
    }

    /// <summary>A PFX picked on a certificate's edit page gives the domains of all its alternative names.</summary>
    [Fact]
    public async Task CertificateEdit_NewPfxGivesAllItsDomains()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);
        var name = "cert" + Guid.NewGuid().ToString("N")[..8];

        static X509Certificate2 pfx(params string[] domains)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + domains[0], rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            foreach (var d in domains) san.AddDnsName(d);
            request.CertificateExtensions.Add(san.Build());
            using var selfSigned = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
            return X509CertificateLoader.LoadPkcs12(selfSigned.Export(X509ContentType.Pkcs12, ""), "");
        }

        var add = new Certificates.AddEditCertificateViewModel(page, manager, true, null);
        var first = pfx("one.example.com");
        await add.SelectPfxFile(name + ".pfx", first, first.Export(X509ContentType.Pkcs12, ""), "");
        Assert.True(await add.btn_Save_Click(0, _ => { }), string.Join(" / ", page.Errors));

        var list = new Certificates.MainViewModel(page, manager);
        await list.UpdateCertificates();
        var edit = new Certificates.AddEditCertificateViewModel(page, manager, false, list.Certificates.Single(c => c.Model.Name == name).Model.Id);
        await edit.Load();
        var second = pfx("one.example.com", "two.example.com");
        await edit.SelectPfxFile(name + ".pfx", second, second.Export(X509ContentType.Pkcs12, ""), "");
        Assert.Equal("one.example.com, two.example.com", edit.CertDomains);
    }

    [Fact]
    public async Task MaLiSettings_AreReadBackAndKeptBySaves()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        var first = new Manage.MainViewModel(page, manager);
        await first.LoadAsync();
        first.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold = 0.7f;
        first.MaLi.UI_MaLi_AnomalyDetector_Memory_Sensitivity = 50f;
        await first.Save_MaLi();

        // a later save of one value keeps the others, as they were loaded
        var second = new Manage.MainViewModel(page, manager);
        await second.LoadAsync();
        Assert.Equal(0.7f, second.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold);
        second.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold = 0.6f;
        await second.Save_MaLi();

        var third = new Manage.MainViewModel(page, manager);
        await third.LoadAsync();
        Assert.Equal((0.6f, 50f), (third.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold, third.MaLi.UI_MaLi_AnomalyDetector_Memory_Sensitivity));
        Assert.Empty(page.Errors);
    }

    [Fact]
    public async Task LighthouseEntityPage_GetsInfoOverBlazeTunnel()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        var entity = new Entities.EntityManagerViewModel(page, manager, true, Welbelio.Glow.Lighthouse.Registry.EntityId, _ => Task.CompletedTask);
        try
        {
            // the entity is listed once Lighthouse has taken its own first ping
            for (var until = DateTime.UtcNow.AddSeconds(30); ; await Task.Delay(500))
                try { await entity.LoadAsync(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(60)); break; }
                catch (Exception ex) when (ex.Message == "Entity not found" && DateTime.UtcNow < until) { }
            // GetInfo answered: LoadAsync threw "Could not get entity info (no response)" otherwise
            Assert.True(entity.IsTunnelConnected && page.Errors.Count == 0, string.Join(" / ", page.Errors));
        }
        finally
        {
            await entity.UnloadAsync();
        }
    }

    [Fact]
    public void MasterPassword_SetOnBlazesDatabase()
    {
        var password = typeof(DB).GetField("_Password", BindingFlags.NonPublic | BindingFlags.Static)!;
        var path = DB.dbPathName;
        DB.dbPathName = Path.Combine(fx.TempPath, "master-password", "UserData.db");
        Directory.CreateDirectory(Path.GetDirectoryName(DB.dbPathName)!);
        try
        {
            using (var db = DB.OpenDB())
                db.GetCollection("Connections").Insert(new LiteDB.BsonDocument { ["Name"] = "kept" });

            Assert.True(DB.UpdatePassword("Master-Pass-1"));
            Assert.True(DB.IsPasswordProtected());
            Assert.False(DB.UsePassword("wrong"));
            Assert.True(DB.UsePassword("Master-Pass-1"));
            using (var db = DB.OpenDB())
                Assert.Equal("kept", db.GetCollection("Connections").FindAll().Single()["Name"].AsString);
        }
        finally
        {
            password.SetValue(null, null);
            DB.dbPathName = path;
        }
    }

    [ChromiumFact]
    public async Task ProfileEdit_FromTheLoginPage()
    {
        var path = DB.dbPathName;
        try
        {
            await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new(), login: false);
            var page = blaze.Page;

            // Edit opens the form holding the stored profile
            await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim() == 'EDIT').click()");
            Assert.True(await page.WaitForAsync("[...document.querySelectorAll('input')].some(i => i.value == 'fixture') && [...document.querySelectorAll('input')].some(i => i.value == '127.0.0.1')", TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
            await page.EvaluateAsync("(() => { const i = [...document.querySelectorAll('input')].find(i => i.value == 'fixture'); i.value = 'renamed'; i.dispatchEvent(new Event('change', { bubbles: true })); })()");
            await Task.Delay(300);
            await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim() == 'SAVE').click()");
            Assert.True(await page.WaitForTextAsync("RENAMED (ADMIN@127.0.0.1)", TimeSpan.FromSeconds(30)), await blaze.DumpAsync());

            var stored = (await Login.MainViewModel.ReadConnectionsAsync())!.Single();
            Assert.Equal(("renamed", "127.0.0.1", LighthouseFixture.ChannelPort), (stored.Name, stored.Hostname, stored.Port));
        }
        finally
        {
            DB.dbPathName = path;
        }
    }

    /// <summary>A password-protected PFX loaded on the Add certificate page asks for its password and opens with it.</summary>
    [ChromiumFact]
    public async Task CertificateAdd_PasswordProtectedPfx_AsksForItsPassword()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=pass.example.com", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var selfSigned = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        var pfx = selfSigned.Export(X509ContentType.Pkcs12, "Pfx-Pass-1");
        var path = DB.dbPathName;
        try
        {
            await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new());
            var page = blaze.Page;
            await page.EvaluateAsync("Blazor.navigateTo('/Admin/SSLCertificate/Add')");
            Assert.True(await page.WaitForTextAsync("Load PFX Certificate", TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
            await loadPfxAsync(page, pfx);
            Assert.True(await page.WaitForTextAsync("Enter certificate password", TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
            await blaze.TypeAsync("Password", "Pfx-Pass-1");
            await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim().toUpperCase() == 'OK').click()");
            Assert.True(await page.WaitForTextAsync(selfSigned.Thumbprint, TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
        }
        finally
        {
            DB.dbPathName = path;
        }
    }

    /// <summary>Clearing a PFX loaded on the Add certificate page hides its details and keeps the page working.</summary>
    [ChromiumFact]
    public async Task CertificateAdd_ClearingTheLoadedPfx_KeepsThePage()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=clear.example.com", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using var selfSigned = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        var path = DB.dbPathName;
        try
        {
            await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new());
            var page = blaze.Page;
            await page.EvaluateAsync("Blazor.navigateTo('/Admin/SSLCertificate/Add')");
            Assert.True(await page.WaitForTextAsync("Load PFX Certificate", TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
            await loadPfxAsync(page, selfSigned.Export(X509ContentType.Pkcs12, ""));
            Assert.True(await page.WaitForTextAsync(selfSigned.Thumbprint, TimeSpan.FromSeconds(30)), await blaze.DumpAsync());
            await page.EvaluateAsync("document.querySelector('[title=\"Clear loaded certificate\"]').click()");
            Assert.True(await page.WaitForAsync($"!document.body.innerText.includes('{selfSigned.Thumbprint}')", TimeSpan.FromSeconds(10)), await blaze.DumpAsync());
            Assert.False(await blaze.CircuitBrokenAsync(), await blaze.DumpAsync());
        }
        finally
        {
            DB.dbPathName = path;
        }
    }

    /// <summary>Gives the Add certificate page's hidden file input a PFX file, as picking one does.</summary>
    static Task loadPfxAsync(BlazeBrowserTests.DevToolsPage page, byte[] pfx)
        => page.EvaluateAsync($@"(() => {{
            const input = document.getElementById('pfxfileInput');
            const transfer = new DataTransfer();
            transfer.items.add(new File([Uint8Array.from(atob('{Convert.ToBase64String(pfx)}'), c => c.charCodeAt(0))], 'cert.pfx'));
            input.files = transfer.files;
            input.dispatchEvent(new Event('change', {{ bubbles: true }})); }})()");
}
