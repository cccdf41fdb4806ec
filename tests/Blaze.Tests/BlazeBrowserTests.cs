using Welbelio;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text.Json;
using Xunit;

namespace Lighthouse.Tests;

/// <summary>A test that needs Debian's Chromium (/usr/bin/chromium); skipped when it is absent.</summary>
public sealed class ChromiumFactAttribute : FactAttribute
{
    public const string ChromiumPath = "/usr/bin/chromium";

    public ChromiumFactAttribute()
    {
        if (!File.Exists(ChromiumPath))
            Skip = $"{ChromiumPath} is absent (install Debian's chromium package to run the Blaze browser test)";
    }
}

/// <summary>
/// The Blaze desktop app as a user meets it: started as its own process on the Photino stand-in
/// (Blazor Server on 127.0.0.1), with a stored connection profile for the fixture's Lighthouse,
/// opened in headless Chromium driven over the DevTools protocol. The login page lists the
/// profile; clicking it logs in and shows the quantum spaces, with Lighthouse's Default space,
/// whose service page then shows its metrics, console logs and analytics.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class BlazeBrowserTests
{
    readonly LighthouseFixture fx;

    public BlazeBrowserTests(LighthouseFixture fx) => this.fx = fx;

    [ChromiumFact]
    public async Task LoginPage_ConnectWithProfile_ShowsQuantumSpaces()
    {
        // the login page lists the profile; clicking it logs in and shows the quantum spaces
        await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new());
        var page = blaze.Page;
        Assert.True(await page.WaitForTextAsync("Default", TimeSpan.FromSeconds(10)), "no quantum spaces after logging in:\n" + await blaze.DumpAsync());

        // a service's page in the Default space: its metrics charts draw (sized through the host page's GetBoundingClientRect) with values on their y axes, console logs and analytics parts render
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.toUpperCase().includes('DEFAULT')).click()");
        var dashboard = await page.WaitForAsync("location.pathname.endsWith('/Dashboard')", TimeSpan.FromSeconds(30));
        Assert.True(dashboard, "the Default space did not open:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("Blazor.navigateTo(location.pathname + '/Service/ExampleService')");
        var service = await page.WaitForTextAsync("Service 'ExampleService'", TimeSpan.FromSeconds(30))
            && await page.WaitForAsync("[...document.querySelectorAll('svg polyline')].some(p => p.getAttribute('points')) && document.body.innerText.includes('Request Duration') && [...document.querySelectorAll('svg text[font-size=\"12\"]')].some(t => t.textContent)", TimeSpan.FromSeconds(10));
        await page.EvaluateAsync("[...document.querySelectorAll('.mud-tab')].find(t => t.innerText.toUpperCase().includes('CONSOLE LOGS')).click()");
        service = service && await page.WaitForTextAsync("Include non-orphans", TimeSpan.FromSeconds(10));
        await page.EvaluateAsync("[...document.querySelectorAll('.mud-tab')].find(t => t.innerText.toUpperCase().includes('ANALYTICS')).click()");
        service = service && await page.WaitForTextAsync("Aggregation Period", TimeSpan.FromSeconds(10));
        Assert.True(service, "the service page lacks its parts:\n" + await blaze.DumpAsync());
    }

    [ChromiumFact]
    public async Task LogOut_ShowsLoginPage_WithoutError()
    {
        // Log Out goes through the Disconnected page back to the login page; the click handler's 5 s wait must not end in an error
        await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new());
        await blaze.Page.EvaluateAsync("document.querySelector('button[title=\"Log Out\"]').click()");
        Assert.True(await blaze.Page.WaitForTextAsync("FIXTURE (ADMIN@127.0.0.1)", TimeSpan.FromSeconds(10)), "no login page after Log Out:\n" + await blaze.DumpAsync());
        await Task.Delay(TimeSpan.FromSeconds(6));
        Assert.False(await blaze.CircuitBrokenAsync(), "Log Out ended in an error:\n" + await blaze.DumpAsync());
    }

    [ChromiumFact]
    public async Task EditProfile_WithAuthAgent_OffWindows_ChoosesPassword()
    {
        // a profile stored with the key agent (Windows only), edited here: the page switches it to password
        await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new(), login: false);
        var profile = new Welbelio.Glow.Base.Blaze.ConnectionDescriptor
        {
            Name = "agent", Hostname = "127.0.0.1", Port = LighthouseFixture.ChannelPort, Username = LighthouseFixture.AdminUsername,
            UseAuthAgent = true, Directory = "/", NotificationChannelToken = Guid.CreateVersion7(),
        };
        await Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login.CreateConnectionViewModel.CreateOrUpdate(profile);
        await blaze.Page.EvaluateAsync($"Blazor.navigateTo('/Login/Edit/{profile.Id}')");
        Assert.True(await blaze.Page.WaitForTextAsync("SSH AuthKey Agent", TimeSpan.FromSeconds(30)), "no edit page:\n" + await blaze.DumpAsync());
        var checkedRadio = await blaze.Page.EvaluateAsync("[...document.querySelectorAll('input[type=radio]')].filter(i => i.checked).map(i => i.closest('label').innerText.trim()).join('|')");
        Assert.True(checkedRadio.GetString()!.StartsWith("Password"), $"checked: '{checkedRadio}':\n" + await blaze.DumpAsync());
    }

    [ChromiumFact]
    public async Task AlertRule_AllServicesOfAllEntities_Evaluates()
    {
        // Manage › Alerts › Add: a rule naming all services of all entities evaluates on the test data
        await using var blaze = await DashboardPagesTests.BlazeSession.StartAsync(fx, new());
        var page = blaze.Page;
        var defaultId = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault("default", null)!.Id;
        await page.EvaluateAsync($"Blazor.navigateTo('/QuantumSpace/{defaultId}/Dashboard/Manage/Alerts/Add')");
        Assert.True(await page.WaitForTextAsync("Test activation expression", TimeSpan.FromSeconds(30)), "no alert form:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync(@"(() => {
            const field = [...document.querySelectorAll('.mud-input-control')].find(c => c.querySelector('label')?.innerText.trim() == 'Activation Rule');
            const input = field.querySelector('textarea');
            input.focus(); input.value = 'entity(all)->service(all)->name()';
            input.dispatchEvent(new Event('input', { bubbles: true }));
            input.dispatchEvent(new Event('change', { bubbles: true }));
            input.blur(); })()");
        await Task.Delay(300);
        await page.EvaluateAsync("[...document.querySelectorAll('.mud-expand-panel-header')].find(h => h.innerText.includes('Test activation expression')).click()");
        Assert.True(await page.WaitForAsync("[...document.querySelectorAll('button')].some(b => b.innerText.toUpperCase().includes('EVALUATE EXPRESSION'))", TimeSpan.FromSeconds(10)), "no evaluate button:\n" + await blaze.DumpAsync());
        await page.EvaluateAsync("[...document.querySelectorAll('button')].find(b => b.innerText.toUpperCase().includes('EVALUATE EXPRESSION')).click()");
        Assert.True(await page.WaitForTextAsync("Evaluation Result : True", TimeSpan.FromSeconds(10)), "the rule did not evaluate:\n" + await blaze.DumpAsync());
    }

    /// <summary>The first page of a Chromium started with --remote-debugging-port, over the DevTools protocol.</summary>
    internal sealed class DevToolsPage : IAsyncDisposable
    {
        readonly ClientWebSocket socket = new();
        int nextId;

        public static async Task<DevToolsPage> ConnectAsync(int port)
        {
            using var http = new HttpClient();
            var until = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                try
                {
                    var targets = JsonDocument.Parse(await http.GetStringAsync($"http://127.0.0.1:{port}/json/list"));
                    var target = targets.RootElement.EnumerateArray().First(t => t.GetProperty("type").GetString() == "page");
                    var page = new DevToolsPage();
                    await page.socket.ConnectAsync(new Uri(target.GetProperty("webSocketDebuggerUrl").GetString()!), CancellationToken.None);
                    return page;
                }
                catch (Exception) when (DateTime.UtcNow < until)
                {
                    await Task.Delay(250);
                }
            }
        }

        /// <summary>Runtime.evaluate; the value of the expression as JSON.</summary>
        public async Task<JsonElement> EvaluateAsync(string expression)
        {
            int id = ++nextId;
            var request = JsonSerializer.SerializeToUtf8Bytes(new { id, method = "Runtime.evaluate", @params = new { expression, returnByValue = true } });
            await socket.SendAsync(request, WebSocketMessageType.Text, true, CancellationToken.None);
            var buffer = new byte[1 << 16];
            while (true)
            {
                using var message = new MemoryStream();
                WebSocketReceiveResult result;
                do
                {
                    result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    message.Write(buffer, 0, result.Count);
                } while (!result.EndOfMessage);
                var reply = JsonDocument.Parse(message.ToArray()).RootElement;
                if (reply.TryGetProperty("id", out var replyId) && replyId.GetInt32() == id)
                    return reply.GetProperty("result").GetProperty("result").TryGetProperty("value", out var value) ? value.Clone() : default;
            }
        }

        public async Task<string> BodyTextAsync()
        {
            var text = await EvaluateAsync("document.body ? document.body.innerText : ''");
            return text.ValueKind == JsonValueKind.String ? text.GetString()! : "";
        }

        public async Task<bool> WaitForAsync(string condition, TimeSpan timeout)
        {
            var until = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < until)
            {
                if ((await EvaluateAsync(condition)).ValueKind == JsonValueKind.True)
                    return true;
                await Task.Delay(250);
            }
            return false;
        }

        public async Task<bool> WaitForTextAsync(string text, TimeSpan timeout)
        {
            var until = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < until)
            {
                if ((await BodyTextAsync()).Contains(text, StringComparison.OrdinalIgnoreCase))
                    return true;
                await Task.Delay(250);
            }
            return false;
        }

        public async ValueTask DisposeAsync()
        {
            try { await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None); } catch { }
            socket.Dispose();
        }
    }
}
