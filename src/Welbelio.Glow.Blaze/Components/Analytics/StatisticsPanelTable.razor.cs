/*
 * Renders a filterable, sortable statistics table of endpoint rows in a MudBlazor table, built by
 * hand in BuildRenderTree rather than from markup. The parent supplies the rows, which identity
 * columns to show and a mode that decides which metric columns appear. Header and row rendering
 * follow the same column rules, so the cells line up under the headers. Clicking a metric header
 * either selects that metric or flips the sort direction, and reports the change back through the
 * two-way callbacks. Row ordering is not done here; it is left to whoever handles those callbacks
 * and the refresh callback.
 */
namespace Welbelio.Glow.Blaze.Components.Analytics;

using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics.Request;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

public class StatisticsPanelTable : ComponentBase
{

    #region Parameters

    [Parameter] public string? Title { get; set; }
    [Parameter] public bool HasModules { get; set; }
    [Parameter] public bool HasEndpoints { get; set; }
    [Parameter] public bool IsLoading { get; set; }
    [Parameter] public List<StatisticsPanelViewModel.EndpointMV>? SelectedSource { get; set; }
    [Parameter] public StatisticsPanelViewer.Modes Mode { get; set; }

    DateTime? StartDate { get; set; }
    DateTime? EndDate { get; set; }

    bool IsViewingHistoricalData => StartDate != null && EndDate != null;


    [Parameter] public EventCallback<StatisticsMetrics> SelectedMetricChanged { get; set; }
    /// <summary>
    /// Backing field for the two-way bound SelectedMetric; it starts at the enum's default value
    /// until the parent sets one.
    /// </summary>
    private StatisticsMetrics _SelectedMetric;
    [Parameter]
    public StatisticsMetrics SelectedMetric
    {
        get => _SelectedMetric;
        set
        {
            // The equality guard means the change callback fires only on a real change, so the
            // parent re-applying the same value does not raise it again.
            if (value == _SelectedMetric) { return; }

            _SelectedMetric = value;
            SelectedMetricChanged.InvokeAsync(value).IgnoreWarning();
        }
    }


    [Parameter] public EventCallback<bool> IsDescendingOrderingChanged { get; set; }
    /// <summary>
    /// Ordering starts as descending (true) before any parent value arrives.
    /// </summary>
    private bool _IsDescendingOrdering = true;
    [Parameter]
    public bool IsDescendingOrdering
    {
        get => _IsDescendingOrdering;
        set
        {
            if (value == _IsDescendingOrdering) { return; }

            _IsDescendingOrdering = value;
            IsDescendingOrderingChanged.InvokeAsync(value).IgnoreWarning();
        }
    }

    /// <summary>
    /// Current search text from the toolbar field; null or whitespace means no filtering.
    /// </summary>
    string? searchText_ep { get; set; }

    /// <summary>
    /// Chooses one of two inline SVG markups by the sort direction; it is shown only on the
    /// selected metric's header.
    /// </summary>
    string SelectMetricOrderIcon => IsDescendingOrdering switch
    {
        false =>
            """
            <g><rect fill="none" height="24" width="24"/></g><g><g><polygon points="6,17.59 7.41,19 12,14.42 16.59,19 18,17.59 12,11.59"/><polygon points="6,11 7.41,12.41 12,7.83 16.59,12.41 18,11 12,5"/></g></g>
            """,
        true =>
            """
            <g><rect fill="none" height="24" width="24"/></g><g><g><polygon points="18,6.41 16.59,5 12,9.58 7.41,5 6,6.41 12,12.41"/><polygon points="18,13 16.59,11.59 12,16.17 7.41,11.59 6,13 12,19"/></g></g>
            """,
    };

    [Parameter] public EventCallback OnRefresh { get; set; }

    #endregion



    #region Filters

    /// <summary>
    /// Row filter handed to MudTable. A null entry is hidden and blank search text shows every row.
    /// Otherwise it is a case-insensitive substring match on Service, Module or Endpoint, and null
    /// fields are skipped. For example, "auth" matches a row whose Module is "UserAuth".
    /// </summary>
    bool FilterFunc_ep(StatisticsPanelViewModel.EndpointMV entry)
    {
        if (entry is null) { return false; }

        if (string.IsNullOrWhiteSpace(searchText_ep)) { return true; }

        if (entry.Service?.Contains(searchText_ep, StringComparison.OrdinalIgnoreCase) == true) { return true; }
        if (entry.Module?.Contains(searchText_ep, StringComparison.OrdinalIgnoreCase) == true) { return true; }
        if (entry.Endpoint?.Contains(searchText_ep, StringComparison.OrdinalIgnoreCase) == true) { return true; }

        return false;
    }
    #endregion

    #region Buttons

