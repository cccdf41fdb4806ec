using System.Collections.Concurrent;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;
using Xunit;

namespace Kaleidoscope.Tests;

[Collection(BrokerCollection.Name)]
public sealed class BrokerTests(BrokerFixture broker)
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private static byte[] Payload(int i) => BitConverter.GetBytes(i);
    private static int FromPayload(byte[] b) => BitConverter.ToInt32(b);

    /// <summary>A consumer bound to exchange/key; returns once its queue is subscribed and bound.</summary>
    private static async Task<BasicQueueConsumer> SubscribeAsync(ClientConnection c, string exchange, string queue, string key, QueueTypes type,
        BasicQueueConsumer.OnMessageReceivedDelegate handler)
    {
        var consumer = new BasicQueueConsumer(c, exchange, queue, [key], handler, false, true, null, type);
        await consumer.RestoreComponent().WaitAsync(Wait);
        return consumer;
    }

    private static async Task PublishAsync(ClientConnection c, string exchange, string key, int i)
    {
        var info = await c.SendMessageExAsync(exchange, key, Payload(i), typeof(byte[])).AsTask().WaitAsync(Wait);
        Assert.True(info.IsSuccess, $"publish {i} failed: {info.ErrorCode} {info.Message}");
        Assert.True(info.DeliveredToQueuesCount >= 1, $"publish {i} reached no queue");
    }

    /// <summary>
    /// Two consumers on one queue: a broadcast queue gives each of them every message, the other
    /// types give every message to exactly one of them.
    /// </summary>
    [Theory]
    [InlineData(QueueTypes.OrderedQueue)]
    [InlineData(QueueTypes.OrderedBroadcastQueue)]
    [InlineData(QueueTypes.AsyncQueue)]
    [InlineData(QueueTypes.AsyncBroadcastQueue)]
    [InlineData(QueueTypes.SingleMasterQueue)]
    public async Task PublishAndConsume_EachQueueType(QueueTypes type)
    {
        const int count = 10;
        bool broadcast = type is QueueTypes.OrderedBroadcastQueue or QueueTypes.AsyncBroadcastQueue;
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "key." + type;

        using var consumerClient1 = await broker.ConnectAsync("consumer1-" + id);
        using var consumerClient2 = await broker.ConnectAsync("consumer2-" + id);
        using var producerClient = await broker.ConnectAsync("producer-" + id);

        var received = new[] { new ConcurrentBag<int>(), new ConcurrentBag<int>() };
        int total = 0;
        var all = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        BasicQueueConsumer.OnMessageReceivedDelegate handler(int n) => (_, msg, _, _, _) =>
        {
            received[n].Add(FromPayload(msg.Payload));
            if (Interlocked.Increment(ref total) >= (broadcast ? 2 * count : count)) all.TrySetResult();
            return ValueTask.FromResult(RxHandlerResult.Drop);
        };
        await using var consumer1 = await SubscribeAsync(consumerClient1, exchange, queue, key, type, handler(0));
        await using var consumer2 = await SubscribeAsync(consumerClient2, exchange, queue, key, type, handler(1));

        for (int i = 0; i < count; i++)
            await PublishAsync(producerClient, exchange, key, i);

        await all.Task.WaitAsync(Wait);
        await Task.Delay(200); // nothing more may arrive
        if (broadcast)
        {
            Assert.Equal(Enumerable.Range(0, count), received[0].OrderBy(x => x));
            Assert.Equal(Enumerable.Range(0, count), received[1].OrderBy(x => x));
        }
        else
            Assert.Equal(Enumerable.Range(0, count), received[0].Concat(received[1]).OrderBy(x => x));
    }

    [Fact]
    public async Task OrderedQueue_KeepsOrder()
    {
        const int count = 100;
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "ordered";

        using var consumerClient = await broker.ConnectAsync("consumer-" + id);
        using var producerClient = await broker.ConnectAsync("producer-" + id);

        var received = new List<int>();
        var all = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var consumer = await SubscribeAsync(consumerClient, exchange, queue, key, QueueTypes.OrderedQueue, async (_, msg, _, _, _) =>
        {
            // a little work per message, so later ones queue up behind it
            if (received.Count % 10 == 0) await Task.Delay(5);
            lock (received)
            {
                received.Add(FromPayload(msg.Payload));
                if (received.Count >= count) all.TrySetResult();
            }
            return RxHandlerResult.Drop;
        });

        for (int i = 0; i < count; i++)
            await PublishAsync(producerClient, exchange, key, i);

        await all.Task.WaitAsync(Wait);
        lock (received)
            Assert.Equal(Enumerable.Range(0, count), received);
    }

    [Fact]
    public async Task UnacknowledgedMessage_IsDeliveredAgain()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "requeue";

        using var consumerClient = await broker.ConnectAsync("consumer-" + id);
        using var producerClient = await broker.ConnectAsync("producer-" + id);

        int deliveries = 0;
        var second = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var consumer = await SubscribeAsync(consumerClient, exchange, queue, key, QueueTypes.OrderedQueue, (_, msg, _, _, _) =>
        {
            // the first delivery is refused (not acknowledged as consumed), the second is kept
            if (Interlocked.Increment(ref deliveries) == 1)
                return ValueTask.FromResult(RxHandlerResult.Requeue);
            second.TrySetResult(FromPayload(msg.Payload));
            return ValueTask.FromResult(RxHandlerResult.Drop);
        });

        await PublishAsync(producerClient, exchange, key, 77);

        Assert.Equal(77, await second.Task.WaitAsync(Wait));
        Assert.Equal(2, Volatile.Read(ref deliveries));
    }

    /// <summary>A requeued message, once consumed, leaves no pending delivery in the broker's queue.</summary>
    [Fact]
    public async Task RequeuedMessage_LeavesNoPendingDelivery()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "requeue";

        using var consumerClient = await broker.ConnectAsync("consumer-" + id);
        using var producerClient = await broker.ConnectAsync("producer-" + id);

        int deliveries = 0;
        await using var consumer = await SubscribeAsync(consumerClient, exchange, queue, key, QueueTypes.OrderedQueue, (_, _, _, _, _) =>
            ValueTask.FromResult(Interlocked.Increment(ref deliveries) == 1 ? RxHandlerResult.Requeue : RxHandlerResult.Drop));

        await PublishAsync(producerClient, exchange, key, 1);

        var spaceTask = (Task)typeof(Welbelio.Glow.Kaleidoscope.Program).Assembly.GetType("Welbelio.Glow.Kaleidoscope.QuantumSpaceInfo")!
            .GetMethod("GetOrCreateQuantumSpace")!.Invoke(null, [BrokerFixture.QuantumSpaceId])!;
        await spaceTask;
        var space = spaceTask.GetType().GetProperty("Result")!.GetValue(spaceTask)!;
        var brokerQueue = space.GetType().GetMethod("TryGetQueueOrDefault")!.Invoke(space, [queue])!;
        var pending = (System.Collections.ICollection)brokerQueue.GetType().BaseType!
            .GetField("pendingStatus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(brokerQueue)!;
        for (int i = 0; i < 50 && (Volatile.Read(ref deliveries) < 2 || pending.Count > 0); i++)
            await Task.Delay(100);

        Assert.Equal(2, Volatile.Read(ref deliveries));
        Assert.Equal(0, pending.Count);
    }

    /// <summary>
    /// An ordered consumer busy with one message leaves the next one unacked behind it; once the
    /// broker's 15 s ack time has passed (checked every 4 s), that one is delivered again.
    /// </summary>
    [Fact]
    public async Task MessageNotAckedInTime_IsDeliveredAgain()
    {
        var id = Guid.NewGuid().ToString("N");
        string exchange = "ex." + id, queue = "q." + id, key = "ack";

        using var consumerClient = await broker.ConnectAsync("consumer-" + id);
        using var producerClient = await broker.ConnectAsync("producer-" + id);

        int secondDeliveries = 0;
        var busy = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var again = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var consumer = await SubscribeAsync(consumerClient, exchange, queue, key, QueueTypes.OrderedQueue, async (_, msg, _, _, _) =>
        {
            if (FromPayload(msg.Payload) == 1)
            {
                busy.TrySetResult();
                await Task.Delay(TimeSpan.FromSeconds(20));
            }
            else if (Interlocked.Increment(ref secondDeliveries) == 2)
                again.TrySetResult();
            return RxHandlerResult.Drop;
        });

        await PublishAsync(producerClient, exchange, key, 1);
        await busy.Task.WaitAsync(Wait);
        await PublishAsync(producerClient, exchange, key, 2);

        await again.Task.WaitAsync(TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task UnauthenticatedClient_IsRefused_UnlessAllowed()
    {
        broker.Configs.AllowUnauthenticatedClient = false;
        try
        {
            using var refused = broker.NewClient("anonymous", persistent: false);
            Assert.False(await refused.StartConnection().WaitAsync(Wait));
            Assert.False(refused.IsOpen);
            Assert.Contains("Authentication required", refused.LastConnectionErrorMessage ?? "");
        }
        finally
        {
            broker.Configs.AllowUnauthenticatedClient = true;
        }

        using var allowed = broker.NewClient("anonymous", persistent: false);
        Assert.True(await allowed.StartConnection().WaitAsync(Wait), allowed.LastConnectionErrorMessage);
    }

    [Fact]
    public async Task BlockedAuthKey_IsRefused()
    {
        broker.Configs.AllowUnauthenticatedClient = false;
        try
        {
            var blockedKey = "blocked-" + Guid.NewGuid().ToString("N");
            broker.BlockAuthKey(blockedKey);

            using var refused = broker.NewClient("keyed", blockedKey, "signature", persistent: false);
            Assert.False(await refused.StartConnection().WaitAsync(Wait));
            Assert.Contains("blocked", refused.LastConnectionErrorMessage ?? "");

            var good = Glow.Tests.EntityKeys.NewEntityKey(broker.EntityAuthKey, "Test", "good-" + Guid.NewGuid().ToString("N"));
            using var accepted = broker.NewClient("keyed", good.KeyId, good.CreateConnectionSignature("keyed", 0), persistent: false);
            Assert.True(await accepted.StartConnection().WaitAsync(Wait), accepted.LastConnectionErrorMessage);
        }
        finally
        {
            broker.Configs.AllowUnauthenticatedClient = true;
        }
    }
}
