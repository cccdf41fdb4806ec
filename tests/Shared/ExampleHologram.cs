using Welbelio;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.Glow.SDK.HologramDescriptors;
using Xunit;
using GlowProject = Welbelio.Glow.API.Internal.Project.Project;

namespace Glow.Tests;

/// <summary>
/// The example service (examples/ExampleService) as the tests deploy it: its .pgproject with the
/// build pointed at the example assembly built beside the tests (copied to &lt;tmp&gt;/bin), compiled
/// by the Hologram compiler to &lt;tmp&gt;/ExampleService.pghologram.
/// </summary>
internal static class ExampleHologram
{
    public static async Task<string> CompileAsync(string tmp)
    {
        var pgproject = await WriteProjectAsync(tmp);
        using var compiler = new HologramCompiler();
        var compiled = await compiler.Compile(pgproject, "Release", OutputDir: tmp);
        Assert.True(compiled.Item2 != null, string.Join("\n", compiled.Item1.Select(m => m.Item2)));
        var file = Path.Combine(tmp, "ExampleService.pghologram");
        await using var fs = File.Create(file);
        Assert.True(compiled.Item2.Serialize(fs, SelfContained: true));
        return file;
    }

    /// <summary>The example's .pgproject written to &lt;tmp&gt; with its build pointed at &lt;tmp&gt;/bin; its path.</summary>
    public static async Task<string> WriteProjectAsync(string tmp)
    {
        var binDir = Path.Combine(tmp, "bin");
        Directory.CreateDirectory(binDir);
        foreach (var name in new[] { "ExampleService.dll", "Welbelio.Glow.SDK.Firefly.dll", "Welbelio.Glow.SDK.dll", "Welbelio.Glow.SDK.Fiber.dll", "Welbelio.dll" })
            File.Copy(Path.Combine(AppContext.BaseDirectory, name), Path.Combine(binDir, name));
        var project = (await File.ReadAllTextAsync(Path.Combine(FindExampleDir(), "ExampleService.pgproject"))).FromJSON<GlowProject>();
        Assert.NotNull(project);
        foreach (var service in project.Services)
        {
            service.CSProjectFile = null;
            foreach (var build in service.Builds)
                (build.BuildCommands, build.AssemblyFilePath) = (null, "bin/ExampleService.dll");
        }
        var pgproject = Path.Combine(tmp, "ExampleService.pgproject");
        await File.WriteAllTextAsync(pgproject, project.ToJSON());
        return pgproject;
    }

    public static string FindExampleDir()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var candidate = Path.Combine(dir.FullName, "examples", "ExampleService");
            if (File.Exists(Path.Combine(candidate, "ExampleService.pgproject")))
                return candidate;
        }
        // build outputs may live outside the tree (WB_SLOT): the tree is found from this file
        return Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "examples", "ExampleService"));
    }

    static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path)!;
}
