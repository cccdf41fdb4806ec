using Welbelio.Glow.SDK.Serialization.Abstractions;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Interface for a job worker with specific job type
/// </summary>
/// <typeparam name="T">The job state payload type</typeparam>
public interface IAppJobWorker<T> : IAppJobWorker
{
    /// <summary>
    /// Runs the job
    /// </summary>
    /// <param name="context">The execution context</param>
    /// <param name="job">The job state payload</param>
    /// <param name="cancellationToken">The cancellation token to observe</param>
    Task Run(IAppJobExecutionContext context, T job, CancellationToken cancellationToken);
}
