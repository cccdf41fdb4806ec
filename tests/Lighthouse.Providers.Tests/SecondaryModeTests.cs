using System.Diagnostics;
using Welbelio.Glow.API.Internal.Lighthouse;
using Xunit;

namespace Lighthouse.Providers.Tests;

/// <summary>A Secondary Lighthouse shares its databases with the Primary, so it refuses Sqlite and stops.</summary>
public class SecondaryModeTests
{
    [Fact]
    public async Task Secondary_OnSqlite_RefusesToStart()
    {
        var dataPath = Path.Combine(Path.GetTempPath(), "lighthouse-secondary-" + Guid.NewGuid().ToString("N"));
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Path.GetTempPath() };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Lighthouse.dll"));
        start.Environment["LIGHTHOUSE_LighthouseMode"] = "Secondary";
        start.Environment["LIGHTHOUSE_DataPath"] = dataPath;
        start.Environment["LIGHTHOUSE_Telemetry"] = "false";
        foreach (var db in new[] { "Main", "Logging", "Metrics", "AppData" })
        {
            start.Environment[$"LIGHTHOUSE_{db}Database__Provider"] = "Sqlite";
            start.Environment[$"LIGHTHOUSE_{db}Database__ConnectionString"] = $"data source=%DataPath%/{db.ToLowerInvariant()}.db";
        }
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEndAsync();
        _ = process.StandardError.ReadToEndAsync();
        try
        {
            await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(90));
            Assert.Contains("Secondary mode is not allowed with SQLite db engine.", await output);
            Assert.Equal((int)LighthouseExitCodes.SecondaryModeInvalidDBEngine, process.ExitCode);
            Assert.False(File.Exists(Path.Combine(dataPath, "main.db")), "the Secondary created a Sqlite database");
        }
        finally
        {
            if (!process.HasExited) process.Kill(true);
            try { Directory.Delete(dataPath, true); } catch { }
        }
    }
}
