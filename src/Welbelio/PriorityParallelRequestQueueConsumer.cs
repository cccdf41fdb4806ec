/*
 * Runs prioritized work queues on top of System.Threading.Channels. Each
 * PriorityRequestQueueConsumer<T> keeps one channel per priority and a background heartbeat task;
 * the heartbeat reads the channels in index order and passes single items or batches to a handler
 * delegate. PriorityParallelRequestQueueConsumer<T> holds several such consumers and spreads
 * writes across them by masking a shared counter, moving on to the next consumer when a
 * non-blocking write is refused. Disposal completes the channel writers, which wakes idle
 * heartbeats. FlushAndDisposeAsync first sets ContinueFlushingAfterDispose so the heartbeats drain
 * what is queued, then awaits a completion source that the heartbeats signal when they end.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Welbelio;


/// <summary>
/// Fans requests out over Parallelism inner consumers, each with its own heartbeat, so up to that
/// many handler calls can run at once; every public call forwards to the inner consumers.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PriorityParallelRequestQueueConsumer<T> : PriorityRequestQueueConsumer
{
    public readonly int Parallelism;
    readonly PriorityRequestQueueConsumer<T>[] RequestQueues;
    public readonly int BatchMaxItemCount;
    readonly int WriterIncreaseThreshold;

    public object Tag;
    bool _IsPaused;

    /// <summary>
    /// Sum over all inner consumers, read without locking, so it is only a snapshot while writers
    /// and heartbeats are active.
    /// </summary>
    public int Count => RequestQueues.Sum(r => r.Count);

    public bool IsPaused => _IsPaused;

    public bool IsDisposed => _IsDisposed != 0;

    /// <summary>
    /// Rotating write cursor: only its low bits, masked by _writerMask, choose the inner consumer,
    /// and it advances only when a write to the chosen consumer is refused.
    /// </summary>
    volatile int _writerCnt;
    /// <summary>
    /// Stays zero when Parallelism is 1, so every write goes to the single inner consumer.
    /// </summary>
    int _writerMask;
    public bool ContinueFlushingAfterDispose;
    /// <summary>
    /// 0 while live, 1 once disposed; swapped with Interlocked.Exchange so only the first Dispose
    /// or FlushAndDisposeAsync call does the teardown.
    /// </summary>
    int _IsDisposed;

    PriorityParallelRequestQueueConsumer(int MaxQueuedRequests, FloodingProtectionMethods floodingProtection, int Consumers, bool SingleWriter,
        int BatchMaxItemCount, bool AllowSynchronousContinuations)
    {
        // Masking picks every inner consumer in turn only when Parallelism is a power of two: with
        // 4 the mask is 3, so counter values 4, 5, 6, 7 pick consumers 0, 1, 2, 3. A Consumers
        // value of 1 or less gives a single consumer.
        Parallelism = Consumers <= 1 ? 1 : MathTools.ClosestPower2Floor(Consumers).ClampFloor(1);
        this.BatchMaxItemCount = BatchMaxItemCount.ClampCeil(10000).ClampCeil(MaxQueuedRequests);
        WriterIncreaseThreshold = BatchMaxItemCount / 2;
        RequestQueues = new PriorityRequestQueueConsumer<T>[Parallelism];

        if (Parallelism > 1)
            _writerMask = Parallelism - 1;
    }

    public PriorityParallelRequestQueueConsumer(PriorityRequestQueueConsumer<T>.RequestHandlerDelegate RequestHandler, int Consumers, int priorityCount,
        int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, bool AllowSynchronousContinuations = false)
        : this(MaxQueuedRequests, floodingProtection, Consumers, SingleWriter, 1024, AllowSynchronousContinuations)
    {
        RequestQueues = new PriorityRequestQueueConsumer<T>[Parallelism];
        
        // Each inner consumer gets the full MaxQueuedRequests, so the combined capacity is
        // Parallelism times that value; each inner constructor also starts that consumer's
        // heartbeat.
        for (int i = 0; i < RequestQueues.Length; i++)
        {
            RequestQueues[i] = new(RequestHandler, priorityCount, MaxQueuedRequests, floodingProtection, SingleWriter, AllowSynchronousContinuations);
        }
    }

    public PriorityParallelRequestQueueConsumer(PriorityRequestQueueConsumer<T>.BatchRequestHandlerDelegate BatchRequestHandler, int Consumers, int priorityCount,
        int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, int BatchMaxItemCount = 64, bool AllowSynchronousContinuations = false)
        : this(MaxQueuedRequests, floodingProtection, Consumers, SingleWriter, BatchMaxItemCount, AllowSynchronousContinuations)
    {
        RequestQueues = new PriorityRequestQueueConsumer<T>[Parallelism];
        
        // As with the single-item constructor, every inner consumer has its own channels and its
        // own batch heartbeat, so batches never mix items from two inner consumers.
        for (int i = 0; i < RequestQueues.Length; i++)
        {
            RequestQueues[i] = new(BatchRequestHandler, priorityCount, MaxQueuedRequests, floodingProtection, SingleWriter, 64, AllowSynchronousContinuations);
        }
    }

    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask EnqueueAsync(T req, int priority, CancellationToken cancellationToken = default)
    {
        // A disposed consumer returns a completed ValueTask and the request is dropped without an
        // error.
        if (_IsDisposed != 0)
            return default;

        // The first two attempts use non-blocking TryEnqueue; only when the current and the next
        // consumer refuse does the call fall back to an awaitable write on a third pick. With
        // Parallelism 4 and a counter of 5, consumers 1 and 2 are tried, then 3 is awaited; with
        // Parallelism 2 the third pick is the first consumer again.
        int cnt = _writerCnt;

        if (RequestQueues[cnt & _writerMask].TryEnqueue(req, priority))
            return default;
        
        // The counter moves only on a refusal, so callers keep filling one consumer while it
        // accepts. If the int wraps past int.MaxValue the masked value still lies between 0 and
        // _writerMask, because the mask clears the sign bit: int.MinValue & 3 is 0.
        cnt = ++_writerCnt;
        
        if (RequestQueues[cnt & _writerMask].TryEnqueue(req, priority))
            return default;
        
        cnt = ++_writerCnt;

        // In BlockConsumer mode this write waits for space in the chosen priority channel;
        // cancellationToken only affects this last step.
        return RequestQueues[cnt & _writerMask].EnqueueAsync(req, priority, cancellationToken);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryEnqueue(T req, int priority)
    {
        if (IsDisposed)
            return false;

        // Tries every inner consumer starting at index 0, not at the cursor, and moves the cursor
        // once per refusal so later EnqueueAsync calls start further along. Returns false when all
        // refuse.
        foreach (var Q in RequestQueues.AsSpan())
        {
            if (Q.TryEnqueue(req, priority))
                return true;
            _writerCnt += 1;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryDequeueMore(out T req)
    {
        req = default(T)!;

        if (IsDisposed && !ContinueFlushingAfterDispose)
            return false;

        // Consumers are scanned in index order, and each scans its priorities in order, so an item
        // at the last priority index in consumer 0 is returned before a priority-0 item in
        // consumer 1.
        foreach (var Q in RequestQueues.AsSpan())
        {
            if (Q.TryDequeueMore(out req))
                return true;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public async ValueTask EnqueueManyAsync(IEnumerable<T> reqs, int priority, CancellationToken cancellationToken = default)
    {
        if (IsDisposed)
            return;

        // The whole sequence goes to the one consumer the cursor points at, and the cursor is not
        // moved.
        await RequestQueues[_writerCnt & _writerMask].EnqueueManyAsync(reqs, priority, cancellationToken);
    }

    public void Clear()
    {
        try
        {
            // An exception from any inner Clear ends the loop silently, so the consumers after it
            // keep their items.
            foreach (var q in RequestQueues)
            {
                q.Clear();
            }
        }
        catch { return; }
    }

    public void Pause()
    {
        // Locking this instance keeps the flag and the inner consumers changing together relative
        // to Continue.
        lock (this)
        {
            _IsPaused = true;
            RequestQueues.ForEach(q => q.Pause());
        }
    }

    public void Continue()
    {
        lock (this)
        {
            _IsPaused = false;
            RequestQueues.ForEach(q => q.Continue());
        }
    }

    public async ValueTask FlushAsync()
    {
        // Polls every 250 ms. Count only sees items still inside the channels, so items a
        // heartbeat has already taken may still be in their handler when this returns; disposal
        // also ends the wait.
        while (!IsDisposed && Count > 0)
            await Task.Delay(250).ConfigureAwait(false);
    }

    public override async Task FlushAndDisposeAsync()
    {
        // Set even when already disposed, so TryDequeueMore keeps handing out queued items after
        // disposal.
        ContinueFlushingAfterDispose = true;

        try
        {
            // Only the first dispose call proceeds; a later call returns at once without awaiting
            // the flush the first one started.
            if (Interlocked.Exchange(ref _IsDisposed, 1) != 0)
                return;

            try
            {
                foreach (var cq in RequestQueues)
                {
                    // Inner consumers are flushed one after another, and each await ends when that
                    // consumer's heartbeat has drained its channels and stopped. An exception ends
                    // the loop, and the remaining consumers are not awaited.
                    await cq.FlushAndDisposeAsync();
                }
            }
            catch { return; }
        }
        catch (Exception e)
        {
            DebugEx.TraceError(e, "Unhandled exception in RQC Dispose()");
        }
    }

    public override void Dispose()
    {
        try
        {
            if (Interlocked.Exchange(ref _IsDisposed, 1) != 0)
                return;

            try
            {
                foreach (var cq in RequestQueues)
                {
                    // Completing each inner consumer's writers wakes a heartbeat that is idle in
                    // its wait. Without ContinueFlushingAfterDispose, that heartbeat stops at its
                    // next loop check and leaves queued items unhandled.
                    cq.Dispose();
                }
            }
            catch { }
        }
        catch (Exception e)
        {
            DebugEx.TraceError(e, "Unhandled exception in RQC Dispose()");
        }
    }
}

/// <summary>
/// Non-generic base shared by both consumer classes, so either can be held through one type
/// alongside RequestQueueConsumer.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class PriorityRequestQueueConsumer : RequestQueueConsumer
{

}

/// <summary>
/// Owns one channel per priority index and a single heartbeat task that reads them, lowest index
/// first, and calls the handler with one item or a batch. Handler calls for one instance never
/// overlap, since the heartbeat awaits each call before reading again.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PriorityRequestQueueConsumer<T> : PriorityRequestQueueConsumer
{
    public readonly int PriorityCount;
    /// <summary>
    /// The index is the priority; index 0 is read first on every pass.
    /// </summary>
    readonly Channel<T>[] RequestQueues;
    readonly ChannelReader<T>[] RequestQueueReaders;
    readonly ChannelWriter<T>[] RequestQueueWriters;
    bool _IsPaused;

    readonly RequestHandlerDelegate RequestHandler;
    readonly BatchRequestHandlerDelegate BatchRequestHandler;
    public readonly int BatchMaxItemCount;

    public delegate ValueTask RequestHandlerDelegate(T item);
    public delegate ValueTask BatchRequestHandlerDelegate(ArraySegment<T> items);

    public object Tag;
    /// <summary>
    /// Readers that cannot report a count add zero, so the sum can fall short of the items actually
    /// queued.
    /// </summary>
    public int Count => RequestQueues.Sum(r => r.Reader.CanCount ? r.Reader.Count : 0);

    public bool IsPaused => _IsPaused;

    public bool IsDisposed => _IsDisposed != 0;


    public bool ContinueFlushingAfterDispose;
    int _IsDisposed;

    /// <summary>
    /// Completed by whichever heartbeat loop ends. Continuations run asynchronously, so code
    /// awaiting FlushAndDisposeAsync does not run inside the heartbeat's finally block.
    /// </summary>
    readonly TaskCompletionSource OnCompletedTCS = new(TaskCreationOptions.RunContinuationsAsynchronously);

    PriorityRequestQueueConsumer(int priorityCount, int MaxQueuedRequests, FloodingProtectionMethods floodingProtection, bool SingleWriter,
        int BatchMaxItemCount, bool AllowSynchronousContinuations)
    {
        PriorityCount = priorityCount;
        this.BatchMaxItemCount = BatchMaxItemCount.ClampCeil(10000).ClampCeil(MaxQueuedRequests);
        RequestQueues = new Channel<T>[priorityCount];

        RequestQueueReaders = new ChannelReader<T>[priorityCount];
        RequestQueueWriters = new ChannelWriter<T>[priorityCount];

        for (int i = 0; i < priorityCount; i++)
        {
            // int.MaxValue means no limit: unbounded channels refuse a write only after
            // completion, so floodingProtection has no effect here.
            if (MaxQueuedRequests == int.MaxValue)
            {
                RequestQueues[i] = Channel.CreateUnbounded<T>(new()
                {
                    SingleReader = false,
                    SingleWriter = SingleWriter,
                    AllowSynchronousContinuations = AllowSynchronousContinuations
                });
            }
            else
            {
                // Capacity grows with the index: MaxQueuedRequests 1000 and priorityCount 4 give
                // 250, 500, 750 and 1000, so lower indices fill up first. A result below 1, such
                // as (int)(2 * 0.25f) = 0, is raised by ClampFloor(1), since a bounded channel
                // needs a positive capacity.
                int size = (int)(MaxQueuedRequests * ((i + 1) / (float)priorityCount));
                RequestQueues[i] = Channel.CreateBounded<T>(new BoundedChannelOptions(size.ClampFloor(1))
                {
                    SingleReader = false,
                    SingleWriter = SingleWriter,
                    AllowSynchronousContinuations = AllowSynchronousContinuations,
                    FullMode = convert(floodingProtection)
                });
            }
        }

        // Cached reader and writer arrays, indexed by priority, used on every enqueue and read
        // path.
        RequestQueueReaders = RequestQueues.Select(q => q.Reader).ToArray();
        RequestQueueWriters = RequestQueues.Select(q => q.Writer).ToArray();
    }

    public PriorityRequestQueueConsumer(RequestHandlerDelegate RequestHandler, int PriorityCount,
        int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, bool AllowSynchronousContinuations = false)
        : this(PriorityCount, MaxQueuedRequests, floodingProtection, SingleWriter, 1024, AllowSynchronousContinuations)
    {
        // The heartbeat is started fire-and-forget on the default scheduler; its Task is not kept,
        // so its end is observed only through OnCompletedTCS.
        this.RequestHandler = RequestHandler ?? throw new ArgumentException("RequestHandler cannot be null");
        Task.Factory.StartNew(HeartBeatEntryPoint_Single, null!, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
    }

    public PriorityRequestQueueConsumer(BatchRequestHandlerDelegate BatchRequestHandler, int PriorityCount,
        int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, int BatchMaxItemCount = 64, bool AllowSynchronousContinuations = false)
        : this(PriorityCount, MaxQueuedRequests, floodingProtection, SingleWriter, BatchMaxItemCount, AllowSynchronousContinuations)
    {
        this.BatchRequestHandler = BatchRequestHandler ?? throw new ArgumentException("BatchRequestHandler cannot be null");

        // Batches over 128 items use the ArrayPool loop, which holds an array only while items are
        // waiting; smaller batches keep one array for the lifetime of the loop.
        if (BatchMaxItemCount > 128)
            Task.Factory.StartNew(HeartBeatEntryPoint_LargeBatch, null!, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
        else
            Task.Factory.StartNew(HeartBeatEntryPoint_Batch, null!, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
    }


    /// <summary>
    /// Loop for single-item handlers: a fast TryRead pass first, and only when every channel is
    /// empty does it await readiness.
    /// </summary>
    private async Task HeartBeatEntryPoint_Single(object state)
    {
        try
        {
            var readers = RequestQueueReaders;
            var handler = RequestHandler;
            var readTasks = new Task<bool>[PriorityCount];
            // After Dispose the loop keeps running only when ContinueFlushingAfterDispose is set,
            // and then exits at the first pass that finds every channel empty.
            while (_IsDisposed == 0 || ContinueFlushingAfterDispose == true)
            {
                T req = default(T)!;

                if (!TryRead(readers.AsSpan(), out req))
                {
                    if (_IsDisposed != 0)
                        return;

                    for (int i = 0; i < PriorityCount; i++)
                    {
                        // A wait task is kept across passes until it completes, so a channel never
                        // gets a second pending WaitToReadAsync each time the loop returns here.
                        if (readTasks[i] == null || readTasks[i].IsCompletedSuccessfully)
                            readTasks[i] = readers[i].WaitToReadAsync().AsTask();
                    }

                    // Wakes as soon as any priority channel has data or has been completed.
                    await Task.WhenAny(readTasks);
                    for (int i = 0; i < PriorityCount; i++)
                    {
                        if (readTasks[i] != null && readTasks[i].IsCompletedSuccessfully)
                        {
                            // False means that channel's writer was completed and the channel is
                            // empty, which happens after Dispose; the loop ends instead of waiting
                            // again.
                            if (!readTasks[i].Result)
                                return;

                            readTasks[i] = null!;
                        }
                    }

                    // TryDequeueMore or Clear may have taken the item that caused the wake-up, so
                    // an empty read restarts the loop.
                    if (!TryRead(readers.AsSpan(), out req))
                        continue;
                }


                try
                {
                    // Awaiting here means a slow handler holds back every priority of this
                    // instance.
                    await handler.Invoke(req).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Handler exceptions go to DebugEx.Assert, and the loop carries on with the
                    // next item.
                    DebugEx.Assert(e, "Unhandled exception caught. Thrown by RequestHandler()");
                }
                // Dropping the reference keeps the handled item from staying reachable while the
                // loop waits.
                req = default(T)!;
            }
        }
        catch
        {
            return;
        }
        finally
        {
            try
            {
                // Signals FlushAndDisposeAsync however the loop ended, including by an exception.
                OnCompletedTCS.TrySetResult();
            }
            catch { }
        }
    }

    /// <summary>
    /// Same wait logic as the single-item loop, but each pass gathers up to BatchMaxItemCount items
    /// across the channels in priority order for one handler call.
    /// </summary>
    private async Task HeartBeatEntryPoint_Batch(object state)
    {
        try
        {
            var readers = RequestQueueReaders;
            var handler = BatchRequestHandler;
            // One array is reused for every batch; after the handler's task completes, its used
            // slots are cleared and later refilled.
            T[] reqs = new T[BatchMaxItemCount];
            var readTasks = new Task<bool>[PriorityCount];

            while (_IsDisposed == 0 || ContinueFlushingAfterDispose == true)
            {
                int itemCount = 0;
                try
                {
                    // Exceptions from the read are swallowed; itemCount still counts the items
                    // stored before the failure, and those are handled.
                    TryRead(ref itemCount, readers.AsSpan(), BatchMaxItemCount, reqs.AsSpan());
                }
                catch { }

                if (itemCount == 0)
                {
                    if (_IsDisposed != 0)
                        return;

                    for (int i = 0; i < PriorityCount; i++)
                    {
                        if (readTasks[i] == null || readTasks[i].IsCompletedSuccessfully)
                            readTasks[i] = readers[i].WaitToReadAsync().AsTask();
                    }

                    await Task.WhenAny(readTasks);
                    for (int i = 0; i < PriorityCount; i++)
                    {
                        if (readTasks[i] != null && readTasks[i].IsCompletedSuccessfully)
                        {
                            if (!readTasks[i].Result)
                                return;

                            readTasks[i] = null!;
                        }
                    }

                    try
                    {
                        TryRead(ref itemCount, readers.AsSpan(), BatchMaxItemCount, reqs.AsSpan());
                    }
                    catch { }

                    // Nothing left to read after the wake-up: the loop starts over.
                    if (itemCount == 0)
                        continue;
                }


                try
                {
                    // The segment covers only the filled slots: 3 items read with
                    // BatchMaxItemCount 64 gives a segment of length 3.
                    await handler.Invoke(new ArraySegment<T>(reqs, 0, itemCount)).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    DebugEx.Assert(e, "Unhandled exception caught. Thrown by BatchRequestHandler()");
                }
                // Clearing only the used slots releases the items' references before the next
                // batch.
                Array.Clear(reqs, 0, itemCount);
            }
        }
        finally
        {
            try
            {
                OnCompletedTCS.TrySetResult();
            }
            catch { }
        }
    }

    /// <summary>
    /// Batch loop for BatchMaxItemCount over 128. It rents its array from ArrayPool&lt;T&gt;.Shared
    /// only when an item arrives and returns it before every idle wait, so an idle consumer holds
    /// no large buffer.
    /// </summary>
    private async Task HeartBeatEntryPoint_LargeBatch(object state)
    {
        T[] reqs = null!;
        try
        {
            var readers = RequestQueueReaders;
            var handler = BatchRequestHandler;
            var readTasks = new Task<bool>[PriorityCount];

            while (_IsDisposed == 0 || ContinueFlushingAfterDispose == true)
            {
                int itemCount = 0;
                try
                {
                    TryRead(ref itemCount, readers.AsSpan(), BatchMaxItemCount, ref reqs);
                }
                catch { }

                if (itemCount == 0)
                {
                    // Returned before waiting; the next read that finds an item rents a fresh
                    // array.
                    if (reqs != null)
                    {
                        ArrayPool<T>.Shared.Return(reqs);
                        reqs = null!;
                    }

                    if (_IsDisposed != 0)
                        return;

                    for (int i = 0; i < PriorityCount; i++)
                    {
                        if (readTasks[i] == null || readTasks[i].IsCompletedSuccessfully)
                            readTasks[i] = readers[i].WaitToReadAsync().AsTask();
                    }

                    await Task.WhenAny(readTasks);
                    for (int i = 0; i < PriorityCount; i++)
                    {
                        if (readTasks[i] != null && readTasks[i].IsCompletedSuccessfully)
                        {
                            if (!readTasks[i].Result)
                                return;

                            readTasks[i] = null!;
                        }
                    }

                    try
                    {
                        TryRead(ref itemCount, readers.AsSpan(), BatchMaxItemCount, ref reqs);
                    }
                    catch { }

                    // Nothing left to read after the wake-up: the loop starts over.
                    if (itemCount == 0)
                        continue;
                }


                try
                {
                    // A rented array can be longer than BatchMaxItemCount, so the segment is
                    // bounded by itemCount, not by the array length.
                    await handler.Invoke(new ArraySegment<T>(reqs, 0, itemCount)).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    DebugEx.Assert(e, "Unhandled exception caught. Thrown by BatchRequestHandler()");
                }
                // The used slots are cleared before the array is reused or returned to the pool,
                // so handled items are not left in it.
                Array.Clear(reqs, 0, itemCount);
            }
        }
        finally
        {
            // Returns the rented array if the loop exits while holding one.
            if (reqs != null)
            {
                ArrayPool<T>.Shared.Return(reqs);
                reqs = null!;
            }

            try
            {
                OnCompletedTCS.TrySetResult();
            }
            catch { }
        }
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueTask EnqueueAsync(T req, int priority, CancellationToken cancellationToken = default)
    {
        if (_IsDisposed != 0)
            return new(Task.CompletedTask);

        // Out-of-range priorities are clamped into 0 to PriorityCount - 1 instead of throwing, so
        // any value maps to the first or last channel.
        priority = priority.Clamp(0, PriorityCount - 1);
        // On a bounded channel in BlockConsumer mode, the returned task waits for space; in the
        // drop modes the write completes at once and an item may be discarded.
        return RequestQueueWriters[priority].WriteAsync(req, cancellationToken);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryEnqueue(T req, int priority)
    {
        if (IsDisposed)
            return false;

        priority = priority.Clamp(0, PriorityCount - 1);
        // A full bounded channel in BlockConsumer mode returns false; in the drop modes it returns
        // true and discards an item, so the parallel consumer falls back to other queues only in
        // blocking mode or after disposal.
        return RequestQueueWriters[priority].TryWrite(req);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryDequeueMore(out T req)
    {
        req = default(T)!;

        // After disposal, items are handed out only while flushing was requested, competing with
        // the heartbeat for them.
        if (IsDisposed && !ContinueFlushingAfterDispose)
            return false;

        foreach (var reader in RequestQueueReaders)
        {
            if (reader.TryRead(out req!))
                return true;
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public async ValueTask EnqueueManyAsync(IEnumerable<T> reqs, int priority, CancellationToken cancellationToken = default)
    {
        if (IsDisposed)
            return;

        priority = priority.Clamp(0, PriorityCount - 1);
        var writer = RequestQueueWriters[priority];
        foreach (var r in reqs)
        {
            // Each write is awaited in turn, so a full channel in BlockConsumer mode stops the
            // sequence partway until space frees up.
            await writer.WriteAsync(r, cancellationToken);
        }
    }

    public void Clear()
    {
        try
        {
            // Drains each channel without handling the items; a running heartbeat may take some of
            // them at the same time.
            foreach (var qrd in RequestQueueReaders)
            {
                while (qrd.TryRead(out var _)) ;
            }
        }
        catch { return; }
    }

    public void Pause()
    {
        lock (this)
        {
            _IsPaused = true;
        }
    }

    public void Continue()
    {
        lock (this)
        {
            _IsPaused = false;
        }
    }

    /// <summary>
    /// Maps the flooding modes to channel full modes; any value outside the three named ones waits,
    /// like BlockConsumer.
    /// </summary>
    static BoundedChannelFullMode convert(FloodingProtectionMethods mode)
    {
        return mode switch
        {
            FloodingProtectionMethods.BlockConsumer => BoundedChannelFullMode.Wait,
            FloodingProtectionMethods.DropRequest => BoundedChannelFullMode.DropWrite,
            FloodingProtectionMethods.DropOlder => BoundedChannelFullMode.DropOldest,
            _ => BoundedChannelFullMode.Wait
        };
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static bool TryRead(Span<ChannelReader<T>> readers, out T req)
    {
        // Returns the first item from the lowest-index channel that has one.
        foreach (var rdr in readers)
        {
            if (rdr.TryRead(out req!))
                return true;
        }

        req = default!;
        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static void TryRead(ref int itemCount, Span<ChannelReader<T>> readers, int BatchMaxItemCount, Span<T> reqs)
    {
        foreach (var rdr in readers)
        {
            // Fills from each channel in turn, so higher indices contribute only when the lower
            // ones run dry before the batch is full: 60 items at index 0 and 10 at index 1 with a
            // limit of 64 give 60 plus 4.
            while (itemCount < BatchMaxItemCount && rdr.TryRead(out var item))
            {
                reqs[itemCount++] = item;
            }
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static void TryRead(ref int itemCount, Span<ChannelReader<T>> readers, int BatchMaxItemCount, ref T[] reqs)
    {
        foreach (var rdr in readers)
        {
            while (itemCount < BatchMaxItemCount && rdr.TryRead(out var item))
            {
                // Rents lazily, so a pass that reads nothing leaves reqs null and takes nothing
                // from the pool.
                if (reqs == null)
                    reqs = ArrayPool<T>.Shared.Rent(BatchMaxItemCount);

                reqs[itemCount++] = item;
            }
        }
    }

    public async ValueTask FlushAsync()
    {
        foreach (var rdr in RequestQueueReaders)
        {
            // Polls every 250 ms and waits only for what is still in the channels, not for items
            // already passed to the handler.
            while (!IsDisposed && Count > 0)
                await Task.Delay(250).ConfigureAwait(false);
        }
    }

    public override async Task FlushAndDisposeAsync()
    {
        // The flag must be set before Dispose, so the heartbeat, once woken by the completed
        // writers, keeps draining instead of leaving at its loop check.
        ContinueFlushingAfterDispose = true;
        Dispose();
        // Completes when the heartbeat's finally block runs, after its last handler call has
        // finished.
        await OnCompletedTCS.Task;
    }

    public override void Dispose()
    {
        try
        {
            if (Interlocked.Exchange(ref _IsDisposed, 1) != 0)
                return;

            foreach (var wr in RequestQueueWriters)
            {
                // Complete throws if the writer is already completed, so each call is guarded on
                // its own and one failure does not skip the remaining writers.
                try { wr.Complete(); } catch { }
            }
        }
        catch (Exception e)
        {
            DebugEx.TraceError(e, "Unhandled exception in RQC Dispose()");
        }
    }
}

/// <summary>
/// Common base that lets callers flush or dispose any consumer without knowing its item type.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class RequestQueueConsumer : IDisposable
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FloodingProtectionMethods
    {
        /// <summary>
        /// The writer waits for free space, mapped to BoundedChannelFullMode.Wait; flooding modes
        /// apply only when MaxQueuedRequests is not int.MaxValue.
        /// </summary>
        BlockConsumer,
        /// <summary>
        /// The incoming item is discarded when its channel is full.
        /// </summary>
        DropRequest,
        /// <summary>
        /// The oldest item in the full channel is discarded to make room for the new one.
        /// </summary>
        DropOlder,
    }

    public abstract Task FlushAndDisposeAsync();
    public abstract void Dispose();
}
