using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using SrvHostConfigs = Welbelio.Glow.SDK.Firefly.SrvHost.Configs;
using Welbelio.Tools;

namespace Welbelio.Glow.Firefly.ServiceProcessHosts;

/// <summary>
/// Runs one deployed service's SrvHost inside a docker container (written for this project from its
/// callers: Program asks IsDockerAvailable and removes leftover "Firefly.Srv-" containers; ServiceSupervisor
/// picks this host for services whose descriptor asks for containers). The container runs attached
/// (docker run -i --rm), so its output is read like a child process's; every folder the SrvHost needs is
/// mounted at the same path, and the SrvHost reaches this machine through the docker bridge
/// (-UseDockerBridge, see DockerHelper).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class DockerDotnetHost : ProcessDotnetHost
{
    public const string ContainerNamePrefix = "Firefly.Srv-";
    public const string DefaultImage = "mcr.microsoft.com/dotnet/aspnet:10.0";

    readonly string containerName;
    readonly string image;
    readonly string? network;
    readonly string? ports;
    readonly IReadOnlyList<string> mounts;

    public string ContainerName => containerName;

    public DockerDotnetHost(SrvHostConfigs configs, long deploymentId, IReadOnlyList<string> srvHostArgs, string workingDirectory,
                            IReadOnlyDictionary<string, string>? environmentVariables, ProcessPriorityClass priority,
                            string containerName, string? image, string? network, string? ports, IReadOnlyList<string> mounts)
        : base(configs, deploymentId, srvHostArgs, workingDirectory, environmentVariables, priority)
    {
        // The parent process is not visible from inside a container.
        configs.ParentPID = 0;
        this.containerName = containerName;
        this.image = string.IsNullOrWhiteSpace(image) ? DefaultImage : image;
        this.network = network;
        this.ports = ports;
        this.mounts = mounts;
    }

    /// <summary>A container name docker accepts, starting with the prefix Program's cleanup looks for.</summary>
    public static string MakeContainerName(long qspaceId, string serviceName, long deploymentId)
    {
        var sb = new StringBuilder(ContainerNamePrefix);
        sb.Append(qspaceId.ToStringInvariant()).Append('-');
        foreach (var c in serviceName ?? "")
            sb.Append(char.IsAsciiLetterOrDigit(c) || c == '_' || c == '.' || c == '-' ? c : '_');
        sb.Append('-').Append(deploymentId.ToStringInvariant());
        return sb.ToString();
    }

    protected override ProcessStartInfo createStartInfo(string configsPath)
    {
        var (fileName, args) = getSrvHostCommand();
        var psi = new ProcessStartInfo
        {
            FileName = "docker",
            WorkingDirectory = workingDirectory,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        var a = psi.ArgumentList;
        a.Add("run"); a.Add("-i"); a.Add("--rm");
        a.Add("--name"); a.Add(containerName);
        a.Add("-w"); a.Add(workingDirectory);
        var mounted = new HashSet<string>();
        foreach (var dir in mounts.Append(Path.GetDirectoryName(args.Last())!).Append(Path.GetDirectoryName(configsPath)!))
        {
            if (!string.IsNullOrWhiteSpace(dir) && mounted.Add(dir))
            {
                a.Add("-v"); a.Add($"{dir}:{dir}");
            }
        }
        if (environmentVariables is not null)
        {
            foreach (var (k, v) in environmentVariables)
            {
                a.Add("-e"); a.Add($"{k}={v}");
            }
        }
        if (!string.IsNullOrWhiteSpace(network))
        {
            a.Add("--network"); a.Add(network);
        }
        if (!string.IsNullOrWhiteSpace(ports))
        {
            foreach (var p in ports.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                a.Add("-p"); a.Add(p);
            }
        }
        a.Add(image);
        a.Add(fileName);
        foreach (var x in args) a.Add(x);
        foreach (var x in srvHostArgs) a.Add(x);
        a.Add($"-Configs:{configsPath}");
        a.Add("-RMC");
        a.Add("-UseDockerBridge");
        return psi;
    }

    public override async Task StartAsync()
    {
        await DockerHelper.EnsureDockerBridge();
        // A container of the same name left from an earlier run would make docker run fail.
        try { await VFTools.RunShellCommandAsync("docker", $"rm -f \"{containerName}\"", null, true).TimeoutAfter(TimespanEx.Seconds_10); } catch { }
        await base.StartAsync();
    }

    public override async Task StopAsync(TimespanEx timeout)
    {
        if (!IsStarted) return;
        var seconds = Math.Max(1, (int)Math.Ceiling(timeout.TotalSeconds));
        try
        {
            await VFTools.RunShellCommandAsync("docker", $"stop -t {seconds} \"{containerName}\"", null, true).TimeoutAfter(timeout + TimespanEx.Seconds_5);
        }
        catch { }
        if (process is not null && !await process.WaitForExitAsync().AwaitEx(TimespanEx.Seconds_5))
            Kill();
    }

    public override void Kill()
    {
        try { VFTools.RunShellCommandAsync("docker", $"rm -f \"{containerName}\"", null, true).Wait(TimeSpan.FromSeconds(10)); } catch { }
        base.Kill();
    }

    public override Task CreateCoreDumpAsync(string filepath, Welbelio.Glow.API.Internal.CoreDumpTypes dumpType, CancellationToken cancellationToken)
    {
        // The service's process lives in the container's own process namespace, out of this process's reach.
        throw new NotSupportedException("Core dumps of docker-hosted services are not supported.");
    }

    static Task<bool>? _isDockerAvailable;

    /// <summary>Whether a docker daemon answers here ("docker version" succeeds); asked once per process.</summary>
    public static Task<bool> IsDockerAvailable()
    {
        return _isDockerAvailable ??= checkDocker();

        static async Task<bool> checkDocker()
        {
            try
            {
                var res = await VFTools.RunShellCommandAsync("docker", "version --format \"{{.Server.Version}}\"", null, true).TimeoutAfter(TimespanEx.Seconds_10);
                return res.exitCode == 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
