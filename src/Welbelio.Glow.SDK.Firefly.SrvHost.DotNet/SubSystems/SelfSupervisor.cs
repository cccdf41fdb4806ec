/*
 * Watches this process's own memory and CPU use against a ServiceFailurePolicy. If either stays
 * over its limit too long, it reports an incident, sets an exit code and shuts the program down. A
 * PeriodicWorker calls workerEntryPoint, which runs the memory check and then the CPU check one
 * after the other. Each check records when overload was first seen and escalates with elapsed
 * seconds. Memory forces a full GC at half the allowed duration; both checks warn at three
 * quarters, at most once per 30 minutes, and restart once the full duration has passed.
 */
using System;
using Welbelio.Glow.SDK.Firefly.Abstractions;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.Base.Entities.Firefly;
using System.Threading.Tasks;
using Welbelio.Glow.SDK;
using System.Threading;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SubSystems;

internal sealed class SelfSupervisor
{
    private const string IncidentCategory = "Firefly.SrvHost.DotNet.SelfSupervisor";
    private const string IncidentCategory_memory = "Firefly.SrvHost.DotNet.SelfSupervisor.MemoryUsage";
    private const string IncidentCategory_cpu = "Firefly.SrvHost.DotNet.SelfSupervisor.CPUUsage";
    private readonly ServiceFailurePolicy policy;
    /// <summary>
    /// Stays null when MaxMemoryUsageSize cannot be decoded, because the constructor swallows the
    /// exception; this leaves only the percentage limit.
    /// </summary>
    private readonly ulong? maxMemoryUsageAbsoluteSize;
    private readonly PeriodicWorker periodic_worker;
    // memory
    private TimespanEx? mem_watchdog_activated;
    private TimespanEx? mem_last_warning_issued;
    private bool mem_released;
    // cpu
    private TimespanEx? cpu_watchdog_activated;
    private TimespanEx? cpu_last_warning_issued;

    public SelfSupervisor(ServiceFailurePolicy policy)
    {
        this.policy = policy;
        this.periodic_worker = new PeriodicWorker(workerEntryPoint, TimespanEx.FromSeconds(10), false, TimespanEx.FromSeconds(120));
        try
        {
            this.maxMemoryUsageAbsoluteSize = policy.MaxMemoryUsageSize.DecodeMemory();
        }
        catch {}
    }
    public async Task Start()
    {
        try
        {
            periodic_worker.Start();
        }
        catch {}
    }

    private async ValueTask workerEntryPoint(CancellationToken cancellationToken)
    {
        await checkMemory(cancellationToken);
        await checkCpu(cancellationToken);
    }

