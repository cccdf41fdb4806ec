/*
 * Stops the program's services in a fixed sequence at shutdown. It logs a banner and asks the app
 * host to stop, then stops anomaly detection, the ping timer, the supervisor, the entity manager,
 * metrics, the job runner and its timers, and the distributed jobs, state machine and cache, plus
 * the mutex in Primary mode. It then disposes tunnel connections on a background task, the fiber
 * queue, the channel server and the shared metrics files. Most steps have their own try with an
 * empty catch, so one failure leaves the later steps running; an exception from an unguarded step
 * makes the method return false.
 */
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.VFSharp.Common.Types.Collections;

namespace Welbelio.Glow.Lighthouse
{
    public static partial class Program
    {
        public static async Task<bool> _doStopAsync()
        {

            try
            {
                // Awaiting a delay first lets the caller regain control before any shutdown work
                // starts, and ConfigureAwait(false) means later steps need not resume on the
                // caller's context.
                await Task.Delay(1).ConfigureAwait(false);

                DebugEx.TraceLog($"------------------------------------------------------{Environment.NewLine}" +
                                 $"                     Shutting down                    {Environment.NewLine}" +
                                 $"------------------------------------------------------");

                // The returned task is discarded, so the host stop runs alongside the steps below
                // and its result or failure is never observed here; a null appHost skips the call.
                _ = appHost?.StopAsync();

                try
                {
                    if (Registry.AnomalyDetection_CPU is not null)
                        await Registry.AnomalyDetection_CPU.StopAsync();
                }
                catch
                {
                }

                try
                {
                    if (Registry.AnomalyDetection_Memory is not null)
                        await Registry.AnomalyDetection_Memory.StopAsync();
                }
                catch
                {
                }

                try
                {
                    // Setting both due time and period to Infinite halts further callbacks before
                    // the timer is disposed; the same pattern is used for each timer below.
                    pingTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    await pingTimer.DisposeAsyncSafe();
                }
                catch
                {
                }

                try
                {
                    // With no SelfSupervisor, awaiting Task.CompletedTask turns this step into a
                    // no-op instead of a null dereference.
                    await (Registry.SelfSupervisor?.StopAsync() ?? Task.CompletedTask);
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

                try
                {
                    Registry.MetricsManager.Stop();
                }
                catch
                {
                }

                try
                {
                    // The job runner is only told to begin stopping here; its StopAsync is awaited
                    // further down, after the certificate, snapshot and audit timers are torn
                    // down.
                    Registry.JobRunner.BeginStop();
                }
                catch
                {
                }

                try
                {
                    // Change and dispose are in separate try blocks, so disposal is still
                    // attempted when Change throws.
                    certRefreshTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                catch
                {
                }

                try
                {
                    await certRefreshTimer.DisposeAsyncSafe();
                }
                catch
                {
                }

                try
                {
                    qSpaceMetricsSnapshotTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                catch
                {
                }

                try
                {
                    await qSpaceMetricsSnapshotTimer.DisposeAsyncSafe();
                }
                catch
                {
                }

                try
                {
                    userAuditCleanupTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                catch
                {
                }

                try
                {
                    await userAuditCleanupTimer.DisposeAsyncSafe();
                }
                catch
                {
                }

                try
                {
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

                // The distributed mutex is stopped only in Primary mode (the only mode that runs it).
                if (Registry.LighthouseMode == LighthouseMode.Primary)
                {
                    try
                    {
                        await Registry.AppDistributedMutex.StopAsync();
                    }
                    catch
                    {
                    }
                }

                // Runs on the thread pool: each tunnel returned by GetAndClear with a non-null
                // connection list has every connection disposed, each Dispose guarded so one
                // failure does not stop the rest.
                var stopTask = Task.Run(() =>
                {
                    try
                    {
                        BlazeTunnels.GetAndClear().ForEach(t =>
                        {
                            var connections = t.Value;
                            if (connections == null)
                                return;

                            connections.ForEach(c =>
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

                // Waits up to 500 ms for tunnel disposal before the fiber queue and channel server
                // are stopped; this await has no inner try, so an exception here reaches the outer
                // catch.
                await stopTask.TimeoutAfter(TimespanEx.FromMilliseconds(500));

                try
                {
                    Registry.SystemFiberMQ?.Dispose();
                }
                catch
                {
                }

                try
                {
                    await Registry.SPChannelServer.StopAsync();
                }
                catch
                {
                }

                // Awaits the disposal task again, so shutdown does not finish until tunnel
                // disposal has completed, even if it ran past the 500 ms wait.
                await Task.WhenAll(stopTask);

                // Each metrics file is disposed in its own try, so one failing file does not skip
                // the others.
                foreach (var q in Registry.SharedMetricsFiles)
                {
                    try
                    {
                        q.Dispose();
                    }
                    catch
                    {
                    }
                }

                GC.Collect();
                // IsRunning is cleared only on the path that returns true.
                IsRunning = false;

                return true;
            }
            catch
            {
                // Reached only when an unguarded step throws; IsRunning then keeps its current
                // value.
                return false;
            }

        }
    }
}
