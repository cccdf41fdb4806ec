/*
 * Polls a job coordinator over the Fiber message bus for jobs of one queue and scope, decodes each
 * job's payload into T, and runs a worker resolved from a fresh DI scope. It then reports the
 * outcome back as a SubmitResult request. StartAsync first takes a deployment-wide mutex when the
 * registration asks for a single global consumer, then starts two periodic workers: one drives the
 * poll, run and submit loop in JobRequestHandler, the other sends progress and status while a job
 * runs. The loop and the status sender share the RunningJob fields under lock(this), and the job's
 * code writes progress and status through one reused JobRunContext. RequestPollInterrupt cuts
 * short the idle wait after an empty poll, and StopAsync cancels the mutex wait, drains the loop,
 * stops status updates and releases the mutex, in that order.
 */
using System;
using System.Buffers;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.RateLimiting;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Fiber.AppBus;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using RequestJob = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob;
using SubmitResult = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult;
using SubmitStatus = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Helpers;
using static Welbelio.Glow.SDK.Firefly.FireflyAbstractionsExtensions;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

/// <summary>
/// T is the job payload type; the resolved worker must implement IAppJobWorker&lt;T&gt;, since
/// runJob casts it to that interface.
/// </summary>
internal sealed class AppJobQueueWorker<T> : AppJobQueueWorker
{
    private readonly IServiceProvider rootServiceProvider;
    private readonly string Queue;
    private readonly GlowAppScope Scope;
    private readonly Type WorkerType;

    private readonly ILogger logger;

    private readonly RateLimiter? RateLimiter;
    private readonly AppJobWorkerHelpers.IAppJobWorkerController UserController;
    private readonly AppJobWorkerHelpers.WorkerRunPredicateDelegate? User_When;
    private readonly AppJobWorkerHelpers.WorkerRunAsyncPredicateDelegate? User_WhenAsync;
    private readonly Glow.Fiber.Kaleidoscope.Fiber FiberMQ;
    private readonly string RoutingKey;
    private readonly RequestJob.Request PollRequest;

    private readonly IJsonSerializer serializer_json;
    private readonly IMsgPackSerializer serializer_msgPack;
    private readonly AsyncLocker JobRequestFloodingProtectionLocker;
    private readonly Welbelio.PeriodicWorker periodicWorker_JobRequest;
    /// <summary>
    /// Back-off step count for empty polls, kept between 0 and 10 and reset to 0 once a job
    /// arrives; each step adds 0.25 seconds to the 1-second wait.
    /// </summary>
    private int extraDelayMultiplier = 0;

    private readonly bool IsGlobalSingleton;
    private readonly string GlobalSingletonMutexKey;
    private readonly CancellationTokenSource GlobalSingletonLockCancellationTokenSource;
    /// <summary>
    /// Set only by StartAsync for a global singleton and null otherwise, which turns off the
    /// lock-validity check in the poll loop.
    /// </summary>
    private IAppMutexService.IAppMutexHandler GlobalSingletonLockHandler;
    /// <summary>
    /// One context object serves every run; runJob resets it before each run, so values from the
    /// previous job do not carry over.
    /// </summary>
    private readonly JobRunContext reusableContext = new();
    /// <summary>
    /// The RunningJob fields are written by the poll loop under lock(this) and read under the same
    /// lock by the status sender; a null id or zero start timestamp means no job is running.
    /// </summary>
    private Welbelio.TimespanEx RunningJobStartedTimestamp;
    private Guid? RunningJobId = null;
    private int RunningJobPercentage = 0;
    private string? RunningJobStatus = null;
    /// <summary>
    /// The poll call receives this holder itself, while the submit calls receive only its current
    /// value.
    /// </summary>
    private readonly Welbelio.AsyncRef<uint> PreferredConsumer = new();