    /// <summary>
    /// Clicking a new column selects it and keeps the current direction. Clicking the selected
    /// column only flips the direction. Example: with RequestCount descending, clicking
    /// RequestCount makes it ascending, then clicking P50 selects P50 and it stays ascending.
    /// </summary>
    void btn_MetricHeader_Click(StatisticsMetrics metric)
    {
        if (SelectedMetric != metric)
        {
            SelectedMetric = metric;
        }
        else
        {
            IsDescendingOrdering = !IsDescendingOrdering;
        }
    }

    /// <summary>
    /// Colours only the selected metric's header button: "color:greenyellow;" when descending and
    /// "color:cyan;" when ascending. Other headers get an empty style.
    /// </summary>
    string GetStyle(StatisticsMetrics metric) => SelectedMetric != metric
        ? string.Empty
        : "color:" + (IsDescendingOrdering ? "greenyellow" : "cyan") + ";";

    /// <summary>
    /// Only forwards to the parent's OnRefresh; the reloading itself happens in the parent.
    /// </summary>
    Task btn_Refresh_Click()
    {
        return OnRefresh.InvokeAsync();
    }
    #endregion

    #region Rendering

    const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Renders nothing at all until SelectedSource is set. The sequence numbers are fixed
    /// constants, which Blazor's diffing relies on to match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (SelectedSource == null) { return; }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "width: 100%;");
        builder.OpenComponent<MudTable<StatisticsPanelViewModel.EndpointMV>>(2);
        builder.AddComponentParameter(3, "Items", SelectedSource);
        builder.AddComponentParameter(4, "Hover", true);
        builder.AddComponentParameter(5, "Filter", new Func<StatisticsPanelViewModel.EndpointMV, bool>(FilterFunc_ep));
        builder.AddComponentParameter(6, "Loading", IsLoading);
        // A page size of 1000 shows up to that many filtered rows on one page.
        builder.AddComponentParameter(7, "RowsPerPage", 1000);
        builder.AddComponentParameter(8, "ToolBarContent", new RenderFragment(RenderToolBar));
        builder.AddComponentParameter(9, "HeaderContent", new RenderFragment(RenderHeader));
        // RenderRow is called once per item and returns that row's cells.
        builder.AddComponentParameter(10, "RowTemplate", new RenderFragment<StatisticsPanelViewModel.EndpointMV>(RenderRow));
        builder.CloseComponent();
        builder.CloseElement();
    }

    void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        // Title may be null, in which case the text renders empty.
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, Title)));
        builder.CloseComponent();

        builder.OpenComponent<MudIconButton>(3);
        builder.AddComponentParameter(4, "Variant", Variant.Text);
        builder.AddComponentParameter(5, "Icon", RefreshIcon);
        // Using this component as the receiver makes it re-render after the refresh callback
        // completes.
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.AddComponentParameter(7, "Title", "Refresh View");
        builder.AddComponentParameter(8, "Style", "height: 40px;");
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(9);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(10);
        builder.AddComponentParameter(11, "Placeholder", "Filter results");
        builder.AddComponentParameter(12, "Adornment", Adornment.Start);
        builder.AddComponentParameter(13, "AdornmentIcon", SearchIcon);
        builder.AddComponentParameter(14, "IconSize", Size.Medium);
        builder.AddComponentParameter(15, "Class", "mt-0");
        // Immediate updates the value on every keystroke rather than on blur. ValueChanged is
        // bound to this component, so each change triggers a re-render and MudTable re-applies
        // FilterFunc_ep.
        builder.AddComponentParameter(16, "Immediate", true);
        builder.AddComponentParameter(17, "Value", searchText_ep);
        builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchText_ep = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// The identity column rules here must match RenderRow. Module appears only with HasModules,
    /// and Endpoint only when both HasModules and HasEndpoints are true. The metric headers must
    /// also follow the same order as the row cells.
    /// </summary>
    void RenderHeader(RenderTreeBuilder builder)
    {
        RenderHeaderCell(builder, "Service");
        if (HasModules)
        {
            RenderHeaderCell(builder, "Module");
            if (HasEndpoints)
            {
                RenderHeaderCell(builder, "Endpoint");
            }
        }

        // A Mode outside these three cases renders no metric columns, in both the header and the
        // rows.
        if (Mode == StatisticsPanelViewer.Modes.RequestCounts)
        {
            RenderMetricHeader(builder, StatisticsMetrics.RequestCount, "Total Requests");
            RenderMetricHeader(builder, StatisticsMetrics.IncomingRequestCount, "External Requests");
        }
        else if (Mode == StatisticsPanelViewer.Modes.RequestDurations)
        {
            RenderMetricHeader(builder, StatisticsMetrics.RequestDuration_P0, "p0 (Min)");
            RenderMetricHeader(builder, StatisticsMetrics.RequestDuration_P50, "p50");
            RenderMetricHeader(builder, StatisticsMetrics.RequestDuration_P75, "p75");
            RenderMetricHeader(builder, StatisticsMetrics.RequestDuration_P95, "p95");
            RenderMetricHeader(builder, StatisticsMetrics.RequestDuration_P100, "p100 (Max)");
        }
        else if (Mode == StatisticsPanelViewer.Modes.ResponseStatusCodes)
        {
            RenderMetricHeader(builder, StatisticsMetrics.ResponseStatusCodes_000, "Other");
            RenderMetricHeader(builder, StatisticsMetrics.ResponseStatusCodes_2xx, "2xx");
            RenderMetricHeader(builder, StatisticsMetrics.ResponseStatusCodes_4xx, "4xx");
            RenderMetricHeader(builder, StatisticsMetrics.ResponseStatusCodes_5xx, "5xx");
        }
    }

    static void RenderHeaderCell(RenderTreeBuilder builder, string text)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(th => th.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each metric header is a text button that captures its own metric for the click handler. Only
    /// the currently selected metric gets the direction icon and the highlight colour from
    /// GetStyle.
    /// </summary>
    void RenderMetricHeader(RenderTreeBuilder builder, StatisticsMetrics metric, string title)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Style", "padding-left: 0px;");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudButton>(0);
            th.AddComponentParameter(1, "Variant", Variant.Text);
            th.AddComponentParameter(2, "Style", GetStyle(metric));
            // The lambda captures the metric argument, so each header toggles or selects only its
            // own metric.
            th.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_MetricHeader_Click(metric)));
            th.AddComponentParameter(4, "ChildContent", (RenderFragment)(button =>
            {
                button.OpenElement(0, "span");
                button.AddAttribute(1, "class", "table_header_title");
                button.AddContent(2, title);
                button.CloseElement();
                if (SelectedMetric == metric)
                {
                    button.OpenComponent<MudIcon>(3);
                    button.AddComponentParameter(4, "Icon", SelectMetricOrderIcon);
                    button.AddComponentParameter(5, "Title", "Descending ordering on this column");
                    button.CloseComponent();
                }
            }));
            th.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one MudTd per visible column in the same order as RenderHeader. Duration cells go
    /// through RenderDurationCell and status-code cells carry no data label.
    /// </summary>
    RenderFragment RenderRow(StatisticsPanelViewModel.EndpointMV context) => builder =>
    {
        RenderCell(builder, "Service", context.Service);
        if (HasModules)
        {
            RenderCell(builder, "Module", context.Module);
            if (HasEndpoints)
            {
                RenderCell(builder, "Endpoint", context.Endpoint);
            }
        }

        if (Mode == StatisticsPanelViewer.Modes.RequestCounts)
        {
            RenderCell(builder, "Total Requests", context.RequestCount);
            RenderCell(builder, "External Requests", context.IncomingRequestCount);
        }
        else if (Mode == StatisticsPanelViewer.Modes.RequestDurations)
        {
            RenderDurationCell(builder, context.RequestDuration.P0);
            RenderDurationCell(builder, context.RequestDuration.P50);
            RenderDurationCell(builder, context.RequestDuration.P75);
            RenderDurationCell(builder, context.RequestDuration.P95);
            RenderDurationCell(builder, context.RequestDuration.P100);
        }
        else if (Mode == StatisticsPanelViewer.Modes.ResponseStatusCodes)
        {
            RenderCell(builder, null, context.ResponseStatusCodes_000);
            RenderCell(builder, null, context.ResponseStatusCodes_2xx);
            RenderCell(builder, null, context.ResponseStatusCodes_4xx);
            RenderCell(builder, null, context.ResponseStatusCodes_5xx);
        }
    };

    /// <summary>
    /// Wraps any value in a MudTd. A null dataLabel leaves the DataLabel parameter unset rather
    /// than passing null, and a null value adds no content.
    /// </summary>
    static void RenderCell(RenderTreeBuilder builder, string? dataLabel, object? value)
    {
        builder.OpenComponent<MudTd>(0);
        if (dataLabel != null)
        {
            builder.AddComponentParameter(1, "DataLabel", dataLabel);
        }
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(td => td.AddContent(0, value)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Appends " ms" after the value, so a P50 of 42 renders as "42 ms"; unlike RenderCell, no
    /// DataLabel is set.
    /// </summary>
    static void RenderDurationCell(RenderTreeBuilder builder, object? value)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(td =>
        {
            td.AddContent(0, value);
            td.AddContent(1, " ms");
        }));
        builder.CloseComponent();
    }
    #endregion
}
