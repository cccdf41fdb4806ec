using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppStateMachines;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using CancelFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using DeleteFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;
using AppOverviewViewModel = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.MainViewModel;
using PurgeFSMs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge;

namespace Lighthouse.Tests;

public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task AppStateMachine_cancel_and_delete_name_the_machine_in_Blazes_timeline()
    {
        // two machines of the service, run to their end (cancelling a completed machine is accepted, as a no-op)
        var cancelled = await AppsAsync<Guid>("CreateMachine");
        var deleted = await AppsAsync<Guid>("CreateMachine");
        await RunToDoneAsync(cancelled, deleted);

        var (space, _) = await appsSpace!;
        var qs = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault(space, null)!;
        await using var admin = await fx.LoginAsAdminAsync();
        var blaze = new BlazeChannel(admin.MainChannel, await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id));

        // as Blaze's state machine inspector does: it loads the machine, and so its bucket, then cancels or deletes it
        async Task<long> bucketOf(Guid id)
        {
            var inspector = new AppStateMachineInspectorViewModel(null!, blaze, qs.Id) { FSMId = id };
            await inspector.Load();
            return inspector.BucketId;
        }
        var cancel = await blaze.SendRequestAsync<CancelFSM.Response>(new CancelFSM.Request { BucketId = await bucketOf(cancelled), FSMId = cancelled });
        Assert.True(cancel.IsSuccess, cancel.Message);
        var delete = await blaze.SendRequestAsync<DeleteFSM.Response>(new DeleteFSM.Request { BucketId = await bucketOf(deleted), FSMId = deleted });
        Assert.True(delete.IsSuccess, delete.Message);

        // the space's timeline in Blaze names each machine by its id
        var timeline = new TimelineViewerViewModel(null!, blaze) { QuantumSpaceId = qs.Id };
        await timeline.Reload();
        Assert.Contains(timeline.Items_Filtered, e => e.Action == TimelineEventAction.Canceled && e.Text!.Contains($"#{cancelled} from bucket"));
        Assert.Contains(timeline.Items_Filtered, e => e.Action == TimelineEventAction.Removed && e.Text!.Contains($"#{deleted} from bucket"));
    }

    [Fact]
    public async Task AppStateMachine_that_has_not_ended_is_Running_and_kept_by_a_purge_that_leaves_Running_out()
    {
        var live = await AppsAsync<Guid>("CreateWaitingMachine");
        var (space, _) = await appsSpace!;
        var qs = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault(space, null)!;
        await using var admin = await fx.LoginAsAdminAsync();
        var blaze = new BlazeChannel(admin.MainChannel, await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id));
        var inspector = new AppStateMachineInspectorViewModel(null!, blaze, qs.Id) { FSMId = live };
        await inspector.Load();

        // the purge page's default rules: Completed, Faulted and Canceled, Running left out
        var purge = await blaze.SendRequestAsync<PurgeFSMs.Response>(new PurgeFSMs.Request { BucketId = inspector.BucketId, Filter_Completed = true, Filter_Faulted = true, Filter_Canceled = true });
        Assert.True(purge.IsSuccess, purge.Message);

        await inspector.Load();
        Assert.Equal(AppStateMachineStates.Running, inspector.State);
    }

    [Fact]
    public async Task App_overview_counts_the_spaces_state_machine_buckets_not_their_machines()
    {
        // two machines in the service's one bucket, run to their end
        await RunToDoneAsync(await AppsAsync<Guid>("CreateMachine"), await AppsAsync<Guid>("CreateMachine"));

        var (space, _) = await appsSpace!;
        var qs = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault(space, null)!;
        await using var admin = await fx.LoginAsAdminAsync();
        var overview = new AppOverviewViewModel(null!, new BlazeChannel(admin.MainChannel, await BusTests.OpenQuantumSpaceChannelAsync(admin, qs.Id)), qs.Id);
        await overview.LoadDashboardDataAsync();
        Assert.Equal("State-Machine Buckets (1)", overview.mainChart_labels[4]);
    }

    /// <summary>Waits until each machine's state is Done.</summary>
    async Task RunToDoneAsync(params Guid[] ids)
    {
        foreach (var id in ids)
            for (var until = DateTime.UtcNow.AddSeconds(30); await AppsAsync<string>("MachineState?id=" + id) != "Done"; await Task.Delay(500))
                Assert.True(DateTime.UtcNow < until, $"machine {id} did not finish");
    }

    /// <summary>Blaze's channel as its ConnectionManager is one: requests go to the space's channel, system requests to the main one.</summary>
    sealed class BlazeChannel(CommonRPCChannel main, CommonRPCChannel space) : IChannel
    {
        public ValueTask<T> SendRequestAsync<T>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null) where T : class
            => space.SendRequestAsync<T>(request, Timeout ?? TimespanEx.FromSeconds(30), cancellationToken, progressReportCB: progressReportCB)!;
        public ValueTask<T> SendSystemRequestAsync<T>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null) where T : class
            => main.SendRequestAsync<T>(request, Timeout ?? TimespanEx.FromSeconds(30), cancellationToken, progressReportCB: progressReportCB)!;
        public Task<C> CreateNewChannelAsync<C>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null!, AsyncRef<string> ErrorMessage = null!) where C : Channel, new()
            => throw new NotSupportedException();
        public Task<C> CreateNewSystemChannelAsync<C>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null!, AsyncRef<string> ErrorMessage = null!) where C : Channel, new()
            => throw new NotSupportedException();
        public void AddListener(IChannelEventListener listener) { }
        public void RemoveListener(IChannelEventListener listener) { }
    }
}
