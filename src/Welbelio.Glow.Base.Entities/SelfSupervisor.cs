/*
 * Self-monitors the process on a 10-second PeriodicWorker tick with three checks in a row: process
 * memory as a share of physical memory, system available memory, and process CPU time. Each check
 * runs a small state machine of an armed flag, a watchdog start time, a last-warning time and, for
 * memory, a released flag. When a breach persists, the memory checks first force a compacting GC,
 * then report a warning incident to FiberMQ and disarm, and a reading back within limits re-arms
 * them. Per check, a warning goes out at most once every 1800 seconds. StartAsync and StopAsync
 * start and stop the worker and swallow failures.
 */
using System.Diagnostics;
using System.ComponentModel;
using Welbelio.Glow.Base.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Base.Entities;
using Fiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SelfSupervisor
{
    private readonly string IncidentCategory;
    private readonly string IncidentCategory_memory;
    private readonly string IncidentCategory_cpu;
    private readonly Fiber  FiberMQ;

    /// <summary>
    /// Armed flags start true, turn false once a warning is issued, and turn true again only when a
    /// reading is back within limits.
    /// </summary>
    private          bool mem_armed = true;
    private          bool sysmem_armed = true;
    private          bool cpu_armed = true;
    private readonly ServiceFailurePolicy policy;
    private readonly PeriodicWorker       periodic_worker;

    /// <summary>
    /// Watchdog time is when the current breach was first seen. Last-warning time throttles
    /// reports. Released marks that the half-duration GC has already run in this episode.
    /// </summary>
    private TimespanEx? mem_watchdog_activated;
    private TimespanEx? mem_last_warning_issued;
    private bool        mem_released = false;

    private TimespanEx? sysmem_watchdog_activated;
    private TimespanEx? sysmem_last_warning_issued;
    private bool        sysmem_released = false;

    private TimespanEx? cpu_watchdog_activated;
    private TimespanEx? cpu_last_warning_issued;

    public SelfSupervisor(string incidentCategory, Fiber FiberMQ, ServiceFailurePolicy policy)
    {
        // Categories are built from the caller's prefix, so "X" becomes
        // "X.SelfSupervisor.MemoryUsage". The system-memory check also reports under the memory
        // category.
        this.IncidentCategory        = incidentCategory+ ".SelfSupervisor";
        this.IncidentCategory_memory = incidentCategory + ".SelfSupervisor.MemoryUsage";
        this.IncidentCategory_cpu    = incidentCategory + ".SelfSupervisor.CPUUsage";
        this.FiberMQ = FiberMQ;
        // Default policy used when none is given. Usage limits are compared with whole percentages
        // and durations with elapsed seconds, so the defaults are 92% memory, 90% CPU and 80
        // seconds for each duration.
        this.policy = policy ?? new ServiceFailurePolicy
                                {
                                    MaxCpuDuration = 80,
                                    MaxMemoryUsage = 92,
                                    MaxCpuUsage = 90,
                                    MaxMemoryDuration = 80
                                };

        // A tick can block for a long time. In the worst case the two memory checks each wait 20 +
        // 30 seconds and the CPU check waits 30 more, for 130 seconds in one tick against the
        // 120-second maxDuration given here.
        periodic_worker = new PeriodicWorker(workerEntryPoint,
                                             TimespanEx.FromSeconds(10),
                                             maxDuration: TimespanEx.FromSeconds(120));
    }

    public async Task StartAsync()
    {
        try
        {
            periodic_worker.Start();
        }
        catch
        {
        }
    }

    /// <summary>
    /// The checks run in order, so any delay in a memory check postpones the later checks in the
    /// same tick.
    /// </summary>
    private async ValueTask workerEntryPoint(CancellationToken cancellationToken)
    {
        await checkMemory(cancellationToken);
        await checkSystemMemory(cancellationToken);
        await checkCpu(cancellationToken);
    }

    private async ValueTask checkMemory(CancellationToken cancellationToken)
    {
        // Always true, so `failure |= failuresOccurred` simply sets failure to true.
        bool failuresOccurred=true;

        try
        {
            var totalPhysicalMemory = EnvironmentEx.TotalPhysicalMemory;

            bool failure = false;
            var memoryUsageInBytes = await EnvironmentEx.GetProcessMemoryUsageAsync();
            var memoryUsage = (ulong)memoryUsageInBytes;

            // Integer percentage of physical memory. For example, 7.5 GB used of 8 GB gives 93.75,
            // which truncates to 93, and 93 > 92 is a breach. A MaxMemoryUsage of 0 or less turns
            // this check off.
            if (policy.MaxMemoryUsage > 0 && ((int)((double)memoryUsage / totalPhysicalMemory * 100.0)) > policy.MaxMemoryUsage)
                failure |= failuresOccurred;

            // A single reading within limits ends the episode and resets the timer, the GC flag
            // and arming, so a breach must hold on every tick to escalate.
            if (!failure)
            {
                mem_watchdog_activated = null;
                mem_released = false;
                mem_armed    = true;
                return;
            }

            if (!mem_armed) return;

            // The first breached tick only records the time. Escalation starts on later ticks.
            if(mem_watchdog_activated == null)
            {
                mem_watchdog_activated = TimespanEx.GetTimeStamp();
                return;
            }

            int time_passed = (TimespanEx.GetTimeStamp() - mem_watchdog_activated.Value).SecondsI;

            // With the default of 80, once more than 40 seconds have passed, this forces one full
            // compacting GC per episode and then pauses 20 seconds.
            if (!mem_released && (time_passed > policy.MaxMemoryDuration * 0.5f))
            {
                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
                }
                catch
                {
                }
                await Task.Delay(20000);
                mem_released = true;
            }

            if (time_passed > policy.MaxMemoryDuration)
            {
                // A warning needs more than MaxMemoryDuration seconds of continuous breach and
                // more than 1800 seconds since the previous memory warning.
                if (mem_last_warning_issued == null || (TimespanEx.GetTimeStamp() - mem_last_warning_issued.Value).SecondsI > 1800)
                {
                    // Byte counts are converted to megabytes by integer division by 1048576.
                    await IncidentReporting.Report(FiberMQ, 0, IncidentTypes.Warning, "High memory usage detected", "Entity is using too much memory!", new { UsedMb = memoryUsage / (1024*1024), TotalMb = EnvironmentEx.TotalPhysicalMemory / (1024*1024) },IncidentCategory_memory + ".Warning");
                    try
                    {
                        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
                    }
                    catch
                    {
                    }
                    await Task.Delay(30000);

                    // Stamped after the 30-second pause. Disarming stops further escalation until
                    // a reading within limits re-arms the check.
                    mem_last_warning_issued = TimespanEx.GetTimeStamp();
                    mem_armed               = false;
                }
            }
        }
        catch
        {
        }
    }

    private async ValueTask checkSystemMemory(CancellationToken cancellationToken)
    {
        bool failuresOccurred = true;

        try
        {
            float systemMemoryAvailablePercentage;
            try
            {
                var totalMem = EnvironmentEx.TotalPhysicalMemory;
                // Zero total memory returns without touching the state, as does a failed read.
                if (totalMem == 0)
                    return;

                // Available share of physical memory. For example, 0.6 GB free of 8 GB gives 7.5%,
                // which is under the fixed 10% floor and counts as a breach. The timing still
                // comes from MaxMemoryDuration.
                double availablePhysicalMemory = Math.Max((double)EnvironmentEx.TotalAvailableMemory / totalMem,0);
                systemMemoryAvailablePercentage = (float)availablePhysicalMemory * 100f;
            }
            catch
            {
                return;
            }

            bool failure = false;
            if (systemMemoryAvailablePercentage < 10f)
                failure |= failuresOccurred;

            if (!failure)
            {
                sysmem_watchdog_activated = null;
                sysmem_released = false;
                sysmem_armed    = true;
                return;
            }

            if (!sysmem_armed) return;

            if (sysmem_watchdog_activated == null)
            {
                sysmem_watchdog_activated = TimespanEx.GetTimeStamp();
                return;
            }

            int time_passed = (TimespanEx.GetTimeStamp() - sysmem_watchdog_activated.Value).SecondsI;

            if (!sysmem_released && (time_passed > policy.MaxMemoryDuration * 0.5f))
            {
                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
                }
                catch
                {
                }
                await Task.Delay(20000);
                sysmem_released = true;
            }

            if (time_passed > policy.MaxMemoryDuration)
            {
                if (sysmem_last_warning_issued == null || (TimespanEx.GetTimeStamp() - sysmem_last_warning_issued.Value).SecondsI > 1800)
                {
                    // The payload carries the available percentage and two byte counts divided by
                    // 1048576.
                    await IncidentReporting.Report(FiberMQ, 0, IncidentTypes.Warning, "High (system) memory usage detected", "System is using too much memory!", new { UsedPercentage = systemMemoryAvailablePercentage, SystemMemoryMB = EnvironmentEx.TotalPhysicalMemory / (1024*1024), AvailableMemoryInBytes = EnvironmentEx.TotalAvailableMemory / (1024*1024) }, IncidentCategory_memory + ".Warning");
                    try
                    {
                        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
                    }
                    catch
                    {
                    }
                    await Task.Delay(30000);

                    sysmem_last_warning_issued = TimespanEx.GetTimeStamp();
                    sysmem_armed               = false;
                }
            }
        }
        catch
        {
        }
    }

    private async ValueTask checkCpu(CancellationToken cancellationToken)
    {
        bool failuresOccurred = true;
        try
        {
            // A MaxCpuUsage of 0 or less, or no current process, turns the check off.
            if (policy.MaxCpuUsage <= 0 || myProcess == null) return;

            // Average CPU usage of the process since the previous measurement
            float cpuUsagePercentage = 0f;
            try
            {
                var nowTimestamp = TimespanEx.GetTimeStamp();
                int minElapsedMs = 0;
                // The baseline lives in static fields, so every SelfSupervisor instance shares and
                // advances the same measurement window.
                var elapsedMs = Math.Max(minElapsedMs, (nowTimestamp - _cpuMeasureLastTimestamp).MillisecondsI);
                double currentTotalMs = myProcess?.TotalProcessorTime.TotalMilliseconds ?? 0d;
                double deltaMs        = Math.Max(0d, currentTotalMs - _cpuLastCpuTotalTimeMs);
                // Capacity is cores × wall time. For example, 4 cores over 10000 ms gives 40000
                // ms, and 36000 ms of CPU time in that window gives 90%.
                double capacityMs     = Environment.ProcessorCount * (double)elapsedMs;
                cpuUsagePercentage    = (float)((deltaMs / capacityMs).Saturate() * 100.0);

                // Update cache
                _cpuMeasureLastTimestamp = nowTimestamp;
                _cpuLastCpuTotalTimeMs   = currentTotalMs;
            }
            catch
            {
                return;
            }
            // Uses >= here, while the memory checks use >.
            bool failure = cpuUsagePercentage >= policy.MaxCpuUsage;

            // The CPU check has no GC step, only the timer and arming reset.
            if (!failure)
            {
                cpu_watchdog_activated    = null;
                cpu_armed                 = true;
                return;
            }
            if (!cpu_armed) return;
            if (cpu_watchdog_activated == null)
            {
                cpu_watchdog_activated = TimespanEx.GetTimeStamp();
                return;
            }

            // Sustained high CPU beyond MaxCpuDuration → escalate
            if ((TimespanEx.GetTimeStamp() - cpu_watchdog_activated.Value).SecondsI > policy.MaxCpuDuration)
            {
                // After more than MaxCpuDuration seconds of continuous breach, it reports with no
                // payload, waits 30 seconds and disarms, throttled to one report per 1800 seconds.
                if (cpu_last_warning_issued == null || (TimespanEx.GetTimeStamp() - cpu_last_warning_issued.Value).SecondsI > 1800)
                {
                    await IncidentReporting.Report(FiberMQ, 0, IncidentTypes.Warning, "High CPU usage detected", "Entity is using too much CPU!", null,IncidentCategory_cpu + ".Warning");

                    await Task.Delay(30000);

                    cpu_last_warning_issued = TimespanEx.GetTimeStamp();
                    cpu_armed               = false;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads EnvironmentEx.CurrentProcess each time it is accessed. The CPU baseline fields below
    /// are static and shared.
    /// </summary>
    private static Process? myProcess => EnvironmentEx.CurrentProcess;
    private static double   _cpuLastCpuTotalTimeMs;
    private static TimespanEx _cpuMeasureLastTimestamp;


    /// <summary>
    /// Stops the periodic worker and swallows any exception.
    /// </summary>
    public async Task StopAsync()
    {
        try
        {
            periodic_worker.Stop();
        }
        catch
        {
        }
    }
}
