using System.Diagnostics;
using System.Text.Json;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio;
using Xunit;

namespace Tools.Tests;

public partial class ToolsTests
{
    private static readonly string RepoRoot = findRepoRoot();

    private static string findRepoRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Backend.slnx")))
            dir = dir.Parent;
        if (dir != null)
            return dir.FullName;
        // artifacts output (WB_SLOT) lies outside the tree: take the folder of this source file
        return Path.GetFullPath(Path.Combine(sourceDir(), "..", ".."));
    }

    private static string sourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path)!;

    private static string newTempDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "tools-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>The built ExampleService.dll and the Welbelio assemblies beside it, copied to dir.</summary>
    private static string copyExampleService(string dir)
    {
        var baseDir = AppContext.BaseDirectory;
        foreach (var name in new[] { "ExampleService.dll", "Welbelio.Glow.SDK.Firefly.dll", "Welbelio.Glow.SDK.dll", "Welbelio.Glow.SDK.Fiber.dll", "Welbelio.dll" })
        {
            var src = Path.Combine(baseDir, name);
            if (File.Exists(src))
                File.Copy(src, Path.Combine(dir, name));
        }
        return Path.Combine(dir, "ExampleService.dll");
    }

    [Fact]
    public async Task HologramCompiler_compiles_example_project_and_hologram_reads_back()
    {
        Resolvers.RegisterResolvers();
        var tmp = newTempDir();
        try
        {
            // The example's own .pgproject, pointed at the already built assembly (no dotnet build in here).
            var pgproject = await Glow.Tests.ExampleHologram.WriteProjectAsync(tmp);

            using var compiler = new HologramCompiler();
            var result = await compiler.Compile(pgproject, "Release", OutputDir: tmp);
            var errors = string.Join("\n", result.Item1.Where(m => m.Item1 == Microsoft.Extensions.Logging.LogLevel.Error).Select(m => m.Item2));
            Assert.True(result.Item2 != null, errors);

            var outFile = Path.Combine(tmp, "ExampleService.pghologram");
            using (var fs = new FileStream(outFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                Assert.True(result.Item2.Serialize(fs, SelfContained: true));

            var hologram = await HologramTools.DeserializeAsync(outFile, throwExceptions: true);
            Assert.NotNull(hologram);
            Assert.Contains(hologram.Services, s => s.Name == "ExampleService");

            var service = Assert.Single(hologram.FireflySchema.Services, s => s.Name == "ExampleService");
            var module = Assert.Single(service.Modules.Values, m => m.Name == "Greeting");
            var actions = module.Actions.Select(a => a.Info).ToDictionary(i => i.ActionName, i => i.Method);
            Assert.Equal(Methods.POST, actions["Hello"]);
            Assert.Equal(Methods.GET, actions["Status"]);
            Assert.Equal(Methods.GET, actions["Find"]);
        }
        finally
        {
            try { Directory.Delete(tmp, true); } catch { }
        }
    }

    [Theory]
    [InlineData(2, new[] { "MySpace" })]
    [InlineData(3, new[] { "MySpace", "john" })]
    public async Task Deployer_refuses_missing_argument(int expectedCode, string[] args)
    {
        var code = await Welbelio.Glow.Deployer.Program.Main(args);
        Assert.Equal(expectedCode, code);
    }

    [Fact]
    public async Task SwaggerGenCli_lists_example_actions()
    {
        var tmp = newTempDir();
        try
        {
            var asm = copyExampleService(tmp);
            var output = Path.Combine(tmp, "swagger.json");
            var cli = Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.SwaggerGenCli.dll");

            // Main changes the current directory and loads the service assembly: run it as its own process.
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true, UseShellExecute = false };
            psi.ArgumentList.Add(cli);
            psi.ArgumentList.Add(asm);
            psi.ArgumentList.Add("-output:" + output);
            using var p = Process.Start(psi)!;
            p.StandardInput.Close();
            var stdout = p.StandardOutput.ReadToEndAsync();
            var stderr = p.StandardError.ReadToEndAsync();
            using var cts = new CancellationTokenSource(TimeSpan.FromMinutes(2));
            await p.WaitForExitAsync(cts.Token);
            var log = await stdout + "\n" + await stderr;
            Assert.True(p.ExitCode == 0, log);
            Assert.True(File.Exists(output), log);

            using var doc = JsonDocument.Parse(await File.ReadAllTextAsync(output));
            var paths = doc.RootElement.GetProperty("paths");
            Assert.True(paths.GetProperty("/Greeting/Hello").TryGetProperty("post", out _));
            Assert.True(paths.GetProperty("/Greeting/Status").TryGetProperty("get", out _));
            Assert.True(paths.GetProperty("/Greeting/Find").TryGetProperty("get", out _));
        }
        finally
        {
            try { Directory.Delete(tmp, true); } catch { }
        }
    }
}
