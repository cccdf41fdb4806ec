using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Queue with one consumer task: items are handed to the handler one at a time, or in batches of
/// up to BatchMaxItemCount items (whatever is queued when the consumer wakes up), in FIFO order.
/// Built on a single-priority PriorityRequestQueueConsumer&lt;T&gt;.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class RequestQueueConsumer<T> : RequestQueueConsumer
{
	public delegate ValueTask RequestHandlerDelegate(T item);
	public delegate ValueTask BatchRequestHandlerDelegate(ArraySegment<T> items);

	private readonly PriorityRequestQueueConsumer<T> queue;

	public object Tag;

	public RequestQueueConsumer(RequestHandlerDelegate RequestHandler,
		int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, bool AllowSynchronousContinuations = false)
	{
		if (RequestHandler is null) throw new ArgumentException("RequestHandler cannot be null");
		queue = new PriorityRequestQueueConsumer<T>(item => RequestHandler(item), 1, MaxQueuedRequests, floodingProtection, SingleWriter, AllowSynchronousContinuations);
	}

	public RequestQueueConsumer(BatchRequestHandlerDelegate BatchRequestHandler,
		int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, int BatchMaxItemCount = 64, bool AllowSynchronousContinuations = false)
	{
		if (BatchRequestHandler is null) throw new ArgumentException("BatchRequestHandler cannot be null");
		queue = new PriorityRequestQueueConsumer<T>(items => BatchRequestHandler(items), 1, MaxQueuedRequests, floodingProtection, SingleWriter, BatchMaxItemCount, AllowSynchronousContinuations);
	}

	public int Count => queue.Count;
	public bool IsPaused => queue.IsPaused;
	public bool IsDisposed => queue.IsDisposed;
	public int BatchMaxItemCount => queue.BatchMaxItemCount;

	/// <summary>When set, Dispose lets the consumer hand over what is still queued before it stops.</summary>
	public bool ContinueFlushingAfterDispose
	{
		get => queue.ContinueFlushingAfterDispose;
		set => queue.ContinueFlushingAfterDispose = value;
	}

	/// <summary>Queues an item; with a bounded queue in BlockConsumer mode this waits for room.</summary>
	public ValueTask EnqueueAsync(T req, CancellationToken cancellationToken = default) => queue.EnqueueAsync(req, 0, cancellationToken);

	public bool TryEnqueue(T req) => queue.TryEnqueue(req, 0);

	public ValueTask EnqueueManyAsync(IEnumerable<T> reqs, CancellationToken cancellationToken = default) => queue.EnqueueManyAsync(reqs, 0, cancellationToken);

	/// <summary>Takes one more queued item, e.g. from inside the handler.</summary>
	public bool TryDequeueMore(out T req) => queue.TryDequeueMore(out req);

	public void Clear() => queue.Clear();
	public void Pause() => queue.Pause();
	public void Continue() => queue.Continue();

	/// <summary>Completes once the queue is empty (or disposed).</summary>
	public ValueTask FlushAsync() => queue.FlushAsync();

	public override Task FlushAndDisposeAsync() => queue.FlushAndDisposeAsync();

	public override void Dispose() => queue.Dispose();
}

/// <summary>
/// Spreads items over several single-consumer queues, so up to Parallelism handler calls run at
/// once. Built on a single-priority PriorityParallelRequestQueueConsumer&lt;T&gt;.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ParallelRequestQueueConsumer<T> : RequestQueueConsumer
{
	private readonly PriorityParallelRequestQueueConsumer<T> queue;

	public object Tag;

	public ParallelRequestQueueConsumer(RequestQueueConsumer<T>.RequestHandlerDelegate RequestHandler, int Consumers,
		int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, bool AllowSynchronousContinuations = false)
	{
		if (RequestHandler is null) throw new ArgumentException("RequestHandler cannot be null");
		queue = new PriorityParallelRequestQueueConsumer<T>(item => RequestHandler(item), Consumers, 1, MaxQueuedRequests, floodingProtection, SingleWriter, AllowSynchronousContinuations);
	}

	public ParallelRequestQueueConsumer(RequestQueueConsumer<T>.BatchRequestHandlerDelegate BatchRequestHandler, int Consumers,
		int MaxQueuedRequests = int.MaxValue, FloodingProtectionMethods floodingProtection = FloodingProtectionMethods.BlockConsumer, bool SingleWriter = false, int BatchMaxItemCount = 64, bool AllowSynchronousContinuations = false)
	{
		if (BatchRequestHandler is null) throw new ArgumentException("BatchRequestHandler cannot be null");
		queue = new PriorityParallelRequestQueueConsumer<T>(items => BatchRequestHandler(items), Consumers, 1, MaxQueuedRequests, floodingProtection, SingleWriter, BatchMaxItemCount, AllowSynchronousContinuations);
	}

	public int Parallelism => queue.Parallelism;
	public int Count => queue.Count;
	public bool IsPaused => queue.IsPaused;
	public bool IsDisposed => queue.IsDisposed;

	public ValueTask EnqueueAsync(T req, CancellationToken cancellationToken = default) => queue.EnqueueAsync(req, 0, cancellationToken);

	public bool TryEnqueue(T req) => queue.TryEnqueue(req, 0);

	public ValueTask EnqueueManyAsync(IEnumerable<T> reqs, CancellationToken cancellationToken = default) => queue.EnqueueManyAsync(reqs, 0, cancellationToken);

	public bool TryDequeueMore(out T req) => queue.TryDequeueMore(out req);

	public void Clear() => queue.Clear();
	public void Pause() => queue.Pause();
	public void Continue() => queue.Continue();
	public ValueTask FlushAsync() => queue.FlushAsync();

	public override Task FlushAndDisposeAsync() => queue.FlushAndDisposeAsync();

	public override void Dispose() => queue.Dispose();
}
