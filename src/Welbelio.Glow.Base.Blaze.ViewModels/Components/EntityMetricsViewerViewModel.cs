/*
 * Holds the live and historical metrics of one entity and of each service running in it, as
 * line-chart feeds plus bounded logs. Each metric has a chart command and a 200-slot log.
 * Callbacks set in the constructors turn a log into chart points, so the logs are the source a
 * chart can be refilled from. Reload fetches a whole series for the chosen date range and rebuilds
 * every log and service, while the timer tick appends one fresh sample in live mode. Both run
 * under one async lock, and Metrics_StartEnd_Changed flips the mode that decides whether ticks do
 * anything.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

    /// <summary>
    /// Hidden from editor completion by EditorBrowsableState.Never. Instances get the busy page and
    /// channel through the base class, and Channel carries every server request made below.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class EntityMetricsViewerViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by the timer tick for its whole run, so a tick arriving while another is still
        /// awaiting the server returns at once instead of queuing on the lock. volatile makes a
        /// write from one thread visible to the next tick's check.
        /// </summary>
        private volatile bool _entitiesRefreshing = false;
    
        /// <summary>
        /// Sent as QuantumSpace in both the Reload and the tick request. Null is passed through as
        /// is and makes HasQuantumSpace false.
        /// </summary>
        public long? QuantumSpaceId { get; set; }
        public bool HasQuantumSpace => QuantumSpaceId != null;
        public string? EntityType { get; set; }
        /// <summary>
        /// Put as the single id in both server requests. The null-forgiving operator there only
        /// silences the compiler, so this has to be set before Reload or a tick runs, or null goes
        /// into the request list.
        /// </summary>
        public string? EntityId { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Reset to 0 by Reload and overwritten from the server's LastPingBefore on each live tick.
        /// </summary>
        public int LastPingBefore { get; set; }
        /// <summary>
        /// MinValue marks that nothing has been seen yet. The first tick's timestamp differs from
        /// it, so that sample is charted, and later ticks add entity points only when the server
        /// reports a different timestamp.
        /// </summary>
        public DateTime LastMetricsTimestamp { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Reload sets this to 1 and each tick copies the server value into it. The tick then
        /// charts and logs this property as the entity's health point.
        /// </summary>
        public float Health { get; set; }


        /// <summary>
        /// Loaded by Reload and used as the upper cap for every memory value, entity and service
        /// alike. For example, a reading of 9000 MB with a total of 8192 is charted and logged as
        /// 8192. It is also copied into each ServiceMV.
        /// </summary>
        public uint HostMachine_TotalPhysicalMemory_MB { get; set; }

        // data history view
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Both dates go into the Reload request as the range; Metrics_StartEnd_Changed sets them.
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// True only when both StartDate and EndDate hold values, as set by
        /// Metrics_StartEnd_Changed. While true, the timer tick does nothing and chart sizes switch
        /// to HistoricalDataPointCount.
        /// </summary>
        public bool IsViewingHistoricalData { get; set; }
        /// <summary>
        /// Number of points the entity charts show. In live mode this is 150, the same
        /// MetricsLogCount that Reload sends; in historical mode it is the size Reload derived from
        /// the loaded series.
        /// </summary>
        public int DataPointCount => IsViewingHistoricalData ? HistoricalDataPointCount : 150;

        // Health History (%)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_Health { get; } = new GUI.LineChart.AddDataPointCommand();
        // CPU Usage History (%)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_CPU { get; } = new GUI.LineChart.AddDataPointCommand();
        // Memory Usage History (MB)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_Memory { get; } = new GUI.LineChart.AddDataPointCommand();
        // Disk Usage History (%)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_Disk { get; } = new GUI.LineChart.AddDataPointCommand();
        // Request Count History
        public GUI.LineChart.AddDataPointCommand AddDataPoint_RequestCount { get; } = new GUI.LineChart.AddDataPointCommand();
        // Request Duration History (P0/P50/P75/P95/P100 ms)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_RequestDuration { get; } = new GUI.LineChart.AddDataPointCommand();
        // Response Status History (000/2xx/4xx/5xx)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new GUI.LineChart.AddDataPointCommand();
        // DB Query Duration History (ms)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new GUI.LineChart.AddDataPointCommand();
        // Network Traffic History (KB TX / KB RX)
        public GUI.LineChart.AddDataPointCommand AddDataPoint_Network { get; } = new GUI.LineChart.AddDataPointCommand();
        
        // Health Logs — (timestamp, health%)
        public readonly CircularBufferTS<(DateTime timestamp, (float health, object obj) health)> Logs_Health = new(200);
        // CPU Logs — (timestamp, host_cpu_usage%, entity_cpu_usage%)
        public readonly CircularBufferTS<(DateTime timestamp, (float cpu, object obj) host_cpu_usage, (float cpu, object obj) entity_cpu_usage)> Logs_CPU_Usage = new(200);
        // Memory Logs — (timestamp, host_memoryUsed, entity_memoryUsed)
        public readonly CircularBufferTS<(DateTime timestamp, (uint mb, object obj) host_memoryUsed_MB, (uint mb, object obj) entity_memoryUsed_MB)> Logs_MemoryUsed_MB = new(200);
        // Disk Logs — (timestamp, EntityDiskFree, EntityDiskUsage)
        public readonly CircularBufferTS<(DateTime timestamp, (float disk_free, object obj) EntityDiskFree, (float disk_usage, object obj) EntityDiskUsage)> Logs_Disk_Usage = new(200);
        // Request Count Logs — (timestamp, RequestCount)
        public readonly CircularBufferTS<(DateTime timestamp, (ulong requestCount, object obj) RequestCount)> Logs_RequestCount = new(200);
        // Request Duration Logs — (timestamp, P0, P50, P75, P95, P100)
        public readonly CircularBufferTS<(DateTime timestamp, (uint p0, object obj) p0, (uint p50, object obj) p50, (uint p75, object obj) p75, (uint p95, object obj) p95, (uint p100, object obj) p100)> Logs_RequestDuration = new(200);
        // Response Status Logs — (timestamp, 000, 2xx, 4xx, 5xx)
        public readonly CircularBufferTS<(DateTime timestamp, (ulong count, object obj) code000, (ulong count, object obj) code2xx, (ulong count, object obj) code4xx, (ulong count, object obj) code5xx)> Logs_ResponseStatusCodes = new(200);
        // DB Query Duration Logs — (timestamp, P0, P50, P75, P95, P100)
        public readonly CircularBufferTS<(DateTime timestamp, (uint p0, object obj) p0, (uint p50, object obj) p50, (uint p75, object obj) p75, (uint p95, object obj) p95, (uint p100, object obj) p100)> Logs_DBQueryDuration = new(200);
        // Network Traffic Logs — (timestamp, NetworkTx, NetworkRx)
        public readonly CircularBufferTS<(DateTime timestamp, (ulong tx, object obj) NetworkTx, (ulong rx, object obj) NetworkRx)> Logs_Network = new(200);


        // ── Per-Service Charts ────────────────────────────────────────────────
        private readonly DictionaryTS<string, ServiceMV> ServicesLookup = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Bound list of service view models in the order they were first seen. Each entry created
        /// below is also stored in ServicesLookup under its name, and Reload clears both together.
        /// ServicesLookup compares names ignoring case, so "api" and "API" share one entry.
        /// </summary>
        public List<ServiceMV> Services { get; } = [];

        /// <summary>Non-ctor propety setter. Update Historical chart data points. Defaults to 1.</summary>
        public int HistoricalDataPointCount { get; set; } = 1;

        /// <summary>
        /// Reload and the timer tick each take this at the start and release it in their finally
        /// blocks. This way a full rebuild never interleaves with a live append on the same charts,
        /// logs and service list.
        /// </summary>
        private AsyncLocker locker = new AsyncLocker();
        
        /// <summary>
        /// Per-service twin of the outer class, with the same nine chart commands and 200-slot
        /// logs. CPU and memory carry a single series each here, because service samples are logged
        /// without a host reading. Instances are created by the outer class and filled by Reload or
        /// the tick.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public sealed class ServiceMV
        {
            /// <summary>
            /// Read only by DataPointCount and DataPointCount2 to learn the owner's mode. When it
            /// is null, both fall back to their live sizes.
            /// </summary>
            public EntityMetricsViewerViewModel? Owner { get; set; }
            
            public string? Name { get; set; }
            /// <summary>
            /// Starts at 1 and is overwritten from each tick's service sample; Reload does not set
            /// it.
            /// </summary>
            public float Health { get; set; } = 1;

            /// <summary>
            /// Copied from the owner when the service is created and on each tick. The memory
            /// capping in Reload and the tick reads the owner's total, not this copy.
            /// </summary>
            public uint HostMachine_TotalPhysicalMemory_MB { get; set; }

            /// <summary>
            /// ?? binds tighter than ?:, so this reads as (Owner?.IsViewingHistoricalData ?? false)
            /// ? HistoricalDataPointCount : 50. With no owner, or in live mode, the chart holds 50
            /// points.
            /// </summary>
            public int DataPointCount => Owner?.IsViewingHistoricalData ?? false ? HistoricalDataPointCount : 50;
            /// <summary>
            /// Same rule as DataPointCount, but with a live size of 100 instead of 50.
            /// </summary>
            public int DataPointCount2 => Owner?.IsViewingHistoricalData ?? false ? HistoricalDataPointCount : 100;

            /// <summary>Non-ctor propety setter. Update Historical chart data points. Defaults to 1.</summary>
            public int HistoricalDataPointCount { get; set; } = 1;

            // Health History (%)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_Health { get; } = new GUI.LineChart.AddDataPointCommand();
            // CPU Usage History (%)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_CPU { get; } = new GUI.LineChart.AddDataPointCommand();
            // Memory Usage History (MB)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_Memory { get; } = new GUI.LineChart.AddDataPointCommand();
            // Disk Usage History (%)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_Disk { get; } = new GUI.LineChart.AddDataPointCommand();
            // Request Count History
            public GUI.LineChart.AddDataPointCommand AddDataPoint_RequestCount { get; } = new GUI.LineChart.AddDataPointCommand();
            // Request Duration History (P0/P50/P75/P95/P100 ms)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_RequestDuration { get; } = new GUI.LineChart.AddDataPointCommand();
            // Response Status History (000/2xx/4xx/5xx)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new GUI.LineChart.AddDataPointCommand();
            // DB Query Duration History (ms)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new GUI.LineChart.AddDataPointCommand();
            // Network Traffic History (KB TX / KB RX)
            public GUI.LineChart.AddDataPointCommand AddDataPoint_Network { get; } = new GUI.LineChart.AddDataPointCommand();

            // Health Logs — (timestamp, health%)
            public readonly CircularBufferTS<(DateTime timestamp, (float health, object obj) health)> Logs_Health = new(200);
            // CPU Logs — (timestamp, cpu%)
            public readonly CircularBufferTS<(DateTime timestamp, (float cpu, object obj) cpu)> Logs_CPU_Usage = new(200);
            // Memory Logs — (timestamp, memoryUsed)
            public readonly CircularBufferTS<(DateTime timestamp, (uint mb, object obj) memoryUsed)> Logs_MemoryUsed_MB = new(200);
            // Disk Logs — (timestamp, EntityDiskFree, EntityDiskUsage)
            public readonly CircularBufferTS<(DateTime timestamp, (float disk_free, object obj) EntityDiskFree, (float disk_usage, object obj) EntityDiskUsage)> Logs_Disk_Usage = new(200);
            // Request Count Logs — (timestamp, requestCount)
            public readonly CircularBufferTS<(DateTime timestamp, (ulong requestCount, object obj) requestCount)> Logs_RequestCount = new(200);
            // Request Duration Logs — (timestamp, P0, P50, P75, P95, P100)
            public readonly CircularBufferTS<(DateTime timestamp, (uint p0, object obj) p0, (uint p50, object obj) p50, (uint p75, object obj) p75, (uint p95, object obj) p95, (uint p100, object obj) p100)> Logs_RequestDuration = new(200);
            // Response Status Logs — (timestamp, 000, 2xx, 4xx, 5xx)
            public readonly CircularBufferTS<(DateTime timestamp, (ulong count, object obj) code000, (ulong count, object obj) code2xx, (ulong count, object obj) code4xx, (ulong count, object obj) code5xx)> Logs_ResponseStatusCodes = new(200);
            // DB Query Duration Logs — (timestamp, P0, P50, P75, P95, P100)
            public readonly CircularBufferTS<(DateTime timestamp, (uint p0, object obj) p0, (uint p50, object obj) p50, (uint p75, object obj) p75, (uint p95, object obj) p95, (uint p100, object obj) p100)> Logs_DBQueryDuration = new(200);
            // Network Traffic Logs — (timestamp, NetworkTx, NetworkRx)
            public readonly CircularBufferTS<(DateTime timestamp, (ulong tx, object obj) NetworkTx, (ulong rx, object obj) NetworkRx)> Logs_Network = new(200);

            /// <summary>
            /// Gives each chart command a FlushToNewOwner callback. For a non-null chart, the
            /// callback makes one AddRange call holding the whole matching log, each entry as a
            /// timestamp boxed to object plus an array of float-and-object pairs. The array order
            /// for each metric must match the order the same metric uses in the Add calls in Reload
            /// and the tick, or replayed and live points land in different series.
            /// </summary>
            public ServiceMV()
            {
                #region Replay logged data to newly attached charts
                // e.health is already a float-and-object pair, so it goes into the array unchanged
                // as the single series.
                AddDataPoint_Health.FlushToNewOwner = (c) =>
                {
                    // A null chart is ignored, so the callback does nothing rather than throwing.
                    if (c != null)
                    {
                        // Health — replay logged points
                        c.AddRange(Logs_Health.Select((e) =>
                        {
                            return ((object)e.timestamp, new[] { e.health });
                        }).ToList());
                    }
                };
                AddDataPoint_CPU.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // CPU — replay logged points
                        c.AddRange(Logs_CPU_Usage.Select((e) =>
                        {
                            // The service log holds one CPU value per entry, so this chart gets a
                            // single series, unlike the entity's host-plus-entity pair.
                            return ((object)e.timestamp, new[] { e.cpu });
                        }).ToList());
                    }
                };
                AddDataPoint_Memory.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // Memory — replay logged points
                        c.AddRange(Logs_MemoryUsed_MB.Select((e) =>
                        {
                            // Memory is logged as uint and widened to float for the chart; the obj
                            // slot travels with it.
                            return ((object)e.timestamp, new[] {
                                    ((float)e.memoryUsed.mb, e.memoryUsed.obj),
                                });
                        }).ToList());
                    }
                };
                AddDataPoint_Disk.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // Disk — replay logged points
                        c.AddRange(Logs_Disk_Usage.Select((e) =>
                        {
                            // Free space comes first and usage second, matching the order of the
                            // disk Add calls.
                            return ((object)e.timestamp, new[] { e.EntityDiskFree, e.EntityDiskUsage });
                        }).ToList());
                    }
                };
                AddDataPoint_RequestCount.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // RequestCount — replay logged points
                        c.AddRange(Logs_RequestCount.Select((e) =>
                        {
                            // The ulong count is cast to float, which is exact only up to
                            // 16,777,216, so a count of 16,777,217 charts as 16,777,216.
                            return ((object)e.timestamp, new[] { ((float)e.requestCount.requestCount, e.requestCount.obj) });
                        }).ToList());
                    }
                };
                AddDataPoint_RequestDuration.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // RequestDuration — replay logged points
                        c.AddRange(Logs_RequestDuration.Select((e) =>
                        {
                            // Five series in fixed order P0, P50, P75, P95, P100, each widened
                            // from uint to float.
                            return (
                                (object)e.timestamp,
                                new[] { ((float)e.p0.p0, e.p0.obj), ((float)e.p50.p50, e.p50.obj), ((float)e.p75.p75, e.p75.obj), ((float)e.p95.p95, e.p95.obj), ((float)e.p100.p100, e.p100.obj) }
                            );
                        }).ToList());
                    }
                };
                AddDataPoint_ResponseStatusCodes.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // StatusCodes — replay logged points
                        c.AddRange(Logs_ResponseStatusCodes.Select((e) =>
                        {
                            // Four series in order 000, 2xx, 4xx, 5xx, each cast from ulong to
                            // float.
                            return (
                                (object)e.timestamp,
                                new[] { ((float)e.code000.count, e.code000.obj), ((float)e.code2xx.count, e.code2xx.obj), ((float)e.code4xx.count, e.code4xx.obj), ((float)e.code5xx.count, e.code5xx.obj) }
                            );
                        }).ToList());
                    }
                };
                AddDataPoint_DBQueryDuration.FlushToNewOwner = (c) =>
                    {
                        if (c != null)
                        {
                            // DBQueryDuration — replay logged points
                            c.AddRange(Logs_DBQueryDuration.Select((e) =>
                            {
                                // Same five-percentile layout as request duration, read from the
                                // DB query log.
                                return (
                                    (object)e.timestamp,
                                    new[] { ((float)e.p0.p0, e.p0.obj), ((float)e.p50.p50, e.p50.obj), ((float)e.p75.p75, e.p75.obj), ((float)e.p95.p95, e.p95.obj), ((float)e.p100.p100, e.p100.obj) }
                                );
                            }).ToList());
                        }
                    };
                AddDataPoint_Network.FlushToNewOwner = (c) =>
                {
                    if (c != null)
                    {
                        // Network — replay logged points
                        c.AddRange(Logs_Network.Select((e) =>
                        {
                            // Transmit first and receive second, both cast from ulong to float.
                            return ((object)e.timestamp, new[] { ((float)e.NetworkTx.tx, e.NetworkTx.obj), ((float)e.NetworkRx.rx, e.NetworkRx.obj) });
                        }).ToList());
                    }
                };
                #endregion
            }
        }

        #region CTOR
        /// <summary>
        /// Passes the busy page and channel to ViewModelBase, then sets the same replay callbacks
        /// as ServiceMV on the entity's chart commands. They differ only where the entity log holds
        /// two series.
        /// </summary>
        public EntityMetricsViewerViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        {
            #region Replay logged data to newly attached charts
            AddDataPoint_Health.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // Health — replay logged points
                    c.AddRange(Logs_Health.Select((e) =>
                    {
                        return ((object)e.timestamp, new[] { e.health });
                    }).ToList());
                }
            };
            AddDataPoint_CPU.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // CPU — replay logged points
                    c.AddRange(Logs_CPU_Usage.Select((e) =>
                    {
                        // Host CPU comes first and entity CPU second, the same order the tick
                        // passes to Add, so replayed and live points stay in matching series.
                        return ((object)e.timestamp, new[] { e.host_cpu_usage, e.entity_cpu_usage });
                    }).ToList());
                }
            };
            AddDataPoint_Memory.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // Memory — replay logged points
                    c.AddRange(Logs_MemoryUsed_MB.Select((e) =>
                    {
                        // Host memory then entity memory, matching the tick's Add order; both uint
                        // values are widened to float.
                        return ((object)e.timestamp, new[] {
                                ((float)e.host_memoryUsed_MB.mb, e.host_memoryUsed_MB.obj),
                                ((float)e.entity_memoryUsed_MB.mb, e.entity_memoryUsed_MB.obj),
                            });
                    }).ToList());
                }
            };
            AddDataPoint_Disk.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // Disk — replay logged points
                    c.AddRange(Logs_Disk_Usage.Select((e) =>
                    {
                        // Same free-then-usage order as the service replay and the tick's disk
                        // Add.
                        return ((object)e.timestamp, new[] { e.EntityDiskFree, e.EntityDiskUsage });
                    }).ToList());
                }
            };
            AddDataPoint_RequestCount.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // RequestCount — replay logged points
                    c.AddRange(Logs_RequestCount.Select((e) =>
                    {
                        return ((object)e.timestamp, new[] { ((float)e.RequestCount.requestCount, e.RequestCount.obj) });
                    }).ToList());
                }
            };
            AddDataPoint_RequestDuration.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // RequestDuration — replay logged points
                    c.AddRange(Logs_RequestDuration.Select((e) =>
                    {
                        return (
                            (object)e.timestamp,
                            new[] { ((float)e.p0.p0, e.p0.obj), ((float)e.p50.p50, e.p50.obj), ((float)e.p75.p75, e.p75.obj), ((float)e.p95.p95, e.p95.obj), ((float)e.p100.p100, e.p100.obj) }
                        );
                    }).ToList());
                }
            };
            AddDataPoint_ResponseStatusCodes.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // StatusCodes — replay logged points
                    c.AddRange(Logs_ResponseStatusCodes.Select((e) =>
                    {
                        return (
                            (object)e.timestamp,
                            new[] { ((float)e.code000.count, e.code000.obj), ((float)e.code2xx.count, e.code2xx.obj), ((float)e.code4xx.count, e.code4xx.obj), ((float)e.code5xx.count, e.code5xx.obj) }
                        );
                    }).ToList());
                }
            };
            AddDataPoint_DBQueryDuration.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // DBQueryDuration — replay logged points
                    c.AddRange(Logs_DBQueryDuration.Select((e) =>
                    {
                        return (
                            (object)e.timestamp,
                            new[] { ((float)e.p0.p0, e.p0.obj), ((float)e.p50.p50, e.p50.obj), ((float)e.p75.p75, e.p75.obj), ((float)e.p95.p95, e.p95.obj), ((float)e.p100.p100, e.p100.obj) }
                        );
                    }).ToList());
                }
            };
            AddDataPoint_Network.FlushToNewOwner = (c) =>
            {
                if (c != null)
                {
                    // Network — replay logged points
                    c.AddRange(Logs_Network.Select((e) =>
                    {
                        return ((object)e.timestamp, new[] { ((float)e.NetworkTx.tx, e.NetworkTx.obj), ((float)e.NetworkRx.rx, e.NetworkRx.obj) });
                    }).ToList());
                }
            };
            #endregion
        }
        #endregion

        /// <summary>
        /// Records a newly picked date range and switches between live and historical viewing. The
        /// busy-page operation wraps the change so the view shows progress and any error. No data
        /// is fetched here; loading for the new range is done by Reload.
        /// </summary>
        public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
        {
            // If the range is unchanged, the busy operation is not started at all. Nullable
            // DateTime comparison treats two nulls as equal.
            if (StartDate == start_date && EndDate == end_date) return;

            await this.StartOperation("HISTORICAL DATA", "");
            try {

                StartDate = start_date;
                EndDate = end_date;
                // Historical mode needs both ends. With only a start date, for example, the view
                // stays live and ticks keep appending, while Reload still sends that start date to
                // the server.
                IsViewingHistoricalData = start_date.HasValue && end_date.HasValue;
            }
            catch (Exception ex)
            {
                // Failures are asserted for debugging and shown to the user, not rethrown, so the
                // caller's await completes normally.
                DebugEx.Assert(ex);
                await ShowOperationError(ex.Message);
            }
            finally
            {
                // Runs even after an error, so the busy state started above is always closed.
                await this.EndOperation();
            }
        }

        /// <summary>
        /// Reloads the entity and per-service metrics from the server for the selected time span.
        /// </summary>
        public async Task Reload()
        {
            // Waits for any running tick or earlier Reload to finish. The finally below releases
            // the lock on every exit, including the early returns and any exception. Exceptions
            // are not caught here and reach the caller.
            await locker.GetLockAsync();
            try
            {
                // Asks for entity and service metrics for this one entity, with MetricsLogCount
                // 150, over StartDate to EndDate. In live mode both dates are null and are sent as
                // null.
                var response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request()
                {
                    EntityIds = [EntityId!],
                    MetricsLogCount = 150,
                    Flags = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request.eFlags.GetEntityMetrics | Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request.eFlags.GetServiceMetrics,
                    QuantumSpace = QuantumSpaceId,
                    StartDate = StartDate,
                    EndDate = EndDate,
                });

                // A failed or empty answer leaves every chart, log and service untouched, so the
                // view keeps showing the previous data.
                if (response is null || !response.IsSuccess || response.Entities is null) return;

                // Only the first entity of the response is used, as the request names a single id.
                var entity = response.Entities?.FirstOrDefault();
                // Without a metrics log the same applies and nothing is cleared.
                if (entity is null || entity.MetricsLog is null) return;

                this.HostMachine_TotalPhysicalMemory_MB = Math.Max((uint)0, entity.HostMachine_TotalPhysicalMemory_MB);

                // Charts are emptied before the logs so neither keeps points from the previous
                // range. Both are then refilled from this response only.
                AddDataPoint_Health.Clear();
                AddDataPoint_CPU.Clear();
                AddDataPoint_Memory.Clear();
                AddDataPoint_Disk.Clear();
                AddDataPoint_RequestCount.Clear();
                AddDataPoint_RequestDuration.Clear();
                AddDataPoint_ResponseStatusCodes.Clear();
                AddDataPoint_DBQueryDuration.Clear();
                AddDataPoint_Network.Clear();

                Logs_Health.Clear();
                Logs_CPU_Usage.Clear();
                Logs_MemoryUsed_MB.Clear();
                Logs_Disk_Usage.Clear();
                Logs_RequestCount.Clear();
                Logs_RequestDuration.Clear();
                Logs_ResponseStatusCodes.Clear();
                Logs_DBQueryDuration.Clear();
                Logs_Network.Clear();

                // Update health indicators
                this.IsOnline = true;
                // Reload treats the entity as online, just pinged and fully healthy. The next live
                // tick replaces all three with server values.
                this.LastPingBefore = 0;
                this.Health = 1;

                // Every service is dropped and rebuilt from this response, so services missing
                // from it disappear from the view.
                this.ServicesLookup.Clear();
                this.Services.Clear();

                // The historical chart size follows the number of log entries passed through
                // ClampFloor(10), so the historical window tracks what was loaded.
                HistoricalDataPointCount = (entity.MetricsLog.Count).ClampFloor(10);

                int _ix = 0;
                // For the entity, only the logs are filled here, never the charts directly.
                // FlushAllOwners is called on the charts, cleared above, once the loop ends.
                foreach (var metrics in entity.MetricsLog)
                {
                    var ts = metrics.Timestamp;
                    object? obj = null;

                    // obj stays null for every entry; it only fills the object slot that each
                    // logged pair carries.
                    Logs_Health.PushFront((ts, (metrics.Health, obj)));

                    Logs_CPU_Usage.PushFront((ts, (metrics.HostMachine_CPU_Usage, obj), (metrics.Entity_CPU_Usage, obj)));

                    // Both memory readings are capped at the host total just loaded. For example,
                    // with a total of 16384 and a reading of 20000, 16384 is logged.
                    var host_memoryUsed_MB = Math.Min(metrics.HostMachine_MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                    var entity_memoryUsed_MB = Math.Min(metrics.Entity_MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                    Logs_MemoryUsed_MB.PushFront((ts, (host_memoryUsed_MB, obj), (entity_memoryUsed_MB, obj)));

                    Logs_Disk_Usage.PushFront((ts, (metrics.Entity_Disk_Free, obj), (metrics.Entity_Disk_Usage, obj)));

                    // RequestCount
                    Logs_RequestCount.PushFront((ts, (metrics.RequestCount, obj)));

                    // RequestDuration
                    Logs_RequestDuration.PushFront((ts, (metrics.RequestDuration.P0, obj), (metrics.RequestDuration.P50, obj), (metrics.RequestDuration.P75, obj), (metrics.RequestDuration.P95, obj), (metrics.RequestDuration.P100, obj)));

                    // StatusCodes
                    Logs_ResponseStatusCodes.PushFront((ts, (metrics.ResponseStatusCodes_000, obj), (metrics.ResponseStatusCodes_2xx, obj), (metrics.ResponseStatusCodes_4xx, obj), (metrics.ResponseStatusCodes_5xx, obj)));

                    // DBQueryDuration
                    Logs_DBQueryDuration.PushFront((ts, (metrics.DBQueryDuration.P0, obj), (metrics.DBQueryDuration.P50, obj), (metrics.DBQueryDuration.P75, obj), (metrics.DBQueryDuration.P95, obj), (metrics.DBQueryDuration.P100, obj)));

                    // Network
                    Logs_Network.PushFront((ts, (metrics.NetworkTx, obj), (metrics.NetworkRx, obj)));

                    _ix++;
                }

                // Flush metric charts point buffers
                AddDataPoint_Health?.FlushAllOwners();
                // Called only after every log is complete, once per entity chart command.
                AddDataPoint_CPU?.FlushAllOwners();
                AddDataPoint_Memory?.FlushAllOwners();
                AddDataPoint_Disk?.FlushAllOwners();
                AddDataPoint_RequestCount?.FlushAllOwners();
                AddDataPoint_RequestDuration?.FlushAllOwners();
                AddDataPoint_ResponseStatusCodes?.FlushAllOwners();
                AddDataPoint_DBQueryDuration?.FlushAllOwners();
                AddDataPoint_Network?.FlushAllOwners();


                // The per-service rebuild runs under a lock on ServicesLookup, the same lock the
                // tick takes for its service update. No await happens inside it.
                lock (ServicesLookup)
                {
                    if (entity.Services != null)
                    {
                        foreach (var (p_name, service_data) in entity.Services)
                        {
                            if (service_data != null)
                            {
                                var name = p_name;

                                // Create MV if it doesn't exist
                                var mv = ServicesLookup.TryGetOrDefault(name, null);
                                if (mv == null)
                                {
                                    mv = new ServiceMV() { Owner = this, Name = name };

                                    // Perform first push
                                    mv.HostMachine_TotalPhysicalMemory_MB = this.HostMachine_TotalPhysicalMemory_MB;
                                    // Each service gets its own historical size from the length of
                                    // its own series, also passed through ClampFloor(10).
                                    mv.HistoricalDataPointCount = (service_data.Count).ClampFloor(10);

                                    foreach (var metrics in service_data)
                                    {
                                        var ts = metrics.Timestamp;
                                        object? obj = null;

                                        mv.Logs_Health.PushFront((ts, (metrics.Health, obj)));

                                        // CPU – entity does not report HostMachine_CPU_Usage
                                        obj = null;
                                        // Unlike the entity, each service CPU point is both added
                                        // to the chart and pushed to the log in the same pass.
                                        mv.AddDataPoint_CPU?.Add(ts, [(metrics.CPU_Usage, obj)]);

                                        mv.Logs_CPU_Usage.PushFront((ts, (metrics.CPU_Usage, obj)));

                                        // Memory
                                        obj = null;
                                        // Service memory is capped with the owner's host total,
                                        // the same cap the entity uses.
                                        var memUsed = Math.Min(metrics.MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                                        mv.AddDataPoint_Memory?.Add(ts, [((float)memUsed, obj)]);

                                        mv.Logs_MemoryUsed_MB.PushFront((ts, (memUsed, obj)));

                                        // Disk
                                        obj = null;
                                        mv.AddDataPoint_Disk?.Add(ts, [(metrics.Disk_Free, obj), (metrics.Disk_Usage, obj)]);

                                        mv.Logs_Disk_Usage.PushFront((ts, (metrics.Disk_Free, obj), (metrics.Disk_Usage, obj)));

                                        // RequestCount
                                        obj = null;
                                        mv.AddDataPoint_RequestCount?.Add(ts, [((float)metrics.RequestCount, obj)]);

                                        mv.Logs_RequestCount.PushFront((ts, (metrics.RequestCount, obj)));

                                        // RequestDuration
                                        obj = null;
                                        mv.AddDataPoint_RequestDuration.Add(ts, [((float)metrics.RequestDuration.P0, obj), ((float)metrics.RequestDuration.P50, obj), ((float)metrics.RequestDuration.P75, obj), ((float)metrics.RequestDuration.P95, obj), ((float)metrics.RequestDuration.P100, obj)]);

                                        mv.Logs_RequestDuration.PushFront((ts, (metrics.RequestDuration.P0, obj), (metrics.RequestDuration.P50, obj), (metrics.RequestDuration.P75, obj), (metrics.RequestDuration.P95, obj), (metrics.RequestDuration.P100, obj)));

                                        // StatusCodes
                                        obj = null;
                                        mv.AddDataPoint_ResponseStatusCodes.Add(ts, [((float)metrics.ResponseStatusCodes_000, obj), ((float)metrics.ResponseStatusCodes_2xx, obj), ((float)metrics.ResponseStatusCodes_4xx, obj), ((float)metrics.ResponseStatusCodes_5xx, obj)]);

                                        mv.Logs_ResponseStatusCodes.PushFront((ts, (metrics.ResponseStatusCodes_000, obj), (metrics.ResponseStatusCodes_2xx, obj), (metrics.ResponseStatusCodes_4xx, obj), (metrics.ResponseStatusCodes_5xx, obj)));

                                        // DBQueryDuration
                                        obj = null;
                                        mv.AddDataPoint_DBQueryDuration.Add(ts, [((float)metrics.DBQueryDuration.P0, obj), ((float)metrics.DBQueryDuration.P50, obj), ((float)metrics.DBQueryDuration.P75, obj), ((float)metrics.DBQueryDuration.P95, obj), ((float)metrics.DBQueryDuration.P100, obj)]);

                                        mv.Logs_DBQueryDuration.PushFront((ts, (metrics.DBQueryDuration.P0, obj), (metrics.DBQueryDuration.P50, obj), (metrics.DBQueryDuration.P75, obj), (metrics.DBQueryDuration.P95, obj), (metrics.DBQueryDuration.P100, obj)));

                                        // Network
                                        obj = null;
                                        mv.AddDataPoint_Network?.Add(ts, [((float)metrics.NetworkTx, obj), ((float)metrics.NetworkRx, obj)]);

                                        mv.Logs_Network.PushFront((ts, (metrics.NetworkTx, obj), (metrics.NetworkRx, obj)));
                                    }

                                    // Flush metric charts point buffers
                                    mv.AddDataPoint_Health?.FlushAllOwners();
                                    mv.AddDataPoint_CPU?.FlushAllOwners();
                                    mv.AddDataPoint_Memory?.FlushAllOwners();
                                    mv.AddDataPoint_Disk?.FlushAllOwners();
                                    mv.AddDataPoint_RequestCount?.FlushAllOwners();
                                    mv.AddDataPoint_RequestDuration?.FlushAllOwners();
                                    mv.AddDataPoint_ResponseStatusCodes?.FlushAllOwners();
                                    mv.AddDataPoint_DBQueryDuration?.FlushAllOwners();
                                    mv.AddDataPoint_Network?.FlushAllOwners();


                                    // Lookup and list are updated together so the tick finds this
                                    // service by name and appends to it instead of creating a
                                    // second one.
                                    ServicesLookup[name] = mv;
                                    Services.Add(mv);
                                } // /mv == null
                            } // /service_data != null
                        } // /foreach service
                    } // /entity.Services != null
                } // /lock
            }
            finally
            {
                locker.ReleaseLock();
            }
        }
        
        /// <summary>
        /// Live refresh step that fetches the latest health sample for the entity and its services
        /// and appends one point per metric. It does nothing in historical mode or while a previous
        /// tick is still running. Errors are asserted and swallowed, so a failed poll just skips
        /// one update.
        /// </summary>
        public async Task reloadEntitiesTimer_TickAsync()
        {
            // Checked before taking the lock so an overlapping tick, or one in historical mode,
            // leaves at once.
            if (_entitiesRefreshing || IsViewingHistoricalData) return;

            // Raised before awaiting the lock, so a tick arriving while this one waits for a
            // running Reload also returns at once.
            _entitiesRefreshing = true;
            await locker.GetLockAsync();
            try
            {
                // The mode may have switched while this tick waited for the lock, for example
                // during a Reload, so it is checked again.
                if (IsViewingHistoricalData) return;

                // Requests only the latest health sample with service metrics for this entity.
                // Unlike Reload, no date range or log count is sent.
                var response = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.Response>(new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.Request()
                {
                    EntityIds = [EntityId!],
                    Flags = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.Request.eFlags.GetServiceMetrics,
                    QuantumSpace = QuantumSpaceId
                });

                // A failed poll changes nothing; finally still clears the guard and releases the
                // lock.
                if (response is null || !response.IsSuccess || response.Entities is null) return;

                var entity = response.Entities?.FirstOrDefault();
                if (entity is null) return;

                // Online state comes from the IsOnline bit of the descriptor's flags.
                this.IsOnline = entity.Flags.HasFlag(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth.EntityDescriptor.eFlags.IsOnline);
                this.LastPingBefore = entity.LastPingBefore;

                // Health is updated on every tick, even when no new sample follows, and the health
                // chart code below reads this property.
                this.Health = entity.Health;

                // Entity points are added only for a new server timestamp, so repeated polls of
                // the same sample add no duplicate. For example, two ticks both reporting
                // timestamp T add one point, and a third reporting a later T2 adds the next.
                if (this.LastMetricsTimestamp != entity.MetricsTimestamp)
                {
                    this.LastMetricsTimestamp = entity.MetricsTimestamp;
                    var ts = entity.MetricsTimestamp;
                    object? obj = null;

                    // Each metric is given to its chart and pushed to its log with the same
                    // values, so the log matches what the chart received.
                    AddDataPoint_Health.Add(ts, [(Health, obj)]);
                    Logs_Health.PushFront((ts, (Health, obj)));

                    obj = null;
                    // Host CPU first and entity CPU second, matching the replay order set in the
                    // constructor.
                    AddDataPoint_CPU.Add(ts, [(entity.HostMachine_CPU_Usage, obj), (entity.CPU_Usage, obj)]);
                    Logs_CPU_Usage.PushFront((ts, ((float)entity.HostMachine_CPU_Usage, obj), ((float)entity.CPU_Usage, obj)));

                    obj = null;
                    // Both memory values use the total loaded by the last Reload. The casts below
                    // store the capped values as uint in the log.
                    var memUsed = Math.Min(entity.MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                    var hostMemUsed = Math.Min(entity.HostMachine_MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                    AddDataPoint_Memory.Add(ts, [((float)hostMemUsed, obj), ((float)memUsed, obj)]);
                    Logs_MemoryUsed_MB.PushFront((ts, ((uint)hostMemUsed, obj), ((uint)memUsed, obj)));

                    obj = null;
                    // Free then usage, the same order the disk replay uses.
                    AddDataPoint_Disk?.Add(ts, [(entity.Disk_Free, obj), (entity.Disk_Usage, obj)]);
                    Logs_Disk_Usage.PushFront((ts, ((float)entity.Disk_Free, obj), ((float)entity.Disk_Usage, obj)));

                    obj = null;
                    AddDataPoint_RequestCount.Add(ts, [((float)entity.RequestCount, obj)]);
                    // The chart takes the count as float while the log keeps it as ulong, so
                    // logged counts stay exact above float's 16,777,216 limit.
                    Logs_RequestCount.PushFront((ts, ((ulong)entity.RequestCount, obj)));

                    obj = null;
                    AddDataPoint_RequestDuration.Add(ts, [((float)entity.RequestDuration.P0, obj), ((float)entity.RequestDuration.P50, obj), ((float)entity.RequestDuration.P75, obj), ((float)entity.RequestDuration.P95, obj), ((float)entity.RequestDuration.P100, obj)]);
                    // Durations are cast to uint for the log, while the chart gets the same values
                    // as float.
                    Logs_RequestDuration.PushFront((ts, ((uint)entity.RequestDuration.P0, obj), ((uint)entity.RequestDuration.P50, obj), ((uint)entity.RequestDuration.P75, obj), ((uint)entity.RequestDuration.P95, obj), ((uint)entity.RequestDuration.P100, obj)));

                    obj = null;
                    AddDataPoint_ResponseStatusCodes.Add(ts, [((float)entity.ResponseStatusCodes_000, obj), ((float)entity.ResponseStatusCodes_2xx, obj), ((float)entity.ResponseStatusCodes_4xx, obj), ((float)entity.ResponseStatusCodes_5xx, obj)]);
                    Logs_ResponseStatusCodes.PushFront((ts, ((ulong)entity.ResponseStatusCodes_000, obj), ((ulong)entity.ResponseStatusCodes_2xx, obj), ((ulong)entity.ResponseStatusCodes_4xx, obj), ((ulong)entity.ResponseStatusCodes_5xx, obj)));

                    obj = null;
                    AddDataPoint_DBQueryDuration.Add(ts, [((float)entity.DBQueryDuration.P0, obj), ((float)entity.DBQueryDuration.P50, obj), ((float)entity.DBQueryDuration.P75, obj), ((float)entity.DBQueryDuration.P95, obj), ((float)entity.DBQueryDuration.P100, obj)]);
                    Logs_DBQueryDuration.PushFront((ts, ((uint)entity.DBQueryDuration.P0, obj), ((uint)entity.DBQueryDuration.P50, obj), ((uint)entity.DBQueryDuration.P75, obj), ((uint)entity.DBQueryDuration.P95, obj), ((uint)entity.DBQueryDuration.P100, obj)));

                    obj = null;
                    AddDataPoint_Network.Add(ts, [((float)entity.NetworkTx, obj), ((float)entity.NetworkRx, obj)]);
                    Logs_Network.PushFront((ts, ((ulong)entity.NetworkTx, obj), ((ulong)entity.NetworkRx, obj)));
                }

                // Service updates run under the lock on ServicesLookup, which is shared with
                // Reload's rebuild.
                lock (ServicesLookup)
                {
                    if (entity.Services != null)
                    {
                        // Null service entries are skipped. Every other service gets one new point
                        // per tick, with no timestamp check like the entity's.
                        foreach (var (name, stub) in entity.Services)
                        {
                            if (stub != null)
                            {
                                bool mv_newly_created = false;

                                // Create MV if it doesn't exist
                                var mv = ServicesLookup.TryGetOrDefault(name, null);
                                // A second lookup runs only when the first found nothing, and a
                                // new view model is created only when both miss.
                                if (mv == null && !ServicesLookup.TryGetValue(name, out mv))
                                {
                                    mv = new ServiceMV() { Owner = this, Name = name };
                                    mv_newly_created = true;
                                }

                                // Update metrics
                                mv.Health = stub.Health;

                                // Refreshed on every tick, so a newly created service also gets
                                // the host total from the last Reload.
                                mv.HostMachine_TotalPhysicalMemory_MB = this.HostMachine_TotalPhysicalMemory_MB;

                                {
                                    // Service points use the service's own timestamp, not the
                                    // entity's MetricsTimestamp.
                                    var ts = stub.Timestamp;
                                    object? obj = null;

                                    mv.AddDataPoint_Health?.Add(ts, [(stub.Health, obj)]);

                                    mv.Logs_Health.PushFront((ts, (stub.Health, obj)));

                                    // CPU – entity does not report HostMachine_CPU_Usage
                                    obj = null;
                                    mv.AddDataPoint_CPU?.Add(ts, [(stub.CPU_Usage, obj)]);

                                    mv.Logs_CPU_Usage.PushFront((ts, (stub.CPU_Usage, obj)));

                                    // Memory
                                    obj = null;
                                    // Capped with the owner's host total, like every other memory
                                    // reading.
                                    var memUsed = Math.Min(stub.MemoryUsed_MB, HostMachine_TotalPhysicalMemory_MB);
                                    mv.AddDataPoint_Memory?.Add(ts, [((float)memUsed, obj)]);

                                    mv.Logs_MemoryUsed_MB.PushFront((ts, (memUsed, obj)));

                                    // Disk
                                    obj = null;
                                    mv.AddDataPoint_Disk?.Add(ts, [(stub.Disk_Free, obj), (stub.Disk_Usage, obj)]);

                                    mv.Logs_Disk_Usage.PushFront((ts, (stub.Disk_Free, obj), (stub.Disk_Usage, obj)));

                                    // RequestCount
                                    obj = null;
                                    mv.AddDataPoint_RequestCount?.Add(ts, [((float)stub.RequestCount, obj)]);

                                    mv.Logs_RequestCount.PushFront((ts, ((ulong)stub.RequestCount, obj)));

                                    // RequestDuration
                                    obj = null;
                                    mv.AddDataPoint_RequestDuration.Add(ts, [((float)stub.RequestDuration.P0, obj), ((float)stub.RequestDuration.P50, obj), ((float)stub.RequestDuration.P75, obj), ((float)stub.RequestDuration.P95, obj), ((float)stub.RequestDuration.P100, obj)]);

                                    mv.Logs_RequestDuration.PushFront((ts, (stub.RequestDuration.P0, obj), (stub.RequestDuration.P50, obj), (stub.RequestDuration.P75, obj), (stub.RequestDuration.P95, obj), (stub.RequestDuration.P100, obj)));

                                    // StatusCodes
                                    obj = null;
                                    mv.AddDataPoint_ResponseStatusCodes.Add(ts, [((float)stub.ResponseStatusCodes_000, obj), ((float)stub.ResponseStatusCodes_2xx, obj), ((float)stub.ResponseStatusCodes_4xx, obj), ((float)stub.ResponseStatusCodes_5xx, obj)]);

                                    mv.Logs_ResponseStatusCodes.PushFront((ts, ((ulong)stub.ResponseStatusCodes_000, obj), ((ulong)stub.ResponseStatusCodes_2xx, obj), ((ulong)stub.ResponseStatusCodes_4xx, obj), ((ulong)stub.ResponseStatusCodes_5xx, obj)));

                                    // DBQueryDuration
                                    obj = null;
                                    mv.AddDataPoint_DBQueryDuration.Add(ts, [((float)stub.DBQueryDuration.P0, obj), ((float)stub.DBQueryDuration.P50, obj), ((float)stub.DBQueryDuration.P75, obj), ((float)stub.DBQueryDuration.P95, obj), ((float)stub.DBQueryDuration.P100, obj)]);

                                    mv.Logs_DBQueryDuration.PushFront((ts, (stub.DBQueryDuration.P0, obj), (stub.DBQueryDuration.P50, obj), (stub.DBQueryDuration.P75, obj), (stub.DBQueryDuration.P95, obj), (stub.DBQueryDuration.P100, obj)));

                                    // Network
                                    obj = null;
                                    mv.AddDataPoint_Network?.Add(ts, [((float)stub.NetworkTx, obj), ((float)stub.NetworkRx, obj)]);

                                    mv.Logs_Network.PushFront((ts, ((ulong)stub.NetworkTx, obj), ((ulong)stub.NetworkRx, obj)));

                                    // A new service joins the lookup and bound list only after its
                                    // first point, so it never appears empty. Later ticks then
                                    // find it by name.
                                    if (mv_newly_created)
                                    {
                                        ServicesLookup[name] = mv;
                                        Services.Add(mv);
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are asserted and swallowed, so the awaiting caller sees no exception and
                // the next tick tries again.
                DebugEx.Assert(ex);
            }
            finally
            {
                // The guard is cleared before the lock is released, so the next tick can start as
                // soon as this one ends.
                _entitiesRefreshing = false;
                locker.ReleaseLock();
            }
        }
    }
