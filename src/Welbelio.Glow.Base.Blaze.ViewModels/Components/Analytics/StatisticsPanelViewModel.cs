/*
 * Holds the filter settings of a statistics panel and loads request statistics per service, per
 * module and per endpoint over the channel. Callers set the filter properties and then call Load,
 * which builds one GetStatistics request from them and turns each non-null result list into
 * EndpointMV rows. Metrics_StartEnd_Changed stores a new date range inside a started operation and
 * marks the panel as showing historical data when both dates are set. It does not reload the data
 * itself.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class StatisticsPanelViewModel : ViewModelBase
{
    public long QuantumSpaceId { get; set; }

    public string EntityType { get; set; }

    public string EntityId { get; set; }

    public string ServiceName { get; set; }

    public string ModuleName { get; set; }

    public string EndpointName { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public bool IsViewingHistoricalData { get; set; }

    public bool IsDescendingOrdering { get; set; }

    public AggregationPeriod AggregationPeriod { get; set; }

    public Request.StatisticsMetrics SelectedMetric { get; set; }

    /// <summary>
    /// Load does not send this value as is. It passes it through Clamp with the bounds 100 and
    /// 500000 first.
    /// </summary>
    public int MaxResultCount { get; set; }

    /// <summary>
    /// Endpoints, Modules and Services are null until a successful Load fills them, and each Load
    /// resets them to null before it sends the request.
    /// </summary>
    public List<EndpointMV> Endpoints { get; set; }

    public List<EndpointMV> Modules { get; set; }

    public List<EndpointMV> Services { get; set; }

    /// <summary>
    /// BusyPage and Channel go to the base class. Only QuantumSpaceId is stored here.
    /// </summary>
    public StatisticsPanelViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId)
        : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;

        this.ServiceName = this.ServiceName;
    }

    public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
    {
        // An unchanged range returns before any operation is started. Nullable equality treats two
        // nulls as equal, so a repeated null/null range also returns early.
        if (this.StartDate == start_date && this.EndDate == end_date)
            return;

        // This call sits outside the try, so an exception thrown here skips the finally and
        // EndOperation is never called.
        await StartOperation("HISTORICAL DATA", "");
        try
        {
            this.StartDate = start_date;
            this.EndDate = end_date;
            // Both bounds are needed. For example, a start date with a null end date gives false.
            this.IsViewingHistoricalData = start_date is not null && end_date is not null;
        }
        catch (Exception ex)
        {
            // The exception is asserted and its message is shown, but it is not rethrown, so the
            // caller's task completes normally.
            DebugEx.Assert(ex, false);

            await this.ShowOperationError(ex.Message);
        }
        finally
        {
            // Every path that gets past StartOperation ends the operation here, including the
            // error path.
            await this.EndOperation();
        }
    }

    public async Task Load()
    {
        // The lists are cleared before the await, so a failed or null response leaves them empty
        // rather than holding results from an earlier filter.
        Modules = null;
        Endpoints = null;
        Services = null;
        Response resp = await this.Channel.SendRequestAsync<Response>(new Request()
        {
            EntityId = EntityId,
            Service = ServiceName,
            Module = ModuleName,
            Endpoint = EndpointName,
            MaxResults = MaxResultCount.Clamp(100, 500000),
            StartDate = StartDate,
            EndDate = EndDate,
            DescendingOrdering = IsDescendingOrdering,
            AggregationPeriod = AggregationPeriod,
            SelectedMetric = SelectedMetric,
        });
        // A failure returns silently with the lists still null. No error is shown.
        if (resp is null || !resp.IsSuccess)
            return;

        // Each level is mapped on its own, so a response can fill some lists while the others stay
        // null.
        if (resp.Endpoints is not null)
        {
            // Endpoint rows copy all three names from the response.
            Endpoints = resp.Endpoints.Select(ep => new EndpointMV
            {
                Service = ep.Service,
                Module = ep.Module,
                Endpoint = ep.Endpoint,
                RequestCount = ep.RequestCount,
                IncomingRequestCount = ep.IncomingRequestCount,
                RequestDuration = ep.RequestDuration,
                ResponseStatusCodes_000 = ep.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = ep.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = ep.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = ep.ResponseStatusCodes_5xx,
                DBQueryDuration = ep.DBQueryDuration,
            }).ToList();
        }
        if (resp.Modules is not null)
        {
            // Module rows leave Endpoint null.
            Modules = resp.Modules.Select(ep => new EndpointMV
            {
                Service = ep.Service,
                Module = ep.Module,
                RequestCount = ep.RequestCount,
                IncomingRequestCount = ep.IncomingRequestCount,
                RequestDuration = ep.RequestDuration,
                ResponseStatusCodes_000 = ep.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = ep.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = ep.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = ep.ResponseStatusCodes_5xx,
                DBQueryDuration = ep.DBQueryDuration,
            }).ToList();
        }
        if (resp.Services is not null)
        {
            // Service rows fill only Service, so Module and Endpoint stay null.
            Services = resp.Services.Select(ep => new EndpointMV
            {
                Service = ep.Service,
                RequestCount = ep.RequestCount,
                IncomingRequestCount = ep.IncomingRequestCount,
                RequestDuration = ep.RequestDuration,
                ResponseStatusCodes_000 = ep.ResponseStatusCodes_000,
                ResponseStatusCodes_2xx = ep.ResponseStatusCodes_2xx,
                ResponseStatusCodes_4xx = ep.ResponseStatusCodes_4xx,
                ResponseStatusCodes_5xx = ep.ResponseStatusCodes_5xx,
                DBQueryDuration = ep.DBQueryDuration,
            }).ToList();

        }
    }

    /// <summary>
    /// One row shape serves all three levels. The names the row's level does not use stay null, and
    /// the counters and percentile values are copied straight from the response item.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EndpointMV
    {
        public string Service { get; set; }

        public string Module { get; set; }

        public string Endpoint { get; set; }

        public ulong RequestCount { get; set; }

        public ulong IncomingRequestCount { get; set; }

        public MetricsPercentiles1<uint> RequestDuration { get; set; }

        public ulong ResponseStatusCodes_000 { get; set; }
        public ulong ResponseStatusCodes_2xx { get; set; }
        public ulong ResponseStatusCodes_4xx { get; set; }
        public ulong ResponseStatusCodes_5xx { get; set; }

        public MetricsPercentiles1<uint> DBQueryDuration { get; set; }
    }
}
