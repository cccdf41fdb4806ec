/*
 * Blazor component code-behind that shows request statistics for an endpoint, module or service
 * and keeps a StatisticsPanelViewModel in step with its inputs. OnInitialized picks a default
 * metric from Mode and builds the view model from the parameters. OnInitializedAsync then waits
 * for BusyPage.Initialized and loads the view model. After that, changing the aggregation period,
 * result count, dates, metric or ordering queues Reload, which copies the backing fields into the
 * view model and loads again. IsLoading starts true and is cleared in finally blocks, so a failed
 * load still ends the loading state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics.Request;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics;

using static Welbelio.Glow.Blaze.Components.Analytics.StatisticsPanelViewer;
using static Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics.StatisticsPanelViewModel;

namespace Welbelio.Glow.Blaze.Components.Analytics;

/// <summary>
/// Defines a component that displays statistics for a specific metric.  
/// </summary>
public partial class StatisticsPanelViewer
{
    #region Members
    private AggregationPeriod _AggregationPeriod;
    private int _MaxResultCount;
    private DateTime? _StartDate;
    private DateTime? _EndDate;
    /// <summary>
    /// Descending order is the default, and OnInitialized passes it to the view model.
    /// </summary>
    bool _IsDescendingOrdering = true;
    private StatisticsMetrics _SelectedMetric;
    #endregion

    #region Properties
    [Inject]
    ILogger<StatisticsPanelViewer> logger { get; set; }
    StatisticsPanelViewModel ViewModel { get; set; }


    [Parameter]
    public Base.Blaze.ViewModels.IBusyPage BusyPage { get; set; }

    [Parameter]
    public Base.Blaze.ViewModels.IChannel Channel { get; set; }

    [Parameter]
    public long QuantumSpaceId { get; set; }

    [Parameter]
    public string ServiceName { get; set; }

    [Parameter]
    public string ModuleName { get; set; }

    [Parameter]
    public string EndpointName { get; set; }

    [Parameter]
    public string EntityId { get; set; }

    [Parameter]
    public string EntityType { get; set; }

    [Parameter]
    public AggregationPeriod AggregationPeriod
    {
        get => _AggregationPeriod;
        set
        {
            // Blazor assigns parameters again on each parent render, so this equality check stops
            // an unchanged value from queuing another reload.
            if (_AggregationPeriod == value)
                return;

            _AggregationPeriod = value;
            // The returned task is not awaited. During the first parameter assignment ViewModel is
            // still null, so Reload does nothing and the value reaches the view model through
            // OnInitialized instead.
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    [Parameter]
    public int MaxResultCount
    {
        get => _MaxResultCount;
        set
        {
            if (_MaxResultCount == value)
                return;

            _MaxResultCount = value;
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    [Parameter]
    public Modes Mode { get; set; }

    [Parameter]
    public DateTime? StartDate
    {
        get => _StartDate;
        set
        {
            if (_StartDate == value)
                return;

            _StartDate = value;
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    [Parameter]
    public DateTime? EndDate
    {
        get => _EndDate;
        set
        {
            if (_EndDate == value)
                return;

            _EndDate = value;
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    StatisticsMetrics SelectedMetric
    {
        get => _SelectedMetric;
        set
        {
            if (_SelectedMetric == value)
                return;

            _SelectedMetric = value;
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    bool IsDescendingOrdering
    {
        get => _IsDescendingOrdering;
        set
        {
            if (_IsDescendingOrdering == value)
                return;

            _IsDescendingOrdering = value;
            InvokeAsync(Reload).IgnoreWarning();
        }
    }

    public bool IsLoading { get; set; } = true;

    int activePanelIndex { get; set; }

    /// <summary>
    /// Indexes 0, 1 and 2 select the endpoint, module and service lists. Any other index gives
    /// null, and so does a view model that has not been built yet.
    /// </summary>
    List<EndpointMV> SelectedSource => activePanelIndex switch
    {
        0 => ViewModel?.Endpoints,
        1 => ViewModel?.Modules,
        2 => ViewModel?.Services,
        _ => null
    };

    string PanelStr => activePanelIndex switch
    {
        0 => "Endpoint",
        1 => "Module",
        2 => "Service",
        _ => string.Empty
    };

    string ModeStr => Mode switch
    {
        Modes.RequestCounts => "Request Count",
        Modes.RequestDurations => "Request Duration",
        Modes.ResponseStatusCodes => "Response Status Codes",
        _ => string.Empty
    };

    /// <summary>
    /// For example, panel index 1 with Mode RequestDurations gives "Module Request Duration
    /// statistics".
    /// </summary>
    string Title => PanelStr + " " + ModeStr + " statistics";

    /// <summary>
    /// Both dates must be set; a single start or end date alone does not count as historical.
    /// </summary>
    bool IsViewingHistoricalData => StartDate.HasValue && EndDate.HasValue;
    #endregion

    #region Types
    public enum Modes
    {
        RequestCounts = 0,
        RequestDurations = 1,
        ResponseStatusCodes = 2,
    }
    #endregion

    #region Methods
    /// <summary>
    /// _SelectedMetric is written directly so that the setter does not queue a Reload. If Mode
    /// matches no case, the metric keeps the enum's default value.
    /// </summary>
    protected override void OnInitialized()
    {
        // A default metric is chosen from the ones available for each mode.
        switch (Mode)
        {
            case Modes.RequestCounts:
                _SelectedMetric = StatisticsMetrics.RequestCount;
                break;
            case Modes.RequestDurations:
                _SelectedMetric = StatisticsMetrics.RequestDuration_P0;
                break;
            case Modes.ResponseStatusCodes:
                _SelectedMetric = StatisticsMetrics.ResponseStatusCodes_2xx;
                break;
        }

        // Initializes the StatisticsPanelViewModel using the specified BusyPage, Channel, and QuantumSpaceId.
        ViewModel = new(BusyPage, Channel, QuantumSpaceId)
        {
            EntityId = EntityId,
            EntityType = EntityType,

            ServiceName = ServiceName,
            ModuleName = ModuleName,
            EndpointName = EndpointName,

            AggregationPeriod = AggregationPeriod,
            SelectedMetric = SelectedMetric,
            IsDescendingOrdering = IsDescendingOrdering,
            MaxResultCount = MaxResultCount,
            StartDate = StartDate,
            EndDate = EndDate
        };
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // The first load is held back until the BusyPage reports it is initialized.
            await BusyPage.Initialized;

            if (ViewModel is not null)
                await ViewModel.Load();
        }
        finally
        {
            IsLoading = false;
        }
    }

    Task btn_Refresh_Click()
    {
        return Reload();
    }

    async Task Reload()
    {
        if (ViewModel is not null)
        {
            // The view model only received values when it was constructed, so the current backing
            // fields are copied into it before each load.
            ViewModel.StartDate = _StartDate;
            ViewModel.EndDate = _EndDate;

            ViewModel.AggregationPeriod = _AggregationPeriod;
            ViewModel.SelectedMetric = _SelectedMetric;
            ViewModel.IsDescendingOrdering = _IsDescendingOrdering;
            ViewModel.MaxResultCount = _MaxResultCount;

            IsLoading = true;

            // Rendering and then yielding lets the loading state reach the screen before the load
            // starts.
            StateHasChanged();
            await Task.Yield();

            try
            {
                await ViewModel.Load();
            }
            finally
            {
                // The flag is cleared even if Load throws, but the exception still propagates and
                // skips the render below.
                IsLoading = false;
            }

            // A second render shows the loaded data and the cleared loading flag.
            StateHasChanged();
        }
    }
    #endregion
}
