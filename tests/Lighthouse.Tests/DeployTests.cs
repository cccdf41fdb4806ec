using System.Diagnostics;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base.Entities.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using Hail = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram;
using GetEvents = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

namespace Lighthouse.Tests;

/// <summary>
/// The Deployer pushing the example service's hologram (compiled by the Hologram compiler from the example's
/// .pgproject in a git checkout) through Lighthouse's deploy channel, its entry in the space's timeline, then a
/// Firefly's side of the deployment as Firefly and its SrvHost take it over the bus: the hail flags the new hologram,
/// GetHologram hands it out, and the file bus serves every file of its build (small files inline,
/// large ones as a stream).
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class DeployTests(LighthouseFixture fx)
{
    [Fact]
    public async Task Deployed_hologram_reaches_a_firefly_with_all_its_files()
    {
        var space = "deploy" + Guid.NewGuid().ToString("N")[..8];
        var tmp = Path.Combine(fx.TempPath, space);
        Directory.CreateDirectory(tmp);

        var admin = await fx.LoginAsAdminAsync();
        var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
            new qSpaceManagement.Create.Request { qSpaceName = space, Type = Welbelio.Glow.SDK.QuantumSpaceTypes.Development }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.IsSuccess, created.Message);

        // the example's .pgproject, its build pointed at the example assembly built beside the tests, in a git checkout
        Git(tmp, "init -q -b main");
        Git(tmp, "-c user.name=tests -c user.email=tests@test.local commit -q --allow-empty -m deploy");
        var commit = Git(tmp, "rev-parse HEAD");
        var hologramFile = await Glow.Tests.ExampleHologram.CompileAsync(tmp);
        var binDir = Path.Combine(tmp, "bin");

        // deploy (no Firefly serves this space: the rollout is not waited for)
        var code = await Welbelio.Glow.Deployer.Program.Main([space, $"{LighthouseFixture.AdminUsername}:{LighthouseFixture.AdminPassword}",
            hologramFile, "127.0.0.1", "-quiet", "-ignore_rollout"]).WaitAsync(TimeSpan.FromMinutes(2));
        Assert.Equal(0, code);
        var deployed = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces.Values.Single(q => q.Name == space);
        Assert.NotEqual(0, deployed.DeploymentId ?? 0);

        // the deployment's entry in the space's timeline, as Blaze asks for it, carries the branch and
        // commit its text names ({meta:holoId.Git_Branch}, {meta:holoId.Git_CommitId^16})
        var timeline = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<GetEvents.Response>(
            new GetEvents.Request { QuantumSpaceId = deployed.Id, Count = 50 }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        admin.Dispose();
        var holoId = timeline.TimelineEvents.Single(e => e.Message == eMessages.user_deployed_hologram_to_quantum_space_v2).Values.Single(v => v.k == "holoId");
        var git = holoId.d?.FromJSON<Dictionary<string, string>>();
        Assert.Equal(("main", commit), (git?["Git_Branch"], git?["Git_CommitId"]));

        // a Firefly that holds no deployment of the space yet
        using var fiber = new KFiber("Glow.System", 0, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types, "FF-deploytests-" + space, "Firefly",
            fx.KaleidoscopeConnectionString, null!, null!, null!, null!, IsP2PEnabled: false);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        var lighthouse = fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true);

        var hail = Assert.IsType<Hail.Response>(await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName, lighthouse,
            new Hail.Request { MachineName = Environment.MachineName, UserName = "tests", DataPath = tmp, QuantumSpaces = [] }, CancellationToken.None));
        var hailed = Assert.Single(hail.QuantumSpaces, q => q.Id == deployed.Id);
        Assert.True(hailed.Flags.HasFlag(Hail.Response.QuantumSpaceInfo.qFlags.NewHologramAvailable), $"flags {hailed.Flags}");

        var got = Assert.IsType<GetHologram.Response>(await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName, lighthouse,
            new GetHologram.Request { QuantumSpaceId = deployed.Id }, CancellationToken.None));
        Assert.True(got.IsSuccess);
        var hologram = (await HologramTools.DeserializeAsync(new MemoryStream(got.Payload)))!;
        Assert.Equal(deployed.DeploymentId, hologram.DeploymentId);
        Assert.Equal(1UL, hologram.DeploymentVersion);
        Assert.Equal(Welbelio.Glow.SDK.QuantumSpaceTypes.Development, hologram.QuantumSpaceType);

        // the build's files as the SrvHost syncs them; the SDK assembly is past the stream cut-off
        var build0 = hologram.Services.Single(s => s.Name == "ExampleService").Builds.Single();
        Assert.Contains(build0.Files, f => f.FileSize >= Welbelio.Glow.Lighthouse.FiberBusses.FileBusHandlers.FileSync.streamCutOff);
        var filesDir = Path.Combine(tmp, "files");
        Assert.True(await FileSyncTools.SyncFiles(fiber, deployed.Id, hologram.DeploymentId, "ExampleService", build0.Build, build0.Files, filesDir, CancellationToken.None)
            .WaitAsync(TimeSpan.FromSeconds(60)), "file sync failed");
        foreach (var name in Directory.GetFiles(binDir).Select(Path.GetFileName))
            Assert.Equal(await File.ReadAllBytesAsync(Path.Combine(binDir, name!)), await File.ReadAllBytesAsync(Path.Combine(filesDir, name!)));
    }

    static string Git(string dir, string arguments)
    {
        using var git = Process.Start(new ProcessStartInfo("git", arguments) { WorkingDirectory = dir, RedirectStandardOutput = true })!;
        var output = git.StandardOutput.ReadToEnd();
        git.WaitForExit();
        Assert.Equal(0, git.ExitCode);
        return output.Trim();
    }
}
