/*
 * Samples process memory once per second for two independent jobs. When monotonic detection is on,
 * each 3600 samples are averaged into one value pushed into a 24-entry history. A second worker
 * checks that history every 12 hours at chunk scales 1, 2 and 4 and reports a possible leak, then
 * mutes itself for 24 hours. When auto compaction is on, every 4 hours the current usage is
 * compared with a stored baseline. If usage has grown by more than 400 MB, a background task
 * forces a compacting garbage collection and then resets the baseline. The sampler and that task
 * both write the compaction fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Base.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Entities;
using Fiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AnomalyDetection_Memory : IAnomalyDetector
{
    public float Threshold { get; set; }
    public float Sensitivity { get; set; }

    public readonly string EntityId;

    public readonly EntityTypes EntityType;

    public readonly Fiber FiberMQ;

    private readonly PeriodicWorker periodicWorker_AddSample;

    /// <summary>
    /// Null when DetectMonotonicIncrease is false.
    /// </summary>
    private readonly PeriodicWorker? periodicWorker_MonotonicallyIncreassing;

    public readonly Process MyProcess;

    public readonly long QuantumSpaceId;

    public readonly string ServiceName;

    /// <summary>
    /// Collects one MB value per sample until it holds sampleWindowCount entries, then is averaged
    /// and cleared.
    /// </summary>
    private readonly List<float> sampleWindow = new(sampleWindowCount);

    /// <summary>
    /// Bytes per megabyte, used to turn byte counts into MB.
    /// </summary>
    private const ulong toMB = 1024 * 1024;

    // sentinel        01213233443456565678787897899
    // samples         XXXXX XXXXX XXXXX XXXXX XXXXX
    // chunks            0     2     4     6     8
    // scale 1       0 0 1 1 2 2 3 3 4 4 5 5 6 6 7 7
    // scale 2       0 0 0 0 1 1 1 1 2 2 2 2 3 3 3 3
    // scale 4       0 0 0 0 0 0 0 0 1 1 1 1 1 1 1 1

    private const int sampleWindowCount = 3600; // time scale = 1

    /// <summary>
    /// Null when monotonic detection is off; otherwise up to 24 averages, newest at the front.
    /// </summary>
    private readonly CircularBufferTS<float>? memUsageHistory;

    /// <summary>
    /// Starts at construction time, so only the worker's own schedule delays the first check.
    /// </summary>
    private DateTime deactivateMonotonicDetectorUntil;

    private readonly TimeSpan CompactionCheckPeriod = TimeSpan.FromHours(4);

    private readonly int CompactionWhenSizeDifference = 400;

    private readonly bool IsAutoCompactorEnabled;

    /// <summary>
    /// Default DateTime.MinValue makes the first sample pass the 4-hour check at once.
    /// </summary>
    private DateTime lastCompactionCheckTime;

    /// <summary>
    /// Baseline in MB; starting at 300 means the first compaction needs usage above 700 MB.
    /// </summary>
    private int lastCompactionSize = 300;

    /// <summary>
    /// Reciprocal of host memory in MB, e.g. 1/16384 for a 16384 MB host; the initial value stays
    /// if the lookup throws.
    /// </summary>
    private double inv_Host_MemoryAvailable_MB = 1E-6;

    public AnomalyDetection_Memory(string EntityId, EntityTypes EntityType, Fiber FiberMQ, Process MyProcess, long QuantumSpaceId = 0, string? ServiceName = null, bool DetectMonotonicIncrease = true, bool enableAutoCompactor = true)
    {
        this.EntityId = EntityId;
        this.EntityType = EntityType;
        this.FiberMQ = FiberMQ;
        this.MyProcess = MyProcess;
        this.QuantumSpaceId = QuantumSpaceId;
        this.ServiceName = ServiceName;
        this.IsAutoCompactorEnabled = enableAutoCompactor;

        periodicWorker_AddSample = new PeriodicWorker(sampleMetric, TimespanEx.FromSeconds(1));

        if (DetectMonotonicIncrease == true)
        {
            memUsageHistory = new(24);
            periodicWorker_MonotonicallyIncreassing = new PeriodicWorker(examineMonotonicallyIncreasing, TimespanEx.FromHours(12), true, TimespanEx.FromHours(12));
            deactivateMonotonicDetectorUntil = DateTime.UtcNow;
        }

        try
        {
            inv_Host_MemoryAvailable_MB = 1d / (EnvironmentEx.TotalPhysicalMemory / toMB);
        }
        catch { }
    }

    private async ValueTask sampleMetric(CancellationToken cancellationToken)
    {
        try
        {
            // Whole megabytes, clamped into int range before the cast.
            var memUsageMB = (int)((ulong)await EnvironmentEx.GetProcessMemoryUsageAsync() / toMB).Clamp(0ul, (ulong)int.MaxValue);

            double memUsagePercentage = (memUsageMB * inv_Host_MemoryAvailable_MB).Saturate();

            if (memUsageHistory is not null)
            {
                sampleWindow.Add(memUsageMB);
                // Example: after 3600 one-second samples the hour's mean goes to the history front
                // and a new window begins.
                if (sampleWindow.Count == sampleWindowCount)
                {
                    var average = sampleWindow.Average();
                    memUsageHistory?.PushFront(average);

                    sampleWindow.Clear();
                }
            }

            if (IsAutoCompactorEnabled && (DateTime.UtcNow - lastCompactionCheckTime) > CompactionCheckPeriod)
            {
                // Updated even when no compaction follows, so the next check is again 4 hours
                // away.
                lastCompactionCheckTime = DateTime.UtcNow;
                // Example: baseline 300 and usage 750 gives 450 > 400, so a compaction starts and
                // the baseline jumps to 750 at once, blocking repeats until the task resets it.
                if ((memUsageMB - lastCompactionSize) > CompactionWhenSizeDifference)
                {
                    lastCompactionSize = memUsageMB;
                    // Runs unawaited, so sampling continues during the delay and collection.
                    Task.Run(async () =>
                    {
                        // wait 1 min for application to stop doing stuff
                        await Task.Delay(TimeSpan.FromMinutes(1));

                        ConsoleEx.WriteLine("[Compacting memory]");

                        // then do the compaction
                        GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                        try
                        {
                            // With CompactOnce set just before, this full blocking collection also
                            // compacts the large object heap.
                            GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, blocking: true, compacting: true);
                        }
                        catch { }

                        // wait 10 more secs
                        await Task.Delay(TimeSpan.FromSeconds(10));

                        // store current memory
                        lastCompactionCheckTime = DateTime.UtcNow;
                        try
                        {
                            // The new baseline is the newest hourly average floored at 300, or 300
                            // when there is no history.
                            lastCompactionSize = (int)(memUsageHistory?.FrontOrDefault() ?? 300).ClampFloor(300);
                        }
                        catch { }
                    }).IgnoreWarning();
                }
            }
        }
        catch { }
    }

    private async ValueTask examineMonotonicallyIncreasing(CancellationToken cancellationToken)
    {
        // Skips checks during the 24 hours after a report.
        if (deactivateMonotonicDetectorUntil > DateTime.UtcNow) { return; }

        bool foundUsessiveMemoryUsageTrend = false;

        // 1 is the original, for example: 1 sample every second
        // X samples (chunks) will become one in the timeScale given. So for example if timeScale = 2, 2 [samples] (chunks) will be blended into 1, so one sample will be one each two seconds
        for (int timeScale = 1; timeScale <= 4; timeScale *= 2)
        {
            // A rising trend at any one scale is enough; smaller scales are tried first.
            if (AnomalyDetection_Memory.examineMonotonicallyIncreasingAtTimeScale(timeScale, memUsageHistory))
            {
                foundUsessiveMemoryUsageTrend = true;
                break;
            }
        }

        if (foundUsessiveMemoryUsageTrend == false)
        {
            return;
        }

        // Then if we reached here, we have detected a usessive memory usage trend, lets raise an incident

        this.deactivateMonotonicDetectorUntil = DateTime.UtcNow.AddHours(24);

        // The whole history is attached as incident data.
        await IncidentReporting.Report
        (
             FiberMQ,
             QuantumSpaceId,
             IncidentTypes.Warning,
             "Monotonically increasing memory usage detected. (possible memory leak)",
             "MaLi has detected an anomaly in Memory usage for " + (!string.IsNullOrWhiteSpace(ServiceName) ? $"service {ServiceName}" : $"entity '{EntityId}'") + ". The memory has been monotonically increasing for the past 12 hours, indicating a possible memory leak!",
             data: memUsageHistory,
            category: $"{EntityType}.MaLi.Memory.Leak",
            TargetService: ServiceName
        );
    }

    private bool isStopped;
    public async Task StopAsync()
    {
        isStopped = false;
        periodicWorker_AddSample?.Stop();
        // The null check is needed because this worker exists only when monotonic detection is on.
        periodicWorker_MonotonicallyIncreassing?.Stop();
    }

    /// <summary>
    /// This function is designed to detect usessive memory usage trends, by detecting if the memory usage has been "monotonically" increasing. 
    /// </summary>
    internal static bool examineMonotonicallyIncreasingAtTimeScale(int timeScale, CircularBufferTS<float> memUsageHistory)
    {
        // -1 marks that no earlier positive chunk average has been seen.
        float previousChunkAvg = -1;
        // History averaged in groups whose size depends on timeScale, as returned by
        // GetChunkAverages.
        var averages = memUsageHistory.GetChunkAverages(timeScale);
        foreach (var averageMemUsageForChunk in averages)
        {
            // Non-positive averages are skipped without replacing the previous value.
            if (averageMemUsageForChunk <= 0) continue;

            if (previousChunkAvg < 0)
            {
                previousChunkAvg = averageMemUsageForChunk;
                continue;
            }

            // Each step between kept averages must rise by at least 40 MB × timeScale; at scale 2,
            // 1000 then 1070 rises only 70 < 80, so this scale fails.
            if ((averageMemUsageForChunk - previousChunkAvg) < (40 * timeScale))
            {// 40mb of increase inside this chunk is ignorable, 
             // move on to next scale
                return false;
            }
            else
            {// lets check the next chunk
                previousChunkAvg = averageMemUsageForChunk;
                continue;
            }
        }

        // Also reached when fewer than two positive averages exist, since no comparison can fail.
        return true;
    }
}
