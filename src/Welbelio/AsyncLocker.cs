/*
 * Provides a mutual-exclusion lock that callers await instead of blocking on. One int flag marks
 * ownership, and queued TaskCompletionSource waiters are handed the lock directly by ReleaseLock,
 * which leaves the flag set. A pulseContinuation, set by the signaling classes, is served before
 * the queue. Each successful TryGetLock or GetLockAsync must be matched by exactly one
 * ReleaseLock.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncLocker
{
	private Queue<TaskCompletionSource>? _waiting;
	private int locked = 0;
	internal TaskCompletionSource? pulseContinuation = null;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool IsLocked()
	{
		return locked != 0;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool TryGetLock()
	{
		return Interlocked.CompareExchange(ref locked, 1, 0) == 0;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask GetLockAsync()
	{
		return GetLockAsync(CancellationToken.None);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask GetLockAsync(CancellationToken cancellationToken)
	{
		if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
		{
			return ValueTask.CompletedTask;
		}
		// Two more attempts, after a yield and a short spin, let a lock that is held only briefly
		// be taken without allocating a waiter.
		Thread.Yield();
		if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
		{
			return ValueTask.CompletedTask;
		}
		Thread.SpinWait(2);
		if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
		{
			return ValueTask.CompletedTask;
		}
		var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		CancellationTokenRegistration registration = default;
		if (cancellationToken.CanBeCanceled)
		{
			registration = cancellationToken.Register(static _tcs => ((TaskCompletionSource)_tcs!).TrySetCanceled(), tcs, false);
		}
		lock (this)
		{
			// Rechecked under the same lock that ReleaseLock takes, so a release between the last
			// attempt and enqueueing is not missed; the unused waiter and its registration are
			// then dropped.
			if (Interlocked.CompareExchange(ref locked, 1, 0) == 0)
			{
				registration.Dispose();
				return ValueTask.CompletedTask;
			}
			_waiting ??= new();
			_waiting.Enqueue(tcs);
		}
		if (cancellationToken.CanBeCanceled)
		{
			tcs.Task.ContinueWith(static (_, r) => ((CancellationTokenRegistration)r!).Dispose(), registration, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}
		// ReleaseLock may already have completed the waiter, giving a finished ValueTask; a
		// cancelled waiter surfaces as a cancelled task.
		return tcs.Task.IsCompletedSuccessfully ? default : new ValueTask(tcs.Task);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ReleaseLock()
	{
		while (true)
		{
			TaskCompletionSource? tcs = null;
			lock (this)
			{
				if (pulseContinuation != null)
				{
					tcs = Interlocked.Exchange(ref pulseContinuation, null);
				}
				else if (_waiting == null || !_waiting.TryDequeue(out tcs))
				{
					locked = 0;
					return;
				}
			}
			// A cancelled waiter makes TrySetResult fail, so the loop moves to the next one; the
			// flag stays set while the lock is handed over.
			if (tcs == null || tcs.TrySetResult())
			{
				return;
			}
		}
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public int Awaiting()
	{
		lock (this)
		{
			return _waiting?.Count ?? 0;
		}
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public int AwaitingUnsafe()
	{
		return _waiting?.Count ?? 0;
	}
}
