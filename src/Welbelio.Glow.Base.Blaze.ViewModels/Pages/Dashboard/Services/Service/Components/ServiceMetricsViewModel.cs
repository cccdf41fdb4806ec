/*
 * Keeps the metric history of one named service for dashboard charts. Each of eight metrics has a
 * circular buffer, created with capacity 300, and a matching AddDataPointCommand whose
 * FlushToNewOwner replays that buffer into a newly attached chart. LoadServiceInfo and
 * UpdateMetrics fetch a batch of samples with a List request, and doUpdateMetrics wipes and
 * rebuilds every buffer and chart from that batch. metricsUpdateTimer_TickAsync polls
 * GetServiceHealth and appends each new sample to both the chart command and the buffer, so live
 * and replayed data stay in step. Metrics_StartEnd_Changed only stores the date range and switches
 * between live and historical mode.
 */
using Cronos;
using Welbelio;
using Welbelio.GUI;
using Welbelio.GUI.LineChart;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using static System.Net.Mime.MediaTypeNames;
using GetServiceHealth = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Components
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceMetricsViewModel : ViewModelBase
    {
        /// <summary>
        /// Matched case-insensitively against the Name in every response, so a response for a
        /// different service is ignored.
        /// </summary>
        public string ServiceName { get; init; }

        /// <summary>
        /// Used as the chart width in historical mode, and overwritten by doUpdateMetrics from the
        /// size of each fetched log.
        /// </summary>
        public int HistoricalDataPointCount { get; set; } = 100;
        /// <summary>
        /// Holds the timestamp of the last live sample added by the timer tick; a tick appends data
        /// only when the server reports a different timestamp.
        /// </summary>
        public DateTime LastMetricsTimestamp { get; set; }

        /// <summary>
        /// Set to the P0 health value of each new live sample and reset to 0 whenever the history
        /// is rebuilt.
        /// </summary>
        public float MinHealth { get; set; }

        /// <summary>
        /// StartDate and EndDate are sent unchanged with every List request; null values are passed
        /// through as they are.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// True only when both StartDate and EndDate have values; while true the timer tick does
        /// nothing.
        /// </summary>
        public bool IsViewingHistoricalData { get; set; }
        /// <summary>
        /// Chart width: 150 points in live mode, otherwise HistoricalDataPointCount, so a 40-sample
        /// historical log gives 40 and the default gives 100.
        /// </summary>
        public int DataPointCount
        {
            get
            {
                return IsViewingHistoricalData switch
                {
                    false => 150,
                    true => HistoricalDataPointCount
                };
            }
        }

        /// <summary>
        /// Each command feeds one chart; its FlushToNewOwner is set in the constructor so a chart
        /// attached later can be filled from the matching buffer.
        /// </summary>
        public AddDataPointCommand AddDataPoint_Health { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_CPU { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_Memory { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_RequestCount { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_RequestDuration { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_Network { get; } = new AddDataPointCommand();

        /// <summary>
        /// Each entry pairs a timestamp with five (value, properties) slots named P0 to P100; the
        /// properties slot is always null in this class.
        /// </summary>
        public readonly CircularBufferTS<(DateTime DT, (float Current, object? Properties) P0, (float Current, object? Properties) P50, (float Current, object? Properties) P75, (float Current, object? Properties) P95, (float Current, object? Properties) P100)> Logs_Health = new CircularBufferTS<(DateTime DT, (float Current, object? Properties) P0, (float Current, object? Properties) P50, (float Current, object? Properties) P75, (float Current, object? Properties) P95, (float Current, object? Properties) P100)>(300);
        public readonly CircularBufferTS<(DateTime DT, (float Current, object? Properties) P0, (float Current, object? Properties) P50, (float Current, object? Properties) P75, (float Current, object? Properties) P95, (float Current, object? Properties) P100)> Logs_CPU_Usage = new CircularBufferTS<(DateTime DT, (float Current, object? Properties) P0, (float Current, object? Properties) P50, (float Current, object? Properties) P75, (float Current, object? Properties) P95, (float Current, object? Properties) P100)>(300);
        /// <summary>
        /// Memory is kept as uint here and only cast to float when handed to a chart.
        /// </summary>
        public readonly CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)> Logs_MemoryUsed_MB = new CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)>(300);
        /// <summary>
        /// The P0 and P50 slots hold RequestCount and IncomingRequestCount, two separate series
        /// rather than percentiles.
        /// </summary>
        public readonly CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50)> Logs_RequestCount = new CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50)>(300);
        public readonly CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)> Logs_RequestDuration = new CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)>(300);
        /// <summary>
        /// Four slots hold the counts for status code groups 000, 2xx, 4xx and 5xx in that order,
        /// so P95 carries the 5xx count.
        /// </summary>
        public readonly CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50, (ulong Current, object? Properties) P75, (ulong Current, object? Properties) P95)> Logs_ResponseStatusCodes = new CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50, (ulong Current, object? Properties) P75, (ulong Current, object? Properties) P95)>(300);
        public readonly CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)> Logs_DBQueryDuration = new CircularBufferTS<(DateTime DT, (uint Current, object? Properties) P0, (uint Current, object? Properties) P50, (uint Current, object? Properties) P75, (uint Current, object? Properties) P95, (uint Current, object? Properties) P100)>(300);
        /// <summary>
        /// P0 carries NetworkTx and P50 carries NetworkRx.
        /// </summary>
        public readonly CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50)> Logs_Network = new CircularBufferTS<(DateTime DT, (ulong Current, object? Properties) P0, (ulong Current, object? Properties) P50)>(300);
        /// <summary>
        /// Set while a timer tick is in progress so that a tick arriving before the previous one
        /// finished returns at once instead of sending a second request.
        /// </summary>
        private volatile bool _metricsRefreshing = false;

        /// <summary>
        /// Stores the service name and wires each chart command to its buffer; no data is fetched
        /// here.
        /// </summary>
        public ServiceMetricsViewModel(IBusyPage BusyPage, IChannel Channel, string ServiceName) : base(BusyPage, Channel)
        {
            this.ServiceName = ServiceName;

            // When a chart takes ownership of the command, the list s is filled with one entry per
            // buffered sample: the timestamp boxed as the owner and an array of the slot values; a
            // null list is skipped.
            AddDataPoint_Health.FlushToNewOwner = (s) => s?.AddRange(Logs_Health.Select(e => (Owner: (object)e.DT, DataPointData: new[] { e.P0, e.P50, e.P75, e.P95, e.P100 })).ToList());
            AddDataPoint_CPU.FlushToNewOwner = (s) => s?.AddRange(Logs_CPU_Usage.Select(e => (Owner: (object)e.DT, DataPointData: new[] { e.P0, e.P50, e.P75, e.P95, e.P100 })).ToList());
            // Integer buffers are converted slot by slot to (float, properties) pairs because the
            // charts take float values.
            AddDataPoint_Memory.FlushToNewOwner = (s) => s?.AddRange(Logs_MemoryUsed_MB.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties), ((float)e.P75.Current, e.P75.Properties), ((float)e.P95.Current, e.P95.Properties), ((float)e.P100.Current, e.P100.Properties) })).ToList());
            // Only two values per point, matching the two series in Logs_RequestCount.
            AddDataPoint_RequestCount.FlushToNewOwner = (s) => s?.AddRange(Logs_RequestCount.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties) })).ToList());
            AddDataPoint_RequestDuration.FlushToNewOwner = (s) => s?.AddRange(Logs_RequestDuration.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties), ((float)e.P75.Current, e.P75.Properties), ((float)e.P95.Current, e.P95.Properties), ((float)e.P100.Current, e.P100.Properties) })).ToList());
            // Four values per point, one for each status code group.
            AddDataPoint_ResponseStatusCodes.FlushToNewOwner = (s) => s?.AddRange(Logs_ResponseStatusCodes.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties), ((float)e.P75.Current, e.P75.Properties), ((float)e.P95.Current, e.P95.Properties) })).ToList());
            AddDataPoint_DBQueryDuration.FlushToNewOwner = (s) => s?.AddRange(Logs_DBQueryDuration.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties), ((float)e.P75.Current, e.P75.Properties), ((float)e.P95.Current, e.P95.Properties), ((float)e.P100.Current, e.P100.Properties) })).ToList());
            AddDataPoint_Network.FlushToNewOwner = (s) => s?.AddRange(Logs_Network.Select(e => (Owner: (object)e.DT, DataPointData: new[] { ((float)e.P0.Current, e.P0.Properties), ((float)e.P50.Current, e.P50.Properties) })).ToList());
        }

        /// <summary>
        /// Initial load: asks for up to 150 metric samples within the current date range and
        /// rebuilds all charts from the reply.
        /// </summary>
        public async Task LoadServiceInfo()
        {
            List.Request request = new List.Request();
            request.Services = [ServiceName];
            request.Flags = List.Request.eFlags.GetServiceMetrics;
            request.MetricsCount = 150;
            request.StartDate = StartDate;
            request.EndDate = EndDate;

            // On a null or unsuccessful response an error is shown, with the server message in
            // parentheses when present, and the existing data is left untouched.
            var servicesResponse = await Channel.SendRequestAsync<List.Response>(request);
            if (servicesResponse == null || !servicesResponse.IsSuccess)
            {
                await ShowOperationError("Could not get service info" + System.Environment.NewLine + servicesResponse?.Message?.WrapWithParenthesis());
                return;
            }

            // Only the first returned service is considered; if it is missing or has another name
            // the method returns without changing anything.
            var service = servicesResponse.Services?.FirstOrDefault();
            if (service == null || !string.Equals(service.Name, ServiceName, StringComparison.OrdinalIgnoreCase))
                return;

            await doUpdateMetrics(service.MetricsLog);
        }

        /// <summary>
        /// Does nothing when both dates equal the stored ones, so repeated picker events with the
        /// same range start no operation.
        /// </summary>
        public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime>? startDate_correction)
        {
            if (start_date == StartDate && end_date == EndDate)
                return;

            // The busy operation is opened before the state changes and closed in finally, so
            // EndOperation runs even if an error is reported.
            await StartOperation("HISTORICAL DATA");

            try
            {
                StartDate = start_date;
                EndDate = end_date;
                // Setting only one date leaves live mode on; for example start set and end null
                // gives false, and the timer keeps appending samples.
                IsViewingHistoricalData = start_date.HasValue && end_date.HasValue;
            }
            catch (Exception ex)
            {
                // An exception here is asserted in debug builds and then shown to the user as an
                // operation error.
                DebugEx.Assert(ex);
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }
        /// <summary>
        /// Replaces all history with the given log: clears every chart command and buffer, resets
        /// the live-tracking state, pushes each sample in log order, then flushes every chart once.
        /// </summary>
        private async Task doUpdateMetrics(List<List.Response.ServiceDescriptor.ServiceMetricsSample>? metricsLog)
        {
            // Commands are cleared before the buffers so no chart keeps points from the previous
            // range while the new data is loaded.
            AddDataPoint_Health.Clear();
            AddDataPoint_CPU.Clear();
            AddDataPoint_Memory.Clear();
            AddDataPoint_RequestCount.Clear();
            AddDataPoint_RequestDuration.Clear();
            AddDataPoint_ResponseStatusCodes.Clear();
            AddDataPoint_DBQueryDuration.Clear();
            AddDataPoint_Network.Clear();

            Logs_Health.Clear();
            Logs_CPU_Usage.Clear();
            Logs_MemoryUsed_MB.Clear();
            Logs_RequestCount.Clear();
            Logs_RequestDuration.Clear();
            Logs_ResponseStatusCodes.Clear();
            Logs_DBQueryDuration.Clear();
            Logs_Network.Clear();

            // With the timestamp reset, the next timer tick appends any sample whose timestamp
            // differs from the default value.
            LastMetricsTimestamp = default;
            MinHealth = 0;

            // A null log counts as 0 before ClampFloor(10) is applied.
            HistoricalDataPointCount = (metricsLog?.Count ?? 0).ClampFloor(10);
            // A null log still leaves every chart and buffer empty, because the clearing above has
            // already run and no flush follows.
            if (metricsLog != null)
            {
                foreach (var data in metricsLog)
                {
                    DateTime ts = data.Timestamp;
                    // The properties slot is left null for every rebuilt sample.
                    object? properties = null;

                    Logs_Health.PushFront((ts, (data.Health.P0, properties), (data.Health.P50, properties), (data.Health.P75, properties), (data.Health.P95, properties), (data.Health.P100, properties)));
                    Logs_CPU_Usage.PushFront((ts, (data.CPU_Usage.P0, properties), (data.CPU_Usage.P50, properties), (data.CPU_Usage.P75, properties), (data.CPU_Usage.P95, properties), (data.CPU_Usage.P100, properties)));
                    Logs_MemoryUsed_MB.PushFront((ts, (data.MemoryUsed_MB.P0, null), (data.MemoryUsed_MB.P50, null), (data.MemoryUsed_MB.P75, null), (data.MemoryUsed_MB.P95, null), (data.MemoryUsed_MB.P100, null)));
                    // RequestCount and IncomingRequestCount go into the first two slots, matching
                    // the two series used by the chart.
                    Logs_RequestCount.PushFront((ts, (data.RequestCount, null), (data.IncomingRequestCount, null)));
                    Logs_RequestDuration.PushFront((ts, (data.RequestDuration.P0, null), (data.RequestDuration.P50, null), (data.RequestDuration.P75, null), (data.RequestDuration.P95, null), (data.RequestDuration.P100, null)));
                    Logs_ResponseStatusCodes.PushFront((ts, (data.ResponseStatusCodes_000, null), (data.ResponseStatusCodes_2xx, null), (data.ResponseStatusCodes_4xx, null), (data.ResponseStatusCodes_5xx, null)));
                    Logs_DBQueryDuration.PushFront((ts, (data.DBQueryDuration.P0, null), (data.DBQueryDuration.P50, null), (data.DBQueryDuration.P75, null), (data.DBQueryDuration.P95, null), (data.DBQueryDuration.P100, null)));
                    Logs_Network.PushFront((ts, (data.NetworkTx, null), (data.NetworkRx, null)));
                }
                // Flushing happens only after all samples are pushed, so each attached chart
                // receives the complete rebuilt series in one pass.
                AddDataPoint_Health?.FlushAllOwners();
                AddDataPoint_CPU?.FlushAllOwners();
                AddDataPoint_Memory?.FlushAllOwners();

                AddDataPoint_RequestCount?.FlushAllOwners();
                AddDataPoint_ResponseStatusCodes?.FlushAllOwners();
                AddDataPoint_RequestDuration?.FlushAllOwners();

                AddDataPoint_Network?.FlushAllOwners();
                AddDataPoint_DBQueryDuration?.FlushAllOwners();
            }
        }

        /// <summary>
        /// Same request and handling as LoadServiceInfo, but asks for up to 250 samples; it also
        /// uses the current StartDate and EndDate, which makes it the reload after a range change.
        /// </summary>
        public async Task UpdateMetrics()
        {
            List.Request request = new List.Request();
            request.Services = [ServiceName];
            request.Flags = List.Request.eFlags.GetServiceMetrics;
            request.MetricsCount = 250;
            request.StartDate = StartDate;
            request.EndDate = EndDate;

            // Failure handling matches LoadServiceInfo: an error message is shown and existing
            // data stays in place.
            var servicesResponse = await Channel.SendRequestAsync<List.Response>(request);
            if (servicesResponse == null || !servicesResponse.IsSuccess)
            {
                await ShowOperationError("Could not get service info" + System.Environment.NewLine + servicesResponse?.Message?.WrapWithParenthesis());
                return;
            }

            var service = servicesResponse.Services?.FirstOrDefault();
            if (service == null || !string.Equals(service.Name, ServiceName, StringComparison.OrdinalIgnoreCase))
                return;

            // A matching service always causes a full rebuild, even if its MetricsLog is null or
            // empty.
            await doUpdateMetrics(service.MetricsLog);
        }

        /// <summary>
        /// Periodic live refresh: fetches the current health sample of the service and appends it
        /// when it is newer than the last one seen.
        /// </summary>
        public async Task metricsUpdateTimer_TickAsync()
        {
            // Skipped in historical mode so live samples are not mixed into a fixed date range.
            if (_metricsRefreshing || IsViewingHistoricalData)
                return;

            _metricsRefreshing = true;

            try
            {
                GetServiceHealth.Request request = new();
                request.Services = [ServiceName];

                // Unlike the batch loads, a failed or empty response here returns silently without
                // showing an error.
                GetServiceHealth.Response? servicesResponse = await Channel.SendRequestAsync<GetServiceHealth.Response>(request);
                if (servicesResponse is null || !servicesResponse.IsSuccess || servicesResponse.Services is null)
                    return;

                GetServiceHealth.ServiceDescriptor? nodeDescriptor = servicesResponse.Services?.FirstOrDefault();
                // A descriptor with a different name is ignored, just as in the batch loads.
                if (nodeDescriptor is null || !string.Equals(nodeDescriptor.Name, ServiceName, StringComparison.OrdinalIgnoreCase))
                    return;

                var service = nodeDescriptor;
                // Polling more often than the server produces samples returns the same timestamp,
                // and this check stops the same point being added twice.
                if (LastMetricsTimestamp != service.MetricsTimestamp)
                {
                    //update datetime
                    LastMetricsTimestamp = service.MetricsTimestamp;

                    MinHealth = service.Health.P0;

                    DateTime ts = service.MetricsTimestamp;
                    object? properties = null;

                    // Each metric is added to its chart command and pushed into its buffer with
                    // the same values, so a chart attached later through FlushToNewOwner shows
                    // what live charts already show.
                    AddDataPoint_Health.Add(ts,
                    [
                        (service.Health.P0, properties),
                            (service.Health.P50, properties),
                            (service.Health.P75, properties),
                            (service.Health.P95, properties),
                            (service.Health.P100, properties),
                    ]);

                    Logs_Health.PushFront((ts,
                        (service.Health.P0, properties),
                        (service.Health.P50, properties),
                        (service.Health.P75, properties),
                        (service.Health.P95, properties),
                        (service.Health.P100, properties)));

                    AddDataPoint_CPU.Add(ts,
                    [
                        (service.CPU_Usage.P0, properties),
                            (service.CPU_Usage.P50, properties),
                            (service.CPU_Usage.P75, properties),
                            (service.CPU_Usage.P95, properties),
                            (service.CPU_Usage.P100, properties),
                    ]);
                    Logs_CPU_Usage.PushFront((ts,
                        (service.CPU_Usage.P0, properties),
                        (service.CPU_Usage.P50, properties),
                        (service.CPU_Usage.P75, properties),
                        (service.CPU_Usage.P95, properties),
                        (service.CPU_Usage.P100, properties)));

                    // The chart receives float values while the buffer keeps the original uint
                    // values; FlushToNewOwner applies the same cast later.
                    AddDataPoint_Memory.Add(ts,
                    [
                        ((float)service.MemoryUsed_MB.P0, properties),
                            ((float)service.MemoryUsed_MB.P50, properties),
                            ((float)service.MemoryUsed_MB.P75, properties),
                            ((float)service.MemoryUsed_MB.P95, properties),
                            ((float)service.MemoryUsed_MB.P100, properties),
                    ]);
                    Logs_MemoryUsed_MB.PushFront((ts,
                        (service.MemoryUsed_MB.P0, properties),
                        (service.MemoryUsed_MB.P50, properties),
                        (service.MemoryUsed_MB.P75, properties),
                        (service.MemoryUsed_MB.P95, properties),
                        (service.MemoryUsed_MB.P100, properties)));


                    // Request counts are cast from their integer fields to float for the chart,
                    // while the buffer below keeps the integer values.
                    AddDataPoint_RequestCount.Add(ts,
                    [
                        ((float)service.RequestCount, properties),
                            ((float)service.IncomingRequestCount, properties),
                    ]);
                    Logs_RequestCount.PushFront((ts,
                        (service.RequestCount, properties),
                        (service.IncomingRequestCount, properties)));

                    AddDataPoint_RequestDuration.Add(ts,
                    [
                        ((float)service.RequestDuration.P0, properties),
                            ((float)service.RequestDuration.P50, properties),
                            ((float)service.RequestDuration.P75, properties),
                            ((float)service.RequestDuration.P95, properties),
                            ((float)service.RequestDuration.P100, properties),
                    ]);
                    Logs_RequestDuration.PushFront((ts,
                        (service.RequestDuration.P0, properties),
                        (service.RequestDuration.P50, properties),
                        (service.RequestDuration.P75, properties),
                        (service.RequestDuration.P95, properties),
                        (service.RequestDuration.P100, properties)));

                    // Order of the four status groups must match the order used in FlushToNewOwner
                    // and doUpdateMetrics, or replayed charts would swap series.
                    AddDataPoint_ResponseStatusCodes.Add(ts,
                    [
                        ((float)service.ResponseStatusCodes_000, properties),
                            ((float)service.ResponseStatusCodes_2xx, properties),
                            ((float)service.ResponseStatusCodes_4xx, properties),
                            ((float)service.ResponseStatusCodes_5xx, properties),
                    ]);
                    Logs_ResponseStatusCodes.PushFront((ts,
                        (service.ResponseStatusCodes_000, properties),
                        (service.ResponseStatusCodes_2xx, properties),
                        (service.ResponseStatusCodes_4xx, properties),
                        (service.ResponseStatusCodes_5xx, properties)));

                    AddDataPoint_DBQueryDuration.Add(ts,
                    [
                        ((float)service.DBQueryDuration.P0, properties),
                            ((float)service.DBQueryDuration.P50, properties),
                            ((float)service.DBQueryDuration.P75, properties),
                            ((float)service.DBQueryDuration.P95, properties),
                            ((float)service.DBQueryDuration.P100, properties),
                    ]);
                    Logs_DBQueryDuration.PushFront((ts,
                        (service.DBQueryDuration.P0, properties),
                        (service.DBQueryDuration.P50, properties),
                        (service.DBQueryDuration.P75, properties),
                        (service.DBQueryDuration.P95, properties),
                        (service.DBQueryDuration.P100, properties)));

                    // Tx is the first value and Rx the second in both the chart and the buffer.
                    AddDataPoint_Network.Add(ts,
                    [
                        ((float)service.NetworkTx, properties),
                            ((float)service.NetworkRx, properties),
                    ]);
                    Logs_Network.PushFront((ts,
                        (service.NetworkTx, properties),
                        (service.NetworkRx, properties)));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only asserted in debug builds; nothing is shown to the user, and
                // the next tick tries again.
                DebugEx.Assert(ex);
            }
            finally
            {
                // Cleared in finally so early returns and exceptions still let the next tick run.
                _metricsRefreshing = false;
            }
        }
    }
}
