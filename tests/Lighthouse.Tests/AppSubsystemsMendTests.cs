using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.ExpressionParser;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.SubSystems.Alerts;
using Welbelio.Glow.SDK;
using Xunit;
using Jobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Fsm = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using AppJobsPurge = Welbelio.Glow.Lighthouse.SubSystems.Jobs.Handlers.AppJobs.Purge;

namespace Lighthouse.Tests;

/// <summary>
/// Lighthouse's app subsystems (jobs, state machines, the app jobs purge, alert rules) on plain
/// input, reached the way an app or Blaze reaches them.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class AppSubsystemsMendTests(LighthouseFixture fx)
{
    [Fact]
    public async Task AppJob_just_added_is_kept_by_a_purge_of_jobs_older_than_a_day()
    {
        var qs = BusTests.DefaultSpace();
        await using var fiber = await new BusTests(fx).StartAppFiberAsync(qs.Id, "purgesvc");
        var queue = "q" + Guid.NewGuid().ToString("N")[..8];
        var added = await BusTests.AppBusCallAsync<Jobs.Add.Response>(fiber, new Jobs.Add.Request
        {
            Queue = queue, Scope = GlowAppScope.Service,
            Job = new Jobs.AppJobDesc { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{}"u8.ToArray(), MaxRetries = 1, Description = "pending job" },
        });
        Assert.True(added.IsSuccess, added.Message);

        // the purge job's "by date" rule over every state: only jobs older than a day go
        var queueMeta = await Registry.AppDistributedJobs.GetQueueMetadata(qs.Id, "purgesvc", queue, CancellationToken.None);
        var deleted = await new AppJobsPurge().PurgeAsync(false, qs, queueMeta!.Id, null, DateTime.UtcNow.AddDays(-1), null, null,
            true, true, true, true, true, true, true, true, true, CancellationToken.None);

        Assert.Equal(0, deleted);
        var job = await BusTests.AppBusCallAsync<Jobs.GetJobEx.Response>(fiber, new Jobs.GetJobEx.Request { Queue = queue, Scope = GlowAppScope.Service, JobId = added.JobId });
        Assert.True(job.IsSuccess);
    }

    [Fact]
    public async Task AppJob_status_reported_after_its_result_does_not_set_it_to_run_again()
    {
        var qs = BusTests.DefaultSpace();
        await using var fiber = await new BusTests(fx).StartAppFiberAsync(qs.Id, "jobstatussvc");
        var queue = "q" + Guid.NewGuid().ToString("N")[..8];
        var added = await BusTests.AppBusCallAsync<Jobs.Add.Response>(fiber, new Jobs.Add.Request
        {
            Queue = queue, Scope = GlowAppScope.Service,
            Job = new Jobs.AppJobDesc { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{}"u8.ToArray(), MaxRetries = 1, Description = "one-off job" },
        });
        Assert.True(added.IsSuccess, added.Message);
        var polled = await BusTests.AppBusCallAsync<Jobs.RequestJob.Response>(fiber, new Jobs.RequestJob.Request { Queue = queue, Scope = GlowAppScope.Service });
        Assert.Equal(added.JobId, polled.Job.Id);

        // the worker finishes the job, and its last progress report arrives after the result
        var done = await BusTests.AppBusCallAsync<Jobs.SubmitResult.Response>(fiber, new Jobs.SubmitResult.Request
        {
            Queue = queue, Scope = GlowAppScope.Service, JobId = added.JobId, CompletedSuccessfully = true, ResultData = "1"u8.ToArray(), ExecutionTimeMilliseconds = 5,
        });
        Assert.True(done.IsSuccess);
        await BusTests.AppBusCallAsync<Jobs.SubmitStatus.Response>(fiber, new Jobs.SubmitStatus.Request { Queue = queue, Scope = GlowAppScope.Service, JobId = added.JobId, ProgressPercentage = 100, Status = "done" });

        // a one-off job that completed has no wake-up time, so the timeout detector never puts it back to Created
        await using var db = Registry.DB_AppData.GetDB();
        var row = await db.GetAppJobs(qs.SlotId!.Value).AsNoTracking().SingleAsync(j => j.Id == added.JobId);
        Assert.Equal(AppJobStates.Completed, row.State);
        Assert.Null(row.AssignmentTimeoutAtTicks);
    }

    [Fact]
    public async Task AppStateMachine_cancelled_before_it_runs_is_not_handed_to_a_worker()
    {
        var qs = BusTests.DefaultSpace();
        await using var fiber = await new BusTests(fx).StartAppFiberAsync(qs.Id, "fsmcancelsvc");
        var bucket = "b" + Guid.NewGuid().ToString("N")[..8];
        var created = await BusTests.AppBusCallAsync<Fsm.Create.Response>(fiber, new Fsm.Create.Request
        {
            Bucket = bucket, Scope = GlowAppScope.Service, DisplayName = "Order", RayId = RayId.Generate(), Description = "an order",
            MaxTransitionCount = 10, FSMStates = new() { [0] = "New", [1] = "Paid" }, InitFSMState = 0,
            InitRequestData = "{}"u8.ToArray(), InitDataSerializer = AppDataSerializer.Json,
        });
        Assert.True(created.IsSuccess, created.Message);

        var cancel = await BusTests.AppBusCallAsync<Fsm.ManageFsm.Response>(fiber, new Fsm.ManageFsm.Request { Bucket = bucket, Scope = GlowAppScope.Service, FsmId = created.FSMId, Action = Fsm.ManageFsm.Request.Actions.Cancel });
        Assert.True(cancel.IsSuccess, cancel.Message);

        var polled = await BusTests.AppBusCallAsync<Fsm.RequestJob.Response>(fiber, new Fsm.RequestJob.Request { Queue = bucket, Scope = GlowAppScope.Service, DeploymentId = long.MaxValue });
        Assert.Equal(Guid.Empty, polled.FSMId);
    }

    [Fact]
    public void Alert_rule_reads_the_4xx_and_5xx_status_code_metrics_by_their_full_names()
    {
        var ctx = new EvaluationContext { Tag = new Alert { QuantumSpaceId = BusTests.DefaultSpace().Id } };
        foreach (var name in new[] { "metric.rsps.statuscode.4xx", "metric.rsps.statuscode.5xx" })
        {
            var token = ActivationRuleEvaluator.evaluator.Evaluate(ctx, $"qspace(this)->metrics.now()->{name}()", true);
            Assert.Equal(name, token.Text);
        }
    }
}
