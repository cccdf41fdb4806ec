using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Runs a worker on a schedule until stopped. A run never overlaps the previous one.
/// <list type="bullet">
/// <item>syncstart: start at once from the constructor (otherwise call Start()).</item>
/// <item>maxDuration: a run that takes longer is reported as a warning; the token handed to a run is
/// cancelled only on Stop (the job queue worker hands it to jobs that run longer).</item>
/// <item>delay_first_exec: wait one period before the first run (otherwise the first run is immediate).</item>
/// <item>fixedRate: runs start every period on a fixed grid (missed ticks are skipped); otherwise the
/// next run starts one period after the previous one ended.</item>
/// <item>repeating: false runs the worker once.</item>
/// </list>
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PeriodicWorker : IDisposable
{
	private readonly Func<CancellationToken, ValueTask> worker;
	public readonly TimespanEx Period;
	public readonly TimespanEx? MaxDuration;
	private readonly bool delayFirstExec;
	private readonly bool fixedRate;
	private readonly bool repeating;

	private CancellationTokenSource? stopCts;
	private Task? loopTask;
	private bool isDisposed;

	public PeriodicWorker(Func<CancellationToken, ValueTask> worker, TimespanEx period, bool syncstart = true, TimespanEx? maxDuration = null,
		bool delay_first_exec = false, bool fixedRate = false, bool repeating = true)
	{
		this.worker = worker ?? throw new ArgumentNullException(nameof(worker));
		Period = period;
		MaxDuration = maxDuration;
		delayFirstExec = delay_first_exec;
		this.fixedRate = fixedRate;
		this.repeating = repeating;

		if (syncstart)
			Start();
	}

	public bool IsRunning
	{
		get
		{
			lock (this) return loopTask is not null && !loopTask.IsCompleted;
		}
	}

	public bool IsDisposed => isDisposed;

	/// <summary>Starts the schedule; does nothing when already running.</summary>
	public void Start()
	{
		lock (this)
		{
			if (isDisposed)
				throw new ObjectDisposedException(nameof(PeriodicWorker));
			if (loopTask is not null && !loopTask.IsCompleted)
				return;

			stopCts = new CancellationTokenSource();
			var token = stopCts.Token;
			loopTask = Task.Run(() => loop(token));
		}
	}

	/// <summary>Stops the schedule; a run in progress sees its token cancelled and is not waited for.</summary>
	public void Stop()
	{
		lock (this)
		{
			try { stopCts?.Cancel(); } catch { }
		}
	}

	/// <summary>Stops the schedule and completes when the run in progress (if any) has ended.</summary>
	public Task StopWithCompletion()
	{
		Task? t;
		lock (this)
		{
			try { stopCts?.Cancel(); } catch { }
			t = loopTask;
		}
		return t ?? Task.CompletedTask;
	}

	public void Dispose()
	{
		lock (this)
		{
			if (isDisposed) return;
			isDisposed = true;
		}
		Stop();
	}

	private async Task loop(CancellationToken stopToken)
	{
		var next = TimespanEx.GetTimeStamp() + (delayFirstExec ? Period : TimespanEx.Zero);
		while (!stopToken.IsCancellationRequested)
		{
			var wait = next - TimespanEx.GetTimeStamp();
			if (wait > TimespanEx.Zero)
			{
				try
				{
					await Task.Delay((TimeSpan)wait, stopToken).ConfigureAwait(false);
				}
				catch (OperationCanceledException)
				{
					return;
				}
			}

			var started = TimespanEx.GetTimeStamp();
			try
			{
				await worker(stopToken).ConfigureAwait(false);
			}
			catch (OperationCanceledException) when (stopToken.IsCancellationRequested)
			{
			}
			catch (Exception e)
			{
				DebugEx.Assert(e, "Unhandled exception caught. Thrown by PeriodicWorker worker");
			}

			if (MaxDuration is TimespanEx max && max > TimespanEx.Zero && TimespanEx.GetTimeStamp() - started > max)
				DebugEx.TraceWarning("PeriodicWorker run took longer than " + max);

			if (!repeating)
				return;

			var now = TimespanEx.GetTimeStamp();
			if (fixedRate)
			{
				next += Period;
				if (next <= now && Period > TimespanEx.Zero)
				{
					// Ticks missed while the run took longer than a period are skipped.
					var missed = (now.InternalTime - next.InternalTime) / Period.InternalTime + 1;
					next += Period * (int)Math.Min(missed, int.MaxValue);
				}
			}
			else
				next = now + Period;
		}
	}
}
