/*
 * Backs the services dashboard. UpdateServices loads every service with its stored metrics into
 * Services and ServiceLookup, and metricsUpdateTimer_TickAsync then polls health for the looked-up
 * names and appends new samples. Each ServiceMV keeps one buffer per metric plus an
 * AddDataPointCommand per chart; a tick writes each sample to both, and each command's
 * FlushToNewOwner replays its buffer. Choosing both a start and an end date switches to historical
 * mode, which stops the ticks and changes the point counts. The dates reach the server on the next
 * UpdateServices call.
 */
using Welbelio.GUI.LineChart;

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using static Welbelio.GUI.LineChart.ILineChart;

// ===========================================================================
namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;
using Welbelio.GUI;

using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor;
using GetServiceHealth = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth;

// ===========================================================================
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed partial class MainViewModel :
	ViewModelBase
{
	/// <summary>
	/// When true, UpdateServices also sets the GetRuntimeServices request flag.
	/// </summary>
	public bool ListRuntimeServices = false;

	/// <summary>
	/// Keeps a second tick from running while one is still waiting on the channel; set at the start
	/// of a tick and cleared in its finally.
	/// </summary>
	private volatile bool _metricsRefreshing = false;
	public List<ServiceMV> Services_Filtered => Services.GetFiltered();


	// Date filtering
	public DateTime? StartDate { get; set; }
	public DateTime? EndDate { get; set; }
	public bool IsViewingHistoricalData { get; set; } = false;
	/// <summary>
	/// DataPointCount is 40 and DataPointCount2 is 100 in live mode; in historical mode both use
	/// HistoricalDataPointCount.
	/// </summary>
	public int DataPointCount => IsViewingHistoricalData ? HistoricalDataPointCount:40;
	public int DataPointCount2 => IsViewingHistoricalData ? HistoricalDataPointCount:100;

	/// <summary>
	/// Recomputed by every successful UpdateServices from the longest metrics log received.
	/// </summary>
	public int HistoricalDataPointCount { get; set; } = 80;


    public string? SearchFilterText { get; set; }
	/// <summary>
	/// Keys are compared ignoring case, so names differing only in case share one entry; the keys
	/// are also the name list each timer tick sends.
	/// </summary>
	public readonly DictionaryTS<string, ServiceMV> ServiceLookup = new(StringComparer.OrdinalIgnoreCase);


	/// <summary>
	/// Holds the rows in response order; FilterService, set in the constructor, decides which rows
	/// appear in Services_Filtered.
	/// </summary>
	public VFFilteredList<ServiceMV> Services { get; } = new();

	// ===================================================================================

	/// <summary>
	/// Constructor.
	/// </summary>
	public MainViewModel(IBusyPage BusyPage, IChannel Channel) :
		base(BusyPage, Channel)
	{
		Services.Filter = FilterService;
	}

	public void ReApplyFilter() => Services.ReApplyFilter();
	/// <summary>
	/// The text is stored first because FilterService reads SearchFilterText while the list
	/// re-filters.
	/// </summary>
	public void ReApplyFilter(string text) {
		SearchFilterText = text;
		Services.ReApplyFilter();
	}

	// ===================================================================================
	public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
	{
		// An unchanged pair returns before StartOperation is called.
		if((StartDate == start_date) && (EndDate == end_date))
			return;

		await StartOperation("HISTORICAL DATA", "");

		try
		{
			StartDate = start_date;
			EndDate = end_date;

			// Historical mode needs both dates, so a start date with a null end keeps live mode
			// and the timer keeps refreshing. Nothing is fetched here; StartDate and EndDate go
			// out with the next UpdateServices request.
			bool is_viewing_historical_data = (start_date is not null) && (end_date is not null);
			IsViewingHistoricalData = is_viewing_historical_data;
        }
        catch(Exception ex)
		{
			Welbelio.DebugEx.Assert(ex, false);
			await ShowOperationError(ex.Message);
		}
		finally
		{
			await EndOperation();
		}
	}


	// ===================================================================================
	/// <summary>
	/// Updates the list of Services.
	/// </summary>
	public async Task UpdateServices()
	{
        // Metrics are always requested, MetricsCount 100 per service, limited to StartDate and
        // EndDate when they are set.
        List.Request request = new()
		{
			Flags = List.Request.eFlags.GetServiceMetrics | (ListRuntimeServices ? List.Request.eFlags.GetRuntimeServices : List.Request.eFlags.None),
			MetricsCount = 100,
			StartDate = StartDate,
			EndDate = EndDate,
		};

		var response = await Channel.SendRequestAsync<List.Response>(request);
		// On failure the old rows stay, since the method returns before clearing anything.
		if(response?.IsSuccess != true)
		{
			await ShowOperationError("Could not get services" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
			return;
		}

		// Takes the longest MetricsLog among non-null services, with a null log counting 0 and no
		// services giving 0, then applies ClampFloor(10); e.g. logs of 12 and 57 points give 57.
		HistoricalDataPointCount = (response.Services?
			.WhereNotNull()?
			.MaxOrDefault(static e=>e.MetricsLog?.Count??0,0) ?? 0)
			.ClampFloor(10);

		// Both collections are rebuilt from scratch, dropping the earlier rows and their buffers.
		// A repeated name leaves the last row in ServiceLookup while both rows stay in Services.
		ServiceLookup.Clear();
		Services.Clear();

		if(response.Services is not null)
			foreach(var service in response.Services)
			{
				// Owner links the row back to this view model so its DataPointCount properties
				// follow the current mode.
				var item = new ServiceMV
				{
					Owner = this,
					Model = service,
				};

				//---
				if(service.MetricsLog is not null)
					foreach(var datapoint in service.MetricsLog)
					{
						DateTime t = datapoint.Timestamp;

						// Each stored sample goes into every buffer with a null text slot; these
						// buffers are what FlushToNewOwner later replays.
						item.Logs_Health.PushFront((t,(datapoint.Health.P0,null),(datapoint.Health.P50,null),(datapoint.Health.P75,null),(datapoint.Health.P95,null),(datapoint.Health.P100,null)));
                        item.Logs_CPU_Usage.PushFront((t, (datapoint.CPU_Usage.P0, null), (datapoint.CPU_Usage.P50, null), (datapoint.CPU_Usage.P75, null), (datapoint.CPU_Usage.P95, null), (datapoint.CPU_Usage.P100, null)));
						item.Logs_MemoryUsed_MB.PushFront((t, (datapoint.MemoryUsed_MB.P0, null), (datapoint.MemoryUsed_MB.P50, null), (datapoint.MemoryUsed_MB.P75, null), (datapoint.MemoryUsed_MB.P95, null), (datapoint.MemoryUsed_MB.P100, null)));
						// Request counts and network traffic keep two series each (total and
						// incoming, transmit and receive) instead of five percentiles.
						item.Logs_RequestCount.PushFront((t, (datapoint.RequestCount, null), (datapoint.IncomingRequestCount, null)));
						item.Logs_RequestDuration.PushFront((t, (datapoint.RequestDuration.P0, null), (datapoint.RequestDuration.P50, null), (datapoint.RequestDuration.P75, null), (datapoint.RequestDuration.P95, null), (datapoint.RequestDuration.P100, null)));
						item.Logs_ResponseStatusCodes.PushFront((t, (datapoint.ResponseStatusCodes_000, null), (datapoint.ResponseStatusCodes_2xx, null), (datapoint.ResponseStatusCodes_4xx, null), (datapoint.ResponseStatusCodes_5xx, null)));

						item.Logs_DBQueryDuration.PushFront((t, (datapoint.DBQueryDuration.P0, null), (datapoint.DBQueryDuration.P50, null), (datapoint.DBQueryDuration.P75, null), (datapoint.DBQueryDuration.P95, null), (datapoint.DBQueryDuration.P100, null)));
						item.Logs_Network.PushFront((t, (datapoint.NetworkTx, null), (datapoint.NetworkRx, null)));
					}
				//---

				ServiceLookup[service.Name] = item;
				Services.Add(item);
			}
	}


	// ===================================================================================
	public async Task metricsUpdateTimer_TickAsync()
	{
		// A tick returns at once in historical mode, or while the previous tick is still running.
		if(_metricsRefreshing || IsViewingHistoricalData)  // Don't refresh during historical data viewing
			return;

		_metricsRefreshing = true;

		try
		{
			// Only names already loaded by UpdateServices are polled; before the first load the
			// array is empty.
			var request = new GetServiceHealth.Request
			{
				Services = ServiceLookup.Keys.ToArray()
			};
			
            var response = await Channel.SendRequestAsync<GetServiceHealth.Response>(request);
			// A failed or empty reply is ignored without a dialog, unlike in UpdateServices, and
			// the next tick tries again.
			if((response is null) || !response.IsSuccess || response.Services == null)
				return;

			// Update existing services
			foreach(var serviceInfo in response.Services)
			{
				// Names the lookup does not hold are skipped, so a service new on the server shows
				// up only after the next UpdateServices.
				var item = ServiceLookup.TryGetOrDefault(serviceInfo.Name);
				if(item is not null)
				{
					// A sample is appended only when its timestamp differs from the last one seen,
					// so polling faster than the server refreshes adds no duplicate points.
					if(item.LastMetricsTimestamp != serviceInfo.MetricsTimestamp)
					{
						// Update basic metrics
						item.Model.DeploymentId = serviceInfo.DeploymentId;
						item.Model.DeploymentVersion = serviceInfo.DeploymentVersion;
						item.LastMetricsTimestamp = serviceInfo.MetricsTimestamp;
						// MinHealth takes the P0 percentile, which drives both Status and HealthUI
						// below.
						item.MinHealth = serviceInfo.Health.P0;

						//  Add the new metrics data
						DateTime time = serviceInfo.MetricsTimestamp;
						
						// Each sample goes both to the chart command via Add and to the buffer
						// that FlushToNewOwner replays.
						item.AddDataPoint_Health?.Add(time,new[]
						{
							(serviceInfo.Health.P0,null as object),
							(serviceInfo.Health.P50,null as object),
							(serviceInfo.Health.P75,null as object),
							(serviceInfo.Health.P95,null as object),
							(serviceInfo.Health.P100,null as object),
						});
						item.Logs_Health.PushFront((time, (serviceInfo.Health.P0, null), (serviceInfo.Health.P50, null), (serviceInfo.Health.P75, null), (serviceInfo.Health.P95, null), (serviceInfo.Health.P100, null)));
						
						item.AddDataPoint_CPU?.Add(time,new[]
						{
							(serviceInfo.CPU_Usage.P0,null as object),
							(serviceInfo.CPU_Usage.P50,null as object),
							(serviceInfo.CPU_Usage.P75,null as object),
							(serviceInfo.CPU_Usage.P95,null as object),
							(serviceInfo.CPU_Usage.P100,null as object),
						});
						item.Logs_CPU_Usage.PushFront((time, (serviceInfo.CPU_Usage.P0, null), (serviceInfo.CPU_Usage.P50, null), (serviceInfo.CPU_Usage.P75, null), (serviceInfo.CPU_Usage.P95, null), (serviceInfo.CPU_Usage.P100, null)));

						// Integer metrics are cast to float for the command but stored uncast in
						// the buffer; the flush lambdas cast them when replaying.
						item.AddDataPoint_Memory?.Add(time,new[]
						{
							((float)serviceInfo.MemoryUsed_MB.P0,null as object),
							((float)serviceInfo.MemoryUsed_MB.P50,null as object),
							((float)serviceInfo.MemoryUsed_MB.P75,null as object),
							((float)serviceInfo.MemoryUsed_MB.P95,null as object),
							((float)serviceInfo.MemoryUsed_MB.P100,null as object),
						});
						item.Logs_MemoryUsed_MB.PushFront((time, (serviceInfo.MemoryUsed_MB.P0, null), (serviceInfo.MemoryUsed_MB.P50, null), (serviceInfo.MemoryUsed_MB.P75, null), (serviceInfo.MemoryUsed_MB.P95, null), (serviceInfo.MemoryUsed_MB.P100, null)));

						item.AddDataPoint_RequestCount?.Add(time,new[]
						{
							((float)serviceInfo.RequestCount,null as object),
							((float)serviceInfo.IncomingRequestCount,null as object),
						});
						item.Logs_RequestCount.PushFront((time, (serviceInfo.RequestCount, null), (serviceInfo.IncomingRequestCount, null)));

						item.AddDataPoint_RequestDuration.Add(time,new[]
						{
							((float)serviceInfo.RequestDuration.P0,null as object),
							((float)serviceInfo.RequestDuration.P50,null as object),
							((float)serviceInfo.RequestDuration.P75,null as object),
							((float)serviceInfo.RequestDuration.P95,null as object),
							((float)serviceInfo.RequestDuration.P100,null as object),
						});
						item.Logs_RequestDuration.PushFront((time, (serviceInfo.RequestDuration.P0, null), (serviceInfo.RequestDuration.P50, null), (serviceInfo.RequestDuration.P75, null), (serviceInfo.RequestDuration.P95, null), (serviceInfo.RequestDuration.P100, null)));

						item.AddDataPoint_ResponseStatusCodes.Add(time,new[]
						{
							((float)serviceInfo.ResponseStatusCodes_000,null as object),
							((float)serviceInfo.ResponseStatusCodes_2xx,null as object),
							((float)serviceInfo.ResponseStatusCodes_4xx,null as object),
							((float)serviceInfo.ResponseStatusCodes_5xx,null as object),
						});
						item.Logs_ResponseStatusCodes.PushFront((time, (serviceInfo.ResponseStatusCodes_000, null), (serviceInfo.ResponseStatusCodes_2xx, null), (serviceInfo.ResponseStatusCodes_4xx, null), (serviceInfo.ResponseStatusCodes_5xx, null)));

						item.AddDataPoint_DBQueryDuration.Add(time,new[]
						{
							((float)serviceInfo.DBQueryDuration.P0,null as object),
							((float)serviceInfo.DBQueryDuration.P50,null as object),
							((float)serviceInfo.DBQueryDuration.P75,null as object),
							((float)serviceInfo.DBQueryDuration.P95,null as object),
							((float)serviceInfo.DBQueryDuration.P100,null as object),
						});
						item.Logs_DBQueryDuration.PushFront((time, (serviceInfo.DBQueryDuration.P0, null), (serviceInfo.DBQueryDuration.P50, null), (serviceInfo.DBQueryDuration.P75, null), (serviceInfo.DBQueryDuration.P95, null), (serviceInfo.DBQueryDuration.P100, null)));

						item.AddDataPoint_Network?.Add(time,new[]
						{
							((float)serviceInfo.NetworkTx,null as object),
							((float)serviceInfo.NetworkRx,null as object),
						});
						item.Logs_Network.PushFront((time, (serviceInfo.NetworkTx, null), (serviceInfo.NetworkRx, null)));
					}

					// Status and HealthUI are recomputed on every successful tick, even without a
					// new sample, so an enable or disable shows up at the next tick.
					item.Status = item.HealthTooltip;
					// A disabled service shows Offline whatever its health; otherwise GetHealth
					// maps MinHealth, e.g. 0.5 gives MediumHealth.
					item.HealthUI = item.IsEnabled ? GetHealth(item.MinHealth) : eHealth.Offline;
				}
			}
		}
		catch(Exception ex)
		{
			// Errors go only to the debug assertion, with no dialog; the finally frees the guard
			// for the next tick.
			DebugEx.Assert(ex,false);
		}
		finally
		{
			_metricsRefreshing = false;
		}
	}

	/// <summary>
	/// Above 0.65 is Healthy, above 0.25 MediumHealth, else Unhealthy; for example 0.65 itself is
	/// MediumHealth and 0.25 is Unhealthy.
	/// </summary>
	private static eHealth GetHealth(float? health)
		=> health is null ? eHealth.Unknown :
			health > 0.65f ? eHealth.Healthy :
			health > 0.25f ? eHealth.MediumHealth :
			eHealth.Unhealthy;

	/// <summary>
	/// A null entry or a blank filter lets the row through; otherwise a row with no model or name
	/// is hidden.
	/// </summary>
	private bool FilterService(ServiceMV entry)
	{
		var filter = SearchFilterText;
		if(entry is null || string.IsNullOrWhiteSpace(filter))
			return true;

		return entry.Model?.Name?.ContainsInvariant(filter, false) ?? false;
	}


	// ===================================================================================
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ServiceMV
	{
		public MainViewModel Owner { get; set; } = null!;
        /// <summary>
        /// A row with no Owner reports 1.
        /// </summary>
        public int DataPointCount => Owner?.DataPointCount??1;
        public int DataPointCount2 => Owner?.DataPointCount2??1;


        public ServiceDescriptor Model { get; set; } = null!;
            public bool IsEnabled => Model.Flags.HasFlag(eFlags.IsEnabled);
            public bool IsDefault => Model.Flags.HasFlag(eFlags.IsDefault);

            public DateTime LastMetricsTimestamp { get; set; }
			public string Status { get; set; } = "...";
            /// <summary>
            /// Status shows "..." and MinHealth stays 1.0 until the timer first updates this row.
            /// </summary>
            public float MinHealth { get; set; } = 1.0f;
            public eHealth HealthUI { get; set; }


		public bool GotPinged()
        {
			return false;
		}

        /// <summary>
        /// Uses inclusive limits of 0.25 and 0.75, while GetHealth uses exclusive limits of 0.25
        /// and 0.65, so 0.7 reads Medium Health here yet maps to Healthy in HealthUI.
        /// </summary>
        public string HealthTooltip => !IsEnabled				? "Offline (Disabled)" :
									   (MinHealth <= 0.25f)		? "Unhealthy" :
									   (MinHealth <= 0.75f)		? "Medium Health" :
									   "Healthy";

        /// <summary>
        /// One command per chart; each tick with a new sample calls Add on it.
        /// </summary>
        public AddDataPointCommand AddDataPoint_Health { get; } = new();
        public AddDataPointCommand AddDataPoint_CPU { get; } = new();
        public AddDataPointCommand AddDataPoint_Memory { get; } = new();
        public AddDataPointCommand AddDataPoint_RequestCount { get; } = new();
        public AddDataPointCommand AddDataPoint_RequestDuration { get; } = new();
        public AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new();
        public AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new();
        public AddDataPointCommand AddDataPoint_Network { get; } = new();


        /// <summary>
        /// Each buffer is created with 200 and holds one metric as a timestamp plus one (value,
        /// text) pair per series. Value types follow the server fields: float for health and CPU,
        /// uint for memory and durations, ulong for counters.
        /// </summary>
        public readonly CircularBufferTS<(DateTime Timestamp,(float value,object? text) Health_P0,(float value,object? text) Health_P50,(float value,object? text) Health_P75,(float value,object? text) Health_P95,(float value,object? text) Health_P100)> Logs_Health = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (float value,object? text) CPU_Usage_P0, (float value, object? text) CPU_Usage_P50, (float value, object? text) CPU_Usage_P75, (float value, object? text) CPU_Usage_P95, (float value, object? text) CPU_Usage_P100)> Logs_CPU_Usage = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (uint value,object? text) MemoryUsed_MB_P0, (uint value, object? text) MemoryUsed_MB_P50, (uint value, object? text) MemoryUsed_MB_P75, (uint value, object? text) MemoryUsed_MB_P95, (uint value, object? text) MemoryUsed_MB_P100)> Logs_MemoryUsed_MB = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (ulong value,object? text) RequestCount_Total, (ulong value, object? text) RequestCount_Incoming)> Logs_RequestCount = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (uint value,object? text) RequestDuration_P0, (uint value, object? text) RequestDuration_P50, (uint value, object? text) RequestDuration_P75, (uint value, object? text) RequestDuration_P95, (uint value, object? text) RequestDuration_P100)> Logs_RequestDuration = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (ulong value,object? text) ResponseStatusCodes_000, (ulong value, object? text) ResponseStatusCodes_2xx, (ulong value, object? text) ResponseStatusCodes_4xx, (ulong value, object? text) ResponseStatusCodes_5xx)> Logs_ResponseStatusCodes = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (uint value,object? text) DBQueryDuration_P0, (uint value, object? text) DBQueryDuration_P50, (uint value, object? text) DBQueryDuration_P75, (uint value, object? text) DBQueryDuration_P95, (uint value, object? text) DBQueryDuration_P100)> Logs_DBQueryDuration = new(200);
        public readonly CircularBufferTS<(DateTime Timestamp, (ulong value,object? text) NetworkTx, (ulong value, object? text) NetworkRx)> Logs_Network = new(200);


        // ---------------------------------------------------
        public ServiceMV()
		{
			// Each FlushToNewOwner turns its buffer into (timestamp, series array) pairs and
			// passes them to the given target in one AddRange, doing nothing for null. The lambdas
			// read the buffer at call time, so they replay whatever it holds then.
			AddDataPoint_Health.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_Health.Select(e => (e.Timestamp as object, new[]
					{
						e.Health_P0,
						e.Health_P50,
						e.Health_P75,
						e.Health_P95,
						e.Health_P100,
					})).ToList());
			};

			AddDataPoint_CPU.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_CPU_Usage.Select(e => (e.Timestamp as object, new[]
					{
						e.CPU_Usage_P0,
						e.CPU_Usage_P50,
						e.CPU_Usage_P75,
						e.CPU_Usage_P95,
						e.CPU_Usage_P100,
					})).ToList());
			};

			// Here uint and ulong values are cast to float, so counts above 2^24 can lose
			// exactness.
			AddDataPoint_Memory.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_MemoryUsed_MB.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.MemoryUsed_MB_P0.value,e.MemoryUsed_MB_P0.text),
						((float)e.MemoryUsed_MB_P50.value,e.MemoryUsed_MB_P50.text),
						((float)e.MemoryUsed_MB_P75.value,e.MemoryUsed_MB_P75.text),
						((float)e.MemoryUsed_MB_P95.value,e.MemoryUsed_MB_P95.text),
						((float)e.MemoryUsed_MB_P100.value,e.MemoryUsed_MB_P100.text),
					})).ToList());
			};

			AddDataPoint_RequestCount.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_RequestCount.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.RequestCount_Total.value,e.RequestCount_Total.text),
						((float)e.RequestCount_Incoming.value,e.RequestCount_Incoming.text),
					})).ToList());
			};

			AddDataPoint_RequestDuration.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_RequestDuration.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.RequestDuration_P0.value,e.RequestDuration_P0.text),
						((float)e.RequestDuration_P50.value,e.RequestDuration_P50.text),
						((float)e.RequestDuration_P75.value,e.RequestDuration_P75.text),
						((float)e.RequestDuration_P95.value,e.RequestDuration_P95.text),
						((float)e.RequestDuration_P100.value,e.RequestDuration_P100.text),
					})).ToList());
			};

			AddDataPoint_ResponseStatusCodes.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_ResponseStatusCodes.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.ResponseStatusCodes_000.value,e.ResponseStatusCodes_000.text),
						((float)e.ResponseStatusCodes_2xx.value,e.ResponseStatusCodes_2xx.text),
						((float)e.ResponseStatusCodes_4xx.value,e.ResponseStatusCodes_4xx.text),
						((float)e.ResponseStatusCodes_5xx.value,e.ResponseStatusCodes_5xx.text),
					})).ToList());
			};

			AddDataPoint_DBQueryDuration.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_DBQueryDuration.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.DBQueryDuration_P0.value,e.DBQueryDuration_P0.text),
						((float)e.DBQueryDuration_P50.value,e.DBQueryDuration_P50.text),
						((float)e.DBQueryDuration_P75.value,e.DBQueryDuration_P75.text),
						((float)e.DBQueryDuration_P95.value,e.DBQueryDuration_P95.text),
						((float)e.DBQueryDuration_P100.value,e.DBQueryDuration_P100.text),
					})).ToList());
			};

			AddDataPoint_Network.FlushToNewOwner = c =>
			{
				if(c is not null)
					c.AddRange(Logs_Network.Select(e => (e.Timestamp as object, new[]
					{
						((float)e.NetworkTx.value,e.NetworkTx.text),
						((float)e.NetworkRx.value,e.NetworkRx.text),
					})).ToList());
			};
		}
	}
}
