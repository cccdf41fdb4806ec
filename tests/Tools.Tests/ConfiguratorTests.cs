using System.Diagnostics;
using System.Text.Json.Nodes;
using Xunit;

namespace Tools.Tests;

/// <summary>
/// The Lighthouse configurator as an operator runs it: its answers are read key by key
/// (ReadLine package, Console.ReadKey), so it runs in a pseudo-terminal (util-linux `script`) with
/// the typed keys piped in.
/// </summary>
public class ConfiguratorTests
{
    [Fact]
    public async Task LighthouseConfigurator_WritesTheAnswers_AndKeepsTheOtherKeys()
    {
        var tmp = Path.Combine(Path.GetTempPath(), "lhconf-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(tmp);
        try
        {
            var file = Path.Combine(tmp, "configs.json");
            await File.WriteAllTextAsync(file, """{ "DataPath": "./data/lighthouse", "KaleidoscopeConnectionString": "Host=127.0.0.1;p2p=false;" }""");

            // normal mode: Kaleidoscope host, AuthKey left blank (kept), then "press any key"
            var log = await runConfiguratorAsync("10.1.2.3\r\rx", "-file:" + file);
            var json = JsonNode.Parse(await File.ReadAllTextAsync(file))!.AsObject();
            Assert.True(json["KaleidoscopeConnectionString"]?.GetValue<string>() == "Host=10.1.2.3;p2p=false", log);
            Assert.Equal("./data/lighthouse", json["DataPath"]?.GetValue<string>());
            Assert.False(json.ContainsKey("EntityAuthKey"), log);

            // secrets mode: provider, region, prefix, secret name, two more names and a blank line
            log = await runConfiguratorAsync("AWS\rus-east-1\rglow-\rmain\rs1\rs2\r\rx", "-mode:secrets", "-file:" + file);
            json = JsonNode.Parse(await File.ReadAllTextAsync(file))!.AsObject();
            var secrets = json["SecretsProvider"]?.AsObject();
            Assert.True(secrets != null, log);
            Assert.Equal("AWS", secrets!["Provider"]?.ToString());
            Assert.Equal("us-east-1", secrets["Region"]?.GetValue<string>());
            Assert.Equal("glow-", secrets["Prefix"]?.GetValue<string>());
            Assert.Equal("main", secrets["SecretName"]?.GetValue<string>());
            Assert.Equal(["s1", "s2"], secrets["SecretNames"]!.AsArray().Select(n => n!.GetValue<string>()));
            Assert.Equal("Host=10.1.2.3;p2p=false", json["KaleidoscopeConnectionString"]?.GetValue<string>());
        }
        finally
        {
            try { Directory.Delete(tmp, true); } catch { }
        }
    }

    private static async Task<string> runConfiguratorAsync(string keys, params string[] args)
    {
        var dll = Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Lighthouse.Configurator.dll");
        var command = "dotnet " + string.Join(" ", new[] { dll }.Concat(args).Select(a => "'" + a.Replace("'", "'\\''") + "'"));
        var psi = new ProcessStartInfo("script") { RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true, UseShellExecute = false };
        psi.ArgumentList.Add("-qec");
        psi.ArgumentList.Add(command);
        psi.ArgumentList.Add("/dev/null");
        using var p = Process.Start(psi)!;
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEndAsync();
        await p.StandardInput.WriteAsync(keys);
        p.StandardInput.Close();
        using var cts = new CancellationTokenSource(TimeSpan.FromMinutes(1));
        await p.WaitForExitAsync(cts.Token);
        var log = await stdout + "\n" + await stderr;
        Assert.True(p.ExitCode == 0, log);
        return log;
    }
}
