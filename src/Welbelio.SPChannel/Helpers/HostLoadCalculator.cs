using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Mesh;

namespace Welbelio.SPChannel.Helpers;

/// <summary>
/// Every 3 seconds it samples process CPU and system RAM and publishes the combined load as a byte
/// from 0 to 255.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class HostLoadCalculator
{
    private static readonly PeriodicWorker loadCalulcatorPeriodicWorker;
    private static Process myProcess => EnvironmentEx.CurrentProcess;

    private static readonly RollingAverageFloat cpu_avg = new(10, 0), mem_avg = new(10, 0);
    private static double _cpuLastCpuTotalTimeMs = 0.0f;
    private static TimespanEx _cpuMeasureLastTimestamp;
    public static byte CurrentLoad = 0;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte GetCurrentLoad()
    {
        return CurrentLoad;
    }

    static HostLoadCalculator()
    {
        loadCalulcatorPeriodicWorker = new PeriodicWorker(worker, TimespanEx.FromSeconds(3), delay_first_exec: true);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static async ValueTask worker(CancellationToken cancellationToken)
    {
        
        var cpu_usage = calculate_cpu_usage(); // 0 = not loaded at all. 1 = really loaded
        var ram_usage = calculate_ram_usage(); // 0 = plenty of free ram. 1 = no ram to spare


        // The heavier of the two pressures wins. For example, CPU 0.2 and RAM 0.6 gives 0.6 × 255
        // = 153.
        CurrentLoad = (byte)(Math.Max(cpu_usage, ram_usage).Saturate() * 255);

        return;


        float calculate_cpu_usage()
        {
            float cpuUsageNormalized = 0;
            try
            {
                var now = TimespanEx.GetTimeStamp();

                // The first sample measures from a default timestamp, so its interval is long and
                // its usage is near zero.
                var measureIntervalMs = Math.Max(0, (now - _cpuMeasureLastTimestamp).MillisecondsI);
                var cpuTotalTime = myProcess?.TotalProcessorTime.TotalMilliseconds ?? 0;
                var cpuUsedMs = (cpuTotalTime - _cpuLastCpuTotalTimeMs).ClampFloor(0);

                // Usage is CPU time divided by the time available on all cores. For example, 6000
                // ms used over 3000 ms on 4 cores gives 0.5.
                float usage = (float)(cpuUsedMs / (Environment.ProcessorCount * measureIntervalMs)).Saturate();

                // 0.5 maps to 0 and 1.0 maps to 1; with the power of 1.5 applied next, 0.75 maps
                // to 0.5 and then to about 0.35.
                usage = usage < 0.5f ? 0 : (usage - 0.5f) * 2; // we only start caring for cpu usage above 50%
                usage = (float)Math.Pow(usage, 1.5); // we care for more cpu above 75% cpu usage

                _cpuMeasureLastTimestamp = now;
                _cpuLastCpuTotalTimeMs = cpuTotalTime;

                cpu_avg.AddValue(usage);
                // The rolling average of 10 samples is added to the current sample, then mapped
                // through Lerp(0.25, 1) and saturated.
                cpuUsageNormalized = (cpu_avg.AverageValue + usage*1).Lerp(0.25f, 1).Saturate();
            }
            catch { }

        
            return cpuUsageNormalized;
        }

        float calculate_ram_usage()
        {
            float ramUsageNormalized = 0;
            try
            {
                // The fraction of physical memory in use. For example, 4 GB available out of 16 GB
                // gives 0.75.
                float ramUsedPercentage = 1.0f - (float)(EnvironmentEx.TotalAvailableMemory / (double)EnvironmentEx.TotalPhysicalMemory).Saturate();

                // linear usage no longer suits our purpose because we do not desire a given system to be crippled because it lacks a considerable amount of RAM
                // so we're going to limit heavier RAM usage at around 50% and only start caring after that.
                // also aggregate the RAM usage

                ramUsedPercentage = ramUsedPercentage < 0.5f ? 0 : ((ramUsedPercentage - 0.50f) * 2);
                ramUsedPercentage = (float)Math.Pow(ramUsedPercentage, 1.5);

                // The value is squared before averaging, so moderate RAM pressure counts much less
                // than pressure close to the limit.
                mem_avg.AddValue(ramUsedPercentage*ramUsedPercentage);
                ramUsageNormalized = (mem_avg.AverageValue + ramUsedPercentage*0).Lerp(0.5f, 1).Saturate();
               
            }
            catch { }


            return ramUsageNormalized;
        }
    }
    
    
}
