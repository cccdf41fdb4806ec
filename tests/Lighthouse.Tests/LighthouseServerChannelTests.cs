using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using Jobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Fsm = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using GetJobStates = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.GetJobStates;
using FsmStates = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates;

namespace Lighthouse.Tests;

/// <summary>What Lighthouse's SPChannel server answers Blaze about a space's app jobs and state machines.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class LighthouseServerChannelTests(LighthouseFixture fx)
{
    [Fact]
    public async Task JobStates_AnswerOnlyTheRequestedJobs()
    {
        var qs = BusTests.DefaultSpace();
        using var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                                     fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: qs.Id, ServiceName: "statesvc");
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        var queue = "q" + Guid.NewGuid().ToString("N")[..8];
        var jobIds = new List<Guid>();
        for (var i = 0; i < 2; i++)
        {
            var added = await BusTests.AppBusCallAsync<Jobs.Add.Response>(fiber, new Jobs.Add.Request
            {
                Queue = queue, Scope = GlowAppScope.Service,
                Job = new Jobs.AppJobDesc { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{}"u8.ToArray(), MaxRetries = 1, Description = "job " + i },
            });
            Assert.True(added.IsSuccess, added.Message);
            jobIds.Add(added.JobId);
        }
        long queueId;
        await using (var db = Registry.DB_AppData.GetDB())
            queueId = await db.GetAppJobQueues(qs.SlotId!.Value)!.Where(q => q.QuantumSpaceId == qs.Id && q.Name == queue).Select(q => q.Id).SingleAsync();

        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id);
        var rsp = await channel.SendRequestAsync<GetJobStates.Response>(new GetJobStates.Request { QueueId = queueId, Jobs = [jobIds[0]] }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(rsp.IsSuccess, rsp.Message);
        Assert.Equal(jobIds[0], Assert.Single(rsp.States).JobId);
    }

    [Fact]
    public async Task StateMachineStates_AnswerOnlyTheRequestedMachines()
    {
        var qs = BusTests.DefaultSpace();
        using var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant(), "Firefly",
                                     fx.KaleidoscopeConnectionString, null!, null!, null!, null!, QuantumSpaceFence: qs.Id, ServiceName: "fsmstatesvc");
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        var bucket = "b" + Guid.NewGuid().ToString("N")[..8];
        var fsmIds = new List<Guid>();
        for (var i = 0; i < 2; i++)
        {
            var created = await BusTests.AppBusCallAsync<Fsm.Create.Response>(fiber, new Fsm.Create.Request
            {
                Bucket = bucket, Scope = GlowAppScope.Service, DisplayName = "Order", RayId = RayId.Generate(), Description = "order " + i,
                MaxTransitionCount = 10, FSMStates = new() { [0] = "New", [1] = "Paid" }, InitFSMState = 0,
                InitRequestData = "{}"u8.ToArray(), InitDataSerializer = AppDataSerializer.Json,
            });
            Assert.True(created.IsSuccess, created.Message);
            fsmIds.Add(created.FSMId);
        }
        long bucketId;
        await using (var db = Registry.DB_AppData.GetDB())
            bucketId = await db.GetAppFSMBuckets(qs.SlotId!.Value).Where(b => b.QuantumSpaceId == qs.Id && b.Name == bucket).Select(b => b.Id).SingleAsync();

        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id);
        var rsp = await channel.SendRequestAsync<FsmStates.Response>(new FsmStates.Request { BucketId = bucketId, FSMs = [fsmIds[0]] }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(rsp.IsSuccess, rsp.Message);
        Assert.Equal(fsmIds[0], Assert.Single(rsp.States).Id);
    }
}
