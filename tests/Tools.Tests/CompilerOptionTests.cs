using System.Diagnostics;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio;
using Xunit;

namespace Tools.Tests;

public partial class ToolsTests
{
    /// <summary>The compiler run as README starts it, with its -DeploymentVersion option.</summary>
    [Fact]
    public async Task HologramCompiler_DeploymentVersion_option_is_the_holograms_and_zero_is_refused()
    {
        Resolvers.RegisterResolvers();
        var tmp = newTempDir();
        try
        {
            // the example's .pgproject, pointed at the already built assembly
            var pgproject = await Glow.Tests.ExampleHologram.WriteProjectAsync(tmp);

            var outFile = Path.Combine(tmp, "v42.pghologram");
            var (code, log) = await runCompilerAsync(pgproject, outFile, "-DeploymentVersion:42");
            Assert.True(code == 0, log);
            var hologram = await HologramTools.DeserializeAsync(outFile, throwExceptions: true);
            Assert.Equal(42UL, hologram!.DeploymentVersion);

            (code, log) = await runCompilerAsync(pgproject, Path.Combine(tmp, "v0.pghologram"), "-DeploymentVersion:0");
            Assert.NotEqual(0, code);
            Assert.Contains("Zero Deployment Version is not allowed", log);
            Assert.False(File.Exists(Path.Combine(tmp, "v0.pghologram")));
        }
        finally
        {
            try { Directory.Delete(tmp, true); } catch { }
        }
    }

    private static async Task<(int code, string log)> runCompilerAsync(params string[] args)
    {
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Hologram.Compiler.dll"));
        foreach (var a in args.Take(2)) psi.ArgumentList.Add(a);
        psi.ArgumentList.Add("Release");
        foreach (var a in args.Skip(2)) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEndAsync();
        using var cts = new CancellationTokenSource(TimeSpan.FromMinutes(3));
        await p.WaitForExitAsync(cts.Token);
        return (p.ExitCode, await stdout + "\n" + await stderr);
    }
}
