using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>Used as base for implementing background workers that are automatically managed by Firefly.</summary>
    public abstract class FireflyBackgroundWorker
    {
        /// <summary>Will be <see langword="true"/> when the heartbeat is running.</summary>
        internal bool isRunning = false;

        /// <summary>Determines whether this background worker is running.</summary>
        public bool IsRunning => isRunning;

        /// <summary>Will be <see langword="true"/> when the heartbeat is stopping.</summary>
        internal bool isStopping = false;

        /// <summary>Determines whether this background worker is stopping.</summary>
        public bool IsStopping => isStopping;

        /// <summary>Will be <see langword="true"/> after the heartbeat has stopped running.</summary>
        internal bool isStopped = false;

        /// <summary>Determines whether this background worker has stopped running.</summary>
        public bool IsStopped => isStopped;

        /// <summary>The root service provider.</summary>
        protected internal IServiceProvider RootServiceProvider { get; internal set; }

        /// <summary>The firefly framework logger.</summary>
        protected internal ILogger logger { get; internal set; }

        /// <summary>
        /// Runs before start through the internal wrapper below.
        /// </summary>
        protected virtual Task InitializeAsync(CancellationToken cancellation)
            => Task.CompletedTask;

        internal Task __InitializeAsync(CancellationToken cancellation)
            => InitializeAsync(cancellation);

        /// <summary>
        /// Returns at once; the lifecycle runs on a thread-pool task kept in runningTask so
        /// stopping can await it.
        /// </summary>
        internal Task __StartAsync(CancellationToken cancellation)
        {
            isRunning = true;
            // runningTask is replaced here and swapped back out in __StopAsync.
            runningTask = Task.Run(_ExecuteAsync);
            return Task.CompletedTask;
        }

        protected internal virtual Task OnStartingAsync(CancellationToken cancellation)
            => Task.CompletedTask;

        protected virtual Task OnStartAsync(CancellationToken cancellation)
            => Task.CompletedTask;

        /// <summary>Runs the worker's lifecycle (start, execution and stop) on its own execution thread.</summary>
        /// <remarks>Override to apply different behavior.</remarks>
        internal virtual async Task _ExecuteAsync()
        {
            // Captured once so all lifecycle phases see the same cancellation.
            var stoppingToken = ct_source.Token;

            try
            {
                // Early startup is a separate trycatch
                try
                {
                    // A failing start ends the worker before ExecuteAsync, but the finally block
                    // still marks it stopped.
                    await OnStartAsync(stoppingToken);
                }
                catch (TaskCanceledException tce) when (tce.CancellationToken == stoppingToken)
                {
                    // Only cancellation raised by this worker's own token is treated as a quiet
                    // stop; other cancellations are logged as errors.
                    return;
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception caught while running OnStartAsync(). Worker stopped.");
                    return;
                }

                try
                {
                    // A finished or failed ExecuteAsync does not end the worker; it keeps waiting
                    // for the stop request below.
                    await ExecuteAsync(stoppingToken);
                }
                catch (TaskCanceledException tce) when (tce.CancellationToken == stoppingToken)
                {
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception caught while running ExecuteAsync().");
                }

                // Wait until the worker is requested to stop
                while (!stoppingToken.IsCancellationRequested)
                {
                    try
                    {
                        // Long delay just parks the task; cancellation ends it early, and any
                        // exception leaves the loop.
                        await Task.Delay(100000, stoppingToken);
                    }
                    catch // SUPPRESS
                    {
                        break;
                    }
                }

                // Flags are cleared before OnStopAsync so callbacks already see the worker as not
                // running.
                isRunning = false;
                isStopping = false;

                // Early shutdown is a separate trycatch
                try
                {
                    // OnStopAsync runs only after a stop request or a failure in the wait loop,
                    // never after a failed start.
                    await OnStopAsync();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception caught while running OnStopAsync().");
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Unhandled exception caught in heartbeat of {GetType().FullName} ({nameof(FireflyBackgroundWorker)})");
                return;
            }
            finally
            {
                // Runs on every exit path, including early returns, so IsStopped always ends true.
                isRunning = false;
                isStopping = false;
                this.isStopped = true;
            }
        }

        /// <summary>Override to implement the worker's execution logic.</summary>
        /// <param name="stoppingToken">The stopping <see cref="CancellationToken"/>.</param>
        protected abstract Task ExecuteAsync(CancellationToken stoppingToken);

        /// <summary>Signals the worker to stop.</summary>
        internal readonly CancellationTokenSource ct_source = new CancellationTokenSource();
        /// <summary>
        /// Starts completed so stopping a never-started worker awaits nothing.
        /// </summary>
        private Task runningTask = Task.CompletedTask; // Empty task

        /// <summary>Override this to execute any logic when the worker is stopped.</summary>
        protected virtual Task OnStopAsync()
            => Task.CompletedTask;

        /// <summary>Called when the worker is stopping.</summary>
        protected internal virtual Task OnStoppingAsync(CancellationToken cancellation)
            => Task.CompletedTask;

        /// <summary>Called after the worker has stopped.</summary>
        protected internal virtual Task OnStoppedAsync(CancellationToken cancellation)
            => Task.CompletedTask;

        internal async Task __StopAsync()
        {
            try
            {
                // Cancel must come first; otherwise awaiting the running task would wait until
                // cancellation that never arrives.
                ct_source.Cancel();
            }
            catch { }
            
            try
            {
                // Swapped out atomically so concurrent stop calls await the task only once.
                await Interlocked.Exchange(ref runningTask, Task.CompletedTask);
            }
            catch (Exception e)
            {
                logger.LogError(e, $"Unhandled exception while stopping FireflyBackgroundWorker of type {GetType().FullName}");
            }

            try
            {
                // Disposed only after the running task finished, because the worker still reads
                // its token.
                ct_source.Dispose();
            }
            catch { }
        }

        protected AsyncScope CreateScope(out IServiceProvider services)
            => CreateScope(out services, out _);

        /// <summary>
        /// Both the service scope and the ray logging scope are owned by the returned AsyncScope
        /// and released when it is disposed.
        /// </summary>
        protected AsyncScope CreateScope(out IServiceProvider services, out RayId rayId)
        {
            AsyncServiceScope asyncScope = RootServiceProvider.CreateAsyncScope();
            services = asyncScope.ServiceProvider;
            var loggingScope = logger.CreateRayScope(out rayId);
            return new AsyncScope(logger, asyncScope, loggingScope);
        }

        public readonly struct AsyncScope : IDisposable, IAsyncDisposable
        {
            public readonly ILogger logger;
            public readonly AsyncServiceScope serviceScope;
            public readonly IDisposable loggingScope;

            public AsyncScope(ILogger logger, AsyncServiceScope serviceScope, IDisposable loggingScope)
            {
                this.logger = logger;
                this.serviceScope = serviceScope;
                this.loggingScope = loggingScope;
            }

            public void Dispose()
            {
                // Blocks the caller until async disposal finishes; prefer DisposeAsync on threads
                // where blocking is a concern.
                DisposeAsync().AsTask().Wait();
            }

            public async ValueTask DisposeAsync()
            {
                try
                {
                    // The service scope is disposed first; a failure is logged and does not
                    // prevent the logging scope from closing.
                    await serviceScope.DisposeAsync();
                }
                catch (Exception e)
                {
                    logger.LogError(e, $"Unhandled exception while disposing service scope in {GetType().FullName}");
                }
                try
                {
                    loggingScope?.Dispose();
                }
                catch { }
            }
        }
    }
}
