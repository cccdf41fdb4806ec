/*
 * Measures this process's CPU share once per second and raises a Warning incident when that share
 * stays at or above 95% for more than 15 minutes. Each sample compares the process's
 * TotalProcessorTime and a timestamp against the previous sample's values. It divides the CPU time
 * used by the core count times the elapsed milliseconds. Detection only runs once UtcNow passes
 * deactivateHighUsageDetectorUntil, which also mutes reports for 24 hours after each one.
 * StopAsync stops the sampling worker.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Base.Lighthouse;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Entities;
using Fiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AnomalyDetection_CPU : IAnomalyDetector
{
    public float Threshold { get; set; }

    public float Sensitivity { get; set; }

    public readonly string EntityId;

    public readonly EntityTypes EntityType;

    public readonly Fiber FiberMQ;

    public readonly Process MyProcess;

    private readonly PeriodicWorker periodicWorker_AddSample;

    public readonly long QuantumSpaceId;

    public readonly string ServiceName;

    /// <summary>
    /// How long usage must stay high before a report; its whole minutes are also quoted in the
    /// incident text.
    /// </summary>
    private readonly TimeSpan HighUsageDetectorActivatationTime = TimeSpan.FromMinutes(15);

    /// <summary>
    /// Null while no high-usage streak is running; otherwise the time of the first sample in the
    /// current streak.
    /// </summary>
    private DateTime? HighUsageDetectorActivatedAt = null;

    private DateTime deactivateHighUsageDetectorUntil;


    public AnomalyDetection_CPU(string EntityId, EntityTypes EntityType, Fiber FiberMQ, Process MyProcess, long QuantumSpaceId = 0, string? ServiceName = null, bool DetectHighUsage = true)
    {
        this.EntityId = EntityId;
        this.EntityType = EntityType;
        this.FiberMQ = FiberMQ;
        this.MyProcess = MyProcess;
        this.QuantumSpaceId = QuantumSpaceId;
        this.ServiceName = ServiceName;

        periodicWorker_AddSample = new PeriodicWorker(sampleMetric, TimespanEx.FromSeconds(1));

        if (DetectHighUsage == true)
        {
            // Gives a 15-minute grace period after construction before any detection.
            deactivateHighUsageDetectorUntil = DateTime.UtcNow.AddMinutes(15);
        }
        else
        {
            // Pushing the gate ten years ahead keeps detection off when DetectHighUsage is false.
            deactivateHighUsageDetectorUntil = DateTime.UtcNow.AddYears(10);
        }
    }

    /// <summary>
    /// Static, so these baselines are shared by every instance in the process rather than kept per
    /// detector.
    /// </summary>
    static double _cpuLastCpuTotalTimeMs = 0;

    static TimespanEx _cpuMeasureLastTimestamp;

    private async ValueTask sampleMetric(CancellationToken cancellationToken)
    {
        // Any exception during a sample is swallowed and that sample is dropped; if it happens
        // before the baselines are updated, the next delta spans both intervals.
        try
        {
            var nowTimestamp = TimespanEx.GetTimeStamp();
            var elapsedMillisecondsSinceLastTimestamp = nowTimestamp - _cpuMeasureLastTimestamp;
            var actualMillisecondsElapsed = Math.Max(0, elapsedMillisecondsSinceLastTimestamp.MillisecondsI);

            var consumedCpuTime = MyProcess?.TotalProcessorTime.TotalMilliseconds ?? 0;

            var consumedCpuTimeSinceLastMeasurement = consumedCpuTime - _cpuLastCpuTotalTimeMs;

            // Example: 4 cores, 1000 ms elapsed, 3000 ms CPU used gives 3000 / (4 × 1000) = 0.75.
            float currentPercentage = (float)(consumedCpuTimeSinceLastMeasurement.ClampFloor(0) / (Environment.ProcessorCount * actualMillisecondsElapsed)).Saturate();

            // Baselines are updated before detection so the next sample measures only the next
            // interval.
            _cpuMeasureLastTimestamp = nowTimestamp;
            _cpuLastCpuTotalTimeMs = consumedCpuTime;

            if (DateTime.UtcNow > deactivateHighUsageDetectorUntil)
            { // detect exhaustion
                // Any single sample below 0.95 resets the streak, so the 15 minutes must be
                // continuous.
                if (currentPercentage < 0.95)
                {// if it is not exhausted, cancel the detection
                    HighUsageDetectorActivatedAt = null;
                }
                else if (HighUsageDetectorActivatedAt == null)
                { // if it is exhausted, start counting
                    HighUsageDetectorActivatedAt = DateTime.UtcNow;
                }
                else if ((DateTime.UtcNow - HighUsageDetectorActivatedAt) > HighUsageDetectorActivatationTime)
                {// high usage detection timeout, raise incident
                    _ = await IncidentReporting.Report
                    (
                         FiberMQ,
                         QuantumSpaceId,
                         IncidentTypes.Warning,
                         "High CPU usage detected.",
                         $"MaLi has detected an anomaly in CPU usage for entity '{EntityId}'. The CPU usage has been high for the past {(int)HighUsageDetectorActivatationTime.TotalMinutes} minutes, indicating a possible software fault!",
                         data: null, category: $"{EntityType}.MaLi.CPU.HighUsage",
                         TargetService: ServiceName
                    );

                    // Mutes detection for 24 hours and clears the streak so a new one must build
                    // from scratch.
                    this.deactivateHighUsageDetectorUntil = DateTime.UtcNow.AddHours(24);
                    this.HighUsageDetectorActivatedAt = null;
                }
            }
        }
        catch { }
    }

    private bool isStopped;
    public async Task StopAsync()
    {
        isStopped = false;
        periodicWorker_AddSample.Stop();
    }
}
