using Welbelio;
using Xunit;

namespace Foundation.Tests;

public class WorkerTests
{
    [Fact]
    public async Task PeriodicWorker_runs_on_schedule_and_stops()
    {
        int runs = 0;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        var worker = new PeriodicWorker(_ => { Interlocked.Increment(ref runs); return ValueTask.CompletedTask; }, TimespanEx.FromMilliseconds(50));

        // A loaded machine delays the timer, so wait for four runs rather than a fixed time.
        for (var until = DateTime.UtcNow.AddSeconds(10); Volatile.Read(ref runs) < 4 && DateTime.UtcNow < until;)
            await Task.Delay(10);
        await worker.StopWithCompletion();
        var afterStop = Volatile.Read(ref runs);
        // Immediate first run, then one 50 ms after the previous: never more often than that.
        Assert.InRange(afterStop, 4, 1 + clock.ElapsedMilliseconds / 50);

        await Task.Delay(300);
        Assert.Equal(afterStop, Volatile.Read(ref runs));
        worker.Dispose();
    }

    [Fact]
    public async Task PeriodicWorker_not_started_until_Start()
    {
        int runs = 0;
        using var worker = new PeriodicWorker(_ => { Interlocked.Increment(ref runs); return ValueTask.CompletedTask; }, TimespanEx.FromMilliseconds(20), syncstart: false);
        await Task.Delay(150);
        Assert.Equal(0, Volatile.Read(ref runs));

        worker.Start();
        for (var until = DateTime.UtcNow.AddSeconds(10); Volatile.Read(ref runs) == 0 && DateTime.UtcNow < until;)
            await Task.Delay(10);
        Assert.True(Volatile.Read(ref runs) > 0);
    }

    [Fact]
    public async Task RequestQueueConsumer_hands_queued_items_in_batches()
    {
        var gate = new TaskCompletionSource();
        var batches = new List<int[]>();
        var all = new TaskCompletionSource();
        int seen = 0;

        var rqc = new RequestQueueConsumer<int>(async items =>
        {
            lock (batches) batches.Add(items.ToArray());
            await gate.Task; // hold the consumer so the next items pile up
            if (Interlocked.Add(ref seen, items.Count) == 100) all.TrySetResult();
        }, BatchMaxItemCount: 32);

        await rqc.EnqueueAsync(0);
        for (int i = 1; i < 100; i++)
            await rqc.EnqueueAsync(i);
        gate.SetResult();

        await all.Task.WaitAsync(TimeSpan.FromSeconds(10));
        rqc.Dispose();

        // Every item once, in order; items queued while the handler was busy came together,
        // at most 32 a batch.
        Assert.Equal(Enumerable.Range(0, 100), batches.SelectMany(b => b));
        Assert.Contains(batches, b => b.Length > 1);
        Assert.All(batches, b => Assert.InRange(b.Length, 1, 32));
    }

    /// <summary>
    /// An item taken with TryDequeueMore while the consumer wakes for it leaves the consumer's
    /// second read empty: it goes back to waiting, with no empty batch, and takes the next item.
    /// </summary>
    [Theory]
    [InlineData(32)]
    [InlineData(200)]
    public async Task RequestQueueConsumer_woken_for_an_item_taken_elsewhere_goes_on(int batchMaxItemCount)
    {
        var sizes = new List<int>();
        var handled = new TaskCompletionSource();
        using var rqc = new RequestQueueConsumer<int>(items =>
        {
            lock (sizes) sizes.Add(items.Count);
            if (items.Count > 0 && items[0] == -1) handled.TrySetResult();
            return ValueTask.CompletedTask;
        }, BatchMaxItemCount: batchMaxItemCount);

        for (int i = 0; i < 20; i++)
        {
            await Task.Delay(5);
            rqc.TryEnqueue(i);
            rqc.TryDequeueMore(out _);
        }
        rqc.TryEnqueue(-1);

        await handled.Task.WaitAsync(TimeSpan.FromSeconds(5));
        lock (sizes) Assert.DoesNotContain(0, sizes);
    }

    /// <summary>
    /// A single-writer queue read by its consumer and, at the same time, by TryDequeueMore from
    /// another thread still hands out every item exactly once.
    /// </summary>
    [Fact]
    public async Task RequestQueueConsumer_read_alongside_TryDequeueMore_hands_out_each_item_once()
    {
        const int n = 200_000;
        var seen = new int[n];
        int taken = 0;
        using var rqc = new RequestQueueConsumer<int>(i =>
        {
            Interlocked.Increment(ref seen[i]);
            Interlocked.Increment(ref taken);
            return ValueTask.CompletedTask;
        }, SingleWriter: true);

        var until = DateTime.UtcNow.AddSeconds(20);
        var other = Task.Run(() =>
        {
            while (Volatile.Read(ref taken) < n && DateTime.UtcNow < until)
                if (rqc.TryDequeueMore(out var i))
                {
                    Interlocked.Increment(ref seen[i]);
                    Interlocked.Increment(ref taken);
                }
        });
        for (int i = 0; i < n; i++)
            rqc.TryEnqueue(i);

        await other;
        Assert.Equal(n, Volatile.Read(ref taken));
        Assert.Equal(n, seen.Count(c => c == 1));
    }
}
