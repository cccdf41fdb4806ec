/*
 * Keeps four endpoint metric charts filled from a channel. Load asks for up to 150 log entries,
 * limited by StartDate and EndDate when they are set. It then replaces the contents of the four
 * metric buffers and their chart commands, and flushes them to their owners. While not viewing
 * historical data, reloadTimer_TickAsync asks for only the latest entry and appends it to the
 * charts when its timestamp is new. Metrics_StartEnd_Changed only records the date range and
 * historical flag that the other two read. Load and the tick share one AsyncLocker, so a tick that
 * arrives during a Load is skipped rather than queued.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Welbelio.GUI.LineChart;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.EndpointViewer
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EndpointMetricsViewerViewModel : ViewModelBase
    {
        /// <summary>
        /// Checked before the lock is tried, so a second tick arriving while one is awaiting the
        /// channel returns at once; the tick's finally block clears it.
        /// </summary>
        private volatile bool _metricsRefreshing = false; // prevents overlapping metric refreshes

        public long QuantumSpaceId { get; set; }
        public string EntityType { get; set; }
        public string EntityId { get; set; }
        /// <summary>
        /// These three names are sent with EntityId in both the Load and the tick requests; they go
        /// out as null when unset.
        /// </summary>
        public string ServiceName { get; set; } = null;
        public string ModuleName { get; set; } = null;
        public string EndpointName { get; set; } = null;

        /// <summary>
        /// Timestamp of the last point the tick pushed, used to drop a repeated latest entry; Load
        /// resets it to default.
        /// </summary>
        public DateTime LastMetricsTimestamp { get; set; }

        /// <summary>
        /// Sent as they stand in Load's request; the tick request leaves them unset.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// True only when Metrics_StartEnd_Changed received both dates; while true, every tick
        /// returns without a request.
        /// </summary>
        public bool IsViewingHistoricalData { get; set; } = false;

        /// <summary>
        /// In live mode this is 150, the same count Load requests; in historical mode it is the
        /// value the last Load derived from the response.
        /// </summary>
        public int DataPointCount => IsViewingHistoricalData ? HistoricalDataPointCount : 150;
        /// <summary>
        /// Stays 1 until a successful Load overwrites it with res.MetricsLog.Count.ClampFloor(10).
        /// </summary>
        public int HistoricalDataPointCount { get; set; } = 1;

        // chart data commands
        public AddDataPointCommand AddDataPoint_RequestCount { get; } = new AddDataPointCommand();
        /// <summary>
        /// Series order per command is fixed: total then incoming requests; P0, P50, P75, P95, P100
        /// for both durations; 000, 2xx, 4xx, 5xx for status codes. The flush lambdas and the tick
        /// must build their arrays in the same order.
        /// </summary>
        public AddDataPointCommand AddDataPoint_RequestDuration { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new AddDataPointCommand();
        public AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new AddDataPointCommand();

        /// <summary>
        /// Each buffer is built with 200, and only Load writes to it. The tick adds its points to
        /// the commands but not here, so a replay to a new owner shows the data of the last Load.
        /// Each value pairs a number with an object slot that this code always fills with null.
        /// </summary>
        public readonly CircularBufferTS<(DateTime timestamp, (ulong, object) req_count, (ulong, object) inc_req_count)> Logs_RequestCount = new(200);
        public readonly CircularBufferTS<(DateTime timestamp, (uint, object) dur_p0, (uint, object) dur_p50, (uint, object) dur_p75, (uint, object) dur_p95, (uint, object) dur_p100)> Logs_RequestDuration = new(200);
        public readonly CircularBufferTS<(DateTime timestamp, (ulong, object) http_000, (ulong, object) http_2xx, (ulong, object) http_4xx, (ulong, object) http_5xx)> Logs_ResponseStatusCodes = new(200);
        public readonly CircularBufferTS<(DateTime timestamp, (uint, object) dur_p0, (uint, object) dur_p50, (uint, object) dur_p75, (uint, object) dur_p95, (uint, object) dur_p100)> Logs_DBQueryDuration = new(200);

        /// <summary>
        /// Channel passes to the base and serves every request below; the constructor only wires
        /// the replay callbacks and fetches nothing.
        /// </summary>
        public EndpointMetricsViewerViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId)
            : base(BusyPage, Channel)
        {
            this.QuantumSpaceId = QuantumSpaceId;

            // configure add-data-point commands
            this.AddDataPoint_RequestCount.FlushToNewOwner = c =>
            {
                // When a chart becomes owner, every buffered entry turns into a boxed timestamp
                // plus a float array, added as one list. A null target is skipped. Counts cast
                // from ulong, so 3 becomes 3f.
                c?.AddRange(this.Logs_RequestCount
                    .Select(e => (
                        (object)e.timestamp,
                        new[] { (((float)e.req_count.Item1, e.req_count.Item2)), (((float)e.inc_req_count.Item1, e.inc_req_count.Item2)) })).ToList());
            };
            // Same conversion with the five request duration percentiles per entry, cast from
            // uint.
            this.AddDataPoint_RequestDuration.FlushToNewOwner = c =>
            {
                c?.AddRange(this.Logs_RequestDuration
                    .Select(e => (
                        (object)e.timestamp,
                        new[] { (((float)e.dur_p0.Item1, e.dur_p0.Item2)), (((float)e.dur_p50.Item1, e.dur_p50.Item2)), (((float)e.dur_p75.Item1, e.dur_p75.Item2)), (((float)e.dur_p95.Item1, e.dur_p95.Item2)), (((float)e.dur_p100.Item1, e.dur_p100.Item2)) })).ToList());
            };
            // Four status code buckets per entry, in the order the tick also uses.
            this.AddDataPoint_ResponseStatusCodes.FlushToNewOwner = c =>
            {
                c?.AddRange(this.Logs_ResponseStatusCodes
                    .Select(e => (
                        (object)e.timestamp,
                        new[]
                        {
                            (((float)e.http_000.Item1, e.http_000.Item2)),
                            (((float)e.http_2xx.Item1, e.http_2xx.Item2)),
                            (((float)e.http_4xx.Item1, e.http_4xx.Item2)),
                            (((float)e.http_5xx.Item1, e.http_5xx.Item2))
                        })).ToList());
            };
            // Five DB query duration percentiles, built like the request duration replay.
            this.AddDataPoint_DBQueryDuration.FlushToNewOwner = c =>
            {
                c?.AddRange(this.Logs_DBQueryDuration
                    .Select(e => (
                        (object)e.timestamp,
                        new[] { (((float)e.dur_p0.Item1, e.dur_p0.Item2)), (((float)e.dur_p50.Item1, e.dur_p50.Item2)), (((float)e.dur_p75.Item1, e.dur_p75.Item2)), (((float)e.dur_p95.Item1, e.dur_p95.Item2)), (((float)e.dur_p100.Item1, e.dur_p100.Item2)) })).ToList());
            };
        }

        /// <summary>
        /// Only records the range and mode and fetches nothing, so the charts change when Load runs
        /// next. Identical dates return before the busy state is entered.
        /// </summary>
        public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
        {
            // no change? nothing to do
            if (this.StartDate == start_date && this.EndDate == end_date)
                return;

            // Pairs with EndOperation in the finally block, which runs even when an error is
            // shown.
            await this.StartOperation("HISTORICAL DATA");
            try
            {
                // Example: start set and end null gives a false flag below, so live ticks resume.
                this.StartDate = start_date;
                this.EndDate = end_date;

                // we are viewing historical data when both dates are set, otherwise not
                this.IsViewingHistoricalData = start_date.HasValue && end_date.HasValue;
            }
            catch (Exception ex)
            {
                // Errors are asserted for debugging and shown to the user as their message.
                DebugEx.Assert(ex);
                await this.ShowOperationError(ex.Message);
            }
            finally
            {
                await this.EndOperation();
            }
        }

        /// <summary>
        /// Load waits on this lock, while the tick tries it once and gives up.
        /// </summary>
        private AsyncLocker locker = new AsyncLocker();
        public async Task Load()
        {
            await this.locker.GetLockAsync();
            try
            {
                // Up to 150 entries, matching the live DataPointCount. Null dates are passed on as
                // null.
                var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Request
                {
                    EntityId = this.EntityId,
                    Service = this.ServiceName,
                    Module = this.ModuleName,
                    Endpoint = this.EndpointName,
                    MetricsLogCount = 150,
                    StartDate = this.StartDate,
                    EndDate = this.EndDate
                };
                var res = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Response>(req);
                // A failed response or one with no log returns before anything is cleared, so the
                // charts keep their previous data.
                if (res == null || !res.IsSuccess || res.MetricsLog == null)
                    return;

                // After the reset the next tick treats its latest entry as new unless that
                // timestamp is itself default.
                this.LastMetricsTimestamp = default;
                this.AddDataPoint_RequestCount.Clear();
                this.AddDataPoint_RequestDuration.Clear();
                this.AddDataPoint_ResponseStatusCodes.Clear();
                this.AddDataPoint_DBQueryDuration.Clear();

                // Buffers are emptied as well as the commands, so a later replay holds only this
                // response.
                this.Logs_RequestCount.Clear();
                this.Logs_RequestDuration.Clear();
                this.Logs_ResponseStatusCodes.Clear();
                this.Logs_DBQueryDuration.Clear();

                this.HistoricalDataPointCount = res.MetricsLog.Count.ClampFloor(10);

                int added = 0;
                foreach (Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.MetricsDescriptor e in res.MetricsLog)
                {
                    this.Logs_RequestCount.PushFront((e.Timestamp, (e.RequestCount, null), (e.IncomingRequestCount, null)));
                    this.Logs_RequestDuration.PushFront((e.Timestamp, (e.RequestDuration.P0, null), (e.RequestDuration.P50, null), (e.RequestDuration.P75, null), (e.RequestDuration.P95, null), (e.RequestDuration.P100, null)));
                    this.Logs_ResponseStatusCodes.PushFront((e.Timestamp, (e.ResponseStatusCodes_000, null), (e.ResponseStatusCodes_2xx, null), (e.ResponseStatusCodes_4xx, null), (e.ResponseStatusCodes_5xx, null)));
                    this.Logs_DBQueryDuration.PushFront((e.Timestamp, (e.DBQueryDuration.P0, null), (e.DBQueryDuration.P50, null), (e.DBQueryDuration.P75, null), (e.DBQueryDuration.P95, null), (e.DBQueryDuration.P100, null)));
                    added++;
                }

                // With an empty log, one zero row with a default timestamp goes into each buffer,
                // so a replay has one point per chart.
                if (added == 0)
                {
                    this.Logs_RequestCount.PushFront((default, (0ul, null), (0ul, null)));
                    this.Logs_RequestDuration.PushFront((default, (0u, null), (0u, null), (0u, null), (0u, null), (0u, null)));
                    this.Logs_ResponseStatusCodes.PushFront((default, (0ul, null), (0ul, null), (0ul, null), (0ul, null)));
                    this.Logs_DBQueryDuration.PushFront((default, (0u, null), (0u, null), (0u, null), (0u, null), (0u, null)));
                }

                // flush charts
                this.AddDataPoint_RequestCount?.FlushAllOwners();
                // Flushing comes last, after the commands were cleared and every buffer refilled.
                this.AddDataPoint_RequestDuration?.FlushAllOwners();
                this.AddDataPoint_ResponseStatusCodes?.FlushAllOwners();
                this.AddDataPoint_DBQueryDuration?.FlushAllOwners();
            }
            finally
            {
                // Released in finally so an exception, which Load does not catch, cannot block
                // later loads and ticks.
                this.locker.ReleaseLock();
            }
        }

        /// <summary>
        /// Live refresh step, meant to be called repeatedly; it adds at most one point per chart
        /// per call.
        /// </summary>
        public async Task reloadTimer_TickAsync()
        {
            // Historical mode freezes the charts on the range that Load fetched.
            if (this._metricsRefreshing || this.IsViewingHistoricalData)
                return;

            // Non-blocking: while Load holds the lock the tick returns without waiting, and
            // nothing needs releasing.
            if (!locker.TryGetLock())
                return;

            this._metricsRefreshing = true;
            try
            {
                // Only the newest entry is requested, with no date range.
                var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Request
                {
                    EntityId = this.EntityId,
                    Service = this.ServiceName,
                    Module = this.ModuleName,
                    Endpoint = this.EndpointName,
                    MetricsLogCount = 1
                };
                var res = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics.Response>(req);
                if (res == null || !res.IsSuccess || res.MetricsLog == null)
                    return;

                // Only the first entry is used; an empty log returns through finally, which
                // releases the lock.
                var metrics = res.MetricsLog.FirstOrDefault();
                if (metrics == null)
                    return;

                // Example: two ticks that return the same timestamp T add one point, since the
                // second finds LastMetricsTimestamp already equal to T.
                if (this.LastMetricsTimestamp != metrics.Timestamp)
                {
                    this.LastMetricsTimestamp = metrics.Timestamp;

                    // push on charts
                    {
                        var ts = metrics.Timestamp;
                        // Values are cast to float and given null tags, in the order the replay
                        // lambdas use.
                        this.AddDataPoint_RequestCount.Add(ts, [
                            (((float)metrics.RequestCount, null)),
                            (((float)metrics.IncomingRequestCount, null))
                        ]);
                    }
                    {
                        var ts = metrics.Timestamp;
                        this.AddDataPoint_RequestDuration.Add(ts, [
                            (((float)metrics.RequestDuration.P0, null)),
                            (((float)metrics.RequestDuration.P50, null)),
                            (((float)metrics.RequestDuration.P75, null)),
                            (((float)metrics.RequestDuration.P95, null)),
                            (((float)metrics.RequestDuration.P100, null))
                        ]);
                    }
                    {
                        var ts = metrics.Timestamp;
                        this.AddDataPoint_ResponseStatusCodes.Add(ts, [
                            (((float)metrics.ResponseStatusCodes_000, null)),
                            (((float)metrics.ResponseStatusCodes_2xx, null)),
                            (((float)metrics.ResponseStatusCodes_4xx, null)),
                            (((float)metrics.ResponseStatusCodes_5xx, null))
                        ]);
                    }
                    {
                        var ts = metrics.Timestamp;
                        this.AddDataPoint_DBQueryDuration.Add(ts, [
                            (((float)metrics.DBQueryDuration.P0, null)),
                            (((float)metrics.DBQueryDuration.P50, null)),
                            (((float)metrics.DBQueryDuration.P75, null)),
                            (((float)metrics.DBQueryDuration.P95, null)),
                            (((float)metrics.DBQueryDuration.P100, null))
                        ]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only asserted, with no user message; the next tick simply tries
                // again.
                DebugEx.Assert(ex);
            }
            finally
            {
                this._metricsRefreshing = false;
                // Reached only after TryGetLock succeeded, because the earlier returns exit before
                // the try block.
                locker.ReleaseLock();
            }
        }
    }
}
