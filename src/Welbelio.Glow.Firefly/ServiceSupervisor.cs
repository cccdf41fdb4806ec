using System.ComponentModel;
using System.Diagnostics;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.Firefly.ServiceProcessHosts;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// Keeps one service of a quantum space running (written for this project from its callers: QuantumSpaceInfo
/// deploys and removes it, the handlers restart it, the blaze tunnel reads its log and asks for dumps, the
/// ping and GetDeploymentInfo report its state).
/// A deployment goes Initializing → Copying_Old_Files (the previous deployment's files seed the new folder) →
/// Syncing_Files (the SrvHost fetches the files itself, -onlyfilesync) → Stopping_Old_Service →
/// Starting_New_Service. The running SrvHost's output goes to the service log; if it ends on its own it is
/// started again after a delay that grows up to a minute.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class ServiceSupervisor : IAsyncDisposable
{
    public readonly QuantumSpaceInfo QuantumSpace;
    public readonly string ServiceName;
    readonly ServiceLogger logger;
    readonly AsyncLocker locker = new();

    IServiceProcessHost? host;
    Hologram? hologram;
    ServiceDescriptor? descriptor;
    CancellationTokenSource? runCts;
    Task? monitorTask;
    bool isDisposed;

    public long DeploymentId { get; private set; }
    public ServiceHosts ServiceHost => descriptor?.ServiceHost ?? ServiceHosts.DotNet_Portable;
    public ServiceExecutionStatus ServiceExecutionStatus { get; private set; } = ServiceExecutionStatus.Stopped;
    public ServiceDeploymentStatus ServiceDeploymentStatus { get; private set; } = ServiceDeploymentStatus.Deployed;
    public ServiceDeploymentSteps ServiceDeploymentStep { get; private set; } = ServiceDeploymentSteps.Idle;
    public ServiceHealthStatus ServiceHealthStatus { get; private set; } = ServiceHealthStatus.Healthy;
    public CircularBufferTS<string> CurrentLog => logger.CurrentLog;

    public ServiceSupervisor(QuantumSpaceInfo quantumSpace, string serviceName)
    {
        QuantumSpace = quantumSpace;
        ServiceName = serviceName;
        logger = quantumSpace.GetServiceLogger(serviceName);
    }

    public Task GetLogsArchive(Stream onStream) => logger.GetLogsArchive(onStream);

    /// <summary>Deploys the hologram's build of this service and starts it; false when a step fails.</summary>
    public async Task<bool> Deploy(Hologram holo)
    {
        await locker.GetLockAsync();
        try
        {
            if (isDisposed) return false;
            var desc = holo?.FireflySchema?.Services?.FirstOrDefault(s => string.Equals(s?.Name, ServiceName, StringComparison.OrdinalIgnoreCase));
            if (desc is null)
            {
                logger.WriteLine($"Service '{ServiceName}' is not in deployment {holo?.DeploymentId}");
                return false;
            }
            // The same deployment already running needs nothing.
            if (host is not null && host.IsStarted && DeploymentId == holo!.DeploymentId)
                return true;

            ServiceDeploymentStatus = ServiceDeploymentStatus.Deploying;
            try
            {
                ServiceDeploymentStep = ServiceDeploymentSteps.Initializing;
                logger.WriteLine($"Deploying {QuantumSpace.Name}/{ServiceName} (deployment {holo!.DeploymentId})");
                var filesDir = Registry.GetDirectory_DeploymentFiles(QuantumSpace.Id, ServiceName, holo.DeploymentId);
                Directory.CreateDirectory(filesDir);

                ServiceDeploymentStep = ServiceDeploymentSteps.Copying_Old_Files;
                if (DeploymentId != 0 && DeploymentId != holo.DeploymentId)
                    copyDirectory(Registry.GetDirectory_DeploymentFiles(QuantumSpace.Id, ServiceName, DeploymentId), filesDir);

                ServiceDeploymentStep = ServiceDeploymentSteps.Syncing_Files;
                var syncHost = await createHost(holo, desc, filesDir, onlyFileSync: true);
                await using (syncHost)
                {
                    await syncHost.StartAsync();
                    await pumpOutput(syncHost, CancellationToken.None);
                    var exitCode = (syncHost as ProcessDotnetHost)?.ExitCode ?? -1;
                    if (exitCode != 0)
                    {
                        logger.WriteLine($"File sync for {ServiceName} failed (exit code {exitCode})");
                        return false;
                    }
                }

                ServiceDeploymentStep = ServiceDeploymentSteps.Stopping_Old_Service;
                await stopHost();

                ServiceDeploymentStep = ServiceDeploymentSteps.Starting_New_Service;
                hologram = holo;
                descriptor = desc;
                DeploymentId = holo.DeploymentId;
                return await startHost();
            }
            finally
            {
                ServiceDeploymentStep = ServiceDeploymentSteps.Idle;
                ServiceDeploymentStatus = ServiceDeploymentStatus.Deployed;
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, $"Failed to deploy service {QuantumSpace.Name}/{ServiceName}");
            logger.WriteLine($"Failed to deploy service {ServiceName} ({ex.Message})");
            return false;
        }
        finally
        {
            locker.ReleaseLock();
        }
    }

    /// <summary>Stops the running host and starts the current deployment again.</summary>
    public async Task<bool> Restart(bool isManual)
    {
        await locker.GetLockAsync();
        try
        {
            if (isDisposed || hologram is null) return false;
            logger.WriteLine($"Restarting {ServiceName}{(isManual ? " (manual)" : null)}");
            await stopHost();
            return await startHost();
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, $"Failed to restart service {QuantumSpace.Name}/{ServiceName}");
            return false;
        }
        finally
        {
            locker.ReleaseLock();
        }
    }

    /// <summary>Stops the service; it stays stopped until the next deploy or restart.</summary>
    public async Task Stop()
    {
        await locker.GetLockAsync();
        try
        {
            await stopHost();
        }
        finally
        {
            locker.ReleaseLock();
        }
    }

    /// <summary>Stops the service and deletes its folder; false when that fails.</summary>
    public async Task<bool> RemoveAndDispose()
    {
        try
        {
            await DisposeAsync();
            var dir = Registry.GetDirectory_Service(QuantumSpace.Id, ServiceName);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            return true;
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, $"Failed to remove service {QuantumSpace.Name}/{ServiceName}");
            return false;
        }
    }

    /// <summary>Writes a dump of the running service into the temp folder and returns its path (null when not running).</summary>
    public async Task<string?> CreateDumpAsync(CoreDumpTypes dumpType, CancellationToken cancellationToken)
    {
        var h = host;
        if (h is null || !h.IsStarted) return null;
        var path = EnvironmentEx.PathCombineSafe(Registry.DataTempDirectory, $"{QuantumSpace.Id}_{ServiceName.Replace('/', '_')}_{DateTime.UtcNow:yyyyMMddHHmmss}.dmp");
        await h.CreateCoreDumpAsync(path, dumpType, cancellationToken);
        return path;
    }

    public async ValueTask DisposeAsync()
    {
        await locker.GetLockAsync();
        try
        {
            if (isDisposed) return;
            isDisposed = true;
            await stopHost();
        }
        finally
        {
            locker.ReleaseLock();
        }
    }

    // ---- running ----

    async Task<bool> startHost()
    {
        var filesDir = Registry.GetDirectory_DeploymentFiles(QuantumSpace.Id, ServiceName, DeploymentId);
        var h = await createHost(hologram!, descriptor!, filesDir, onlyFileSync: false);
        ServiceExecutionStatus = ServiceExecutionStatus.Starting;
        try
        {
            await h.StartAsync();
        }
        catch (Exception ex)
        {
            await h.DisposeAsyncSafe();
            ServiceExecutionStatus = ServiceExecutionStatus.Error;
            ServiceHealthStatus = ServiceHealthStatus.Unhealthy;
            logger.WriteLine($"Could not start service {ServiceName} ({ex.Message})");
            return false;
        }
        host = h;
        ServiceExecutionStatus = ServiceExecutionStatus.Running;
        ServiceHealthStatus = ServiceHealthStatus.Healthy;
        var cts = runCts = new CancellationTokenSource();
        monitorTask = Task.Run(() => monitor(h, cts.Token));
        return true;
    }

    async Task stopHost()
    {
        var h = host;
        host = null;
        runCts?.Cancel();
        if (h is null) return;
        ServiceExecutionStatus = ServiceExecutionStatus.Stopping;
        try
        {
            await h.StopAsync(shutdownTimeout());
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, $"Failed to stop service {QuantumSpace.Name}/{ServiceName}");
            h.Kill();
        }
        try { await (monitorTask ?? Task.CompletedTask).AwaitEx(TimespanEx.Seconds_5); } catch { }
        await h.DisposeAsyncSafe();
        ServiceExecutionStatus = ServiceExecutionStatus.Stopped;
    }

    static TimespanEx shutdownTimeout() => TimespanEx.FromSeconds(30);

    /// <summary>Logs the host's output until it ends; an end that nobody asked for starts it again after a delay.</summary>
    async Task monitor(IServiceProcessHost h, CancellationToken stopToken)
    {
        await pumpOutput(h, stopToken);
        if (stopToken.IsCancellationRequested) return;

        var exitCode = (h as ProcessDotnetHost)?.ExitCode;
        logger.WriteLine($"Service {ServiceName} exited unexpectedly (exit code {exitCode?.ToString() ?? "?"})");
        ServiceExecutionStatus = ServiceExecutionStatus.Error;
        ServiceHealthStatus = ServiceHealthStatus.Unhealthy;

        // Back-off doubles from 5 seconds up to a minute while the service keeps failing.
        var delay = 5;
        while (!stopToken.IsCancellationRequested && Program.IsRunning && !Program.IsShuttingDown)
        {
            try { await Task.Delay(TimeSpan.FromSeconds(delay), stopToken); } catch { return; }
            await locker.GetLockAsync();
            try
            {
                // A deploy or restart that started another host in the meantime takes over.
                if (stopToken.IsCancellationRequested || isDisposed || (host is not null && host != h)) return;
                if (host == h)
                {
                    host = null;
                    await h.DisposeAsyncSafe();
                }
                if (await startHost()) return;
            }
            finally
            {
                locker.ReleaseLock();
            }
            delay = Math.Min(delay * 2, 60);
        }
    }

    /// <summary>Copies standard output and error into the service log until the host has ended.</summary>
    async Task pumpOutput(IServiceProcessHost h, CancellationToken stopToken)
    {
        var err = Task.Run(async () =>
        {
            while (true)
            {
                var line = await h.ReadLineErrorAsync(TimespanEx.FromSeconds(1));
                if (line is not null) logger.WriteLine(line);
                else if (!h.IsStarted || h.IsDisposed) break;
            }
        });
        while (!stopToken.IsCancellationRequested)
        {
            var line = await h.ReadLineAsync(TimespanEx.FromSeconds(1));
            if (line is not null) logger.WriteLine(line);
            else if (!h.IsStarted || h.IsDisposed) break;
        }
        await err.AwaitEx(TimespanEx.Seconds_2);
    }

    async Task<IServiceProcessHost> createHost(Hologram holo, ServiceDescriptor desc, string filesDir, bool onlyFileSync)
    {
        var configs = Registry.Configs;
        // Full paths: the SrvHost runs in the service's folder, so paths relative to Firefly's would point elsewhere.
        filesDir = Path.GetFullPath(filesDir);
        var dataDir = Path.GetFullPath(Registry.GetFilePathWithMacros(configs.ServicePersistentDataDir, QuantumSpace.Id, QuantumSpace.Name, ServiceName));
        Directory.CreateDirectory(dataDir);
        var srvConfigs = new SDK.Firefly.SrvHost.Configs
        {
            ParentPID = Registry.myPID,
            EntityId = Registry.EntityId,
            EntityAuthKeyId = Registry.AuthKey?.KeyId,
            EntityAuthSignature = Registry.AuthKey?.CreateConnectionSignature(Registry.EntityId, QuantumSpace.Id, ServiceName),
            ServerPublicKey = Registry.AuthKey?.AuthorityPublicKey,
            ServerPublicKeySalt = Registry.AuthKey?.Salt,
            KaleidoscopeConnectionString = configs.KaleidoscopeConnectionString,
            ServiceAssemblyDirectory = filesDir,
            ServicePersistentDataDir = dataDir,
            IsP2PEnabled = configs.IsP2PEnabled,
            IsSelfContained = desc.ServiceHost == ServiceHosts.Self_Contained,
            SyncFiles = true,
            Hologram = holo.Serialize(true, null),
        };
        var args = new List<string>
        {
            QuantumSpace.Name,
            QuantumSpace.Id.ToStringInvariant(),
            ServiceName,
            holo.DeploymentId.ToStringInvariant(),
            "-stdin",
        };
        if (onlyFileSync) args.Add("-onlyfilesync");

        var useDocker = desc.Containerization.HasFlag(ContainerizationMethods.Containerize)
                     || (desc.Containerization.HasFlag(ContainerizationMethods.PreferContainers) && await DockerDotnetHost.IsDockerAvailable());
        if (useDocker && !onlyFileSync)
        {
            return new DockerDotnetHost(srvConfigs, holo.DeploymentId, args, filesDir, desc.EnvironmentVariables, configs.ServiceProcessPriority,
                DockerDotnetHost.MakeContainerName(QuantumSpace.Id, ServiceName, holo.DeploymentId),
                desc.DockerOptions?.Image ?? desc.ContainerOptions?.Image, desc.DockerOptions?.Network, desc.DockerOptions?.Ports,
                [filesDir, dataDir]);
        }
        return new ProcessDotnetHost(srvConfigs, holo.DeploymentId, args, filesDir, desc.EnvironmentVariables, configs.ServiceProcessPriority);
    }

    static void copyDirectory(string from, string to)
    {
        if (!Directory.Exists(from)) return;
        foreach (var file in Directory.EnumerateFiles(from, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(to, Path.GetRelativePath(from, file));
            if (File.Exists(target)) continue;
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Copy(file, target);
        }
    }
}
