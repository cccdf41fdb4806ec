/*
 * Provides await-based condition signaling paired with AsyncLocker. AsyncSignaling keeps a
 * first-in, first-out queue of waiters, and AsyncSignalingSlim keeps a single slot. Pulse
 * completes waiters. PulseAsync also sets the locker's pulseContinuation, so the next ReleaseLock
 * hands the lock back to the pulsing caller.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncSignaling
{
	private readonly Queue<TaskCompletionSource> _waiting = new();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public Task WaitAsync()
	{
		// RunContinuationsAsynchronously keeps awaiting code from running inline inside the lock
		// when the waiter is completed.
		var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		lock (_waiting)
		{
			_waiting.Enqueue(tcs);
		}

		return tcs.Task;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask WaitAsync(AsyncLocker lockedLocker)
	{
		var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		lock (_waiting)
		{
			_waiting.Enqueue(tcs);
		}
		// The waiter is enqueued before the lock is released, so a Pulse issued right after the
		// release still finds it.
		lockedLocker.ReleaseLock();

		return new ValueTask(tcs.Task);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Pulse()
	{
		lock (_waiting)
		{
			if (_waiting.Count > 0)
			{
				var tcs = _waiting.Dequeue();
				if(tcs != null)tcs.TrySetResult();
			}
		}
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask PulseAsync(AsyncLocker lockedLocker)
	{
		TaskCompletionSource? t = null;
		lock (_waiting)
		{
			if (_waiting.Count > 0)
			{
				t = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
				// Set before the waiter is woken, so the next ReleaseLock on this locker completes
				// t and the caller resumes owning the lock. With no waiter, pulseContinuation is
				// left unchanged and a completed ValueTask is returned.
				lockedLocker.pulseContinuation = t;
				var tcs = _waiting.Dequeue();
				if(tcs != null)tcs.TrySetResult();
			}
		}
		return t == null ? default : new ValueTask(t.Task);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void PulseAll(int count)
	{
		lock (_waiting)
		{
			if (_waiting.Count > 0)
			{
				// Releases the oldest count waiters; a count of zero or less releases none.
				var cnt = Math.Min(count, _waiting.Count);
				for (var i = 0; i < cnt; i++)
				{
					_waiting.Dequeue()?.TrySetResult();
				}
			}
		}
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void PulseAll()
	{
		lock (_waiting)
		{
			if (_waiting.Count > 0)
			{
				foreach (var toRelease in _waiting)
				{
					toRelease?.TrySetResult();
				}

				// Cleared only after all waiters are completed, since the queue can't be changed
				// while foreach enumerates it.
				_waiting.Clear();
			}
		}
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public int Awaiting()
	{
		lock (_waiting)
		{
			return _waiting.Count;
		}
	}
}
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncSignalingSlim
{
	private TaskCompletionSource? _waiting;
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public Task WaitAsync()
	{
		var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		lock (this)
		{
			// A second WaitAsync replaces the stored source, after which this instance can no
			// longer complete the earlier task.
			_waiting = tcs;
		}

		return tcs.Task;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask WaitAsync(AsyncLocker lockedLocker)
	{
		var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		lock (this)
		{
			_waiting = tcs;
		}
		lockedLocker.ReleaseLock();

		return new ValueTask(tcs.Task);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void Pulse()
	{
		lock (this)
		{
			if (_waiting != null)
			{
				_waiting.TrySetResult();
				_waiting = null;
			}
		}
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask PulseAsync(AsyncLocker lockedLocker)
	{
		TaskCompletionSource? t = null;
		lock (this)
		{
			if (_waiting != null)
			{
				t = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
				lockedLocker.pulseContinuation = t;
				_waiting.TrySetResult();
				_waiting = null;
			}
		}
		return t == null ? default : new ValueTask(t.Task);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool Awaiting()
	{
		lock (this)
		{
			return _waiting != null;
		}
	}
}
