using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>Used as base for implementing background workers that are automatically managed by Firefly and work on a specified scheduling.</summary>
    public abstract class FireflyBackgroundPeriodicWorker : FireflyBackgroundWorker
    {
        /// <summary>The period between executions of the heartbeat.</summary>
        protected abstract TimeSpan? Period { get; }

        /// <summary>Runs the worker's lifecycle on its own execution thread, executing each iteration within its own scope when <see cref="IsScoped"/> is set.</summary>
        /// <remarks>Override to apply different behavior.</remarks>
        internal override async Task _ExecuteAsync()
        {
            // Captured once so the start delay, iterations and waits all share one cancellation.
            var stoppingToken = ct_source.Token;

            try
            {
                // Any cancellation during the start delay ends the worker before OnStartAsync
                // runs.
                if (StartDelay != null)
                    try { await Task.Delay(StartDelay.Value, stoppingToken); }
                    catch (TaskCanceledException) { return; }

                // Early startup is a separate trycatch
                try
                {
                    await OnStartAsync(stoppingToken);
                }
                catch (TaskCanceledException tce) when (tce.CancellationToken == stoppingToken)
                {
                    return;
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception caught while running OnStartAsync(). Worker stopped.");
                    return;
                }

                Stopwatch stopWatch = new Stopwatch();

                while (!stoppingToken.IsCancellationRequested)
                {
                    // Without scoping, every iteration resolves services from the root provider
                    // and shares one ray scope context.
                    var p = RootServiceProvider;
                    AsyncServiceScope? scope = null;
                    IDisposable? rayScope = null;
                    // A fresh scope and ray id per iteration keep scoped services and log
                    // correlation from leaking between runs.
                    if (IsScoped)
                    {
                        scope = RootServiceProvider.CreateAsyncScope();
                        p = scope.Value.ServiceProvider;
                        rayScope = logger.CreateRayScope();
                    }

                    try
                    {
                        stopWatch.Restart();

                        try
                        {
                            // A failing iteration is logged and the loop continues with the next
                            // period.
                            await ExecuteAsync(p, stoppingToken);
                        }
                        catch (TaskCanceledException tce) when (tce.CancellationToken == stoppingToken)
                        {
                            break;
                        }
                        catch (Exception ex)
                        {
                            logger.LogError(ex, "Unhandled exception caught while running ExecuteAsync()");
                        }

                        // Read before Stop so the value reflects only ExecuteAsync's running time.
                        var ex_elapsed = stopWatch.Elapsed;

                        stopWatch.Stop();

                        // Delay until the next iteration
                        if (this.Period.HasValue)
                        {
                            if (!AdaptiveTiming)
                                // Fixed delay between iterations, regardless of execution time
                                try
                                {
                                    // Fixed mode ignores execution time; a period below 10 ms is
                                    // raised to 10 ms, and cancellation leaves the loop.
                                    await Task.Delay(Math.Max((int)this.Period.Value.TotalMilliseconds, 10), stoppingToken);
                                    continue;
                                }
                                catch
                                {
                                    break;
                                }
                            else
                            {
                                // Execution time is subtracted from the period
                                var period = (this.Period.Value - ex_elapsed);
                                // Example: period 5 s and an iteration of 1.2 s gives a 3.8 s
                                // wait; an overrun gives a negative value clamped to 10 ms.
                                var periodMs = (int)period.TotalMilliseconds;
                                try
                                {
                                    await Task.Delay(Math.Max(periodMs, 10), stoppingToken);
                                    continue;
                                }
                                catch { }
                            }
                        }
                        // Reached when Period is null, so the work runs once, or when the adaptive
                        // delay was cancelled.
                        break;
                    }
                    finally
                    {
                        // Disposed every iteration, including on break and continue, because this
                        // sits in the finally block.
                        if (scope != null)
                            try
                            {
                                await scope.Value.DisposeAsync();
                            }
                            catch (Exception e)
                            {
                                logger.LogError(e, $"Unhandled exception while disposing heartbeat service scope in {GetType().FullName}");
                            }
                        if (rayScope != null)
                            try
                            {
                                rayScope.Dispose();
                            }
                            catch { }
                    }
                }


                // Cleared before OnStopAsync so stop callbacks see the worker as no longer
                // running.
                isRunning = false;
                isStopping = false;

                // Early shutdown is a separate trycatch
                try
                {
                    await OnStopAsync();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception caught while running OnStopAsync()");
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Unhandled exception caught in heartbeat of {GetType().FullName}");
                return;
            }
            finally
            {
                // Runs on all exit paths so IsStopped always ends true.
                isRunning = false;
                isStopping = false;
                this.isStopped = true;
            }
        }

        /// <summary>Performs the periodic execution logic.</summary>
        /// <remarks>Iteration will not be triggered if cancellation has been requested.</remarks>
        /// <param name="services">The <see cref="IServiceProvider"/> that is associated with this method.</param>
        /// <param name="stoppingToken">The stopping <see cref="CancellationToken"/>.</param>
        public abstract Task ExecuteAsync(IServiceProvider services, CancellationToken stoppingToken);

        /// <summary>This method should not be used.</summary>
        protected sealed override Task ExecuteAsync(CancellationToken stoppingToken)
            => throw new Exception("You should not use this method!");

        /// <summary>A delay to be performed right after the heartbeat gets started.</summary>
        protected virtual TimeSpan? StartDelay => null;

        /// <summary>Determines if <see cref="ExecuteAsync(IServiceProvider, CancellationToken)"/> should be invoked within a dedicated service scope for each iteration.</summary>
        protected virtual bool IsScoped { get; set; } = true;

        /// <summary>Determines if adaptive timing should be used. When set and <see cref="Period"/> is not null, the execution time of each iteration is subtracted from the delay.</summary>
        protected virtual bool AdaptiveTiming => false;
    }
}
