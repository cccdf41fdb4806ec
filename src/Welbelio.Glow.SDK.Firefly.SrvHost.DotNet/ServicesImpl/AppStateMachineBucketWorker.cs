/*
 * Abstract contract for a worker with start, stop and poll-interrupt operations.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

abstract class AppStateMachineBucketWorker
{
    public abstract Task StartAsync();

    public abstract Task StopAsync();

    public abstract void RequestPollInterrupt();
}
