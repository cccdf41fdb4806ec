using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Task helpers: cached completed tasks and "run on the thread pool, never throw" launchers.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class TaskEx
{
	public static readonly Task<bool> True = Task.FromResult(true);
	public static readonly Task<bool> False = Task.FromResult(false);

	/// <summary>Completed tasks holding default(T).</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Null<T>
	{
		public static readonly Task<T> TaskResult = Task.FromResult<T>(default!);
	}

	/// <summary>Starts func and does not wait for it; a failure is traced.</summary>
	public static void DoNotAwait(Func<Task> func) => _ = RunSafe2(func, true);

	/// <summary>Runs action on the thread pool; an exception is traced (when reportErrors) and swallowed.</summary>
	public static Task RunSafe(Action action, string? errorMessage = null, bool reportErrors = true)
	{
		return Task.Run(() =>
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				if (reportErrors)
					DebugEx.Assert(ex, errorMessage ?? "TaskEx.RunSafe exception caught");
			}
		});
	}

	/// <summary>
	/// Runs func on the thread pool (a dedicated thread when longRunning); an exception is traced
	/// (when reportErrors) and swallowed.
	/// </summary>
	public static Task RunSafe(Func<Task> func, bool reportErrors = true, bool longRunning = false)
	{
		return start(async () =>
		{
			try
			{
				await func().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				if (reportErrors)
					DebugEx.Assert(ex, "TaskEx.RunSafe exception caught");
			}
		}, longRunning);
	}

	/// <summary>As RunSafe(Func&lt;Task&gt;); a failure gives default(T).</summary>
	public static Task<T> RunSafe<T>(Func<Task<T>> func, bool reportErrors = true, bool longRunning = false)
	{
		return start(async () =>
		{
			try
			{
				return await func().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				if (reportErrors)
					DebugEx.Assert(ex, "TaskEx.RunSafe exception caught");
				return default!;
			}
		}, longRunning);
	}

	/// <summary>Runs an async func on the thread pool; an exception is traced (when reportErrors) and swallowed.</summary>
	public static Task RunSafe2(Func<Task> func, bool reportErrors = true) => RunSafe(func, reportErrors, false);

	/// <summary>Runs an async func on the thread pool; an exception is traced (when reportErrors) and swallowed.</summary>
	public static Task RunSafe2(Func<ValueTask> func, bool reportErrors = true) => RunSafe(() => func().AsTask(), reportErrors, false);

	private static Task start(Func<Task> func, bool longRunning)
		=> longRunning
			? Task.Factory.StartNew(func, CancellationToken.None, TaskCreationOptions.LongRunning | TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).Unwrap()
			: Task.Run(func);

	private static Task<T> start<T>(Func<Task<T>> func, bool longRunning)
		=> longRunning
			? Task.Factory.StartNew(func, CancellationToken.None, TaskCreationOptions.LongRunning | TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).Unwrap()
			: Task.Run(func);
}

/// <summary>
/// Runs an async function over the items of a sequence with bounded parallelism.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class ParallelEx
{
	public const int DefaultParallelism = 16;

	/// <summary>
	/// Calls func for every item, at most maxParallelism at a time. With wait the returned task
	/// completes when all calls have ended (and faults with their exceptions); without wait it
	/// completes at once and the calls go on in the background, failures being traced.
	/// </summary>
	public static Task AsyncConsumption<T>(this IEnumerable<T> source, int maxParallelism, Func<T, Task> func, bool wait = true)
	{
		if (source is null) return Task.CompletedTask;
		var items = source.ToArray();
		var work = Parallel.ForEachAsync(items, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, maxParallelism) },
			async (item, _) => await func(item).ConfigureAwait(false));
		if (wait)
			return work;
		_ = work.ContinueWith(t => DebugEx.Assert(t.Exception!, "ParallelEx.AsyncConsumption: unhandled exception"), TaskContinuationOptions.OnlyOnFaulted);
		return Task.CompletedTask;
	}

	public static Task AsyncConsumption<T>(this IEnumerable<T> source, Func<T, Task> func, bool wait = true)
		=> AsyncConsumption(source, DefaultParallelism, func, wait);

	/// <summary>As AsyncConsumption, for a list (no copy is made of it first).</summary>
	public static Task AsyncConsumptionList<T>(IList<T> source, Func<T, Task> func, int maxParallelism = DefaultParallelism, bool wait = true)
	{
		if (source is null) return Task.CompletedTask;
		var work = Parallel.ForEachAsync(source, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, maxParallelism) },
			async (item, _) => await func(item).ConfigureAwait(false));
		if (wait)
			return work;
		_ = work.ContinueWith(t => DebugEx.Assert(t.Exception!, "ParallelEx.AsyncConsumptionList: unhandled exception"), TaskContinuationOptions.OnlyOnFaulted);
		return Task.CompletedTask;
	}
}
