using System.Net;
using System.Net.Sockets;
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;

namespace Foundation.Tests;

public class SPChannelCancelTests
{
    static readonly Protocol protocol = new("Foundation.Tests.Cancel", 1, new List<Type> { typeof(EchoRequest), typeof(EchoResponse) });

    static int freePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        var port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public async Task Handler_giving_up_with_OperationCanceledException_comes_back_as_RemoteException()
    {
        var port = freePort();
        var server = new Server(port, protocol, SecurityModes.None);
        server.SocketOptions.BindIP = new[] { IPAddress.Loopback };
        // The handler's own wait times out; the caller never asked to cancel.
        server.OnNewConnectionSetup += (_s, connection) =>
            connection.MainChannel.OnRequestReceived = (_c, _ch, request, _ct) => throw new OperationCanceledException("backend wait timed out");
        Assert.True(await server.StartAsync());
        var client = new Client("127.0.0.1", port, protocol, SecurityModes.None);
        try
        {
            Assert.True(await client.Connect().WaitAsync(TimeSpan.FromSeconds(30)), client.LastConnectionError);

            var ex = await Assert.ThrowsAsync<RemoteException>(async () =>
                await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = "a" }, TimespanEx.FromSeconds(10)));
            Assert.Equal("backend wait timed out", ex.Message);

            // The same with a caller token that is never canceled.
            using var cts = new CancellationTokenSource();
            ex = await Assert.ThrowsAsync<RemoteException>(async () =>
                await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = "b" }, TimespanEx.FromSeconds(10), cts.Token));
            Assert.Equal("backend wait timed out", ex.Message);
        }
        finally
        {
            await client.DisposeAsync();
            await server.StopAsync(true);
        }
    }
}
