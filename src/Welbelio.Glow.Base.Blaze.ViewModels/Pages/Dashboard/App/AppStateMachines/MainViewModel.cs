/*
 * Lists fsm buckets for either the shared quantum space scope or one chosen service, keeps two
 * metric histories per bucket for line charts, and deletes buckets singly or by the current
 * filter. LoadAsync fetches the buckets with up to 160 samples each, plus the service list, and
 * rebuilds Buckets, BucketLookup and Services. metricsUpdateTimer_TickAsync then asks for one
 * sample per bucket and appends it when its timestamp is new. It finds buckets only through
 * BucketLookup, so LoadAsync must run first. Both delete handlers confirm with the user, run
 * between StartOperation and EndOperation, and remove the deleted buckets from Buckets and
 * BucketLookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow;
using Welbelio.Glow.API;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines;
using Welbelio.GUI.LineChart;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using Welbelio.Glow.SDK;
using Welbelio.GUI;
using Welbelio.VFSharp;
using ListRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List.Request;
using ListResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List.Response;
using DeleteRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Request;
using DeleteResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Delete.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {
        private const string msgBoxTitle = "App State Machines";

        #region HM Stuff

        public List<Bucket> Buckets_Filtered => Buckets.GetFiltered();

        public List<ServiceInfo> Services { get; set; } = new List<ServiceInfo>();

        /// <summary>
        /// Sentinel entry for the shared scope, compared by reference. Selecting it makes the
        /// resolved service name null, which selects GlowAppScope.QSpaceShared. LoadAsync re-adds
        /// this same instance, so the comparison keeps working after a reload.
        /// </summary>
        private static readonly ServiceInfo QSpaceSharedScopeServiceEntry = new ServiceInfo() { Label = "** Quantum Space shared fsm buckets **" };

		/// <summary>
		/// Starts on the sentinel, so a first load with no ServiceName set requests the shared
		/// scope.
		/// </summary>
		private ServiceInfo _SelectedService = QSpaceSharedScopeServiceEntry;

        public ServiceInfo SelectedService
        {
            get => _SelectedService;
            set
            {
                _SelectedService = value;
			}
        }

        /// <summary>
        /// When non-null, this takes precedence over SelectedService in both LoadAsync and the
        /// polling tick.
        /// </summary>
        public string? ServiceName { get; set; }

		public VFFilteredList<Bucket> Buckets { get; set; } = new();
        /// <summary>
        /// Maps bucket Id to bucket for the polling tick. LoadAsync writes each bucket under its
        /// Id, replacing any earlier entry, and the delete handlers remove entries by Id.
        /// </summary>
        public readonly Dictionary<long, Bucket> BucketLookup = new Dictionary<long, Bucket>();

        public string? FilterText { get; private set; }

        public int DataPointCount => 80;
        public int DataPointCount2 => 160;

        public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        {
            // A null, empty or whitespace filter accepts every bucket. Otherwise a bucket is kept
            // only when its Name contains the filter text, so buckets with a null Name are hidden
            // while a filter is active.
            Buckets.Filter = _entry =>
            {
                string? filter = FilterText;
                if (string.IsNullOrWhiteSpace(filter))
                    return true;

                if (_entry.Name is not null && _entry.Name.ContainsInvariant(filter))
                    return true;

                return false;
            };
        }

        public void ReApplyFilter()
        {
            this.Buckets.ReApplyFilter();
        }
        /// <summary>
        /// Stores the text first, because the filter lambda reads FilterText each time it runs.
        /// </summary>
        public void ReApplyFilter(string text)
        {
            FilterText = text;
            ReApplyFilter();
        }

        public async Task LoadAsync(CancellationToken cancellationToken = default)
        {
			// The service name is resolved the same way in the polling tick: an explicit
			// ServiceName wins, then the selected entry, with the sentinel mapping to null.
			string? servicename = ServiceName;
			if (servicename == null && SelectedService is not null)
				servicename = SelectedService == QSpaceSharedScopeServiceEntry ? null : SelectedService.Name;

			// A null service name sends the shared scope with no ForService. A name sends the
			// private scope for that service. The available services are requested so the Services
			// list can be rebuilt.
			ListRequest qSpaceRequest = new ListRequest()
			{
                Scope = servicename is null ? GlowAppScope.QSpaceShared : GlowAppScope.GlowServicePrivate,
                ForService = servicename,
                GetAvailableServices = true,
                MetricsSamples = this.DataPointCount2
            };
            var qSpaceResponse = await Channel.SendRequestAsync<ListResponse>(qSpaceRequest, cancellationToken: cancellationToken);

            // On failure, the error is shown and the method returns before anything is cleared, so
            // the previous buckets and services stay on screen.
            if (qSpaceResponse is null || qSpaceResponse.IsSuccess == false)
            {
                await ShowOperationError("Could not get fsm buckets" +
                                        Environment.NewLine + qSpaceResponse?.Message?.WrapWithParenthesis());
                return;
            }

            Buckets.Clear();
            if (qSpaceResponse.Queues is not null)
            {
                foreach (var q in qSpaceResponse.Queues)
                {
                    //Buckets
                    var bucket = new Bucket()
                    {
                        Id = q.Id,
                        Name = q.Name,
                        DisplayName = q.DisplayName,
                        Scope = q.Scope,
                        Description = q.Description,
                        IsPaused = q.IsPaused,
                        IsEnabled = q.IsEnabled
                    };

                    //load logs

                    if (q.MetricsLog is not null)
					{
						// Each log entry adds one point to each of the two histories.
						// LastMetricsTimestamp ends at the largest timestamp seen, which the
						// polling tick compares against to spot a new sample.
						var ctx = q.MetricsLog;
						foreach (var entry in ctx)
						{
                            if (entry.Timestamp > bucket.LastMetricsTimestamp)
                                bucket.LastMetricsTimestamp = entry.Timestamp;
                            // Points carry no label. The same null is used for both values of
                            // every point.
                            object? datapointLabelFormatConverterParameter = null;
                            {
                                var timestamp = entry.Timestamp;

								// Enqueue count is the first series and dequeue count the second.
								// PushFront is called in the order the response lists the entries.
								bucket.Logs_EnqueueDequeueCount.PushFront((
                                    timestamp,
                                    (entry.Enqueues, datapointLabelFormatConverterParameter),
                                    (entry.Dequeues, datapointLabelFormatConverterParameter)));
                            }
                            {
                                var timestamp = entry.Timestamp;

								// Data written is the first series and data read the second, the
								// same order used in the polling tick.
								bucket.Logs_DataReadWrite.PushFront((
                                    timestamp,
                                    (entry.DataWrite, datapointLabelFormatConverterParameter),
                                    (entry.DataRead, datapointLabelFormatConverterParameter)));
                            }
                        }

                    }

                    Buckets.Add(bucket);
                    BucketLookup[bucket.Id] = bucket;
                }
            }

            // The sentinel always comes first, then one entry per returned service, using its name
            // as both Name and Label.
            Services.Clear();
            Services.Add(QSpaceSharedScopeServiceEntry); //add the fake service entry for qspace shared fsm buckets
			if (qSpaceResponse.Services is not null)
            {
                foreach (var svc in qSpaceResponse.Services)
                {
					Services.Add(new ServiceInfo() { Name = svc.Name, Label = svc.Name});
				}
            }
        }

        /// <summary>
        /// Deletes only the buckets that pass the current filter, not every bucket in the source
        /// list. For example, with filter "ord" only the buckets whose names contain "ord" are sent
        /// for deletion.
        /// </summary>
        public async Task btn_DeleteAll_Click()
        {

            CancellationTokenSource? cts;
            await StartOperation(msgBoxTitle);
            // The same source is published as BusyCancellationTokenSource, and its token is passed
            // to the delete request.
            BusyCancellationTokenSource = cts = new CancellationTokenSource();
            try
            {
                string btnOK = "DELETE!";
                string btnCancel = "Cancel";
                string sayFirst = "Are you sure you want to DELETE ALL fsm buckets?";
                // The cancel label is passed before the OK label. Deletion proceeds only when the
                // call returns true.
                if (await ShowOperationOkCancel(sayFirst, Welbelio.OperationIcons.Abort, btnCancel, btnOK))
                {
                    BusyStatusMsg = "Deleting fsm bucket ...";
                    BusyOperationIcon = Welbelio.OperationIcons.Delete;
                    // Snapshots the filtered buckets so the same set is used for the request Ids
                    // and for the local removal afterwards.
                    var buckets = this.Buckets.GetFiltered().ToList(); //force enumeration

                    // All Ids go in one request. Local removal happens only when the whole request
                    // reports success.
                    DeleteRequest qSpaceRequest = new DeleteRequest()
                    {
                        BucketIds = buckets.Select(q => q.Id).ToArray()
                    };
                    var qSpaceResponse = await Channel.SendRequestAsync<DeleteResponse>(qSpaceRequest, cancellationToken: cts.Token);
                    if (qSpaceResponse is null || qSpaceResponse.IsSuccess == false)
                    {
                        await ShowOperationError("Could not delete fsm bucket" +
                                                 Environment.NewLine + qSpaceResponse?.Message?.WrapWithParenthesis());
                    }
                    else
                    {
                        //delete from local buckets
                        Buckets.RemoveFromSource(buckets);
                        // BucketLookup is updated separately from Buckets, so the polling tick no
                        // longer finds the deleted Ids.
                        foreach (var bkt in buckets)
						  this.BucketLookup.Remove(bkt.Id);

						await ShowOperationSuccess("fsm bucket have been deleted successfully!");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from cancellation of the request, is reported
                // through the operation error dialog.
                await ShowOperationError(ex.Message);
            }
            finally
            {
                // Runs on success, failure, decline or exception. It disposes the source and
                // always calls EndOperation to pair with StartOperation.
                if (cts is not null)
                    cts.Dispose();
                cts = null;
                await EndOperation();
            }
        }
        /// <summary>
        /// Same flow as the delete-all handler, but it sends the single BucketId and removes only
        /// this bucket.
        /// </summary>
        public async Task btn_Delete_Click(Bucket queue)
        {

            CancellationTokenSource? cts;
            await StartOperation(msgBoxTitle);
            BusyCancellationTokenSource = cts = new CancellationTokenSource();
            try
            {
                string btnOK = "DELETE!";
                string btnCancel = "Cancel";
                string sayFirst = "Are you sure you want to DELETE fsm bucket " + queue.Name + "?";
                if (await ShowOperationOkCancel(sayFirst, Welbelio.OperationIcons.Abort, btnCancel, btnOK))
                {
                    BusyStatusMsg = "Deleting fsm bucket " + queue.Name + " ...";
                    BusyOperationIcon = Welbelio.OperationIcons.Delete;

                    DeleteRequest qSpaceRequest = new DeleteRequest()
                    {
                        BucketId = queue.Id
                    };
                    var qSpaceResponse = await Channel.SendRequestAsync<DeleteResponse>(qSpaceRequest, cancellationToken: cts.Token);
                    if (qSpaceResponse is null || qSpaceResponse.IsSuccess == false)
                    {
                        await ShowOperationError("Could not delete fsm bucket" +
                                                 Environment.NewLine + qSpaceResponse?.Message?.WrapWithParenthesis());
                    }
                    else
                    {
                        //delete from local buckets
                        this.Buckets.Remove(queue);
						// Removed from the lookup as well, so later polling ticks skip this Id.
						this.BucketLookup.Remove(queue.Id);

						await ShowOperationSuccess("fsm bucket '" + queue.Name + "' has been deleted successfully!");
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex.Message);
            }
            finally
            {
                if (cts is not null)
                    cts.Dispose();
                cts = null;
                await EndOperation();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class Bucket
        {
            public long Id { get; set; }
            public string? Name { get; set; }

            public string? DisplayName { get; set; }
            public string? Description { get; set; }

            public GlowAppScope Scope { get; set; }
            public bool IsEnabled { get; set; } = true;

            public bool IsPaused { get; set; }

            public DateTime LastMetricsTimestamp { get; set; }

            /// <summary>
            /// Chart commands for live points. Newly polled samples are added here and also pushed
            /// to the matching buffer, so a chart attached later can be filled from that buffer.
            /// </summary>
            public AddDataPointCommand AddDataPoint_EnqueueDequeueCount { get; } = new();   //Combined
            public AddDataPointCommand AddDataPoint_DataReadWrite { get; } = new();   //Combined
            /// <summary>
            /// Each entry holds a timestamp and two (value, label) pairs, both buffers being
            /// constructed with 200. This one holds enqueues then dequeues, and the next holds data
            /// written then data read.
            /// </summary>
            public readonly CircularBufferTS<(DateTime timestamp, (ulong SampleValue, object? label) SampleValue1, (ulong SampleValue, object? label) SampleValue2)> Logs_EnqueueDequeueCount = new(200);
            public readonly CircularBufferTS<(DateTime timestamp, (ulong SampleValue, object? label) SampleValue1, (ulong SampleValue, object? label) SampleValue2)> Logs_DataReadWrite = new(200);
            /// <summary>
            /// Binds each command's FlushToNewOwner. It converts the stored history into (boxed
            /// timestamp, two-element value array) pairs and passes them to the chart's AddRange in
            /// one call. A null chart does nothing.
            /// </summary>
            public Bucket()
            {
                //bind the command
                AddDataPoint_EnqueueDequeueCount.FlushToNewOwner = (ILineChart? c) =>
                {
                    c?.AddRange(Logs_EnqueueDequeueCount
                        .Select((e) => (
                                (object)e.timestamp,
                                new (float, object?)[]
                                {
                                    (e.Item2.SampleValue, e.Item2.label),
                                    (e.Item3.SampleValue, e.Item3.label)
                                }
                             ))
                        .ToList());
                };
                AddDataPoint_DataReadWrite.FlushToNewOwner = (ILineChart? c) =>
                {
                    c?.AddRange(Logs_DataReadWrite
                        .Select((e) => (
                                (object)e.timestamp,
                                new (float, object?)[]
                                {
                                    (e.Item2.SampleValue, e.Item2.label),
                                    (e.Item3.SampleValue, e.Item3.label)
                                }
                             ))
                        .ToList());
                };
            }
            public override string ToString()
            {
                return Name!;
            }
        }

        /// <summary>
        /// Name stays unset for the sentinel entry, which only has a Label.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceInfo
        { 
            public string Name { get; set; }
			public string Label { get; set; }
		}
		#endregion

        #region Metrics Polling

        /// <summary>
        /// Re-entrance guard: a tick that arrives while an earlier request is still pending returns
        /// at once. The flag is cleared in finally, so the next tick can run after a failure.
        /// </summary>
        private volatile bool _metricsRefreshing;

        public async Task metricsUpdateTimer_TickAsync()
        {
            if (_metricsRefreshing)
                return;

            _metricsRefreshing = true;
            try
            {
                string? servicename = ServiceName;
                if (servicename == null && SelectedService is not null)
                    servicename = SelectedService == QSpaceSharedScopeServiceEntry ? null : SelectedService.Name;


                // Requests only one sample per bucket and skips the service list, so polling never
                // changes Services or the set of buckets.
                var request = new ListRequest()
                {
                    Scope = servicename is null ? GlowAppScope.QSpaceShared : GlowAppScope.GlowServicePrivate,
                    ForService = servicename,
                    GetAvailableServices = false,
                    MetricsSamples = 1
                };

                var response = await Channel.SendRequestAsync<ListResponse>(
                    request);

                // Failures are ignored silently here, unlike LoadAsync, and the next tick simply
                // tries again.
                if (response == null || !response.IsSuccess)
                    return;

                foreach (var q in response.Queues)
                {
                    // Buckets not yet loaded by LoadAsync, or already deleted, have no lookup
                    // entry and are skipped.
                    var bucket = BucketLookup.TryGetOrDefault(q.Id, null!);
                    if (bucket == null)
                        continue;

                    // Takes the metrics log element at index 0, when there is one, as the sample
                    // to record.
                    var latest = q.MetricsLog?.TryGetOrDefault(0);
                    if (latest.HasValue)
                    {
                        var sample = latest.Value;
                        // Adds a point only when the timestamp differs from the last one recorded.
                        // For example, if the last was 12:00:05, a sample at 12:00:05 is skipped
                        // and one at 12:00:10 is added and becomes the new last timestamp.
                        if (bucket.LastMetricsTimestamp != sample.Timestamp)
                        {
                            bucket.LastMetricsTimestamp = sample.Timestamp;

                            var timestamp = sample.Timestamp;
                            object? label = null;

                            // The point goes both to the live chart command and into the history
                            // buffer, keeping the two in step for a chart attached later.
                            bucket.AddDataPoint_EnqueueDequeueCount?.Add(timestamp,
                                (sample.Enqueues, label),
                                (sample.Dequeues, label));

                            bucket.Logs_EnqueueDequeueCount.PushFront(
                                (timestamp,
                                (sample.Enqueues, label),
                                (sample.Dequeues, label)));

                            object? label2 = null;
                            bucket.AddDataPoint_DataReadWrite?.Add(timestamp,
                                (sample.DataWrite, label2),
                                (sample.DataRead, label2));

                            bucket.Logs_DataReadWrite.PushFront(
                                (timestamp,
                                (sample.DataWrite, label2),
                                (sample.DataRead, label2)));

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are passed to DebugEx.Assert instead of being shown to the user, so a
                // failed tick leaves the charts unchanged.
                DebugEx.Assert(ex);
            }
            finally
            {
                _metricsRefreshing = false;
            }
        }

        #endregion
    }

}
