using System.Net;
using System.Net.Sockets;
using MessagePack;
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;

namespace Foundation.Tests;

[MessagePackObject]
public sealed class EchoRequest
{
    [Key(0)] public string Text = "";
    [Key(1)] public bool Fail;
}

[MessagePackObject]
public sealed class EchoResponse
{
    [Key(0)] public string Text = "";
}

public class SPChannelTests
{
    static readonly Protocol protocol = new("Foundation.Tests.Echo", 1, new List<Type> { typeof(EchoRequest), typeof(EchoResponse) });

    static int freePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        var port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Server set up as the servers of the tree do it: handlers on the main channel of each new connection.</summary>
    static async Task<Server> startServer(int port, SecurityModes mode)
    {
        var server = new Server(port, protocol, mode);
        server.SocketOptions.BindIP = new[] { IPAddress.Loopback };
        server.OnNewConnectionSetup += (_s, connection) =>
        {
            connection.MainChannel.OnRequestReceived = (_c, _ch, request, _ct) =>
            {
                var req = (EchoRequest)request;
                if (req.Fail)
                    throw new InvalidOperationException("echo refused: " + req.Text);
                return new ValueTask<object?>(new EchoResponse { Text = "echo:" + req.Text });
            };
        };
        Assert.True(await server.StartAsync());
        return server;
    }

    [Theory]
    [InlineData(SecurityModes.RSA_AES)]
    [InlineData(SecurityModes.None)]
    public async Task Request_and_response_travel_over_loopback_socket(SecurityModes mode)
    {
        var port = freePort();
        var server = await startServer(port, mode);
        var client = new Client("127.0.0.1", port, protocol, mode);
        try
        {
            Assert.True(await client.Connect().WaitAsync(TimeSpan.FromSeconds(30)), client.LastConnectionError);

            var rsp = await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = "hello" }, TimespanEx.FromSeconds(10));
            Assert.Equal("echo:hello", rsp?.Text);

            // A second request on the same connection (message ids and correlation keep working).
            rsp = await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = new string('x', 200_000) }, TimespanEx.FromSeconds(10));
            Assert.Equal("echo:" + new string('x', 200_000), rsp?.Text);
        }
        finally
        {
            await client.DisposeAsync();
            await server.StopAsync(true);
        }
    }

    [Fact]
    public async Task Handler_exception_comes_back_as_RemoteException()
    {
        var port = freePort();
        var server = await startServer(port, SecurityModes.RSA_AES);
        var client = new Client("127.0.0.1", port, protocol, SecurityModes.RSA_AES);
        try
        {
            Assert.True(await client.Connect().WaitAsync(TimeSpan.FromSeconds(30)), client.LastConnectionError);

            var ex = await Assert.ThrowsAsync<RemoteException>(async () =>
                await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = "boom", Fail = true }, TimespanEx.FromSeconds(10)));
            Assert.Contains("InvalidOperationException", ex.ExceptionType);
            Assert.Equal("echo refused: boom", ex.Message);

            // Without throwRemoteExceptions the failure reads as a null response.
            var rsp = await client.MainChannel.SendRequestAsync<EchoResponse>(new EchoRequest { Text = "boom", Fail = true }, TimespanEx.FromSeconds(10), throwRemoteExceptions: false);
            Assert.Null(rsp);
        }
        finally
        {
            await client.DisposeAsync();
            await server.StopAsync(true);
        }
    }
}
