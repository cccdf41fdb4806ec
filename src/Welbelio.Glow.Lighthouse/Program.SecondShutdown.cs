/*
 * Shuts down the lighthouse process in a fixed order. It stops the web host, the anomaly
 * detectors, the periodic timers, the supervisor, the entity manager, the metrics and the job
 * runner. It then stops the distributed jobs, FSM and cache services, and the mutex in in-memory
 * mode only. Finally it disposes the tunnel connections, the fiber message queue, the SPChannel
 * server and the shared metrics files. Most steps have their own empty catch, so one component
 * failing to stop does not keep the later ones from being stopped. IsRunning is cleared only at
 * the very end, on the success path.
 */
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Certes;
using Certes.Acme;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Database;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Request;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Response;
using Welbelio.Glow.Base.Entities.MySql;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Abstractions;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Hologram.Entities.Interfaces;
using Welbelio.Glow.SDK.Hologram.Units;
using Welbelio.Glow.SDK.Hologram.Workers;
using Welbelio.Glow.SDK.Hologram.Workers.DistributedWorkers;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Glow.SDK.Photons.Photons;
using Welbelio.SPChannel;
using Welbelio.VFSharp.Common.Types.Collections;
using Welbelio.VFSharp.Common.Types.Collections.Concurrent;

namespace Welbelio.Glow.Lighthouse;

public static partial class Program
{
    /// <summary>
    /// Returns true when the sequence reaches its end. Any exception that escapes the per-step
    /// guards falls to the outer catch, which returns false and leaves IsRunning unchanged.
    /// </summary>
    private static async Task<bool> _doStopAsync()
    {
        try
        {
            // Awaiting a short delay with ConfigureAwait(false) makes the rest of the method run
            // as a continuation instead of synchronously on the caller's context.
            await System.Threading.Tasks.Task.Delay(1).ConfigureAwait(false);

            DebugEx.TraceLog("------------------------------------------------------" + Environment.NewLine +
                             "                     Shutting down                    " + Environment.NewLine +
                             "------------------------------------------------------");

            // The host's stop task is started but not awaited, so the other components are torn
            // down while the host is still stopping.
            appHost?.StopAsync();

            // Each anomaly detector is stopped only if one is registered. Failures while stopping
            // it are ignored.
            if (Registry.AnomalyDetection_CPU != null)
                try
                {
                    await Registry.AnomalyDetection_CPU?.StopAsync();
                }
                catch
                {
                }

            if (Registry.AnomalyDetection_Memory != null)
                try
                {
                    await Registry.AnomalyDetection_Memory?.StopAsync();
                }
                catch
                {
                }

            try
            {
                // Change(Infinite, Infinite) turns off further callbacks before the timer is
                // disposed, so no new ping tick starts during disposal.
                Program.pingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                await Program.pingTimer.DisposeAsyncSafe();
            }
            catch
            {
            }

            try
            {
                await (Registry.SelfSupervisor?.StopAsync() ?? System.Threading.Tasks.Task.CompletedTask);
            }
            catch
            {
            }

            try
            {
                await Registry.EntityManager.StopAsync();
            }
            catch
            {
            }
            
            try{Registry.MetricsManager.Stop();}catch{}

            // Here the job runner is only told to begin stopping. Its StopAsync is awaited later,
            // after the remaining timers are torn down, so the runner winds down during that time.
            try { Registry.JobRunner.BeginStop(); } catch { }

            try
            {
                // Each timer follows the same two steps: callbacks are disabled, then the timer is
                // disposed. Each step has its own guard, so a failed Change still lets disposal
                // run.
                Program.certRefreshTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch
            {
            }

            try
            {
                await Program.certRefreshTimer.DisposeAsyncSafe();
            }
            catch
            {
            }

            try
            {
                Program.qSpaceMetricsSnapshotTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch
            {
            }

            try
            {
                await Program.qSpaceMetricsSnapshotTimer.DisposeAsyncSafe();
            }
            catch
            {
            }

            try
            {
                Program.userAuditCleanupTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            catch
            {
            }

            try
            {
                await Program.userAuditCleanupTimer.DisposeAsyncSafe();
            }
            catch
            {
            }

            try
            {
                // This await completes the stop that BeginStop signalled earlier.
                await Registry.JobRunner.StopAsync();
            }
            catch
            {
            }

            try
            {
                await Registry.AppDistributedJobs.StopAsync();
            }
            catch
            {
            }

            try
            {
                await Registry.AppDistributedFSM.StopAsync();
            }
            catch
            {
            }

            try
            {
                await Registry.AppDistributedCache.StopAsync();
            }
            catch
            {
            }

            // The distributed mutex is stopped only in InMemory mode. In any other mode this step
            // is skipped and the mutex is left as it is.
            if (Registry.LighthouseMode == LighthouseMode.InMemory)
                try
                {
                    await Registry.AppDistributedMutex.StopAsync();
                }
                catch
                {
                }

            // Tunnel connections are disposed on a worker thread. GetAndClear empties the tunnel
            // registry while handing back its buckets. Each connection's dispose is guarded on its
            // own, so one failing connection does not stop the rest of its bucket from being
            // disposed.
            var task_1 = System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    BlazeTunnels.GetAndClear().ForEach(t =>
                    {
                        var bucket = t.Value;

                        // Dispose each connection inside the bucket
                        bucket?.ForEach(c =>
                        {
                            try
                            {
                                c?.Dispose();
                            }
                            catch
                            {
                            }
                        });
                    });
                }
                catch
                {
                }
            });

            // wait for connections to be disposed
            await task_1.TimeoutAfter(Welbelio.TimespanEx.FromMilliseconds(500));

            // stop fiberserver
            try
            {
                ((Welbelio.Glow.Fiber.Fiber)Registry.SystemFiberMQ)?.Dispose();
            }
            catch
            {
            }

            // stop SPChannel
            try
            {
                await Registry.SPChannelServer.StopAsync();
            }
            catch
            {
            }

            // Waits for the tunnel-disposal task to finish completely, beyond the earlier 500 ms
            // bounded wait, before the shared metrics files are released.
            await System.Threading.Tasks.Task.WhenAll(task_1);

            // stop all mmf's for stats
            foreach (var item in Registry.SharedMetricsFiles)
                try
                {
                    // Each memory-mapped metrics file is disposed separately, so one failure does
                    // not leave the others open.
                    item.Dispose();
                }
                catch
                {
                }

            // Forces a full garbage collection once every component has been released.
            GC.Collect();

            // The flag is cleared only after every earlier step has run.
            IsRunning = false;

            return true;
        }
        catch
        {
            // Failure result: shutdown did not reach its end, and IsRunning keeps its previous
            // value.
            return false;
        }
    }
}
