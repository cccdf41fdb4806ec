/*
 * Keeps a client-side component registered with its ClientConnection and replays its state onto
 * connections through a background queue. The constructor gives it a random id in the connection's
 * component table. RestoreComponent queues connections, and a worker passes each batch to the
 * subclass's __RestoreComponent. Disposal removes the component from the table and shuts the
 * queue.
 */
using Welbelio;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class ClientComponent : IAsyncDisposable
{
    /// <summary>
    /// Random nonzero key for this component in ClientConnection._Components; zero is never
    /// assigned.
    /// </summary>
    public readonly UInt32 ComponentId;
    public readonly ClientConnection ClientConnection;

    /// <summary>
    /// Set to null on disposal, after which restore calls return without queueing anything.
    /// </summary>
    private RequestQueueConsumer<IConnection>? restorationQueue = null;

    public bool IsOpen
    {
        get => ClientConnection.IsOpen;
    }

    public bool IsDisposed { get; private set; }

    protected ClientComponent(ClientConnection ClientConnection)
    {
        this.ClientConnection = ClientConnection ?? throw new ArgumentNullException(nameof(ClientConnection));

        this.restorationQueue = new RequestQueueConsumer<IConnection>(restorationWorker, MaxQueuedRequests: 100);

        // The lock makes the unused-id check and the insert one step, so two components built at
        // once cannot take the same id.
        lock (ClientConnection._Components)
        {
            UInt32 newId;
            do
            {
                newId = MathTools.GetRandomNumberUInt32();
            } while (newId == 0 || ClientConnection._Components.ContainsKey(newId));

            ComponentId = newId;
            ClientConnection._Components[newId] = this;
        }
    }

    #region Restoring

    /// <summary>
    /// Waits up to 5000 ms for queued connections to be processed; with no queue it returns a
    /// completed task.
    /// </summary>
    internal Task GetRestorationTask()
        => restorationQueue?.FlushAsync().TimeoutAfter(TimespanEx.FromMilliseconds(5000)) ?? Task.CompletedTask;

    public async Task RestoreComponent()
    {
        if (IsDisposed)
            return;

        var queue = restorationQueue;
        if (queue != null)
        {
            foreach (var entry in ClientConnection.AllSPCCConnections)
            {
                // Only open connections are queued; closed ones are skipped.
                if (entry.Value.IsOpen)
                    await queue.EnqueueAsync(entry.Value);
            }
        }

        await GetRestorationTask();
    }

    public async ValueTask RestoreComponent(IConnection connection)
    {
        if (IsDisposed) 
            return;

        var queue = restorationQueue;
        if (queue != null)
            await queue.EnqueueAsync(connection);

        await GetRestorationTask();
    }

    private async ValueTask restorationWorker(ArraySegment<IConnection> connections)
    {
        // The hash set drops duplicates, so a connection queued twice before the worker runs is
        // restored once per batch.
        var allConnections = connections.ToHashSet();
        if (allConnections == null)
            return;

        await allConnections.AsyncConsumption((c) => __RestoreComponent(c), true);
    }
    #endregion

    protected abstract Task __RestoreComponent(IConnection connection);

    protected internal abstract ValueTask periodicWork();

    public void Dispose()
    {
        this.DisposeAsync().AsTask().Wait();
    }

    public async ValueTask DisposeAsync() { 
        IsDisposed = true;

        ClientConnection._Components.Remove(ComponentId);

        // Interlocked.Exchange hands the queue to one caller only, so repeated DisposeAsync calls
        // dispose it once.
        Interlocked.Exchange(ref restorationQueue, null).DisposeSafe();

        // Exceptions from subclass cleanup are swallowed so disposal always completes.
        try
        {
            await _OnDisposeAsync()
                .ConfigureAwait(false);
        } catch { }
    }

    protected abstract ValueTask _OnDisposeAsync();
}
