using Welbelio;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.SDK;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using EntityBusConstants = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants;
using FeatureFlagsEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit;
using FeatureFlagsValues = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;
using Jobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Fsm = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using ServicePing = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;
using Mutex = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using RayEntries = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;

namespace Lighthouse.Tests;

/// <summary>
/// Lighthouse's Fiber bus handlers (FiberBusses/), reached the way an app reaches them: a fiber
/// connected to the test Kaleidoscope as a service of a quantum space (its hello carries the
/// space fence and the service name, as SrvHost's does), and Base's app-service classes
/// (AppCacheService, ...) on top of it, as SrvHost.DotNet builds them.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class BusTests(LighthouseFixture fx)
{
    [Fact]
    public async Task AppCache_WriteThenReadFromAnotherInstance_ComesBackFromLighthouse()
    {
        var qs = DefaultSpace();
        await using var fiber = await StartAppFiberAsync(qs.Id, "cachesvc");

        var writer = new AppCacheService(EntityTypes.MWA_Service, qs.Id, null!, null!, fiber);
        await writer.AddOrUpdate("settings", "greeting", "hello from the app", GlowAppScope.Service);

        // a second instance has an empty local cache, so its read is answered by Lighthouse
        var reader = new AppCacheService(EntityTypes.MWA_Service, qs.Id, null!, null!, fiber);
        var value = await reader.ReadAsync<string>("settings", "greeting", CancellationToken.None, GlowAppScope.Service);
        Assert.Equal("hello from the app", value);
    }

    [Fact]
    public async Task FeatureFlag_EditedOnChannel_IsServedToTheAppOverTheEntityBus()
    {
        var qs = DefaultSpace();
        var key = "flag" + Guid.NewGuid().ToString("N")[..8];
        long flagId;
        // the row a deployment makes from the hologram's AppFeatureFlags descriptors
        await using (var db = Registry.DB_Master.GetDB())
        {
            var row = new Welbelio.Glow.Lighthouse.AppFeatureFlag
            {
                QuantumSpaceId = qs.Id, Key = key, Title = key, Scope = GlowAppScope.QSpace, Kind = AppFeatureFlagKinds.Int,
                DefaultValue = "1", CurrentValue = "1", EditDate = DateTime.UtcNow,
            };
            db.AppFeatureFlags.Add(row);
            await db.SaveChangesAsync();
            flagId = row.Id;
        }

        // set as Blaze sets it: an admin on the quantum space's channel
        await using (var admin = await fx.LoginAsAdminAsync())
        {
            var channel = await OpenQuantumSpaceChannelAsync(admin, qs.Id);
            var edit = await channel.SendRequestAsync<FeatureFlagsEdit.Response>(new FeatureFlagsEdit.Request
            {
                Changes = [new FeatureFlagsEdit.Request.ChangeRequest { Id = flagId, NewValue = "42" }],
            }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(edit.IsSuccess, edit.Message);
        }

        // read as SrvHost's AppFeatureFlagsService reads it
        await using var fiber = await StartAppFiberAsync(qs.Id, "flagsvc");
        var rsp = await GetFeatureFlagsAsync(fiber, qs.Id, 0);
        Assert.True(rsp.IsSuccess);
        var flag = Assert.Single(rsp.AppFeatureFlags!, f => f.Key == key);
        Assert.Equal("42", flag.CurrentValue);

        // a poll that already holds the current set gets no list
        var hash = ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(rsp.AppFeatureFlags!.Select(f => new ServiceAppFeatureFlagsHelpers.HashComputeData { Key = f.Key, EditDate = f.EditDate }));
        var again = await GetFeatureFlagsAsync(fiber, qs.Id, hash);
        Assert.True(again.IsSuccess);
        Assert.Null(again.AppFeatureFlags);
    }

    [Fact]
    public async Task AppJob_Added_IsHandedToAWorker_AndItsResultIsKept()
    {
        var qs = DefaultSpace();
        await using var fiber = await StartAppFiberAsync(qs.Id, "jobsvc");
        var queue = "q" + Guid.NewGuid().ToString("N")[..8];

        // scheduled as AppJobService does
        var added = await AppBusCallAsync<Jobs.Add.Response>(fiber, new Jobs.Add.Request
        {
            Queue = queue, Scope = GlowAppScope.Service,
            Job = new Jobs.AppJobDesc { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{\"n\":7}"u8.ToArray(), MaxRetries = 1, Description = "test job" },
        });
        Assert.True(added.IsSuccess, added.Message);

        // polled and finished as AppJobQueueWorker does
        var polled = await AppBusCallAsync<Jobs.RequestJob.Response>(fiber, new Jobs.RequestJob.Request { Queue = queue, Scope = GlowAppScope.Service });
        Assert.True(polled.IsSuccess);
        Assert.Equal(added.JobId, polled.Job.Id);
        Assert.Equal("{\"n\":7}", System.Text.Encoding.UTF8.GetString(polled.Job.RequestData));

        // the queue holds nothing more for another worker
        var none = await AppBusCallAsync<Jobs.RequestJob.Response>(fiber, new Jobs.RequestJob.Request { Queue = queue, Scope = GlowAppScope.Service });
        Assert.Null(none.Job);

        var done = await AppBusCallAsync<Jobs.SubmitResult.Response>(fiber, new Jobs.SubmitResult.Request
        {
            Queue = queue, Scope = GlowAppScope.Service, JobId = added.JobId, CompletedSuccessfully = true, ResultData = "42"u8.ToArray(), ExecutionTimeMilliseconds = 5,
        });
        Assert.True(done.IsSuccess);

        var job = await AppBusCallAsync<Jobs.GetJobEx.Response>(fiber, new Jobs.GetJobEx.Request { Queue = queue, Scope = GlowAppScope.Service, JobId = added.JobId, LoadDataPayload = true });
        Assert.True(job.IsSuccess);
        Assert.Equal(AppJobStates.Completed, job.State);
        Assert.Equal("42", System.Text.Encoding.UTF8.GetString(job.Job.ResultData));
    }

    [Fact]
    public async Task AppStateMachine_Created_CanBeReadBack()
    {
        var qs = DefaultSpace();
        await using var fiber = await StartAppFiberAsync(qs.Id, "fsmsvc");
        var bucket = "b" + Guid.NewGuid().ToString("N")[..8];

        // created as AppStateMachineService creates one
        var created = await AppBusCallAsync<Fsm.Create.Response>(fiber, new Fsm.Create.Request
        {
            Bucket = bucket, Scope = GlowAppScope.Service, DisplayName = "Order", RayId = RayId.Generate(), Description = "an order",
            MaxTransitionCount = 10, FSMStates = new() { [0] = "New", [1] = "Paid" }, InitFSMState = 0,
            InitRequestData = "{}"u8.ToArray(), InitDataSerializer = AppDataSerializer.Json,
        });
        Assert.True(created.IsSuccess, created.Message);

        var fsm = await AppBusCallAsync<Fsm.GetFSM.Response>(fiber, new Fsm.GetFSM.Request { Bucket = bucket, Scope = GlowAppScope.Service, FsmId = created.FSMId, LoadDataPayload = true });
        Assert.True(fsm.IsSuccess);
        Assert.Equal("an order", fsm.Description);
        Assert.Equal(10, fsm.MaxTransitionCount);
    }

    [Fact]
    public async Task AppMutex_HeldByOneService_IsRefusedToAnother_UntilReleased()
    {
        var qs = DefaultSpace();
        await using var a = await StartAppFiberAsync(qs.Id, "mutexsvc");
        await using var b = await StartAppFiberAsync(qs.Id, "mutexsvc");
        var name = "m" + Guid.NewGuid().ToString("N")[..8];

        // as AppMutexService locks: to the primary Lighthouse
        Task<Mutex.Lock.Response> Lock(KFiber f, int owner) => AppBusCallAsync<Mutex.Lock.Response>(f, new Mutex.Lock.Request { Name = name, Scope = GlowAppScope.App, OwnerCode = owner }, primary: true);

        Assert.True((await Lock(a, 1)).LockAcquired);
        var busy = await Lock(b, 2);
        Assert.True(busy.IsSuccess);
        Assert.False(busy.LockAcquired);

        var foreign = await AppBusCallAsync<Mutex.Release.Response>(b, new Mutex.Release.Request { Name = name, Scope = GlowAppScope.App, OwnerCode = 2 }, primary: true);
        Assert.False(foreign.IsSuccess);

        var released = await AppBusCallAsync<Mutex.Release.Response>(a, new Mutex.Release.Request { Name = name, Scope = GlowAppScope.App, OwnerCode = 1 }, primary: true);
        Assert.True(released.IsSuccess, released.Message);
        Assert.True((await Lock(b, 2)).LockAcquired);
    }

    /// <summary>A call on the app bus to Lighthouse, as SrvHost's app services make it (mutexes go to the primary).</summary>
    internal static async Task<T> AppBusCallAsync<T>(KFiber fiber, Welbelio.Glow.SDK.Fiber.FiberMsg request, bool primary = false) where T : Welbelio.Glow.SDK.Fiber.FiberMsg
    {
        var rsp = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName,
                                        primary ? fiber.BuildRoutingKey(CommonConstants.LighthousePrimary, true) : fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse", true),
                                        request, CancellationToken.None).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        return Assert.IsType<T>(rsp);
    }

    [Fact]
    public async Task ServicePing_FromAFireflyService_MarksTheServiceActive_OthersAreRefused()
    {
        var qs = DefaultSpace();
        await using var firefly = await StartAppFiberAsync(qs.Id, "pingsvc");
        await using var unfenced = await StartAppFiberAsync(0, "pingsvc");
        await using var other = await StartAppFiberAsync(qs.Id, "pingsvc", entityType: "Prism");

        // as Firefly pings: the node first, then its services, to the primary Lighthouse
        Assert.True((await PingBusCallAsync<Ping.Response>(firefly, new Ping.Request())).IsSuccess);
        var ok = await PingBusCallAsync<ServicePing.Response>(firefly, new ServicePing.Request { DeploymentId = 77 });
        Assert.True(ok.IsSuccess);
        var inSpace = Registry.EntityManager.Entities[firefly.Fiber.EntityId].QuantumSpaces[qs.Id];
        Assert.Equal(77, inSpace.DeploymentId);
        Assert.True(inSpace.Services.ContainsKey("pingsvc"));
        Assert.Contains("pingsvc", Registry.EntityManager.GetActiveServices(qs.Id));

        Assert.Equal(ServicePing.Response.ErrorCodes.InvalidQuantumSpace, (await PingBusCallAsync<ServicePing.Response>(unfenced, new ServicePing.Request())).ErrorCode);
        Assert.Equal(ServicePing.Response.ErrorCodes.InvalidSource, (await PingBusCallAsync<ServicePing.Response>(other, new ServicePing.Request())).ErrorCode);
    }

    static async Task<T> PingBusCallAsync<T>(KFiber fiber, Welbelio.Glow.SDK.Fiber.FiberMsg request) where T : Welbelio.Glow.SDK.Fiber.FiberMsg
    {
        var rsp = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName, fiber.BuildRoutingKey(CommonConstants.LighthousePrimary, true),
                                        request, CancellationToken.None).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        return Assert.IsType<T>(rsp);
    }

    [Fact]
    public async Task AppLog_SentOnTheLoggingBus_IsStoredUnderItsRay_WithItsWholeExceptionAndProperty()
    {
        var qs = DefaultSpace();
        await using var fiber = await StartAppFiberAsync(qs.Id, "logsvc");
        var photon = PhotonId.Generate();
        var text = "app log " + Guid.NewGuid().ToString("N");
        // an exception's text longer than the 256 characters kept as plain text
        var exception = new { Message = text, StackTrace = string.Concat(Enumerable.Range(0, 30).Select(i => $"   at Frame{i}()\n")) }.ToJSON();
        // a property value longer than the 1024 characters kept as plain text
        var value = string.Concat(Enumerable.Range(0, 100).Select(i => $"value {i} of {text}; "));

        // as SrvHost's logger sends it
        await using (var logging = new EntityLoggingService(fiber, false))
            Assert.NotNull(logging.SubmitLog(Microsoft.Extensions.Logging.LogLevel.Warning, qs.Id, "logsvc", photon, "Tests", text, moduleName: "mod", actionName: "act", exceptionJson: exception,
                properties: new() { ["long"] = value }));

        // read as Blaze reads a ray
        var entries = await ReadRayAsync(qs.Id, photon.RayId.ToString(), TimeSpan.FromSeconds(20));
        var entry = Assert.Single(entries.Entries!, e => e.Message == text);
        Assert.Equal(Microsoft.Extensions.Logging.LogLevel.Warning, entry.LogLevel);
        Assert.Equal("Tests", entry.Category);
        Assert.Equal(exception, entry.Exception);
        Assert.Equal(value, entry.Properties["long"]);
        var meta = entries.Metadata![entry.MetadataId];
        Assert.Equal("logsvc", meta.ServiceName);
        Assert.Equal("act", meta.ActionName);
    }

    /// <summary>
    /// Program's userAuditCleanupTimer (every 20 h on a primary): login audits older than 180 days
    /// go, newer ones stay. Its handler is run here as the timer runs it.
    /// </summary>
    [Fact]
    public async Task AuditCleanupTimer_DropsLoginAuditsOlderThan180Days()
    {
        long adminId, oldId, recentId;
        await using (var db = Registry.DB_Master.GetDB())
        {
            adminId = db.Users.Single(u => u.Username == LighthouseFixture.AdminUsername).Id;
            var old = new Audit_UserLogins { UserId = adminId, Timestamp = DateTime.UtcNow.AddDays(-181), IP = "127.0.0.1" };
            var recent = new Audit_UserLogins { UserId = adminId, Timestamp = DateTime.UtcNow.AddDays(-179), IP = "127.0.0.1" };
            db.Audit_UserLogins.AddRange(old, recent);
            await db.SaveChangesAsync();
            (oldId, recentId) = (old.Id, recent.Id);
        }

        typeof(Welbelio.Glow.Lighthouse.Program).GetMethod("userAuditCleanupHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.Invoke(null, [null]);

        for (var until = DateTime.UtcNow.AddSeconds(10); ; await Task.Delay(100))
        {
            await using var db = Registry.DB_Master.GetDB();
            if (!db.Audit_UserLogins.Any(a => a.Id == oldId))
            {
                Assert.True(db.Audit_UserLogins.Any(a => a.Id == recentId));
                break;
            }
            Assert.True(DateTime.UtcNow < until, "the old login audit is still there");
        }
    }

    /// <summary>
    /// LighthouseHail.HailAsync (as Program's start waits on it) completes once the primary's hail of
    /// itself has run: its entity row then holds what the hail wrote.
    /// </summary>
    [Fact]
    public async Task LighthouseHail_HailAsync_CompletesAfterTheHailHasRecordedTheLighthouse()
    {
        for (var until = DateTime.UtcNow.AddSeconds(20); ; await Task.Delay(250))
        {
            await using var db = Registry.DB_Master.GetDB();
            if (db.Entities.Any(e => e.Id == Registry.EntityId)) break;
            Assert.True(DateTime.UtcNow < until, "the Lighthouse has not hailed itself");
        }
        await using (var db = Registry.DB_Master.GetDB())
        {
            db.Entities.Single(e => e.Id == Registry.EntityId).UserName = "before the hail";
            await db.SaveChangesAsync();
        }

        Assert.True(await LighthouseHail.HailAsync().WaitAsync(TimeSpan.FromSeconds(30)));

        await using (var db = Registry.DB_Master.GetDB())
            Assert.Equal(Environment.UserName, db.Entities.Single(e => e.Id == Registry.EntityId).UserName);
    }

    /// <summary>The ray's entries on the quantum space channel, waiting for the log writer's flush.</summary>
    internal async Task<RayEntries.Response> ReadRayAsync(long quantumSpaceId, string rayId, TimeSpan timeout)
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await OpenQuantumSpaceChannelAsync(admin, quantumSpaceId);
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            var rsp = await channel.SendRequestAsync<RayEntries.Response>(new RayEntries.Request { RayId = rayId }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            if (rsp.IsSuccess && rsp.Entries is { Count: > 0 }) return rsp;
            Assert.True(DateTime.UtcNow < until, $"ray {rayId} not stored: {rsp.Message}");
            await Task.Delay(250);
        }
    }

    internal static async Task<FeatureFlagsValues.Response> GetFeatureFlagsAsync(KFiber fiber, long quantumSpaceId, int hashCode)
    {
        var rsp = await fiber.CallAsync(
            ExchangeName: EntityBusConstants.ExchangeName,
            RoutingKey: fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse"),
            cancellationToken: CancellationToken.None,
            Message: new FeatureFlagsValues.Request { QuantumSpace = quantumSpaceId, HashCode = hashCode }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        return Assert.IsType<FeatureFlagsValues.Response>(rsp);
    }

    /// <summary>Opens a quantum space's channel on a logged-in connection, as the CLI's Helpers do.</summary>
    internal static async Task<AsyncChannel> OpenQuantumSpaceChannelAsync(Connection connection, long quantumSpaceId)
    {
        var errorMessage = new AsyncRef<string>();
        var errorCode = new AsyncRef<int>();
        var channel = await connection.MainChannel.CreateNewChannelAsync<AsyncChannel>(
            new OpenChannel.Request() { Id = quantumSpaceId }, ErrorCode: errorCode, ErrorMessage: errorMessage).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(channel is not null, $"could not open the quantum space channel ({errorCode.Value}:{errorMessage.Value})");
        return channel!;
    }

    internal static QuantumSpaceInfo DefaultSpace()
        => Registry.QuantumSpaces2.TryGetOrDefault("default", null) ?? throw new InvalidOperationException("no default quantum space");

    /// <summary>A fiber for an app service of the given space, started on the test Kaleidoscope.</summary>
    internal async Task<AppFiber> StartAppFiberAsync(long quantumSpaceId, string serviceName, string entityType = "Firefly")
    {
        var entityId = "FF-" + Guid.NewGuid().ToString("N")[..16].ToUpperInvariant();
        var fiber = new KFiber("Glow.System", 0L, Registry.FiberProtocol, entityId, entityType, fx.KaleidoscopeConnectionString,
                               null!, null!, null!, null!, QuantumSpaceFence: quantumSpaceId, ServiceName: serviceName);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
        return new AppFiber(fiber);
    }

    internal sealed class AppFiber(KFiber fiber) : IAsyncDisposable
    {
        public readonly KFiber Fiber = fiber;
        public static implicit operator KFiber(AppFiber f) => f.Fiber;
        public ValueTask DisposeAsync() { try { Fiber.Dispose(); } catch { } return ValueTask.CompletedTask; }
    }
}
