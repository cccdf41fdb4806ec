namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Context for a job execution
/// </summary>
public interface IAppJobExecutionContext
{
    /// <summary>
    /// Queue that this job is being processed from
    /// </summary>
    string Queue { get; }
    /// <summary>
    /// The job identifier
    /// </summary>
    Guid JobId { get; }
    /// <summary>
    /// The deployment identifier of the job
    /// </summary>
    long DeploymentId { get; }

    /// <summary>
    /// Job progress (0-100)
    /// </summary>
    int Progress { set; }
    /// <summary>
    /// Job status message
    /// </summary>
    string Status { set; }
    /// <summary>
    /// Number of times this job has run
    /// </summary>
    int RunCount { get; }

    /// <summary>
    /// The result of the job execution.
    /// If NULL, the result will be removed
    /// </summary>
    public object? Result { get; set; }

    /// <summary>
    /// Marks the job execution as faulted
    /// </summary>
    /// <param name="exception">The faulting exception</param>
    void Faulted(Exception exception);

    /// <summary>
    /// Marks the job execution as faulted
    /// </summary>
    /// <param name="message">The faulting message</param>
    void Faulted(string message);

    /// <summary>
    /// Marks the job execution as faulted
    /// </summary>
    /// <param name="exception">The faulting exception</param>
    /// <param name="message">The faulting message</param>
    void Faulted(Exception exception, string message);

    /// <summary>
    /// Reschedules the job to be executed later
    /// </summary>
    /// <param name="timespan">The <see cref="TimeSpan"/> from now when the job should be rescheduled</param>
    void Reschedule(TimeSpan timespan);

    /// <summary>
    /// Reschedules the job to be executed later
    /// </summary>
    /// <param name="runAtTime">The <see cref="DateTimeOffset"/> from now when the job should be rescheduled</param>
    void Reschedule(DateTimeOffset runAtTime);

    /// <summary>
    /// Cancels the job execution
    /// </summary>
    /// <param name="message">A message explaining why the job is cancelled</param>
    void Cancel(string message);

    /// <summary>
    /// Cancels the job execution
    /// </summary>
    void Cancel();
}