    private readonly Welbelio.PeriodicWorker periodicWorker_StatusUpdate;
    /// <summary>
    /// Last progress and status sent, and when; only the status sender reads or writes these.
    /// </summary>
    private string? old_msg = null;
    private int old_progress = 0;
    /// <summary>
    /// Token source for the idle wait after an empty poll; RequestPollInterrupt swaps it for null,
    /// cancels it and installs a new one ten seconds later.
    /// </summary>
    private CancellationTokenSource pollInteruptCTS = new CancellationTokenSource();
    private Welbelio.TimespanEx last_update_timestamp = Welbelio.TimespanEx.CacheTimestampInit;
    static readonly string Exchange = Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName;
    public AppJobQueueWorker(IServiceProvider services, AppJobWorkerRegistration registration, Glow.Fiber.Kaleidoscope.Fiber FiberMQ, IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack, AsyncLocker JobRequestFloodingProtectionLocker)
    {
        rootServiceProvider = services;
        Queue = registration.Queue;
        Scope = registration.Scope;
        WorkerType = registration.Type;
        RateLimiter = registration.RateLimiter;
        UserController = registration.Controller;
        User_When = registration.When;
        User_WhenAsync = registration.WhenAsync;
        this.FiberMQ = FiberMQ;
        this.serializer_json = serializer_json;
        this.serializer_msgPack = serializer_msgPack;
        this.JobRequestFloodingProtectionLocker = JobRequestFloodingProtectionLocker;
        IsGlobalSingleton = registration.GlobalSingleConsumer;
        // Resolves ILogger for the worker type, so log entries carry that type's category rather
        // than this class's.
        logger = services.GetRequiredService(typeof(ILogger<>).MakeGenericType(registration.Type)) as ILogger;

        if (IsGlobalSingleton)
        {
            GlobalSingletonLockCancellationTokenSource = new CancellationTokenSource();
            // The mutex key combines scope and queue, so instances for the same scope and queue
            // contend for the same mutex.
            GlobalSingletonMutexKey = "$sys$-jobs-single-" + registration.Scope.ToString() + "-" + registration.Queue;
        }

        reusableContext = new JobRunContext() { Owner = this };
        RoutingKey = FiberMQ.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);
        // Built once and sent unchanged on every poll.
        PollRequest = new RequestJob.Request()
        {
            Queue = Queue,
            Scope = Scope,
            DeploymentId = Program.DeploymentId,
        };
        periodicWorker_JobRequest = new Welbelio.PeriodicWorker(JobRequestHandler, TimespanEx.FromSeconds(1), false, TimespanEx.FromSeconds(15));

