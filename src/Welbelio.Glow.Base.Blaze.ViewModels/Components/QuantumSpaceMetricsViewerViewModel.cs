/*
 * Charts runtime metrics for a single quantum space, identified by QuantumSpaceId, across ten
 * chart commands. Reload requests up to 150 samples for the optional StartDate–EndDate window,
 * clears every chart and refills each one in a single batch. sampleFetchTimer_TickAsync requests
 * one sample at a time and appends it only when its timestamp is new. Metrics_StartEnd_Changed
 * only stores the window and sets IsViewingHistoricalData, which stops the live tick from
 * appending; it does not call Reload. LastMetricsTimestamp and MinHealth are shared by both fetch
 * paths, so a live tick after Reload continues from the last sample charted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace;
using Welbelio.GUI.LineChart;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components
{
	/// <summary>
	/// Hides the type from IntelliSense listings in referencing projects; it stays public and fully
	/// usable.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class QuantumSpaceMetricsViewerViewModel : ViewModelBase {
		
		/// <summary>
		/// The only id placed in every request here; it is a plain field that the owner sets before
		/// Reload or the timer runs, and nothing in this class checks it.
		/// </summary>
		public long			QuantumSpaceId;

		public DateTime?	StartDate { get; set; }
		public DateTime?	EndDate { get; set; }

		/// <summary>
		/// True only when both dates are set, as decided in Metrics_StartEnd_Changed; while it is
		/// true the live tick returns at once.
		/// </summary>
		public bool		IsViewingHistoricalData { get; set; }
		
		/// <summary>
		/// Replaced on every successful Reload from the number of samples returned; the starting
		/// value of 1 applies until then.
		/// </summary>
		public int		HistoricalDataPointCount { get; set; } = 1;
		
		/// <summary>
		/// In live mode this is a fixed 150, the same count Reload asks for; in historical mode it
		/// is the count taken from the last Reload.
		/// </summary>
		public int		DataPointCount
		{
			get {
				return IsViewingHistoricalData ? HistoricalDataPointCount : 150;
			}
		}
		
		/// <summary>
		/// Compared only by equality against incoming sample timestamps, to keep the live tick from
		/// charting the same sample twice.
		/// </summary>
		public DateTime	LastMetricsTimestamp { get; set; }

		/// <summary>
		/// Holds the P0 health of the last sample processed, not a minimum over the range; Reload
		/// resets it to 1.0, so a response with no samples leaves 1.0.
		/// </summary>
		public float	MinHealth { get; set; } = 1.0f;
		
		#region Charts
		
		/// <summary>
		/// Each command feeds one chart with points made of a timestamp plus a positional array of
		/// series values. The series order must match between Reload and the live tick. Health,
		/// CPU, memory, free disk, request duration and DB query duration each carry five values:
		/// P0, P50, P75, P95 and P100.
		/// </summary>
		public AddDataPointCommand	AddDataPoint_Health { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_CPU { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_Memory { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_Disk_Free { get; } = new AddDataPointCommand();
		
		public AddDataPointCommand	AddDataPoint_RequestCount { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_RequestDuration { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_ResponseStatusCodes { get; } = new AddDataPointCommand();
		
		public AddDataPointCommand	AddDataPoint_DBQueryDuration { get; } = new AddDataPointCommand();
		
		public AddDataPointCommand	AddDataPoint_Network { get; } = new AddDataPointCommand();
		public AddDataPointCommand	AddDataPoint_ConnectedClients { get; } = new AddDataPointCommand();
		
		#endregion

		#region Constructor
		
		/// <summary>
		/// Both dependencies go to the base, which supplies the Channel used for requests and the
		/// busy-operation helpers.
		/// </summary>
		public QuantumSpaceMetricsViewerViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
		{
		}
		
		#endregion


		#region Methods
		
		/// <summary>
		/// Stores the new window without fetching anything; charts change only when Reload is
		/// called afterwards.
		/// </summary>
		public async Task	Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
		{
			// Nullable comparison treats null as equal to null, so repeating the same dates, or
			// clearing an already cleared window, returns before any busy operation starts.
			if (StartDate == start_date && EndDate == end_date) {
				return;
			}
			
			// Paired with EndOperation in the finally block, so the busy state ends even when an
			// error is shown.
			await StartOperation("HISTORICAL DATA", "");

			try {
			
				StartDate = start_date;
				EndDate = end_date;
				
				// One missing date means live mode: a start date with a null end date gives false.
				// Both values are still stored and sent by the next Reload.
				IsViewingHistoricalData = start_date != null && end_date != null;

			} catch (Exception e) {
				DebugEx.Assert(e);
				await ShowOperationError(e.Message);
			} finally {
				await EndOperation();
			}
		}

		/// <summary>
		/// Replaces all chart contents with a fresh series. Any failure is only asserted, and the
		/// charts keep whatever they showed before.
		/// </summary>
		public async Task	Reload()
		{
			try {

				var request				= new Request();
				request.QuantumSpaces = [ QuantumSpaceId ];
				request.Flags = Request.eFlags.None;
				// Matches the live DataPointCount of 150; null dates are sent as they are.
				request.DataPoints = 150;
				request.StartDate = StartDate;
				request.EndDate = EndDate;
				
				var response			= await Channel.SendSystemRequestAsync<Response>(request);
				
				// Charts are cleared only after this check passes, so a failed or empty response
				// leaves the previous data on screen.
				if (response is null || !response.IsSuccess || response.QuantumSpaces is null) {
					return;
				}
				
				// Only one id was requested, so the first entry is the relevant one. If
				// QuantumSpaces is empty, FirstOrDefault yields a default pair whose Value is
				// null, and the next check exits.
				var qSpaceMetrics		= response.QuantumSpaces.FirstOrDefault().Value;
				
				if (qSpaceMetrics == null) return;
				
				//	Remove all data points on charts
				
				AddDataPoint_Health.Clear();
				AddDataPoint_CPU.Clear();
				AddDataPoint_Memory.Clear();
				AddDataPoint_Disk_Free.Clear();
				
				AddDataPoint_RequestCount.Clear();
				AddDataPoint_RequestDuration.Clear();
				AddDataPoint_ResponseStatusCodes.Clear();
				
				AddDataPoint_DBQueryDuration.Clear();
				
				AddDataPoint_Network.Clear();
				AddDataPoint_ConnectedClients.Clear();
				
				MinHealth = 1.0f;
				
				//	Create new data points
				
				HistoricalDataPointCount = qSpaceMetrics.Count.ClampFloor( 10 );
				
				// Lists are pre-sized to the sample count and filled in one pass. Each chart then
				// receives its whole series in a single AddRange call below, instead of one Add
				// per sample.
				var health_dataPoints				= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var cpu_dataPoints					= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var memory_dataPoints				= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var disk_free_dataPoints			= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				
				var requestCount_dataPoints			= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var requestDuration_dataPoints		= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var responseStatusCodes_dataPoints	= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				
				var dbQueryDuration_dataPoints		= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				
				var network_dataPoints				= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				var clients_dataPoints				= new List<(object timestamp, (float value, object userData)[] values)>( qSpaceMetrics.Count );
				
				foreach (var qSpaceMetricsData in qSpaceMetrics) {

					// Overwritten on every iteration, so after the loop it holds the timestamp of
					// the last entry in response order; the live tick compares against it.
					LastMetricsTimestamp = qSpaceMetricsData.Timestamp;
					MinHealth = qSpaceMetricsData.Health.P0;
					
					var timestamp = qSpaceMetricsData.Timestamp;
					
					////////////////////////////////////////////////////////////////
					
					health_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.Health.P0, null),
						(qSpaceMetricsData.Health.P50, null),
						(qSpaceMetricsData.Health.P75, null),
						(qSpaceMetricsData.Health.P95, null),
						(qSpaceMetricsData.Health.P100, null)
					  }
					) );
					
					cpu_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.CPU_Usage.P0, null),
						(qSpaceMetricsData.CPU_Usage.P50, null),
						(qSpaceMetricsData.CPU_Usage.P75, null),
						(qSpaceMetricsData.CPU_Usage.P95, null),
						(qSpaceMetricsData.CPU_Usage.P100, null)
					  }
					) );
					
					memory_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.MemoryUsed_MB.P0, null),
						(qSpaceMetricsData.MemoryUsed_MB.P50, null),
						(qSpaceMetricsData.MemoryUsed_MB.P75, null),
						(qSpaceMetricsData.MemoryUsed_MB.P95, null),
						(qSpaceMetricsData.MemoryUsed_MB.P100, null)
					  }
					) );

					disk_free_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.Disk_Free.P0, null),
						(qSpaceMetricsData.Disk_Free.P50, null),
						(qSpaceMetricsData.Disk_Free.P75, null),
						(qSpaceMetricsData.Disk_Free.P95, null),
						(qSpaceMetricsData.Disk_Free.P100, null)
					  }
					) );

					////////////////////////////////////////////////////////////////
					
					requestCount_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.RequestCount, null),
						(qSpaceMetricsData.IncomingRequestCount, null),
						(qSpaceMetricsData.BlockedRequestCount, null)
					  }
					) );
					
					requestDuration_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.RequestDuration.P0, null),
						(qSpaceMetricsData.RequestDuration.P50, null),
						(qSpaceMetricsData.RequestDuration.P75, null),
						(qSpaceMetricsData.RequestDuration.P95, null),
						(qSpaceMetricsData.RequestDuration.P100, null)
					  }
					) );
					
					// Four series per point, in the order 000, 2xx, 4xx, 5xx; the live tick adds
					// them in the same order.
					responseStatusCodes_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.ResponseStatusCodes_000, null),
						(qSpaceMetricsData.ResponseStatusCodes_2xx, null),
						(qSpaceMetricsData.ResponseStatusCodes_4xx, null),
						(qSpaceMetricsData.ResponseStatusCodes_5xx, null)
					  }
					) );
					
					////////////////////////////////////////////////////////////////
					
					dbQueryDuration_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.DBQueryDuration.P0, null),
						(qSpaceMetricsData.DBQueryDuration.P50, null),
						(qSpaceMetricsData.DBQueryDuration.P75, null),
						(qSpaceMetricsData.DBQueryDuration.P95, null),
						(qSpaceMetricsData.DBQueryDuration.P100, null)
					  }
					) );

					////////////////////////////////////////////////////////////////
					
					network_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.NetworkTx, null),
						(qSpaceMetricsData.NetworkRx, null)
					  }
					) );

					clients_dataPoints.Add( (timestamp,
					  new (float value, object userData)[]{
						(qSpaceMetricsData.ConnectedClients, null),
						(qSpaceMetricsData.ConnectedPushHubClients, null)
					  }
					) );
				}
				
				//	Add new data points on charts

				AddDataPoint_Health.AddRange( health_dataPoints );
				AddDataPoint_CPU.AddRange( cpu_dataPoints );
				AddDataPoint_Memory.AddRange( memory_dataPoints );
				AddDataPoint_Disk_Free.AddRange( disk_free_dataPoints );
				
				AddDataPoint_RequestCount.AddRange( requestCount_dataPoints );
				AddDataPoint_RequestDuration.AddRange( requestDuration_dataPoints );
				AddDataPoint_ResponseStatusCodes.AddRange( responseStatusCodes_dataPoints );
				
				AddDataPoint_DBQueryDuration.AddRange( dbQueryDuration_dataPoints );
				
				AddDataPoint_Network.AddRange( network_dataPoints );
				AddDataPoint_ConnectedClients.AddRange( clients_dataPoints );

			} catch (Exception e) {
				// Exceptions are only reported through the debug assertion. Unlike
				// Metrics_StartEnd_Changed, no error is shown and no busy operation wraps the
				// reload.
				DebugEx.Assert(e);
			}
		}
		
		/// <summary>
		/// Guards against overlapping ticks. It is set before the first await and cleared in
		/// finally, so a tick that fires while a request is still pending returns immediately.
		/// </summary>
		volatile bool	_fetchingSample	= false;
		
		public async Task	sampleFetchTimer_TickAsync()
		{
			// Also stops appending while a historical window is shown, so live samples are never
			// added to a historical chart.
			if (_fetchingSample || IsViewingHistoricalData)
			{
				return;
			}

			_fetchingSample			= true;

			try {

				var			request				= new Request();
				request.QuantumSpaces = [ QuantumSpaceId ];
				request.Flags = Request.eFlags.None;
				// Requests a single sample; StartDate and EndDate are not sent in live mode.
				request.DataPoints = 1;

				var response			= await Channel.SendSystemRequestAsync<Response>(request);
				
				// These early returns still run the finally block, so the guard flag is always
				// cleared.
				if (response is null || !response.IsSuccess || response.QuantumSpaces is null) {
					return;
				}

				var qSpaceMetrics		= response.QuantumSpaces.FirstOrDefault().Value;
				
				if (qSpaceMetrics == null) return;
				
				//	Create a new data point on charts

				foreach (var qSpaceMetricsData in qSpaceMetrics) {
					
					// Skips a sample that is already charted. For example, two ticks that both
					// return timestamp T add only one point. The first tick after Reload also
					// skips the sample Reload ended on, if that sample comes back again.
					if (LastMetricsTimestamp == qSpaceMetricsData.Timestamp) {
						continue;
					}

					LastMetricsTimestamp = qSpaceMetricsData.Timestamp;
					// As in Reload, this tracks the P0 health of the latest sample.
					MinHealth = qSpaceMetricsData.Health.P0;
					
					AddDataPoint_Health.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.Health.P0, null),
						(qSpaceMetricsData.Health.P50, null),
						(qSpaceMetricsData.Health.P75, null),
						(qSpaceMetricsData.Health.P95, null),
						(qSpaceMetricsData.Health.P100, null)
					] );
					
					AddDataPoint_CPU.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.CPU_Usage.P0, null),
						(qSpaceMetricsData.CPU_Usage.P50, null),
						(qSpaceMetricsData.CPU_Usage.P75, null),
						(qSpaceMetricsData.CPU_Usage.P95, null),
						(qSpaceMetricsData.CPU_Usage.P100, null)
					] );
					
					AddDataPoint_Memory.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.MemoryUsed_MB.P0, null),
						(qSpaceMetricsData.MemoryUsed_MB.P50, null),
						(qSpaceMetricsData.MemoryUsed_MB.P75, null),
						(qSpaceMetricsData.MemoryUsed_MB.P95, null),
						(qSpaceMetricsData.MemoryUsed_MB.P100, null)
					] );

					AddDataPoint_Disk_Free.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.Disk_Free.P0, null),
						(qSpaceMetricsData.Disk_Free.P50, null),
						(qSpaceMetricsData.Disk_Free.P75, null),
						(qSpaceMetricsData.Disk_Free.P95, null),
						(qSpaceMetricsData.Disk_Free.P100, null)
					] );
					
					AddDataPoint_RequestCount.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.RequestCount, null),
						(qSpaceMetricsData.IncomingRequestCount, null),
						(qSpaceMetricsData.BlockedRequestCount, null)
					] );
					
					AddDataPoint_RequestDuration.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.RequestDuration.P0, null),
						(qSpaceMetricsData.RequestDuration.P50, null),
						(qSpaceMetricsData.RequestDuration.P75, null),
						(qSpaceMetricsData.RequestDuration.P95, null),
						(qSpaceMetricsData.RequestDuration.P100, null)
					] );
					
					AddDataPoint_ResponseStatusCodes.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.ResponseStatusCodes_000, null),
						(qSpaceMetricsData.ResponseStatusCodes_2xx, null),
						(qSpaceMetricsData.ResponseStatusCodes_4xx, null),
						(qSpaceMetricsData.ResponseStatusCodes_5xx, null)
					] );
					
					AddDataPoint_DBQueryDuration.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.DBQueryDuration.P0, null),
						(qSpaceMetricsData.DBQueryDuration.P50, null),
						(qSpaceMetricsData.DBQueryDuration.P75, null),
						(qSpaceMetricsData.DBQueryDuration.P95, null),
						(qSpaceMetricsData.DBQueryDuration.P100, null)
					] );

					AddDataPoint_Network.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.NetworkTx, null),
						(qSpaceMetricsData.NetworkRx, null)
					] );

					AddDataPoint_ConnectedClients.Add(qSpaceMetricsData.Timestamp, [
						(qSpaceMetricsData.ConnectedClients, null),
						(qSpaceMetricsData.ConnectedPushHubClients, null)
					] );
				}

			} catch (Exception e) {
				// As in Reload, failures are only asserted; the next tick simply tries again.
				DebugEx.Assert(e);
			} finally {
				_fetchingSample		= false;
			}
		}

		#endregion
	}
}
