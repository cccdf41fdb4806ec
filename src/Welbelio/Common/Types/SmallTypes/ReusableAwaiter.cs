/*
 * An awaitable that is its own awaiter. `await` calls GetAwaiter, checks IsCompleted, registers
 * continuations through OnCompleted and later calls GetResult. A producer completes it once with
 * TrySetResult or TrySetException, which run the registered continuations synchronously on the
 * producer's thread. Reset returns it to the pending state so the same instance can be awaited
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welbelio.Common.Types.SmallTypes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ReusableAwaiter<T> : INotifyCompletion
	{
		private Action _continuation;
		/// <summary>
		/// Holds only the second and later continuations; the first goes into _continuation, so a
		/// single awaiter allocates no list.
		/// </summary>
		private List<Action> _continuations;

		private T _result;
		private Exception _exception;

		public bool IsCompleted { get; private set; }

		public T GetResult()
		{
			// Before completion neither field is set, so this returns default(T).
			if (_exception != null)
				throw _exception;
			return _result;
		}

		/// <summary>
		/// Registered continuations run only when a later TrySetResult or TrySetException call
		/// completes the awaiter.
		/// </summary>
		public void OnCompleted(Action continuation)
		{
			if (_continuation == null)
			{
				_continuation = continuation;
			}
			else
			{
				_continuations = _continuations ?? new List<Action>();
				_continuations.Add(continuation);
			}
		}

		public bool TrySetResult(T result)
		{
			if (IsCompleted == false)
			{
				IsCompleted = true;
				_result = result;
				_continuation?.Invoke();
				if(_continuations != null && _continuations.Count > 0)
				{
					foreach (var c in _continuations) c.Invoke();
				}
				return true;
			}
			return false;
		}

		public bool TrySetException(Exception exception)
		{
			if (IsCompleted == false)
			{
				IsCompleted = true;
				_exception = exception;
				_continuation?.Invoke();
				if(_continuations != null && _continuations.Count > 0)
				{
					foreach (var c in _continuations) c.Invoke();
				}
				return true;
			}
			return false;
		}

		public ReusableAwaiter<T> Reset()
		{
			_result = default(T);
			_continuation = null;
			// The list is cleared rather than dropped, so its storage is reused on the next cycle.
			_continuations?.Clear();
			_exception = null;
			IsCompleted = false;
			return this;
		}

		public ReusableAwaiter<T> GetAwaiter()
		{
			return this;
		}
	}
}
