using System.Diagnostics;
using System.Text;
using System.Text.Json;
using Welbelio;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Blaze;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using CreateConnectionViewModel = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login.CreateConnectionViewModel;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using LRegistry = Welbelio.Glow.Lighthouse.Registry;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Lighthouse.Tests;

/// <summary>
/// The space dashboard's pages in the Blaze app (its own process, on the Photino stand-in) driven
/// in headless Chromium against the fixture's Lighthouse: a deploy from the Deploy page (the
/// hologram chosen through the file dialog, PHOTINO_OPEN_FILE), a ray opened from the Logs page,
/// a job added on Manage › Jobs › Add, a purge page left without breaking the circuit, and a
/// service's job queue listed once the App › Jobs scope picker names it.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class DashboardPagesTests(LighthouseFixture fx)
{
    [ChromiumFact]
    public async Task DashboardPages_Deploy_OpenRay_AddJob_LeavePurge()
    {
        var space = "blazedeploy" + Guid.NewGuid().ToString("N")[..6];
        var tmp = Path.Combine(fx.TempPath, space);
        Directory.CreateDirectory(tmp);
        await using (var admin = await fx.LoginAsAdminAsync())
        {
            var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
                new qSpaceManagement.Create.Request { qSpaceName = space }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(created.IsSuccess, created.Message);
        }
        var spaceId = LRegistry.QuantumSpaces.Values.Single(q => q.Name == space).Id;
        var hologramFile = await Glow.Tests.ExampleHologram.CompileAsync(tmp);

        // a ray of the Default space, as a service's logger sends it
        var defaultId = LRegistry.QuantumSpaces2.TryGetOrDefault("default", null)!.Id;
        var text = "dashboard ray " + Guid.NewGuid().ToString("N");
        // (the fiber stays up while the log is sent and stored)
        using var fiber = new KFiber("Glow.System", 0L, LRegistry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                   fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: defaultId, ServiceName: "logsvc");
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        await using (var logging = new EntityLoggingService(fiber, false))
        {
            // a request's ray (it has an entry), as Prism logs an incoming request
            var photon = PhotonId.Generate();
            Assert.NotNull(logging.SubmitLog(Microsoft.Extensions.Logging.LogLevel.Warning, defaultId, "logsvc", photon, "Tests", text, moduleName: "mod", actionName: "act",
                entryInfo: new() { TimestampTicks = DateTime.UtcNow.Ticks, Resource = "/logsvc/mod/act", Method = Welbelio.Glow.SDK.Methods.GET }));
        }

        await using var blaze = await BlazeSession.StartAsync(fx, new() { ["PHOTINO_OPEN_FILE"] = hologramFile });
        var page = blaze.Page;
        var dashboard = $"/QuantumSpace/{spaceId}/Dashboard";

        // Logs: the ray is listed (no blank ray before it) and opens in the ray inspector with its entry
        var listed = false;
        for (var until = DateTime.UtcNow.AddSeconds(60); !listed && DateTime.UtcNow < until;)
        {
            await page.EvaluateAsync($"Blazor.navigateTo('/QuantumSpace/{defaultId}/Dashboard/Logs')");
            listed = await page.WaitForAsync("[...document.querySelectorAll('.log_ray button')].length > 0", TimeSpan.FromSeconds(5));
        }
        Assert.True(listed, "no rays listed:\n" + await blaze.DumpAsync());
        Assert.False(await page.WaitForTextAsync("January 1, 0001", TimeSpan.FromSeconds(1)), "a blank ray dated 0001 is listed:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("document.querySelector('.log_ray button').click()");
        Assert.True(await page.WaitForTextAsync(text, TimeSpan.FromSeconds(30)), "the ray did not open with its entry:\n" + await blaze.DumpAsync());

        // Deploy › Full: Browse takes the hologram from the file dialog, Deploy sends it to Lighthouse
        await page.EvaluateAsync($"Blazor.navigateTo('{dashboard}/Deploy/Full')");
        Assert.True(await page.WaitForTextAsync("Browse...", TimeSpan.FromSeconds(30)), "no deploy form:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.toUpperCase().includes('BROWSE...')).click()");
        Assert.True(await page.WaitForAsync($"[...document.querySelectorAll('input')].some(i => i.value == {JsonSerializer.Serialize(hologramFile)})", TimeSpan.FromSeconds(10)),
            "the chosen file is not shown:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim().toUpperCase() == 'DEPLOY').click()");
        Assert.True(await page.WaitForTextAsync("Deployed (deployment", TimeSpan.FromSeconds(90)), "no deploy result:\n" + await blaze.DumpAsync());
        Assert.NotEqual(0, LRegistry.QuantumSpaces[spaceId].DeploymentId ?? 0);

        // Manage › Jobs › Add: category Logs, sub category Purge, saved
        var jobName = "job" + Guid.NewGuid().ToString("N")[..6];
        await page.EvaluateAsync($"Blazor.navigateTo('{dashboard}/Manage/Jobs/Add')");
        Assert.True(await page.WaitForTextAsync("Add new Job", TimeSpan.FromSeconds(30)), "no job form:\n" + await blaze.DumpAsync());
        await blaze.TypeAsync("Name", jobName);
        await blaze.TypeAsync("Cron Expression", "0 3 * * *");
        await blaze.SelectAsync("Category", "Logs");
        Assert.True(await page.WaitForTextAsync("Sub Category", TimeSpan.FromSeconds(10)), "no sub category list:\n" + await blaze.DumpAsync());
        await blaze.SelectAsync("Sub Category", "Purge");
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim().toUpperCase() == 'SAVE').click()");
        Assert.True(await page.WaitForTextAsync("Job has been saved successfully", TimeSpan.FromSeconds(30)), "the job was not saved:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim().toUpperCase() == 'DONE').click()");
        Assert.True(await page.WaitForTextAsync(jobName, TimeSpan.FromSeconds(30)) && await page.WaitForAsync("!location.pathname.endsWith('/Add')", TimeSpan.FromSeconds(10)),
            "the job was not added:\n" + await blaze.DumpAsync());
        await using (var db = LRegistry.DB_Master.GetDB())
            Assert.Contains(db.Jobs, j => j.Name == jobName && j.QuantumSpaceId == spaceId);

        // App › AppJobs › Purge, then away: the circuit lives on and the next page renders
        foreach (var purge in new[] { "App/AppJobs/1/Purge", "App/AppStateMachines/1/Purge" })
        {
            await page.EvaluateAsync($"Blazor.navigateTo('{dashboard}/{purge}')");
            Assert.True(await page.WaitForTextAsync("Configure Purge filtering rules", TimeSpan.FromSeconds(30)), $"{purge} did not open:\n" + await blaze.DumpAsync());
            await page.EvaluateAsync($"Blazor.navigateTo('{dashboard}/Manage')");
            Assert.True(await page.WaitForAsync("!document.body.innerText.includes('Configure Purge filtering rules') && document.body.innerText.toUpperCase().includes('SERVICE AUTH KEYS')", TimeSpan.FromSeconds(30))
                && !await blaze.CircuitBrokenAsync(), $"leaving {purge} broke the page:\n" + await blaze.DumpAsync());
        }

        // App › AppJobs: a service's queue is listed once the service is picked in the scope picker
        var queue = "pickq" + Guid.NewGuid().ToString("N")[..6];
        var (added, message, _) = await LRegistry.AppDistributedJobs.Add(spaceId, "pickersvc", queue, new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.AppJobDesc
            { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{}"u8.ToArray() }, null, CancellationToken.None);
        Assert.True(added, message);
        await page.EvaluateAsync($"Blazor.navigateTo('{dashboard}/App/AppJobs')");
        Assert.True(await page.WaitForAsync("[...document.querySelectorAll('.mud-select label')].some(l => l.innerText.trim() == 'Scope')", TimeSpan.FromSeconds(30)), "no scope picker:\n" + await blaze.DumpAsync());
        await blaze.SelectAsync("Scope", "pickersvc");
        Assert.True(await page.WaitForTextAsync(queue, TimeSpan.FromSeconds(30)), "the service's queue is not listed:\n" + await blaze.DumpAsync());
    }

    /// <summary>A state-machine purge job added on Manage › Jobs › Add keeps the states chosen on its chips.</summary>
    [ChromiumFact]
    public async Task AddJob_StateMachinePurge_KeepsTheChosenStates()
    {
        var defaultId = LRegistry.QuantumSpaces2.TryGetOrDefault("default", null)!.Id;
        await using var blaze = await BlazeSession.StartAsync(fx, new());
        var page = blaze.Page;
        var jobName = "fsmjob" + Guid.NewGuid().ToString("N")[..6];
        await page.EvaluateAsync($"Blazor.navigateTo('/QuantumSpace/{defaultId}/Dashboard/Manage/Jobs/Add')");
        Assert.True(await page.WaitForTextAsync("Add new Job", TimeSpan.FromSeconds(30)), "no job form:\n" + await blaze.DumpAsync());
        await blaze.TypeAsync("Name", jobName);
        await blaze.TypeAsync("Cron Expression", "0 3 * * *");
        await blaze.SelectAsync("Category", "AppStateMachines");
        Assert.True(await page.WaitForTextAsync("Sub Category", TimeSpan.FromSeconds(10)), "no sub category list:\n" + await blaze.DumpAsync());
        await blaze.SelectAsync("Sub Category", "Purge");
        Assert.True(await page.WaitForTextAsync("By State", TimeSpan.FromSeconds(10)), "no state chips:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("[...document.querySelectorAll('.mud-chip')].find(c => c.innerText.trim() == 'Running').click()");
        await Task.Delay(300);
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.trim().toUpperCase() == 'SAVE').click()");
        Assert.True(await page.WaitForTextAsync("Job has been saved successfully", TimeSpan.FromSeconds(30)), "the job was not saved:\n" + await blaze.DumpAsync());
        await using var db = LRegistry.DB_Master.GetDB();
        var metadata = db.Jobs.Single(j => j.Name == jobName).Metadata.FromJSON<Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines.Purge.Metadata>()!;
        Assert.Equal((true, true, true, true), (metadata.Filter_Running, metadata.Filter_Completed, metadata.Filter_Faulted, metadata.Filter_Canceled));
    }

    /// <summary>The Blaze app with a stored profile for the fixture's Lighthouse, logged in (or on its login page), in headless Chromium.</summary>
    internal sealed class BlazeSession : IAsyncDisposable
    {
        public BlazeBrowserTests.DevToolsPage Page = null!;
        Process blaze = null!, chromium = null!;
        readonly StringBuilder output = new();

        public static async Task<BlazeSession> StartAsync(LighthouseFixture fx, Dictionary<string, string> environment, bool login = true)
        {
            var s = new BlazeSession();
            var home = Path.Combine(fx.TempPath, "blaze-home-" + Guid.NewGuid().ToString("N")[..6]);
            var configHome = Path.Combine(home, ".config");
            DB.dbPathName = Path.Combine(configHome, "Welbelio", "Glow", "Blaze", "UserData.db");
            Directory.CreateDirectory(Path.GetDirectoryName(DB.dbPathName)!);
            await CreateConnectionViewModel.CreateOrUpdate(new ConnectionDescriptor
            {
                Name = "fixture",
                Hostname = "127.0.0.1",
                Port = LighthouseFixture.ChannelPort,
                Username = LighthouseFixture.AdminUsername,
                PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(LighthouseFixture.AdminPassword),
                Directory = "/",
                NotificationChannelToken = Guid.CreateVersion7(),
            });

            var url = $"http://127.0.0.1:{LighthouseFixture.GetFreePort()}";
            var start = new ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Blaze.Desktop.dll")])
            { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
            start.Environment["HOME"] = home;
            start.Environment["XDG_CONFIG_HOME"] = configHome;
            start.Environment["PHOTINO_URLS"] = url;
            foreach (var (k, v) in environment)
                start.Environment[k] = v;
            s.blaze = Process.Start(start)!;
            var served = new TaskCompletionSource();
            s.blaze.OutputDataReceived += (_, e) => { lock (s.output) s.output.AppendLine(e.Data); if (e.Data?.Contains("is served at") == true) served.TrySetResult(); };
            s.blaze.ErrorDataReceived += (_, e) => { lock (s.output) s.output.AppendLine(e.Data); };
            s.blaze.BeginOutputReadLine();
            s.blaze.BeginErrorReadLine();

            var debugPort = LighthouseFixture.GetFreePort();
            s.chromium = Process.Start(new ProcessStartInfo(ChromiumFactAttribute.ChromiumPath,
            [
                "--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--user-data-dir=" + Path.Combine(home, "chromium"), "--remote-debugging-port=" + debugPort, "about:blank",
            ]) { RedirectStandardOutput = true, RedirectStandardError = true })!;

            await served.Task.WaitAsync(TimeSpan.FromSeconds(60));
            s.Page = await BlazeBrowserTests.DevToolsPage.ConnectAsync(debugPort);
            await s.Page.EvaluateAsync($"location.href = {JsonSerializer.Serialize(url + "/")}");
            Assert.True(await s.Page.WaitForTextAsync("FIXTURE (ADMIN@127.0.0.1)", TimeSpan.FromSeconds(30)), "no login page:\n" + await s.DumpAsync());
            if (!login)
                return s;
            await s.Page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.includes('FIXTURE (ADMIN@')).click()");
            Assert.True(await s.Page.WaitForTextAsync("Quantum Spaces", TimeSpan.FromSeconds(30)), "not logged in:\n" + await s.DumpAsync());
            return s;
        }

        /// <summary>Types into the MudTextField labelled <paramref name="label"/> and leaves it, as a user does.</summary>
        public async Task TypeAsync(string label, string value)
        {
            var found = await Page.EvaluateAsync($@"(() => {{
                const field = [...document.querySelectorAll('.mud-input-control')].find(c => c.querySelector('label')?.innerText.trim() == {JsonSerializer.Serialize(label)});
                const input = field?.querySelector('input');
                if (!input) return false;
                input.focus(); input.value = {JsonSerializer.Serialize(value)};
                input.dispatchEvent(new Event('input', {{ bubbles: true }}));
                input.dispatchEvent(new Event('change', {{ bubbles: true }}));
                input.blur();
                return true; }})()");
            Assert.True(found.ValueKind == JsonValueKind.True, $"no field '{label}':\n" + await DumpAsync());
            await Task.Delay(300);
        }

        /// <summary>Opens the MudSelect labelled <paramref name="label"/> and picks <paramref name="item"/> from its list.</summary>
        public async Task SelectAsync(string label, string item)
        {
            var opened = await Page.EvaluateAsync($@"(() => {{
                const field = [...document.querySelectorAll('.mud-select')].find(c => c.querySelector('label')?.innerText.trim() == {JsonSerializer.Serialize(label)});
                const target = field?.querySelector('.mud-input-control, .mud-select-input, input');
                if (!target) return false;
                target.dispatchEvent(new MouseEvent('mousedown', {{ bubbles: true }}));
                target.click();
                return true; }})()");
            Assert.True(opened.ValueKind == JsonValueKind.True, $"no select '{label}':\n" + await DumpAsync());
            var itemJs = $"[...document.querySelectorAll('.mud-popover-open .mud-list-item')].find(i => i.innerText.trim() == {JsonSerializer.Serialize(item)})";
            Assert.True(await Page.WaitForAsync(itemJs + " != null", TimeSpan.FromSeconds(10)), $"'{item}' is not offered in '{label}':\n" + await DumpAsync());
            await Page.EvaluateAsync(itemJs + ".click()");
            await Task.Delay(500);
        }

        /// <summary>True when Blazor shows its unhandled-error bar (the circuit is gone).</summary>
        public async Task<bool> CircuitBrokenAsync()
            => (await Page.EvaluateAsync("(() => { const e = document.getElementById('blazor-error-ui'); return !!e && getComputedStyle(e).display != 'none'; })()")).ValueKind == JsonValueKind.True
               || output.ToString().Contains("InvalidCastException");

        public async Task<string> DumpAsync()
        {
            string log;
            lock (output) log = output.ToString();
            return await Page.BodyTextAsync() + "\n---\n" + log;
        }

        public async ValueTask DisposeAsync()
        {
            if (Page != null) await Page.DisposeAsync();
            try { chromium?.Kill(true); } catch { }
            try { blaze?.Kill(true); } catch { }
            chromium?.Dispose();
            blaze?.Dispose();
        }
    }
}
