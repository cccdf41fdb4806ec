using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Xunit;
using Xunit.Abstractions;

namespace Kaleidoscope.Tests;

/// <summary>
/// A second Kaleidoscope, run as its own process (the shipped exe, on its default ports 15010 and
/// 15011), joins the in-process one through its ClusterNodes setting; a message published on one
/// node reaches a consumer connected to the other.
/// </summary>
[Collection(BrokerCollection.Name)]
public sealed class ClusterTests(BrokerFixture broker, ITestOutputHelper output)
{
    private static bool PortFree(int port)
    {
        try
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            l.Stop();
            return true;
        }
        catch (SocketException) { return false; }
    }

    /// <summary>
    /// Starts the second node, runs body once it is up and stops the node again; does nothing when
    /// the node's ports are taken.
    /// </summary>
    private async Task WithSecondNode(Func<System.Collections.Concurrent.ConcurrentQueue<string>, Task> body)
    {
        using var portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(15)); // 15010 is also Reactor's and the Secondary test's Kaleidoscope
        if (!PortFree(Program.DefaultPort) || !PortFree(Program.DefaultClusterPort))
        {
            output.WriteLine($"ports {Program.DefaultPort}/{Program.DefaultClusterPort} are taken; the second node cannot start, nothing checked");
            return;
        }

        var dataPath = Path.Combine(Path.GetTempPath(), "kaleidoscope-node2-" + Guid.NewGuid().ToString("N"));
        var psi = new ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Kaleidoscope.dll")])
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        psi.Environment["KALEIDOSCOPE_DataPath"] = dataPath;
        psi.Environment["KALEIDOSCOPE_ListenAddress"] = "127.0.0.1";
        psi.Environment["KALEIDOSCOPE_AllowUnauthenticatedClient"] = "true";
        psi.Environment["KALEIDOSCOPE_ProcessPriority"] = "Normal";
        psi.Environment["KALEIDOSCOPE_EntityAuthKey"] = broker.EntityAuthKey;
        psi.Environment["KALEIDOSCOPE_ClusterNodes__0"] = "127.0.0.1:" + (broker.Port + 1);

        var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
        using var node2 = new Process { StartInfo = psi };
        node2.OutputDataReceived += (_, e) => { if (e.Data != null) log.Enqueue(e.Data); };
        node2.ErrorDataReceived += (_, e) => { if (e.Data != null) log.Enqueue(e.Data); };
        Assert.True(node2.Start());
        node2.BeginOutputReadLine();
        node2.BeginErrorReadLine();
        try
        {
            var started = DateTime.UtcNow;
            while (!log.Any(l => l.Contains("Kaleidoscope started.")))
            {
                Assert.False(node2.HasExited, "second node exited:\n" + string.Join("\n", log));
                Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(20), "second node did not start:\n" + string.Join("\n", log));
                await Task.Delay(100);
            }

            await body(log);
        }
        finally
        {
            try { node2.Kill(true); } catch { }
            try { await node2.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(10)); } catch { }
            foreach (var l in log) output.WriteLine(l);
            try { Directory.Delete(dataPath, true); } catch { }
        }
    }

    [Fact]
    public Task SecondNode_JoinsCluster_AndRoutesMessages() => WithSecondNode(async log =>
    {
            var id = Guid.NewGuid().ToString("N");
            string exchange = "ex." + id, queue = "q." + id, key = "cluster";

            // consumer on node 2, producer on node 1
            using var consumerClient = new ClientConnection("tests", BrokerFixture.QuantumSpaceId, null, "127.0.0.1", Program.DefaultPort.ToString(), "consumer-" + id, "Test",
                                                            null, null, null, null, null, null, Transports.Sockets, false);
            Assert.True(await consumerClient.StartConnection().WaitAsync(TimeSpan.FromSeconds(10)), consumerClient.LastConnectionErrorMessage);
            using var producerClient = await broker.ConnectAsync("producer-" + id);

            var got = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            await using var consumer = new BasicQueueConsumer(consumerClient, exchange, queue, [key], (_, msg, _, _, _) =>
            {
                got.TrySetResult(BitConverter.ToInt32(msg.Payload));
                return ValueTask.FromResult(RxHandlerResult.Drop);
            }, QueueType: QueueTypes.OrderedQueue);
            await consumer.RestoreComponent().WaitAsync(TimeSpan.FromSeconds(10));

            // the nodes link up and share the binding; publish on node 1 until it reaches a queue
            var until = DateTime.UtcNow + TimeSpan.FromSeconds(20);
            DeliveryInformation d;
            do
            {
                d = await producerClient.SendMessageExAsync(exchange, key, BitConverter.GetBytes(11), typeof(byte[])).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
                if (d.IsSuccess && d.DeliveredToQueuesCount > 0) break;
                await Task.Delay(200);
            } while (DateTime.UtcNow < until);
            Assert.True(d.IsSuccess && d.DeliveredToQueuesCount > 0, $"message never routed across the cluster ({d.ErrorCode} {d.Message}):\n" + string.Join("\n", log));

            Assert.Equal(11, await got.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    });

    /// <summary>
    /// A client of node 2 is known on node 1 while it is connected and is forgotten there once it
    /// leaves, though node 2 has no other node: a reply sent to it on node 1 is then refused.
    /// </summary>
    [Fact]
    public Task ClientLeavingSecondNode_IsForgottenOnTheFirst() => WithSecondNode(async log =>
    {
        var id = Guid.NewGuid().ToString("N");
        var leaving = new ClientConnection("tests", BrokerFixture.QuantumSpaceId, null, "127.0.0.1", Program.DefaultPort.ToString(), "leaving-" + id, "Test",
                                           null, null, null, null, null, null, Transports.Sockets, false);
        Assert.True(await leaving.StartConnection().WaitAsync(TimeSpan.FromSeconds(10)), leaving.LastConnectionErrorMessage);
        using var producerClient = await broker.ConnectAsync("producer-" + id);
        var replyTo = new ReplyInfo() { ClientId = leaving.ClientId, ComponentId = 1, CorrelationId = 1 };

        async Task<DeliveryInformation> replyUntil(Func<DeliveryInformation, bool> done)
        {
            var until = DateTime.UtcNow + TimeSpan.FromSeconds(20);
            DeliveryInformation d;
            do
            {
                d = await producerClient.SendMessageExAsync(null, null, BitConverter.GetBytes(1), typeof(byte[]), replyTo: replyTo).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
                if (done(d)) break;
                await Task.Delay(200);
            } while (DateTime.UtcNow < until);
            return d;
        }

        // the nodes link up and node 1 learns of the client
        var known = await replyUntil(d => d.IsSuccess);
        Assert.True(known.IsSuccess, $"the client never became known on node 1 ({known.ErrorCode} {known.Message}):\n" + string.Join("\n", log));

        leaving.Dispose();

        var gone = await replyUntil(d => !d.IsSuccess);
        Assert.Equal(Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.ClientNotFound, gone.ErrorCode);
    });
}
