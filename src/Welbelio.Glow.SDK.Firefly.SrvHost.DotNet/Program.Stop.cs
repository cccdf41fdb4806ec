/*
 * Shuts the service down in a fixed sequence and returns whether that sequence ran to its end. It
 * prints a banner and may first wait for a pending singleton lock to settle. It then runs the main
 * service's stopping hook, stops the host, anomaly detectors, job and state-machine services and
 * external consumers. Worker and hosted services follow in reverse order, with lifecycle hooks
 * around them. Last come the release and disposal of consumers, the singleton lock, caches, the DI
 * container, monitors, fibers and logging. Most steps have their own try/catch and timeout so one
 * failure does not block the later ones, and all steps share state through static members of the
 * partial Program class.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

#nullable disable

public static partial class Program
{
    /// <summary>
    /// Returns false only when an exception escapes an unguarded step, such as an
    /// IHostedLifecycleService StoppingAsync or StoppedAsync call or pingTimer.Change; every other
    /// step swallows or logs its own errors.
    /// </summary>
    internal static async ValueTask<bool> _doStopAsync(CancellationToken ct)
    {
        try
        {
            // Awaiting a short delay makes the rest of the method run as a continuation instead of
            // synchronously inside the caller.
            await Task.Delay(1).ConfigureAwait(false);

            ConsoleWriteLine($"");
            ConsoleWriteLine($"-----------------------------");
            ConsoleWriteLine($"    Shutting down service");
            ConsoleWriteLine($"-----------------------------");
            ConsoleWriteLine($@"Timestamp : {DateTime.UtcNow}");
            ConsoleWriteLine($@"");

            try { await Console.Out.FlushAsync(); } catch { }

            // This runs only when a lock token source exists but no lock handler does. The source
            // is cancelled on a background task limited to 5 seconds and not awaited. Then the
            // state is polled up to 50 times at 100 ms, about 5 seconds, ending early once a
            // handler appears or the main service reports Running.
            if (GlobalSingletonLockHandler == null && GlobalSingletonLockCancellationTokenSource != null)
            {
                var cts = GlobalSingletonLockCancellationTokenSource;
                if (cts != null)
                {
                    Task.Run(() =>
                    {
                        try
                        {
                            cts.Cancel();
                        }
                        catch
                        {
                        }
                    }).TimeoutAfter(TimespanEx.FromSeconds(5)).IgnoreWarning();
                }

                for (var i = 0; i < 50; ++i)
                {
                    if (GlobalSingletonLockHandler != null)
                    {
                        break;
                    }
                    if (serviceInfo?.ServiceMain?._State == FireflyServiceStates.Running)
                    {
                        break;
                    }

                    await Task.Delay(100);
                }
            }

            // The stopping hook runs before anything is torn down and is limited to 60 seconds;
            // any error is logged with the service name and shutdown continues.
            try { await (serviceInfo.ServiceMain?.__OnStoppingAsync(CancellationToken.None)).SafeAwait().TimeoutAfter(TimespanEx.Seconds_60); }
            catch (Exception x) { sysLogger?.LogError(x, "Unexpected error while stopping (OnStoppingAsync) service {ServiceName}", ServiceName); }

            // The host stop is started but not awaited, so the following steps run while it
            // proceeds.
            appHost?.StopAsync();

            try { serviceLifetime._ApplicationStopping.Cancel(); } catch { }

            if (Registry.AnomalyDetection_CPU is not null)
            {
                try { await Registry.AnomalyDetection_CPU?.StopAsync(); } catch { }
            }
            if (Registry.AnomalyDetection_Memory is not null)
            {
                try { await Registry.AnomalyDetection_Memory?.StopAsync(); } catch { }
            }

            if (serviceInfo.ServiceMain is not null)
            {
                // The state changes to Stopping only after the stopping hook has run and the host
                // stop has begun.
                serviceInfo.ServiceMain._State = FireflyServiceStates.Stopping;
            }

            // Both services get a begin-stop signal here and are fully stopped later, after the
            // hosted and worker services have stopped.
            try { await ((DotNet.ServicesImpl.AppJobService)DepInj_ServiceProvider.GetRequiredService<IAppJobService>()).BeginStopAsync(); } catch { }
            try { await ((DotNet.ServicesImpl.AppStateMachineService)DepInj_ServiceProvider.GetRequiredService<IAppStateMachineService>()).BeginStopAsync(); } catch { }

            if (s_ExternalConsumers.Count > 0)
            {
                // Each consumer is frozen so it takes no new work, with errors ignored. Pending
                // requests are then awaited, limited by ActionDispatcherTimeout or 300 when no
                // shutdown policy is set.
                await s_ExternalConsumers.AsyncConsumption(32, async c =>
                {
                    try
                    {
                        await c.Freeze();
                    }
                    catch
                    {

                    }
                }, true);

                await WaitForPendingRequestCompletion().TimeoutAfter(ServiceDescriptor?.ShutdownPolicy?.ActionDispatcherTimeout ?? 300);
            }

            if (serviceInfo.WorkerServices?.Count > 0)
            {
                // A worker failure or timeout here is caught locally and ignored, so the later
                // steps still run.
                try { await Task.WhenAll(serviceInfo.WorkerServices.Select(worker => worker.OnStoppingAsync(CancellationToken.None))).TimeoutAfter(ServiceDescriptor?.ShutdownPolicy?.HostedServiceTimeout ?? 300); }
                catch { }
            }


            // Reversing stops services in the opposite order of the list, and ToList fixes that
            // order for all three passes below.
            var sTasks = serviceInfo.HostedServices.Reversed().ToList();


            // These hook calls have no local try/catch, so an exception here skips all remaining
            // steps and makes the method return false.
            foreach (var st in sTasks.OfType<IHostedLifecycleService>())
            {
                await st.StoppingAsync(serviceLifetime.ApplicationStopping);
            }


            foreach (var hostedService in sTasks)
            {
                // Each hosted service gets its own timeout, and its errors are ignored, so one
                // service that hangs cannot hold up the rest.
                try { await hostedService.StopAsync(CancellationToken.None).TimeoutAfter(ServiceDescriptor?.ShutdownPolicy?.HostedServiceTimeout ?? 300); }
                catch { }
            }


            foreach (var st in sTasks.OfType<IHostedLifecycleService>())
            {
                await st.StoppedAsync(serviceLifetime.ApplicationStopping);
            }

            if (serviceInfo.WorkerServices?.Count > 0)
            {
                try { await Task.WhenAll(serviceInfo.WorkerServices.Select(worker => worker.__StopAsync())).TimeoutAfter(ServiceDescriptor?.ShutdownPolicy?.HostedServiceTimeout ?? 300); }
                catch { }
            }

            // The job and state-machine services finish stopping here, after the begin-stop signal
            // sent earlier.
            try { await ((DotNet.ServicesImpl.AppJobService)DepInj_ServiceProvider.GetRequiredService<IAppJobService>()).StopAsync(); } catch { }
            try { await ((DotNet.ServicesImpl.AppStateMachineService)DepInj_ServiceProvider.GetRequiredService<IAppStateMachineService>()).StopAsync(); } catch { }

            try { await (serviceInfo.ServiceMain?.__OnStopAsync(CancellationToken.None)).SafeAwait().TimeoutAfter(TimespanEx.Seconds_60); }
            catch (Exception x) { sysLogger?.LogError(x, "Unexpected error while stopping (OnStoppedAsync) service {ServiceName}", ServiceName); }

            try { await AppFeatureFlagService.Stop(); } catch { }

            if (serviceInfo.WorkerServices?.Count > 0)
            {
                try { await Task.WhenAll(serviceInfo.WorkerServices.Select(worker => worker.OnStoppedAsync(CancellationToken.None))).TimeoutAfter(ServiceDescriptor?.ShutdownPolicy?.HostedServiceTimeout ?? 300); }
                catch { }
            }

            if (s_ExternalConsumers.Count > 0)
            {
                // GetAndClear empties the shared collection and hands over its items, so disposal
                // works on that snapshot.
                var cArr = s_ExternalConsumers.GetAndClear();
                await cArr.AsyncConsumption(32, async c =>
                {
                    try
                    {
                        await c.DisposeAsyncSafe();
                    }
                    catch
                    {

                    }
                }, true);
            }

            if (GlobalSingletonLockHandler != null)
            {
                try
                {
                    ConsoleWriteLine("Releasing singleton locker for service");
                    // The singleton lock is released only after the service's work has stopped; a
                    // failure is reported through DebugEx.Assert and not rethrown.
                    await GlobalSingletonLockHandler.DisposeAsync();
                }
                catch (Exception x)
                {
                    DebugEx.Assert(x, "Failed to release service singleton locker");
                }
            }

            try { await (AppMutexService.g_Instance?.Stop() ?? Task.CompletedTask); } catch { }
            RpcCache?.Clear();
            BroadcastRpcCache?.Clear();


            try
            {
                // Async disposal is preferred when the container supports it. Services resolved
                // from it above must already be stopped before this point.
                if (DepInj_ServiceProvider is IAsyncDisposable asyncDisposable)
                {
                    await asyncDisposable.DisposeAsync();
                }
                else if (DepInj_ServiceProvider is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
            catch { }

            try
            {
                operationTimeoutMonitor?.Dispose();
            }
            catch
            {
            }

            try { await Registry.EntityLoggingService.DisposeAsyncSafe().TimeoutAfter(TimespanEx.Seconds_15); }
            catch { }

            // Passing -1 for both due time and period stops any further timer callbacks.
            pingTimer.Change(
                dueTime: -1,
                period: -1
            );


            // Interlocked.Exchange clears the registry field before Dispose, so other code cannot
            // pick up a fiber that is being disposed, and a repeated call finds null and does
            // nothing.
            try { ((Welbelio.Glow.Fiber.Fiber)Interlocked.Exchange(ref Registry.FiberMQ, null))?.Dispose(); } catch { }
            try { ((Welbelio.Glow.Fiber.Fiber)Interlocked.Exchange(ref Registry.SystemFiberMQ, null))?.Dispose(); } catch { }

            try
            {
                // ApplicationStopped is signalled only after resources have been released, unlike
                // ApplicationStopping, which was signalled near the start.
                serviceLifetime._ApplicationStopped.Cancel();
            }
            catch { }

            // The final main-service hook runs after the stopped signal, once everything else has
            // been torn down.
            try { await (serviceInfo.ServiceMain?.__OnStoppedAsync(CancellationToken.None)).SafeAwait().TimeoutAfter(TimespanEx.Seconds_60); }
            catch (Exception x) { sysLogger?.LogError(x, "Unexpected error while stopping (OnStoppedAsync) service {ServiceName}", ServiceName); }
            GC.Collect();

            try { await Console.Out.FlushAsync(); } catch { }

            return true;
        }
        catch
        {
            // Any exception that reaches this point reports a failed shutdown to the caller
            // instead of propagating.
            return false;
        }
    }
}
