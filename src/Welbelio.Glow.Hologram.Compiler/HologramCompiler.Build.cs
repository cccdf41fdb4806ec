using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace Welbelio.Glow.Hologram.Compiler;

public partial class HologramCompiler
{
    /// <summary>
    /// How long the output of a finished build command is still relayed; a build server started by
    /// the command may keep its output open long after it exits.
    /// </summary>
    private static readonly TimeSpan buildOutputDrainTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Runs one build command of a service in workDir. The glow_* commands (glow_delete_dir DIR,
    /// glow_copy FILES DIR, glow_fix_basehref INDEX.HTML) are done here; dotnet runs as given; any
    /// other program is unsafe and runs only when the compilation's unsafe-command callback agrees,
    /// else it is skipped with a warning. Returns false when the command failed (logged).
    /// </summary>
    private async Task<bool> runBuildCommand(ServiceScope service, string workDir, string command)
    {
        var compilation = service.compilation;
        // Project files are written on Windows: '\' separates folders in their paths.
        var args = splitCommandLine(EnvironmentEx.IsRunningOnWindows ? command : command.Replace('\\', '/'));
        if (args.Count == 0)
            return true;

        AddOutput("> " + command);
        await (compilation.outputCB?.Invoke(0, "> " + command) ?? Task.CompletedTask);

        try
        {
            switch (args[0].ToLowerInvariant())
            {
                case "glow_delete_dir":
                    foreach (var dir in args.Skip(1).Select(a => resolvePath(workDir, a)))
                    {
                        if (Directory.Exists(dir))
                            Directory.Delete(dir, true);
                    }
                    return true;

                case "glow_copy":
                    return glowCopy(service, workDir, args);

                case "glow_fix_basehref":
                    foreach (var file in args.Skip(1).Select(a => resolvePath(workDir, a)))
                    {
                        if (!File.Exists(file))
                        {
                            AddError($"Service '{service.serviceName}': glow_fix_basehref: file not found '{file}'");
                            return false;
                        }
                        var html = await File.ReadAllTextAsync(file, compilation.cancellationToken);
                        // Prism serves the service under /<service name>/.
                        html = Regex.Replace(html, "<base\\s+href\\s*=\\s*\"[^\"]*\"", $"<base href=\"/{service.serviceName.ToLowerInvariant()}/\"", RegexOptions.IgnoreCase);
                        await File.WriteAllTextAsync(file, html, compilation.cancellationToken);
                    }
                    return true;
            }
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            AddError($"Service '{service.serviceName}': build command failed: {command} ({ex.Message})");
            return false;
        }

        if (!Path.GetFileNameWithoutExtension(args[0]).Equals("dotnet", StringComparison.OrdinalIgnoreCase))
        {
            if (compilation.unsafeBuildCommandCB == null)
            {
                AddWarning($"Service '{service.serviceName}': unsafe build command skipped: {command}");
                return true;
            }
            if (!await compilation.unsafeBuildCommandCB(service.serviceName, command))
            {
                AddWarning($"Service '{service.serviceName}': build command not allowed, skipped: {command}");
                return true;
            }
        }

        return await runProcess(service, workDir, args, command);
    }

    /// <summary>
    /// glow_copy FILES DIR: copies the files matching FILES (wildcards in the file name) into DIR,
    /// overwriting. A trailing separator on DIR is allowed.
    /// </summary>
    private bool glowCopy(ServiceScope service, string workDir, List<string> args)
    {
        if (args.Count < 3)
        {
            AddError($"Service '{service.serviceName}': glow_copy needs a source and a target");
            return false;
        }
        var source = resolvePath(workDir, args[1]);
        var target = resolvePath(workDir, args[2]);
        var sourceDir = Path.GetDirectoryName(source);
        var pattern = Path.GetFileName(source);
        if (sourceDir == null || !Directory.Exists(sourceDir))
        {
            AddError($"Service '{service.serviceName}': glow_copy: folder not found '{sourceDir}'");
            return false;
        }
        Directory.CreateDirectory(target);
        foreach (var file in Directory.GetFiles(sourceDir, string.IsNullOrEmpty(pattern) ? "*" : pattern))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
        return true;
    }

    /// <summary>
    /// Runs a program, relaying its output to the log and the output callback; false (logged) when
    /// it cannot start or exits with a code other than 0. Cancelling kills it.
    /// </summary>
    private async Task<bool> runProcess(ServiceScope service, string workDir, List<string> args, string command)
    {
        var ct = service.compilation.cancellationToken;
        var psi = new ProcessStartInfo
        {
            FileName = args[0],
            WorkingDirectory = workDir,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var arg in args.Skip(1))
            psi.ArgumentList.Add(arg);

        Process process;
        try
        {
            process = Process.Start(psi);
        }
        catch (Exception ex)
        {
            AddError($"Service '{service.serviceName}': could not start '{args[0]}' ({ex.Message})");
            return false;
        }

        using (process)
        {
            var monitor = new OutputMonitor { keepMonitorTaskAlive = true, stdIO_Output = process.StandardOutput, stdIO_Error = process.StandardError, service = service };
            var outputTask = Task.Run(monitor.MonitorOutput);
            // What is left unread once relaying stops is still read so the program never blocks on
            // a full pipe.
            var errorTask = Task.Run(async () =>
            {
                await monitor.MonitorError();
                try { await process.StandardError.ReadToEndAsync(); } catch { }
            });

            try
            {
                await process.WaitForExitAsync(ct);
            }
            catch (OperationCanceledException)
            {
                try { process.Kill(true); } catch { }
                throw;
            }

            await Task.WhenAny(Task.WhenAll(outputTask, errorTask), Task.Delay(buildOutputDrainTimeout));
            monitor.keepMonitorTaskAlive = false;

            if (process.ExitCode != 0)
            {
                AddError($"Service '{service.serviceName}': build command failed with exit code {process.ExitCode}: {command}");
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Splits a command line at blanks outside double quotes; the quotes are dropped.
    /// </summary>
    private static List<string> splitCommandLine(string command)
    {
        var args = new List<string>();
        var current = new StringBuilder();
        var inQuotes = false;
        var hasToken = false;
        foreach (var c in command)
        {
            if (c == '"')
            {
                inQuotes = !inQuotes;
                hasToken = true;
            }
            else if (char.IsWhiteSpace(c) && !inQuotes)
            {
                if (hasToken)
                    args.Add(current.ToString());
                current.Clear();
                hasToken = false;
            }
            else
            {
                current.Append(c);
                hasToken = true;
            }
        }
        if (hasToken)
            args.Add(current.ToString());
        return args;
    }
}
