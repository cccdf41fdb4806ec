using System.Net;
using System.Net.Sockets;
using Welbelio;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using FiberProtocol = Welbelio.Glow.API.Internal.Fiber.FiberProtocol;
using KaleidoscopeFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using CacheEntry = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.CacheEntry;
using CacheRead = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read;
using LighthouseInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.LighthouseInfo;
using Login = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Login;
using LighthouseProtocol = Welbelio.Glow.API.Internal.Lighthouse.Protocol;

namespace Base.Tests;

/// <summary>Lighthouse and Fiber messages through the serializers their channels use.</summary>
public class ProtocolSerializationTests
{
    static ProtocolSerializationTests() => Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

    static int freePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        var port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public async Task Lighthouse_requests_and_responses_travel_over_an_SPChannel_with_the_Lighthouse_protocol()
    {
        // the protocol is set up as the Lighthouse server and its clients do it
        var protocol = new Protocol(LighthouseProtocol.Name, LighthouseProtocol.Version, LighthouseProtocol.Types);
        var port = freePort();
        var server = new Server(port, protocol, SecurityModes.RSA_AES);
        server.SocketOptions.BindIP = new[] { IPAddress.Loopback };
        Login.Request? gotLogin = null;
        server.OnNewConnectionSetup += (_s, connection) =>
        {
            connection.MainChannel.OnRequestReceived = (_c, _ch, request, _ct) => request switch
            {
                LighthouseInfo.Request => new ValueTask<object?>(new LighthouseInfo.Response
                {
                    IsSuccess = true, Version = "2.0.1", Flags = LighthouseInfo.Response.eFlags.IsRunningInReactor, AdminIncidents = 3, UserIncidents = 1,
                }),
                Login.Request login => new ValueTask<object?>(new Login.Response
                {
                    IsSuccess = (gotLogin = login).Username == "ann", Message = "ok", ChallengeKeyFingerprint = login.AuthKeyFingerprints[1],
                }),
                _ => throw new InvalidOperationException("unexpected " + request?.GetType()),
            };
        };
        Assert.True(await server.StartAsync());
        var client = new Client("127.0.0.1", port, protocol, SecurityModes.RSA_AES);
        try
        {
            Assert.True(await client.Connect().WaitAsync(TimeSpan.FromSeconds(30)), client.LastConnectionError);

            var info = await client.MainChannel.SendRequestAsync<LighthouseInfo.Response>(new LighthouseInfo.Request(), TimespanEx.FromSeconds(10));
            Assert.NotNull(info);
            Assert.True(info!.IsSuccess);
            Assert.Equal("2.0.1", info.Version);
            Assert.Equal(LighthouseInfo.Response.eFlags.IsRunningInReactor, info.Flags);
            Assert.Equal((3, 1), (info.AdminIncidents, info.UserIncidents));

            var deviceId = Guid.NewGuid();
            var rsp = await client.MainChannel.SendRequestAsync<Login.Response>(new Login.Request
            {
                Username = "ann",
                PasswordHash = "hash",
                AuthKeyFingerprints = ["fp-a", "fp-b"],
                DeviceId = deviceId,
                DeviceName = "laptop",
                DeviceType = Welbelio.Glow.API.Internal.DeviceTypes.Desktop,
            }, TimespanEx.FromSeconds(10));
            Assert.NotNull(rsp);
            Assert.True(rsp!.IsSuccess);
            Assert.Equal("fp-b", rsp.ChallengeKeyFingerprint);
            Assert.Equal("hash", gotLogin!.PasswordHash);
            Assert.Equal(deviceId, gotLogin.DeviceId);
            Assert.Equal(Welbelio.Glow.API.Internal.DeviceTypes.Desktop, gotLogin.DeviceType);
            Assert.Null(gotLogin.CloudUserId);
        }
        finally
        {
            await client.DisposeAsync();
            await server.StopAsync(true);
        }
    }

    [Fact]
    public void Fiber_AppBus_cache_read_request_and_response_round_trip_through_the_fiber_packer()
    {
        Assert.Contains(typeof(CacheRead.Request), FiberProtocol.Types);
        Assert.Contains(typeof(CacheRead.Response), FiberProtocol.Types);

        // a fiber as the services build it (not started: packing needs no connection)
        var fiber = new KaleidoscopeFiber("space", 7, FiberProtocol.Types, "entity-1", "Test", "host=127.0.0.1;port=1", null!, null!, null!, null!, IsP2PEnabled: false);

        var req = new CacheRead.Request { QuantumSpaceId = 7, CacheName = "users", Key = "u:1", Flags = CacheRead.Request.eFlags.Touch, Scope = GlowAppScope.Service };
        var data = KaleidoscopeFiber.PackMessage(req, out var reqType, out var reqSer);
        var req2 = Assert.IsType<CacheRead.Request>(fiber.UnPackMessage(data, reqType, reqSer));
        Assert.Equal((7L, "users", "u:1", CacheRead.Request.eFlags.Touch, GlowAppScope.Service), (req2.QuantumSpaceId, req2.CacheName, req2.Key, req2.Flags, req2.Scope));

        var rsp = new CacheRead.Response
        {
            IsSuccess = true,
            Entry = new CacheEntry { Id = 5, Key = "u:1", Flags = CacheEntry.eFlags.ValueType_String, Scope = GlowAppScope.Service, Timestamp = 1234, Value_String = "Ann", Tags = ["a"] },
        };
        data = KaleidoscopeFiber.PackMessage(rsp, out var rspType, out var rspSer);
        var rsp2 = Assert.IsType<CacheRead.Response>(fiber.UnPackMessage(data, rspType, rspSer));
        Assert.True(rsp2.IsSuccess);
        Assert.NotNull(rsp2.Entry);
        Assert.Equal((5L, "u:1", CacheEntry.eFlags.ValueType_String, 1234L, "Ann"), (rsp2.Entry.Id, rsp2.Entry.Key, rsp2.Entry.Flags, rsp2.Entry.Timestamp, rsp2.Entry.Value_String));
        Assert.Equal(["a"], rsp2.Entry.Tags);

        // an empty read leaves the entry at its default
        data = KaleidoscopeFiber.PackMessage(new CacheRead.Response { Message = "not found" }, out rspType, out rspSer);
        var empty = Assert.IsType<CacheRead.Response>(fiber.UnPackMessage(data, rspType, rspSer));
        Assert.False(empty.IsSuccess);
        Assert.Equal("not found", empty.Message);
        Assert.Null(empty.Entry);
    }
}