    private async ValueTask checkMemory(CancellationToken cancellationToken)
    {
        // Skips the check when neither a percentage limit nor an absolute size limit is set.
        if (policy.MaxMemoryUsage <= 0 && (!maxMemoryUsageAbsoluteSize.HasValue || maxMemoryUsageAbsoluteSize.Value <= 0))
            return;
        try
        {
            ulong total = EnvironmentEx.TotalPhysicalMemory;
            ulong usage = (ulong)await EnvironmentEx.GetProcessMemoryUsageAsync();
            bool tooMuch = false;
            // Example: 3.5 GB used of 8 GB gives 43.75, truncated to 43. A limit of 40 trips, but
            // a limit of 43 does not, because the test is strictly greater.
            if (policy.MaxMemoryUsage > 0 && ((int)(((double)usage / total) * 100)) > policy.MaxMemoryUsage)
                tooMuch |= true;
            if (maxMemoryUsageAbsoluteSize.HasValue && maxMemoryUsageAbsoluteSize.Value > 0 && usage >= maxMemoryUsageAbsoluteSize.Value)
                tooMuch |= true;
            if (!tooMuch)
            {
                // Falling below both limits resets the timer and re-arms the GC step.
                // mem_last_warning_issued is not reset, so the 30-minute warning throttle carries
                // across episodes.
                mem_watchdog_activated = null;
                mem_released = false;
                return;
            }
            if (!mem_watchdog_activated.HasValue)
            {
                // The first over-limit tick only starts the timer, so escalation begins on later
                // ticks.
                mem_watchdog_activated = TimespanEx.GetTimeStamp();
                return;
            }
            int time_passed = (TimespanEx.GetTimeStamp() - mem_watchdog_activated.Value).SecondsI;
            // Example: with MaxMemoryDuration 600, the GC runs after 300 s, the warning after 450
            // s and the restart after 600 s. The GC runs once per episode because mem_released
            // stays true until usage drops. Its 20 s wait also holds back the CPU check in this
            // tick.
            if (!mem_released && time_passed > policy.MaxMemoryDuration * 0.5f)
            {
                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
                }
                catch {}
                await Task.Delay(20000);
                mem_released = true;
            }
            if (time_passed > policy.MaxMemoryDuration * 0.75f)
            {
                // 1800 s is the 30-minute gap between warnings. Returning after a warning means a
                // restart due in the same tick waits until the next tick.
                if (!mem_last_warning_issued.HasValue || (TimespanEx.GetTimeStamp() - mem_last_warning_issued.Value).SecondsI > 1800)
                {
                    await Program.Report(IncidentTypes.Warning, "High memory usage detected", $"Service is using too much memory and is nearing it's failure activation limits. If the processes continues to use up memory, it will be forcefully restarted!", null, IncidentCategory_memory + ".Warning");
                    try
                    {
                        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
                    }
                    catch {}
                    await Task.Delay(40000);
                    mem_last_warning_issued = TimespanEx.GetTimeStamp();
                    return;
                }
            }
            if (time_passed > policy.MaxMemoryDuration)
            {
                try
                {
                    periodic_worker.Stop();
                }
                catch {}
                await Program.Report(IncidentTypes.SrvOutage, "High memory usage", "Service has been using too much memory. A service restart has been triggered!", null, IncidentCategory_memory + ".Restart");
                await Task.Delay(5000);
                // The exit code is set before ShutDown so the process ends with TooMuchMemory.
                Program.ProcessExitCode = SrvHostExitCodes.TooMuchMemory;
                await Program.ShutDown(true);
                return;
            }
        }
        catch { }
    }
    private async ValueTask checkCpu(CancellationToken cancellationToken)
    {
        if (policy.MaxCpuUsage <= 0)
            return;
        try
        {
            // The CPU metric is scaled by 100 and truncated, so 0.857 becomes 85. Unlike memory, a
            // value equal to the limit already counts as overload.
            if (((int)(Registry.LastMetric_CPUUsage * 100.0f)) < policy.MaxCpuUsage)
            {
                cpu_watchdog_activated = null;
                return;
            }
            if (!cpu_watchdog_activated.HasValue)
            {
                cpu_watchdog_activated = TimespanEx.GetTimeStamp();
                return;
            }
            int time_passed = (TimespanEx.GetTimeStamp() - cpu_watchdog_activated.Value).SecondsI;
            // The CPU path has no GC step. It warns at 75% of MaxCpuDuration, with the same
            // 30-minute throttle and early return.
            if (time_passed > policy.MaxCpuDuration * 0.75f)
            {
                if (!cpu_last_warning_issued.HasValue || (TimespanEx.GetTimeStamp() - cpu_last_warning_issued.Value).SecondsI > 1800)
                {
                    await Program.Report(IncidentTypes.Warning, "High CPU usage detected", $"Service is using too much CPU and is nearing it's failure activation limits. If the processes continues to use up CPU, it will be forcefully restarted!", null, IncidentCategory_cpu + ".Warning");
                    await Task.Delay(30000);
                    cpu_last_warning_issued = TimespanEx.GetTimeStamp();
                    return;
                }
            }
            if (time_passed > policy.MaxCpuDuration)
            {
                try
                {
                    periodic_worker.Stop();
                }
                catch {}
                await Program.Report(IncidentTypes.SrvOutage, "High CPU usage", "Service has been using too much CPU. A service restart has been triggered!", null, IncidentCategory_cpu + ".Restart");
                await Task.Delay(5000);
                Program.ProcessExitCode = SrvHostExitCodes.TooMuchCpu;
                await Program.ShutDown(true);
                return;
            }
        }
        catch {}
    }

    public async Task Stop()
    {
        try
        {
            periodic_worker.Stop();
        }
        catch {}
    }
}
