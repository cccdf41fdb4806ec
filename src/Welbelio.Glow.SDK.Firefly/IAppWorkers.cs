namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Non-generic base of the job workers; the host finds the job type through IAppJobWorker&lt;T&gt;.
/// </summary>
public interface IAppJobWorker
{
}

/// <summary>
/// Non-generic base of the state machine workers.
/// </summary>
public interface IAppStateMachineWorker
{
}

/// <summary>
/// Non-generic base of the state machine workers that build their own state handlers.
/// </summary>
public interface IAppStateMachineWorkerEx
{
}
