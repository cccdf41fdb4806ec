/*
 * View model for an app-cache dashboard page. It fetches caches over the channel, either for the
 * shared scope or for one service, and keeps them in a filterable list plus an id lookup. It also
 * feeds read/write metrics into per-cache buffers and chart commands. LoadAsync fills Caches,
 * CacheLookup and Services and asks for 160 metric samples per cache. The timer tick then asks for
 * one sample and only updates caches already in CacheLookup. Delete asks the user to confirm,
 * sends the request by cache id and removes the cache from both collections.
 */
using Welbelio.GUI.LineChart;
using AppCachesDelete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.Delete;
using AppCachesList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppCaches
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// An expression-bodied property, so the filter runs again on every read.
        /// </summary>
        public List<Cache> Caches_Filtered => Caches.GetFiltered();
        public VFFilteredList<Cache> Caches { get; set; } = new VFFilteredList<Cache>();
        /// <summary>
        /// Keyed by Id. The metrics tick uses it to find entries, so it must stay in step with
        /// Caches: LoadAsync writes each entry by id and delete removes it.
        /// </summary>
        public readonly Dictionary<long, Cache> CacheLookup = new Dictionary<long, Cache>();
        public List<ServiceInfo> Services { get; set; } = new List<ServiceInfo>();

        /// <summary>
        /// A sentinel that is compared by reference. Selecting it means the shared scope, and it
        /// carries no Name.
        /// </summary>
        private static readonly ServiceInfo QSpaceSharedScopeServiceEntry = new ServiceInfo { Label = "** Quantum Space shared caches **"};

        public ServiceInfo SelectedService
        {
            get { return _SelectedService; }
            set { _SelectedService = value; }
        }
        /// <summary>
        /// Starts on the sentinel, so the first load asks for shared caches unless ServiceName is
        /// set.
        /// </summary>
        private ServiceInfo _SelectedService = QSpaceSharedScopeServiceEntry;
        /// <summary>
        /// When this is non-null, it overrides SelectedService in both LoadAsync and the metrics
        /// tick.
        /// </summary>
        public string? ServiceName { get; set; }


        public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        {
            // Blank filter text matches every cache. Otherwise a cache matches only if its Name
            // contains the text, and a null Name never matches. FilterText is read at evaluation
            // time, so changing it has no effect until ReApplyFilter runs.
            Caches.Filter = _entry =>
            {
                var text = FilterText;
                if (string.IsNullOrWhiteSpace(text))
                    return true;

                return _entry.Name?.ContainsInvariant(text) ?? false;
            };
        }

        public string? FilterText { get; private set; }
        public void ReApplyFilter()
        {
            Caches.ReApplyFilter();
        }
        public void ReApplyFilter(string? text)
        {
            FilterText = text;
            ReApplyFilter();
        }

        public int DataPointCount => 80;
        /// <summary>
        /// Used as the number of metric samples requested per cache on a full load.
        /// </summary>
        public int DataPointCount2 => 160;

        //----------------------------------------------------------------

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class Cache
        {
            public long Id { get; set; }
            public string? Name { get; set; }
            public string? Description { get; set; }
            public bool IsEnabled { get; set; } = true;
            public GlowAppScope Scope { get; set; }

            /// <summary>
            /// Each command gets a flush delegate in the constructor that copies its matching
            /// buffered log.
            /// </summary>
            public AddDataPointCommand AddDataPoint_ReadWriteCount { get; } = new ();
            public AddDataPointCommand AddDataPoint_DataReadWrite { get; } = new ();

            /// <summary>
            /// Both logs have capacity 200. Each entry holds a timestamp, a write value with color
            /// and a read value with color. This class always stores a null color.
            /// </summary>
            public readonly CircularBufferTS<(DateTime time, (ulong value, object? color) write, (ulong value, object? color) read)> Logs_ReadWriteCount = new (200);
            public readonly CircularBufferTS<(DateTime time, (ulong value, object? color) write, (ulong value, object? color) read)> Logs_DataReadWrite = new (200);
            public DateTime LastMetricsTimestamp { get; set; }

            public Cache()
            {
                // Converts each log entry to (object time, [write, read]) with the ulong values
                // cast to float. A null target collection is skipped.
                AddDataPoint_ReadWriteCount.FlushToNewOwner = c =>
                {
                    c?.AddRange(Logs_ReadWriteCount.Select(e => ((object)e.time, new[] { ((float)e.write.value, e.write.color), ((float)e.read.value, e.read.color) })).ToList());
                };

                AddDataPoint_DataReadWrite.FlushToNewOwner = c =>
                {
                    c?.AddRange(Logs_DataReadWrite.Select(e => ((object)e.time, new[] { ((float)e.write.value, e.write.color), ((float)e.read.value, e.read.color) })).ToList());
                };
            }

            public override string ToString()
            {
                return Name!;
            }
        }

        //----------------------------------------------------------------

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceInfo
        {
            public string? Name { get; set; }
            public string? Label { get; set; }
        }

        //----------------------------------------------------------------

        public async Task LoadAsync(CancellationToken cancellationToken = default)
        {
            // ServiceName wins. Otherwise a null or sentinel selection gives null, meaning shared
            // scope. Example: with ServiceName null and SelectedService.Name "orders", the request
            // uses Service scope with ForService "orders".
            var svcName = ServiceName ?? (SelectedService == null || SelectedService == QSpaceSharedScopeServiceEntry ? null : SelectedService.Name);
            AppCachesList.Request req = new()
            {
                Scope = svcName == null ? GlowAppScope.Shared : GlowAppScope.Service,
                ForService = svcName,
                GetServicesWithCaches = true,
                MetricsSamples = DataPointCount2,
            };

            var res = await Channel.SendRequestAsync<AppCachesList.Response>(req, cancellationToken: cancellationToken);
            // On failure the error is shown and the existing Caches and Services are left
            // untouched, because clearing only happens after this check.
            if (res is null || res.IsSuccess == false)
            {
                await ShowOperationError("Could not get caches" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                return;
            }

            Caches.Clear();

            if (res.Caches != null)
            {
                foreach (var c in res.Caches)
                {
                    var entry = new Cache
                    {
                        Id = c.Id,
                        Name = c.Name,
                        Scope = c.Scope,
                        Description = c.Description,
                    };

                    if (c.MetricsLog != null)
                    {
                        foreach (var m in c.MetricsLog)
                        {
                            // Keeps the newest timestamp seen, so the tick can skip a sample that
                            // was already recorded.
                            if (m.Timestamp > entry.LastMetricsTimestamp)
                                entry.LastMetricsTimestamp = m.Timestamp;
                            // Both logs receive the same timestamp, so the two charts stay
                            // aligned.
                            entry.Logs_ReadWriteCount.PushFront((m.Timestamp, (m.Writes, null), (m.Reads, null)));
                            entry.Logs_DataReadWrite.PushFront((m.Timestamp, (m.DataWrite, null), (m.DataRead, null)));
                        }
                    }

                    Caches.Add(entry);
                    CacheLookup[entry.Id] = entry;
                }
            }

            Services.Clear();
            // The sentinel is always first, so the shared scope stays selectable even when no
            // service has caches.
            Services.Add(QSpaceSharedScopeServiceEntry);
            if (res.Services != null)
            {
                foreach (var s in res.Services)
                {
                    Services.Add(new ServiceInfo { Name = s.Name, Label = s.Name });
                }
            }
        }

        private volatile bool _metricsRefreshing;

        public async Task metricsUpdateTimer_TickAsync()
        {
            // A tick that arrives while the previous one is still awaiting its response returns at
            // once instead of overlapping.
            if (_metricsRefreshing) return;
            _metricsRefreshing = true;

            try
            {
                var svcName = ServiceName ?? (SelectedService == null || SelectedService == QSpaceSharedScopeServiceEntry ? null : SelectedService.Name);
                AppCachesList.Request req = new()
                {
                    Scope = svcName == null ? GlowAppScope.Shared : GlowAppScope.Service,
                    ForService = svcName,
                    GetServicesWithCaches = false,
                    MetricsSamples = 1,
                };

                // Sent without a cancellation token, so it is not tied to the busy page.
                var res = await Channel.SendRequestAsync<AppCachesList.Response>(req);
                if (res is null || res.IsSuccess == false)
                    return;

                foreach (var c in res.Caches)
                {
                    var enrty = CacheLookup.TryGetOrDefault(c.Id);
                    if (enrty == null)
                        continue;

                    // Only the first sample is used, matching MetricsSamples = 1. Caches with no
                    // sample are skipped.
                    var sample = c.MetricsLog?.TryGetOrDefault(0);
                    if (sample == null)
                        continue;
                    var m = sample.Value;

                    // An equal timestamp means this sample is already in the logs. For example,
                    // two ticks that both receive the 12:00:05 sample add it only once.
                    if (enrty.LastMetricsTimestamp == m.Timestamp)
                        continue;

                    enrty.LastMetricsTimestamp = m.Timestamp;

                    var time = m.Timestamp;
                    object? color = null;

                    // Each point goes both to the live chart command and to the log. A later flush
                    // to a new chart owner then includes it.
                    enrty.AddDataPoint_ReadWriteCount?.Add(time, [(m.Writes, color), (m.Reads, color)]);
                    enrty.Logs_ReadWriteCount.PushFront((time, (m.Writes, color), (m.Reads, color)));

                    enrty.AddDataPoint_DataReadWrite?.Add(time, [(m.DataWrite, color), (m.DataRead, color)]);
                    enrty.Logs_DataReadWrite.PushFront((time, (m.DataWrite, color), (m.DataRead, color)));
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed after the debug assert. The finally block clears the flag
                // so the next tick can run.
                DebugEx.Assert(ex);
            }
            finally
            {
                _metricsRefreshing = false;
            }
        }

        //----------------------------------------------------------------

        private const string msgBoxTitle = "App Cache";

        public async Task btn_Delete_Click(Cache cache, bool enable)
        {
            await StartOperation("APP CACHE", "");
            // Assigned to BusyCancellationTokenSource so the busy page can cancel the delete
            // request. It is disposed when the method exits.
            using var cts = BusyCancellationTokenSource = new CancellationTokenSource();

            try
            {
                Exception? operationEx = null;
                try
                {
                    var res1 = await ShowOperationOkCancel("Are you sure you want to DELETE cache " + cache.Name + "?", OperationIcons.Delete, "Cancel", "DELETE!");
                    // Returning here still passes through the outer finally, so EndOperation
                    // always runs.
                    if (res1 == false) return;

                    BusyStatusMsg = "Deleting cache " + cache.Name + " ...";
                    BusyOperationIcon = OperationIcons.Loading;

                    var req = new AppCachesDelete.Request
                    {
                        CacheId = cache.Id,
                    };
                    var res = await Channel.SendRequestAsync<AppCachesDelete.Response>(req, cancellationToken: cts.Token);
                    if (res is null || res.IsSuccess == false)
                    {
                        await ShowOperationError("Could not delete cache" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                        return;
                    }

                    // The cache is removed from the list and the lookup only after the server
                    // reports success. This keeps later metric ticks from updating a cache that no
                    // longer exists.
                    Caches.Remove(cache);
                    CacheLookup.Remove(cache.Id);

                    await ShowOperationSuccess("Cache '" + cache.Name + "' has been deleted successfully!");
                }
                catch (Exception ex) { operationEx = ex; }

                // An exception from the inner block is shown as an error message before
                // EndOperation runs in the finally.
                if (operationEx != null)
                {
                    await ShowOperationError(operationEx.Message);
                }
            }
            finally
            {
                await EndOperation();
            }
        }
    }
}
