using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using RProgram = Welbelio.Glow.Reactor.Program;
using RConfigs = Welbelio.Glow.Reactor.Configs;

namespace Reactor.Tests;

[CollectionDefinition("Reactor", DisableParallelization = true)]
public sealed class ReactorCollection : ICollectionFixture<ReactorFixture> { }

/// <summary>
/// One Reactor for the collection (its parts start once a process: Kaleidoscope's stop is final),
/// started through its own Program.StartAsync with a configs like the shipped configs.json
/// (temporary data folder, Prism on free ports, the space named in X-Glow-QSpace) and stopped
/// through Program.StopAsync at the end, which must stop all four parts and Prism's port.
/// </summary>
public sealed class ReactorFixture : IAsyncLifetime
{
    readonly string temp = Path.Combine(Path.GetTempPath(), "reactor-tests-" + Guid.NewGuid().ToString("N"));
    FileStream? portLock;
    ServiceProvider? services;
    public int HttpPort { get; } = GetFreePort();

    public async Task InitializeAsync()
    {
        portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(15));
        Welbelio.Glow.Reactor.Registry.Configs = new RConfigs
        {
            DataPath = temp,
            Telemetry = false,
            HttpPort = [HttpPort],
            HttpsPort = [GetFreePort()],
            ResolveQuantumSpaceFromHeader = "X-Glow-QSpace",
            DefaultUser = new() { Username = "admin", Password = "admin", Name = "Administrator" },
        };
        var serviceCollection = new ServiceCollection();
        RProgram.ConfigureServices(serviceCollection, null!);
        services = serviceCollection.BuildServiceProvider();
        await RProgram.StartAsync(services).WaitAsync(TimeSpan.FromSeconds(120));
    }

    public async Task DisposeAsync()
    {
        try
        {
            Assert.True(await RProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(60)));
            Assert.False(Welbelio.Glow.Kaleidoscope.Program.IsRunning || Welbelio.Glow.Lighthouse.Program.IsRunning
                         || Welbelio.Glow.Prism.Program.IsRunning || Welbelio.Glow.Firefly.Program.IsRunning);
            using var probe = new HttpClient();
            await Assert.ThrowsAnyAsync<HttpRequestException>(() => probe.GetAsync($"http://127.0.0.1:{HttpPort}/"));
        }
        finally
        {
            if (services != null) await services.DisposeAsync();
            try { Directory.Delete(temp, true); } catch { }
            portLock?.Dispose();
        }
    }

    static int GetFreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
