using Welbelio.Glow.Kaleidoscope.Queues;

namespace Welbelio.Glow.Kaleidoscope;

/// <summary>
/// The broker's timers: queues left without consumers for their AutoDelete time are deleted, and a
/// lost link of the system fiber stops the process when the settings ask for a restart.
/// </summary>
public static partial class Program
{
    private static PeriodicWorker? queueAutoDeleteWorker, systemFiberWatchWorker;
    /// <summary>When each queue was first seen without consumers.</summary>
    private static readonly DictionaryTS<BrokerQueue, TimespanEx> emptyQueuesSince = new();
    private static TimespanEx systemFiberLostSince;

    private static void StartTimers()
    {
        queueAutoDeleteWorker = new PeriodicWorker(queueAutoDeleteHandler, TimespanEx.FromSeconds(5), false);
        systemFiberWatchWorker = new PeriodicWorker(systemFiberWatchHandler, TimespanEx.FromSeconds(10), false);
    }

    private static void StopTimers()
    {
        queueAutoDeleteWorker?.Dispose();
        systemFiberWatchWorker?.Dispose();
        queueAutoDeleteWorker = systemFiberWatchWorker = null;
    }

    private static ValueTask queueAutoDeleteHandler(CancellationToken ct)
    {
        var now = TimespanEx.GetTimeStamp();
        var spaces = Registry.QuantumSpaces.Values.Append(Registry.SystemSpace).Distinct();
        foreach (var qSpace in spaces)
        {
            foreach (var queue in qSpace.Queues.Values.ToList())
            {
                if (queue == null || queue.AutoDeleteTime <= 0 || queue.GetConsumers().Any())
                {
                    if (queue != null) emptyQueuesSince.Remove(queue);
                    continue;
                }

                if (!emptyQueuesSince.TryGetValue(queue, out var since))
                    emptyQueuesSince[queue] = since = now;
                else if (now - since > queue.AutoDeleteTime)
                {
                    emptyQueuesSince.Remove(queue);
                    DebugEx.TraceLog($"[qsId:{qSpace.Id}] Auto-deleting queue '{queue.QueueName}' (no consumers for {queue.AutoDeleteTime})");
                    qSpace.DeleteQueue(queue.QueueName);
                }
            }
        }
        return ValueTask.CompletedTask;
    }

    private static async ValueTask systemFiberWatchHandler(CancellationToken ct)
    {
        var fiber = Registry.SystemFiberMQ;
        if (fiber == null || fiber.IsConnected || IsShuttingDown)
        {
            systemFiberLostSince = default;
            return;
        }

        var now = TimespanEx.GetTimeStamp();
        if (systemFiberLostSince.IsZero)
            systemFiberLostSince = now;
        else if (Registry.Configs?.RestartWhenLocalConnectionLost == true && now - systemFiberLostSince > TimespanEx.FromSeconds(60))
        {
            ConsoleEx.WriteLine("Local system fiber disconnected, stopping for a restart");
            await StopAsync(ExitCodes.LocalSystemfiberDisconnected).ConfigureAwait(false);
        }
    }
}
