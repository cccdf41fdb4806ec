/*
 * Fetches widget statistics for one quantum space over the inherited channel and copies them into
 * fixed-size public arrays that act as chart series and their labels. LoadDashboardDataAsync is
 * what fills them. The arrays are allocated once, so each call overwrites their elements in place,
 * and anything holding the array references sees the new values without reassignment. The count
 * and status charts take one value and one label per slot. The three daily series are stored in
 * reverse, so slot 6 is today and slot 0 is six days back.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App;
using Welbelio.VFSharp;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.GetWidgetData;
using GetWidgetData = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.GetWidgetData;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    private const string msgBoxTitle = "App";
    /// <summary>
    /// Set once in the constructor and sent as QuantumSpace on every widget-data request.
    /// </summary>
    private readonly long QuantumSpaceId;

    public MainViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
    }   

    public async Task LoadAsync()
    {
    }

    /// <summary>
    /// Parallel to mainChart_labels, where slot i of the data pairs with label i. The five slots
    /// must match the five indexed assignments in LoadDashboardDataAsync.
    /// </summary>
    public readonly double[] mainChart_data = new double[5];
    public readonly string[] mainChart_labels = ["Job Queues", "Mutexes", "Caches", "Feature Flags", "State-Machine Buckets"
    ];
    public readonly double[] jobsChart_data = new double[7];
    /// <summary>
    /// The seven statuses are in the order used by the jobsChart_data assignments, indices 0 to 6.
    /// </summary>
    public readonly string[] jobsChart_labels = ["Pending", "Faulted", "Failed", "Canceled", "Completed", "Running", "Scheduled"
    ];
    public readonly double[] jobsAddedDailyChart_data = new double[7];
    public readonly double[] jobsCompletedDailyChart_data = new double[7];
    public readonly double[] jobsFailedDailyChart_data = new double[7];
    /// <summary>
    /// These stay empty until the first successful load writes a date into each slot.
    /// </summary>
    public readonly string[] jobsDailyChart_labels = ["", "", "", "", "", "", ""];

    public async Task LoadDashboardDataAsync()
    {
        var nowUtc = DateTime.UtcNow;
        var nowLocal = DateTime.Now;
        var Response = await Channel.SendRequestAsync<GetWidgetData.Response>
            (new GetWidgetData.Request()
            {
                QuantumSpace = QuantumSpaceId,
            });

        // Returning here leaves every array untouched. The arrays then keep the values from the
        // last successful load, or zeros and the initial labels if there was none.
        if (Response is null || !Response.IsSuccess) return;

        mainChart_data[0] = Response.JobQueues;
        // Each label is rebuilt from a literal rather than from its previous text, so repeated
        // loads never nest counts. For example, JobQueues = 3 gives "Job Queues (3)".
        mainChart_labels[0] = $"Job Queues ({Response.JobQueues})";
        mainChart_data[1] = Response.Mutexes;
        mainChart_labels[1] = $"Mutexes ({Response.Mutexes})";
        mainChart_data[2] = Response.Caches;
        mainChart_labels[2] = $"Caches ({Response.Caches})";
        mainChart_data[3] = Response.FeatureFlaqs;
        mainChart_labels[3] = $"Feature Flags ({Response.FeatureFlaqs})";
        mainChart_data[4] = Response.StateMachineBuckets;
        mainChart_labels[4] = $"State-Machine Buckets ({Response.StateMachineBuckets})";

        jobsChart_data[0] = Response.Jobs_Pending;
        jobsChart_labels[0] = $"Pending ({Response.Jobs_Pending})";
        jobsChart_data[1] = Response.Jobs_Faulted;
        jobsChart_labels[1] = $"Faulted ({Response.Jobs_Faulted})";
        jobsChart_data[2] = Response.Jobs_Failed;
        jobsChart_labels[2] = $"Failed ({Response.Jobs_Failed})";
        jobsChart_data[3] = Response.Jobs_Canceled;
        jobsChart_labels[3] = $"Canceled ({Response.Jobs_Canceled})";
        jobsChart_data[4] = Response.Jobs_Completed;
        jobsChart_labels[4] = $"Completed ({Response.Jobs_Completed})";
        jobsChart_data[5] = Response.Jobs_Running;
        jobsChart_labels[5] = $"Running ({Response.Jobs_Running})";
        jobsChart_data[6] = Response.Jobs_Scheduled;
        jobsChart_labels[6] = $"Scheduled ({Response.Jobs_Scheduled})";

        // Uses local time and the current culture's short date format. Slot 6 is labelled today
        // and slot 0 six days earlier.
        jobsDailyChart_labels[6] = (nowLocal.AddDays(-0)).ToShortDateString();
        jobsDailyChart_labels[5] = (nowLocal.AddDays(-1)).ToShortDateString();
        jobsDailyChart_labels[4] = (nowLocal.AddDays(-2)).ToShortDateString();
        jobsDailyChart_labels[3] = (nowLocal.AddDays(-3)).ToShortDateString();
        jobsDailyChart_labels[2] = (nowLocal.AddDays(-4)).ToShortDateString();
        jobsDailyChart_labels[1] = (nowLocal.AddDays(-5)).ToShortDateString();
        jobsDailyChart_labels[0] = (nowLocal.AddDays(-6)).ToShortDateString();
        // Response index k goes to slot 6 − k, whose label is the date k days back. For example,
        // index 2 lands in slot 4, labelled two days before today. Each value is whatever
        // TryGetOrDefault yields for that index.
        jobsAddedDailyChart_data[6] = Response.Jobs_Added_Daily.TryGetOrDefault(0);
        jobsAddedDailyChart_data[5] = Response.Jobs_Added_Daily.TryGetOrDefault(1);
        jobsAddedDailyChart_data[4] = Response.Jobs_Added_Daily.TryGetOrDefault(2);
        jobsAddedDailyChart_data[3] = Response.Jobs_Added_Daily.TryGetOrDefault(3);
        jobsAddedDailyChart_data[2] = Response.Jobs_Added_Daily.TryGetOrDefault(4);
        jobsAddedDailyChart_data[1] = Response.Jobs_Added_Daily.TryGetOrDefault(5);
        jobsAddedDailyChart_data[0] = Response.Jobs_Added_Daily.TryGetOrDefault(6);
        // Completed jobs use the same index-to-slot reversal as the added series above.
        jobsCompletedDailyChart_data[6] = Response.Jobs_Completed_Daily.TryGetOrDefault(0);
        jobsCompletedDailyChart_data[5] = Response.Jobs_Completed_Daily.TryGetOrDefault(1);
        jobsCompletedDailyChart_data[4] = Response.Jobs_Completed_Daily.TryGetOrDefault(2);
        jobsCompletedDailyChart_data[3] = Response.Jobs_Completed_Daily.TryGetOrDefault(3);
        jobsCompletedDailyChart_data[2] = Response.Jobs_Completed_Daily.TryGetOrDefault(4);
        jobsCompletedDailyChart_data[1] = Response.Jobs_Completed_Daily.TryGetOrDefault(5);
        jobsCompletedDailyChart_data[0] = Response.Jobs_Completed_Daily.TryGetOrDefault(6);
        // Failed jobs use the same reversal, so all three daily series line up with
        // jobsDailyChart_labels.
        jobsFailedDailyChart_data[6] = Response.Jobs_Failed_Daily.TryGetOrDefault(0);
        jobsFailedDailyChart_data[5] = Response.Jobs_Failed_Daily.TryGetOrDefault(1);
        jobsFailedDailyChart_data[4] = Response.Jobs_Failed_Daily.TryGetOrDefault(2);
        jobsFailedDailyChart_data[3] = Response.Jobs_Failed_Daily.TryGetOrDefault(3);
        jobsFailedDailyChart_data[2] = Response.Jobs_Failed_Daily.TryGetOrDefault(4);
        jobsFailedDailyChart_data[1] = Response.Jobs_Failed_Daily.TryGetOrDefault(5);
        jobsFailedDailyChart_data[0] = Response.Jobs_Failed_Daily.TryGetOrDefault(6);
    }
}
