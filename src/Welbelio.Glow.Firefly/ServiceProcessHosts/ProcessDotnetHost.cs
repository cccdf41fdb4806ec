using Microsoft.Diagnostics.NETCore.Client;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SrvHostConfigs = Welbelio.Glow.SDK.Firefly.SrvHost.Configs;

namespace Welbelio.Glow.Firefly.ServiceProcessHosts;

/// <summary>
/// Runs one deployed service as a SrvHost child process on this machine (written for this project from
/// IServiceProcessHost and its callers in ServiceSupervisor). The SrvHost configs are handed over in a
/// MessagePack file that the child deletes once read (-Configs / -RMC); its standard output and error are
/// read line by line.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal class ProcessDotnetHost : IServiceProcessHost
{
    protected readonly SrvHostConfigs configs;
    protected readonly IReadOnlyList<string> srvHostArgs;
    protected readonly IReadOnlyDictionary<string, string>? environmentVariables;
    protected readonly string workingDirectory;
    protected readonly ProcessPriorityClass priority;
    protected Process? process;
    Welbelio.SPChannel.IConnection? connection;

    public long DeploymentId { get; }
    public bool IsStarted => process is not null && !hasExited(process);
    public bool IsDisposed { get; private set; }

    /// <summary>Exit code of the process once it has ended, else null.</summary>
    public int? ExitCode => process is not null && hasExited(process) ? process.ExitCode : null;

    /// <param name="srvHostArgs">The SrvHost's own arguments (qspace, qspace id, service, deployment id and switches);
    /// the -Configs file argument is added on start.</param>
    public ProcessDotnetHost(SrvHostConfigs configs, long deploymentId, IReadOnlyList<string> srvHostArgs, string workingDirectory, IReadOnlyDictionary<string, string>? environmentVariables, ProcessPriorityClass priority)
    {
        this.configs = configs;
        this.DeploymentId = deploymentId;
        this.srvHostArgs = srvHostArgs;
        this.workingDirectory = workingDirectory;
        this.environmentVariables = environmentVariables;
        this.priority = priority;
    }

    public SrvHostConfigs GetConfigs() => configs;

    static bool hasExited(Process p)
    {
        try { return p.HasExited; } catch { return true; }
    }

    /// <summary>Writes the configs file the SrvHost reads with -Configs (removed by the child, -RMC).</summary>
    protected async Task<string> writeConfigsFile()
    {
        var dir = Path.GetFullPath(Registry.DataTempDirectory ?? Path.GetTempPath());
        Directory.CreateDirectory(dir);
        var path = Path.Combine(dir, $"srvhost-{Guid.NewGuid():N}.cfg");
        await File.WriteAllBytesAsync(path, configs.ToMsgPack());
        return path;
    }

    /// <summary>The command that starts the SrvHost: its apphost when there is one, else "dotnet &lt;dll&gt;".</summary>
    protected static (string fileName, List<string> args) getSrvHostCommand()
    {
        var dll = SrvHostLocator.FindSrvHostDll() ?? throw new FileNotFoundException($"Could not find {SrvHostLocator.SrvHostAssemblyName}.dll next to Firefly ({Registry.RootAssemblyDirName}).");
        return ("dotnet", new List<string> { dll });
    }

    protected virtual ProcessStartInfo createStartInfo(string configsPath)
    {
        var (fileName, args) = getSrvHostCommand();
        var psi = new ProcessStartInfo
        {
            FileName = fileName,
            WorkingDirectory = workingDirectory,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var a in args) psi.ArgumentList.Add(a);
        foreach (var a in srvHostArgs) psi.ArgumentList.Add(a);
        psi.ArgumentList.Add($"-Configs:{configsPath}");
        psi.ArgumentList.Add("-RMC");
        if (environmentVariables is not null)
        {
            foreach (var (k, v) in environmentVariables)
                psi.Environment[k] = v;
        }
        return psi;
    }

    public virtual async Task StartAsync()
    {
        if (IsDisposed) throw new ObjectDisposedException(nameof(ProcessDotnetHost));
        if (IsStarted) return;
        var configsPath = await writeConfigsFile();
        try
        {
            process = Process.Start(createStartInfo(configsPath)) ?? throw new Exception("Could not start service host process.");
        }
        catch
        {
            try { File.Delete(configsPath); } catch { }
            throw;
        }
        try { process.PriorityClass = priority; } catch { }
    }

    /// <summary>
    /// Asks the host to end (SIGTERM on Unix, which the SrvHost's generic host turns into a graceful stop;
    /// elsewhere standard input is closed) and kills it once the timeout passes.
    /// </summary>
    public virtual async Task StopAsync(TimespanEx timeout)
    {
        var p = process;
        if (p is null || hasExited(p)) return;
        try
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                _ = sys_kill(p.Id, SIGTERM);
            else
                p.StandardInput.Close();
        }
        catch { }
        if (!await p.WaitForExitAsync().AwaitEx(timeout))
            Kill();
    }

    public Task<string> ReadLineAsync(TimespanEx timeout) => readLine(stdout, p => p.StandardOutput, timeout)!;
    public Task<string> ReadLineErrorAsync(TimespanEx timeout) => readLine(stderr, p => p.StandardError, timeout)!;

    /// <summary>The read in progress on one output stream, and whether that stream has ended.</summary>
    sealed class OutputReader
    {
        public Task<string?>? Pending;
        public bool Ended;
    }
    readonly OutputReader stdout = new(), stderr = new();

    /// <summary>
    /// One read stays pending across calls, so a read that outlives the timeout is picked up by the next
    /// call instead of starting a second read on the same stream. Null on timeout or at end of stream; once
    /// the stream has ended a call waits (up to the timeout) for the process to exit instead.
    /// </summary>
    async Task<string?> readLine(OutputReader reader, Func<Process, StreamReader> stream, TimespanEx timeout)
    {
        var p = process;
        if (p is null) return null;
        if (reader.Ended)
        {
            await p.WaitForExitAsync().AwaitEx(timeout);
            return null;
        }
        var task = reader.Pending ??= stream(p).ReadLineAsync();
        if (!await ((Task)task).AwaitEx(timeout))
            return null;
        reader.Pending = null;
        var line = await task;
        if (line is null) reader.Ended = true;
        return line;
    }

    public virtual void Kill()
    {
        try { process?.Kill(entireProcessTree: true); } catch { }
    }

    public void OnConnectionAccepted(Welbelio.SPChannel.IConnection Connection)
    {
        connection = Connection;
    }

    public virtual async Task CreateCoreDumpAsync(string filepath, Welbelio.Glow.API.Internal.CoreDumpTypes dumpType, CancellationToken cancellationToken)
    {
        var p = process;
        if (p is null || hasExited(p)) throw new InvalidOperationException("Service process is not running.");
        var client = new DiagnosticsClient(p.Id);
        var type = dumpType switch
        {
            Welbelio.Glow.API.Internal.CoreDumpTypes.WithHeap => DumpType.WithHeap,
            Welbelio.Glow.API.Internal.CoreDumpTypes.Triage => DumpType.Triage,
            Welbelio.Glow.API.Internal.CoreDumpTypes.Full => DumpType.Full,
            _ => DumpType.Normal,
        };
        await client.WriteDumpAsync(type, filepath, logDumpGeneration: false, cancellationToken);
    }

    public virtual async ValueTask DisposeAsync()
    {
        if (IsDisposed) return;
        IsDisposed = true;
        if (IsStarted)
        {
            try { await StopAsync(TimespanEx.FromSeconds(10)); } catch { }
        }
        try { connection?.Dispose(); } catch { }
        try { process?.Dispose(); } catch { }
    }

    const int SIGTERM = 15;
    [DllImport("libc", EntryPoint = "kill", SetLastError = true)]
    static extern int sys_kill(int pid, int sig);
}

/// <summary>Finds the SrvHost (project Welbelio.Glow.Firefly.SrvHost) shipped with Firefly.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class SrvHostLocator
{
    public const string SrvHostAssemblyName = "Welbelio.Glow.Firefly.SrvHost";

    /// <summary>Looks beside Firefly, then in its "SrvHost" subfolder; null when neither holds it.</summary>
    public static string? FindSrvHostDll()
    {
        foreach (var dir in new[] { Registry.RootAssemblyDirName, Path.Combine(Registry.RootAssemblyDirName, "SrvHost") })
        {
            var path = Path.Combine(dir, SrvHostAssemblyName + ".dll");
            if (File.Exists(path)) return path;
        }
        return null;
    }
}
