using System.Diagnostics;
using System.Net;
using System.Text;
using Xunit;

namespace Reactor.Tests;

/// <summary>
/// The Reactor Debugger runs a service's assembly against the Reactor's space: started as
/// README starts it (the example service's assembly) beside ReactorFixture's Reactor, it attaches
/// the service to the Reactor's Prism, so a call through Prism is answered by the service it runs,
/// whose output shows under its name; Lighthouse gets the service's hologram from it (Blaze's
/// hologram page, GetHologram with ReactorDebuggerPartialServiceHologram).
/// </summary>
[Collection("Reactor")]
public sealed class DebuggerServiceTests(ReactorFixture fx)
{
    [Fact]
    public async Task A_call_through_the_reactors_prism_is_answered_by_the_debugged_service()
    {
        Process? debugger = null;
        var output = new StringBuilder();
        try
        {
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Reactor.Debugger.dll"));
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ExampleService.dll"));
            var serving = new TaskCompletionSource();
            debugger = new Process { StartInfo = psi };
            debugger.OutputDataReceived += (_, e) =>
            {
                lock (output) output.AppendLine(e.Data);
                if (e.Data?.Contains("Serving") == true) serving.TrySetResult();
            };
            debugger.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
            debugger.Start();
            debugger.BeginOutputReadLine();
            debugger.BeginErrorReadLine();
            await Task.WhenAny(serving.Task, debugger.WaitForExitAsync(), Task.Delay(TimeSpan.FromSeconds(120)));
            Assert.True(serving.Task.IsCompleted, "the debugger did not start serving:\n" + output);

            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("X-Glow-QSpace", "Default");
            var hello = await http.PostAsync($"http://127.0.0.1:{fx.HttpPort}/ExampleService/Greeting/Hello", new StringContent("{\"Name\":\"Ann\"}", Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, hello.StatusCode);
            var status = await http.GetStringAsync($"http://127.0.0.1:{fx.HttpPort}/ExampleService/Greeting/Status");
            Assert.Contains("\"Greeted\":1", status);
            lock (output) Assert.Contains("ExampleService > Service ExampleService started", output.ToString());

            // Blaze's hologram page: Lighthouse asks the debugger for the service's partial hologram
            await using var admin = await Welbelio.Glow.Base.LighthouseConnectionHelper.StartLighthouseConnection("127.0.0.1", 15000, Welbelio.SPChannel.Transport.Sockets.SecurityModes.RSA_AES, "admin",
                Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash("admin")!, false, null!, false, default, new Welbelio.AsyncRef<string>()).WaitAsync(TimeSpan.FromSeconds(30));
            var qSpace = await admin!.MainChannel.CreateNewChannelAsync<Welbelio.SPChannel.Channels.AsyncChannel>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel.Request { qSpaceName = "Default" });
            var holo = await qSpace!.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram.Response>(
                new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram.Request { ReactorDebuggerPartialServiceHologram = "ExampleService" });
            Assert.True(holo!.IsSuccess, holo.Message);
            Assert.Equal("ExampleService", Welbelio.Glow.SDK.HologramDescriptors.HologramTools.Deserialize(holo.Hologram)!.Services![0].Name);
        }
        finally
        {
            try { debugger?.Kill(true); } catch { }
        }
    }
}