        periodicWorker_StatusUpdate = new Welbelio.PeriodicWorker(periodicWorker_StatusUpdate_Handler, TimespanEx.FromSeconds(1), false, TimespanEx.FromSeconds(15));
    }

    /// <summary>
    /// Runs poll, run and submit cycles until something ends this run: cancellation, a pause, a
    /// lost mutex, a false user predicate, a busy flooding lock, an empty poll whose wait ran out,
    /// a poll error, or an undecodable payload. Exceptions escaping the loop are logged here rather
    /// than thrown to the periodic worker.
    /// </summary>
    private async ValueTask JobRequestHandler(CancellationToken cancellationToken)
    {
        try
        {
            while (true)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                if (UserController?.IsPaused ?? false)
                {
                    break;
                }

                // When the mutex handler reports itself invalid, no further job is taken.
                if (GlobalSingletonLockHandler != null && GlobalSingletonLockHandler.IsValid == false)
                {
                    break;
                }

                // Exceptions from either user predicate are swallowed, so a throwing predicate
                // does not stop polling.
                try
                {
                    if (!(User_When?.Invoke() ?? true))
                    {
                        break;
                    }
                    if (User_WhenAsync != null && !await User_WhenAsync.Invoke())
                    {
                        break;
                    }
                }
                catch
                {
                }

                // Checked again because the async predicate may have awaited while a stop or pause
                // arrived.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                if (UserController?.IsPaused ?? false)
                {
                    break;
                }

                RequestJob.Response? response;
                AppJobDesc? job = null;

                // The locker comes from the constructor's caller and is held only around the poll;
                // when it is already taken, this run ends instead of waiting.
                if (JobRequestFloodingProtectionLocker.TryGetLock() == false)
                {
                    break;
                }
                try
                {
                    if (FiberMQ.IsDisposed)
                        throw new OperationCanceledException("Fiber closed");
                    response = (await FiberMQ.CallAsync(Exchange, RoutingKey, PollRequest, cancellationToken, TimespanEx.FromSeconds(60), 0, null, 0, null, PreferredConsumer)) as RequestJob.Response;
                    // A failed response and a successful one without a job are both treated as
                    // nothing to do.
                    if (response?.IsSuccess != true || response?.Job is null)
                    {
                        try
                        {
                            // Example: after four empty polls in a row the multiplier is 4 and the
                            // wait is 1 + 0.25 × 4 = 2 seconds; from the tenth on it stays at 3.5
                            // seconds.
                            extraDelayMultiplier = Welbelio.Extensions.Clamp(extraDelayMultiplier + 1, 0, 10);
                            // While RequestPollInterrupt has the token source swapped out, this
                            // wait uses CancellationToken.None and cannot be interrupted.
                            await Task.Delay(TimeSpan.FromSeconds(1 + (0.25 * extraDelayMultiplier)), pollInteruptCTS?.Token ?? CancellationToken.None);
                            break;
                        }
                        catch
                        {
                            // An interrupted wait lands here and polls again at once, keeping the
                            // raised multiplier.
                            continue;
                        }
                    }
                    job = response.Job;
                }
                catch
                {
                    // Poll errors, including a closed Fiber, pause this worker for 35 seconds; the
                    // catch runs before the finally, so the flooding lock stays held during that
                    // wait.
                    await Task.Delay(TimeSpan.FromSeconds(35));
                    break;
                }
                finally
                {
                    JobRequestFloodingProtectionLocker.ReleaseLock();
                }
                if (job == null) break;

                RateLimitLease? LocalRateLimiterLease = null;
                if (RateLimiter != null)
                {
                    // The job runs only once a permit is granted, so it stays within the rate limit.
                    // The lease is held until the result is submitted, then disposed in the finally.
                    LocalRateLimiterLease = await AcquireGrantedLeaseAsync(RateLimiter, cancellationToken);
                }
                try
                {
                    // A received job resets the back-off.
                    extraDelayMultiplier = 0;

                    T? requestData = default;
                    // The payload is decoded with the serializer named in the job; a null payload
                    // gives default(T).
                    try
                    {
                        if (job.Serializer == AppDataSerializer.Json)
                        {
                            requestData = job.RequestData != null ? (T)serializer_json.Deserialize(job.RequestData, typeof(T)) : default;
                        }
                        else if (job.Serializer == AppDataSerializer.MsgPack)
                        {
                            requestData = job.RequestData != null ? (T)serializer_msgPack.Deserialize(job.RequestData, typeof(T)) : default;
                        }
                        else
                        {
                            throw new Exception("Unknown serializer " + job.Serializer.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A payload that cannot be decoded is reported as faulted without running
                        // the worker, then the loop ends; a failed report is not retried.
                        var failedReq = new SubmitResult.Request()
                        {
                            Queue = Queue,
                            Scope = Scope,
                            JobId = job.Id,
                            IsFaulted = true,
                            CompletedSuccessfully = false,
                            ErrorMessage = ex?.Message,
                            Exception = ex?.ToJSON(),
                        };
                        if (FiberMQ.IsDisposed)
                            throw new OperationCanceledException("Fiber closed");
                        try
                        {
                            var failedRes = (await FiberMQ.CallAsync(Exchange, RoutingKey, failedReq, cancellationToken, PreferredConsumer: PreferredConsumer.Value)) as SubmitResult.Response;
                            if (failedRes?.IsSuccess != true)
                            {
                                throw new Exception("err");
                            }
                        }
                        catch (Exception reqEx)
                        {
                            // A cancellation still propagates to the outer catch, while other send
                            // failures only cost a short random pause.
                            if (reqEx is OperationCanceledException)
                                throw;

                            await Task.Delay(MathTools.GetRandomNumber(10, 250));
                        }
                        break;
                    }


                    // WE ARE READY TO RUN !!!

                    lock (this)
                    {
                        // Publishes the running job for the status sender, starting with zero
                        // progress and no status.
                        RunningJobId = job.Id;
                        RunningJobPercentage = 0;
                        RunningJobStatus = null;
                        RunningJobStartedTimestamp = Welbelio.TimespanEx.GetTimeStamp();
                    }
                    var isFaulted = false;
                    Exception? faultedException = null;
                    Welbelio.TimespanEx timestampStart = Welbelio.TimespanEx.GetTimeStamp();
                    // AppJobFaultedException marks the run faulted, any other exception is only
                    // recorded, and the flags the worker set on the context are merged in after
                    // the run.
                    try
                    {
                        await runJob(job, requestData, cancellationToken);

                    }
                    catch (AppJobFaultedException ex)
                    {
                        isFaulted = true;
                        faultedException = ex;
                    }
                    catch (Exception ex)
                    {
                        faultedException = ex;
                    }
                    finally
                    {
                        // runJob has already serialized Result into job.ResultData, so the object
                        // is dropped here.
                        reusableContext.Result = null;
                    }
                    var timestampEnd = Welbelio.TimespanEx.GetTimeStamp();

                    // Example: a worker that calls Reschedule with a 10-minute span and returns
                    // normally gives isRescheduled true, CompletedSuccessfully false and
                    // RescheduleAt about ten minutes after the call.
                    var isRescheduled = reusableContext?.RescheduleRunAtTime != null ? true : false;
                    var isCancelled = reusableContext?.IsCancelled ?? false;
                    var faultedMessage = reusableContext.FaultedMessage;
                    // Faults reported through the context combine with a thrown
                    // AppJobFaultedException; a thrown exception takes precedence over one passed
                    // to Faulted.
                    isFaulted |= reusableContext.IsFaulted;
                    faultedException ??= reusableContext.FaultedException;

                    lock (this)
                    {
                        // Cleared before logging and submission, so the status sender stops
                        // reporting on this job.
                        RunningJobStartedTimestamp = Welbelio.TimespanEx.Zero;
                        RunningJobId = null;
                        RunningJobPercentage = 0;
                        RunningJobStatus = null;
                    }

                    // Logging picks one outcome in this order: cancelled, rescheduled, faulted,
                    // then a plain exception; the submitted request still carries each flag.
                    if (isCancelled)
                    {
                        logger.Information("job has been canceled. {reason} ", faultedMessage);
                    }
                    else if (isRescheduled)
                    {
                        logger.Information("job has been rescheduled for {datetimeUTC}", reusableContext?.RescheduleRunAtTime?.ToUniversalTime());
                    }
                    else if (isFaulted)
                    {
                        if (faultedException != null)
                        {
                            logger.Error(faultedException, "job is faulted. {fault message} ", faultedMessage);
                        }
                        else
                        {
                            logger.Information("job is faulted. {fault message} ", faultedMessage);
                        }
                    }
                    else if (faultedException != null)
                    {
                        logger.Error(faultedException, "Exception caught while processing job");
                    }
                    var finalRes = new SubmitResult.Request()
                    {
                        Queue = Queue,
                        Scope = Scope,
                        JobId = job.Id,
                        IsFaulted = isFaulted,
                        IsCancelled = isCancelled,
                    };
                    // Only a run with no cancel, reschedule, fault or exception counts as
                    // completed successfully.
                    finalRes.CompletedSuccessfully = !isFaulted && !isRescheduled && !isCancelled && faultedException == null;
                    // The context's message is used when it is not blank after trimming; otherwise
                    // the exception's message is used.
                    finalRes.ErrorMessage = faultedMessage?.TrimOrNull() ?? faultedException?.Message;
                    finalRes.Exception = faultedException?.ToJSON();
                    // Measured around runJob alone, so it includes scope creation and result
                    // serialization but not payload decoding or submission.
                    finalRes.ExecutionTimeMilliseconds = (timestampEnd - timestampStart).MillisecondsI;
                    finalRes.ResultData = job.ResultData;
                    finalRes.RescheduleAt = reusableContext?.RescheduleRunAtTime?.ToUniversalTime();

                    if (FiberMQ.IsDisposed)
                        throw new OperationCanceledException("Fiber closed");

                    try
                    {
                        // Sent also when the run's token was cancelled (its job then ends with the
                        // cancellation); the stop check follows the submission.
                        var submitResponse = (await FiberMQ.CallAsync(Exchange, RoutingKey, finalRes, CancellationToken.None, PreferredConsumer: PreferredConsumer.Value)) as SubmitResult.Response;
                        if (submitResponse?.IsSuccess != true)
                        {
                            throw new Exception("err");
                        }
                    }
                    catch (Exception reqEx)
                    {
                        if (reqEx is OperationCanceledException)
                            throw;

                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }

                    if (cancellationToken.IsCancellationRequested)
                        break;

                    faultedException = null;
                }
                finally
                {
                    LocalRateLimiterLease?.Dispose();
                }
                // After a job the loop goes straight back to polling, with only this yield in
                // between.
                await Task.Yield();
                job = null;
                LocalRateLimiterLease = null;
            }
        }
        catch (Exception ex)
        {
            // Exceptions escaping the loop, such as the cancellations rethrown above, end this run
            // and are logged.
            logger.LogError(ex, "Error in app job worker for queue '" + Queue + "'");
        }
    }

    /// <summary>
    /// Context handed to the worker's Run. Progress and status go straight to the owner's fields,
    /// while fault, reschedule and cancel requests stay here until the poll loop reads them after
    /// the run.
    /// </summary>
    private sealed class JobRunContext : IAppJobExecutionContext
    {
        public AppJobQueueWorker<T> Owner;
        public string Queue => Owner.Queue;
        public long DeploymentId { get; set; }
        public Guid JobId { get; set; }
        public int RunCount { get; set; }
        /// <summary>
        /// Write-only: the value becomes the owner's RunningJobPercentage, which the status sender
        /// reports.
        /// </summary>
        public int Progress
        {
            set
            {
                Owner.RunningJobPercentage = value;
            }
        }
        public string Status
        {
            set
            {
                Owner.RunningJobStatus = value;
            }
        }
        /// <summary>
        /// Set by the worker to return data; runJob serializes it with the job's serializer.
        /// </summary>
        public object Result { get; set; }

        internal bool IsFaulted { get; set; }
        internal Exception? FaultedException { get; set; }
        internal string? FaultedMessage { get; set; }
        internal DateTimeOffset? RescheduleRunAtTime { get; set; }
        internal bool IsCancelled { get; set; }

        /// <summary>
        /// Each Faulted overload sets IsFaulted; the one-argument forms leave the other field
        /// untouched, so calling both keeps both values.
        /// </summary>
        public void Faulted(Exception? exception)
        {
            IsFaulted = true;
            FaultedException = exception;
        }

        public void Faulted(string? message)
        {
            IsFaulted = true;
            FaultedMessage = message;
        }

        public void Faulted(Exception? exception, string? message)
        {
            IsFaulted = true;
            FaultedException = exception;
            FaultedMessage = message;
        }

        /// <summary>
        /// Computes the absolute run time as the current UTC time plus the span.
        /// </summary>
        public void Reschedule(TimeSpan timespan)
        {
            RescheduleRunAtTime = DateTime.UtcNow.Add(timespan);
        }

        public void Reschedule(DateTimeOffset runAtTime)
        {
            RescheduleRunAtTime = runAtTime;
        }

        /// <summary>
        /// The cancel reason shares FaultedMessage and becomes the submitted ErrorMessage.
        /// </summary>
        public void Cancel(string? message)
        {
            IsCancelled = true;
            FaultedMessage = message;
        }

        public void Cancel()
        {
            IsCancelled = true;
        }

        /// <summary>
        /// Called by runJob before each run; the Progress and Status writes also reset the owner's
        /// running fields.
        /// </summary>
        public void Reset()
        {
            DeploymentId = 0;
            JobId = default;
            RunCount = 0;
            Progress = 0;
            Status = null;
            Result = null;
            IsFaulted = false;
            FaultedException = null;
            FaultedMessage = null;
            RescheduleRunAtTime = null;
            IsCancelled = false;
        }
    }


    /// <summary>
    /// Runs one job inside its own DI scope and ray logging scope, then stores the serialized
    /// Result in job.ResultData for the caller to submit. Errors from the worker or from
    /// serialization are logged and rethrown.
    /// </summary>
    private async ValueTask runJob(Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.AppJobDesc job, T data, CancellationToken cancellationToken)
    {
        Glow.SDK.RayId? rayId = null;
        // An absent or unparsable RayId leaves the logging scope without a ray.
        if (job.RayId != null && Glow.SDK.RayId.TryParse(job.RayId.AsSpan(), out var _rayId))
        {
            rayId = _rayId;
        }
        await using var scope = rootServiceProvider.CreateAsyncScope();
        using var loggingScope = logger.CreateRayScope(rayId);
        try
        {
            var serviceProvider = scope.ServiceProvider;
            reusableContext.Reset();
            reusableContext.JobId = job.Id;
            reusableContext.RunCount = job.RunCount;
            reusableContext.DeploymentId = job.DeploymentId;
            // A worker registered in the container comes from the job's scope, which disposes it;
            // otherwise one is built with ActivatorUtilities and disposed here after Run.
            var handler = (serviceProvider.GetService(WorkerType) as IAppJobWorker<T>) ?? null;
            var needsDispose = false;
            if (handler == null)
            {
                handler = (IAppJobWorker<T>)ActivatorUtilities.CreateInstance(serviceProvider, WorkerType);
                needsDispose = true;
            }
            try
            {
                // Wiring is applied on every run, before Run, however the worker was obtained.
                Welbelio.Glow.SDK.Firefly.Helpers.Wiring.SetupWiring(handler, WorkerType, serviceProvider);
                await handler.Run(reusableContext, data, cancellationToken);
            }
            finally
            {
                if (needsDispose)
                {
                    // Async disposal is preferred when the worker supports both forms.
                    if (handler is IAsyncDisposable disposableAsync)
                    {
                        await disposableAsync.DisposeAsyncSafe();
                    }
                    else if (handler is IDisposable disposable)
                    {
                        disposable.DisposeSafe();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Unhandled exception while running job #{jobId} in queue {queue}", job.Id, Queue);
            throw;
        }
        // Serialized with the same serializer that decoded the request, so the result travels in
        // the job's own format.
        if (reusableContext.Result != null)
        {
            try
            {
                if (job.Serializer == AppDataSerializer.Json)
                {
                    job.ResultData = serializer_json.Serialize(reusableContext.Result);
                }
                else if (job.Serializer == AppDataSerializer.MsgPack)
                {
                    job.ResultData = serializer_msgPack.Serialize(reusableContext.Result);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize Result data job #{jobId} in queue {queue}", job.Id, Queue);
                throw;
            }
        }
    }

    /// <summary>
    /// Sends the running job's progress and status while a job runs, working from a snapshot taken
    /// under lock(this).
    /// </summary>
    async ValueTask periodicWorker_StatusUpdate_Handler(CancellationToken cancellationToken)
    {
        Guid? _RunningJobId;
        int _RunningJobPercentage;
        string? _RunningJobStatus;
        Welbelio.TimespanEx _RunningJobStartedTimestamp;
        lock (this)
        {
            _RunningJobId = RunningJobId;
            _RunningJobPercentage = RunningJobPercentage;
            _RunningJobStatus = RunningJobStatus;
            _RunningJobStartedTimestamp = RunningJobStartedTimestamp;
        }
        if (_RunningJobId == null || RunningJobStartedTimestamp.IsZero)
        {
            return;
        }
        var timestamp = Welbelio.TimespanEx.GetTimeStamp();
        // No update goes out during a job's first second.
        if ((timestamp - _RunningJobStartedTimestamp).SecondsI < 1) return;
        // When the progress or the status equals the last sent value, a send happens only if at
        // least 5 seconds have passed since the previous one. Example: progress moving from 40 to
        // 60 with an unchanged status, 2 seconds after the last send, is held back.
        if (old_progress == _RunningJobPercentage || old_msg == _RunningJobStatus)
        {
            if ((timestamp - last_update_timestamp).SecondsI < 5) return;
        }
        // time to send
        try
        {
            var req = new SubmitStatus.Request()
            {
                Queue = Queue,
                Scope = Scope,
                JobId = _RunningJobId.Value,
                ProgressPercentage = _RunningJobPercentage,
                Status = _RunningJobStatus
            };
            // Sent as a one-way message; send failures are ignored.
            await FiberMQ.SendMessage(Exchange, RoutingKey, req);
        }
        catch
        {

        }
        // Recorded even when the send failed, so a failed send still counts toward the 5-second
        // throttle.
        last_update_timestamp = timestamp;
        old_progress = _RunningJobPercentage;
        old_msg = _RunningJobStatus;
    }

    /// <summary>
    /// Interrupts the poll loop's idle wait so it polls again at once.
    /// </summary>
    public override void RequestPollInterrupt()
    {
        // Taking the source out atomically means only one caller cancels it; until the replacement
        // arrives ten seconds later, further calls return here.
        if (Interlocked.Exchange(ref pollInteruptCTS, null) is not { } cts)
        {
            return;
        }

        if (cts.Token.IsCancellationRequested)
        {
            return;
        }

        // Cancel runs the token's registered callbacks synchronously, so doing it on the thread
        // pool keeps them off the caller's thread.
        _ = Task.Run(() =>
        {
            try
            {
                cts.Cancel();
            }
            catch
            {
            }
        });

        // The old source is disposed only after the delay, once its cancellation has had time to
        // be observed.
        _ = Task.Delay(TimeSpan.FromSeconds(10)).ContinueWith(_ =>
        {
            Interlocked.Exchange(ref pollInteruptCTS, new CancellationTokenSource());
            cts?.DisposeSafe();
        });
    }


    /// <summary>
    /// For a global singleton, waits for the deployment-scoped mutex before starting either
    /// periodic worker; a cancelled wait returns without starting them.
    /// </summary>
    public override async Task StartAsync()
    {
        try
        {
            if (IsGlobalSingleton)
            {
                logger.LogInformation("Attempting to get qspace lock for AppJob queue " + Queue + "...");
                var mutexService = rootServiceProvider.GetService<IAppMutexService>()!;
                await Task.Delay(1000);
                while (true)
                {
                    try
                    {
                        if (GlobalSingletonLockCancellationTokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        // Retried every second on errors other than cancellation, which StopAsync
                        // triggers.
                        GlobalSingletonLockHandler = await mutexService.LockAsync(GlobalSingletonMutexKey, GlobalSingletonLockCancellationTokenSource.Token, GlowAppScope.Deployment);
                        break;
                    }
                    catch (OperationCanceledException ex)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Welbelio.DebugEx.Assert(ex);
                        await Task.Delay(1000);
                        continue;
                    }
                }

                logger.LogInformation("Got qspace lock for AppJob queue " + Queue);
            }

            periodicWorker_JobRequest.Start();

            periodicWorker_StatusUpdate.Start();
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            Welbelio.DebugEx.Assert(ex, "AppJobQueueWorker start failed");
        }
    }
    /// <summary>
    /// Shuts down in order: cancel a pending mutex wait, wait up to 180 seconds for the poll loop
    /// to finish, stop status updates, then release the mutex, so the mutex stays held while a job
    /// may still be running. Errors are swallowed.
    /// </summary>
    public override async Task StopAsync()
    {
        try
        {
            if (IsGlobalSingleton)
            {
                try
                {
                    // Cancel runs on the thread pool and is waited for at most one second.
                    _ = Task.Run(GlobalSingletonLockCancellationTokenSource.Cancel).Wait(1000);
                }
                catch
                {

                }
            }

            await periodicWorker_JobRequest.StopWithCompletion().TimeoutAfter(TimespanEx.FromSeconds(180));

            periodicWorker_StatusUpdate.Stop();

            if (GlobalSingletonLockHandler != null)
            {
                await GlobalSingletonLockHandler.DisposeAsyncSafe();
                logger.LogInformation("Released qspace lock for AppJob queue " + Queue);
            }
        }
        catch
        {

        }
    }
}
