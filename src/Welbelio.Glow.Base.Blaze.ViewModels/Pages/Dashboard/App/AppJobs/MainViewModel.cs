/*
 * View model for a dashboard page of app job queues. LoadAsync sends one List request for the
 * scope chosen by ServiceName or SelectedService, then rebuilds Queues, QueueLookup and Services
 * and fills each queue's history buffers with up to 160 metrics samples.
 * metricsUpdateTimer_TickAsync asks for one sample per queue and appends it only to queues already
 * in QueueLookup, so LoadAsync must run first. The delete handlers ask the user to confirm, send a
 * Delete request, and on success remove the queues from both Queues and QueueLookup.
 */
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List;
using Welbelio.GUI.LineChart;
using Welbelio.SPChannel;
using System.ComponentModel;
using DeleteRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Request;
using DeleteResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Delete.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs;

[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class MainViewModel : ViewModelBase
{
	/// <summary>
	/// Stands for the shared scope rather than a real service, so it has no Name. LoadAsync and the
	/// tick recognise it by reference equality, and after a successful load it is always the first
	/// item in Services.
	/// </summary>
	private static readonly ServiceInfo QSpaceSharedScopeServiceEntry = new ServiceInfo() { Label = "** Quantum Space shared job queues **" };

	/// <summary>
	/// Set while a tick is in progress, so a timer tick that arrives while the previous one still
	/// awaits its response returns at once.
	/// </summary>
	private volatile bool _metricsRefreshing = false;

	private const string msgBoxTitle = "App Jobs";

	/// <summary>
	/// Calls GetFiltered on every read, so it reflects the current filter.
	/// </summary>
	public List<Queue> Queues_Filtered => Queues.GetFiltered();

	public VFFilteredList<Queue> Queues { get; set; } = new VFFilteredList<Queue>();

	/// <summary>
	/// Maps a queue Id to the same Queue object held in Queues; the tick uses it to find where new
	/// samples go. With duplicate Ids the indexer assignment lets the last queue win.
	/// </summary>
	public readonly Dictionary<long, Queue> QueueLookup = new Dictionary<long, Queue>();

	public List<ServiceInfo> Services { get; set; } = new List<ServiceInfo>();

	public ServiceInfo SelectedService
	{
		get { return _SelectedService; }
		set
		{
			_SelectedService = value;
		}
	}
	/// <summary>
	/// Defaults to the shared sentinel, so the first load targets the shared scope unless
	/// ServiceName is set.
	/// </summary>
	private ServiceInfo _SelectedService = QSpaceSharedScopeServiceEntry;

	/// <summary>
	/// When not null, it takes precedence over SelectedService in both LoadAsync and the tick.
	/// </summary>
	public string ServiceName { get; set; } = null;

	public string FilterText { get; private set; } = null;

	public int DataPointCount
	{
		get
		{
			return 80;
		}
	}

	/// <summary>
	/// Used as MetricsSamples for the initial load; the per-queue buffers hold 200 entries, so all
	/// 160 fit.
	/// </summary>
	public int DataPointCount2
	{
		get
		{
			return 160;
		}
	}

	public MainViewModel( IBusyPage BusyPage, IChannel Channel ) : base( BusyPage, Channel )
	{
		// A blank or whitespace filter keeps every queue, a queue with a null Name is hidden
		// whenever a filter is set, and otherwise the Name must contain the text according to
		// ContainsInvariant.
		Queues.Filter = ( _entry ) =>
		{
			string _filter = FilterText;
			if ( String.IsNullOrWhiteSpace( _filter ) )
				return true;

			string _label = _entry.Name;
			if ( _label is null )
				return false;

			return _label.ContainsInvariant( _filter );
		};
	}

	public void ReApplyFilter()
	{
		// Run filter commands
		Queues.ReApplyFilter();
	}

	public void ReApplyFilter( string text )
	{
		// Stored before reapplying because the filter lambda reads FilterText at the moment it
		// runs.
		FilterText = text;
		ReApplyFilter();
	}

	public async Task LoadAsync( CancellationToken cancellationToken = default )
	{
		// ServiceName wins; otherwise the sentinel resolves to null and any other selection to its
		// Name. A null name selects the QSpaceShared scope, and any other name selects the Service
		// scope with ForService set.
		string _serviceName = ServiceName;
		if ( _serviceName is null && SelectedService is not null )
		{
			if ( SelectedService == QSpaceSharedScopeServiceEntry )
				_serviceName = null;
			else
				_serviceName = SelectedService.Name;
		}

		Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request()
		{
			Scope = _serviceName is null ? SDK.GlowAppScope.QSpaceShared : SDK.GlowAppScope.Service,
			ForService = _serviceName,
			GetAvailableServices = true,
			MetricsSamples = DataPointCount2
		};

		Response? rep = await Channel.SendRequestAsync<Response>( req, cancellationToken: cancellationToken );

		// On failure, Queues and Services keep their previous contents; the server message is
		// appended in parentheses when present.
		if ( rep is null || !rep.IsSuccess )
			await ShowOperationError( "Could not get job queues" + Environment.NewLine + rep?.Message?.WrapWithParenthesis() );
		else
		{
			// QueueLookup is not cleared here; its entries are overwritten per Id below.
			Queues.Clear();
			if ( rep.Queues is not null )
			{
				foreach ( Response.AppQueueDescriptor qd in rep.Queues )
				{
					Queue q = new Queue()
					{
						Id = qd.Id,
						Name = qd.Name,
						Scope = qd.Scope,
						Description = qd.Description,
						IsPaused = qd.IsPaused,
						IsEnabled = qd.IsEnabled,
					};
					if ( qd.MetricsLog is not null )
					{
						foreach ( Response.AppQueueDescriptor.MetricsSample ml in qd.MetricsLog )
						{
							DateTime dt = ml.Timestamp;
							// Leaves LastMetricsTimestamp at the newest sample, which the tick
							// compares against to skip a sample it already has.
							if ( dt > q.LastMetricsTimestamp )
								q.LastMetricsTimestamp = dt;
							object _color = null;
							q.Logs_EnqueueDequeueCount.PushFront( (
								dt,
								(ml.Enqueues, _color),
								(ml.Dequeues, _color)
							) );
							q.Logs_DataReadWrite.PushFront( (
								dt,
								(ml.DataWrite, _color),
								(ml.DataRead, _color)
							) );
						}
					}
					Queues.Add( q );
					QueueLookup[q.Id] = q;
				}
			}

			// Rebuilt with the sentinel first, then one entry per service that uses the service
			// name as both Name and Label.
			Services.Clear();
			Services.Add( QSpaceSharedScopeServiceEntry );
			if ( rep.Services is not null )
			{
				foreach ( Response.ServiceInfoDescriptor service in rep.Services )
					Services.Add( new ServiceInfo() { Name = service.Name, Label = service.Name } );
			}
		}
	}

	public async Task metricsUpdateTimer_TickAsync()
	{
		if ( _metricsRefreshing )
			return;

		_metricsRefreshing = true;

		try
		{
			string _serviceName = ServiceName;
			if ( _serviceName is null && SelectedService is not null )
			{
				if ( SelectedService == QSpaceSharedScopeServiceEntry )
					_serviceName = null;
				else
					_serviceName = SelectedService.Name;
			}

			// Asks for only one sample per queue and no service list, to keep each timer round
			// trip small.
			Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List.Request()
			{
				Scope = _serviceName is null ? SDK.GlowAppScope.QSpaceShared : SDK.GlowAppScope.Service,
				ForService = _serviceName,
				GetAvailableServices = false,
				MetricsSamples = 1
			};

			Response? rep = await Channel.SendRequestAsync<Response>( req );

			// Failures are ignored; the next tick simply tries again.
			if ( rep is null || !rep.IsSuccess )
				return;

			// Unlike LoadAsync, this loop does not check Queues for null; if it is null, the
			// resulting exception is caught below.
			foreach ( Response.AppQueueDescriptor qd in rep.Queues )
			{
				// Queues that the last load did not see are skipped until the next LoadAsync.
				Queue _queue = QueueLookup.TryGetOrDefault( qd.Id );
				if ( _queue is not null )
				{
					// Only the first sample is used; a null MetricsLog leaves _msample null
					// through the ?. operator.
					Response.AppQueueDescriptor.MetricsSample? _msample = qd.MetricsLog?.TryGetOrDefault( 0 );
					if ( _msample.HasValue )
					{
						Response.AppQueueDescriptor.MetricsSample _sample = _msample.Value;
						// An unchanged timestamp means this sample is already recorded, so it is
						// skipped to avoid duplicate chart points.
						if ( _queue.LastMetricsTimestamp != _sample.Timestamp )
						{
							_queue.LastMetricsTimestamp = _sample.Timestamp;
							DateTime dt = _sample.Timestamp;
							object _color = null;
							// The point goes to the live chart command and also into the buffer,
							// so a chart attached later through FlushToNewOwner replays it as
							// well.
							_queue.AddDataPoint_EnqueueDequeueCount?.Add( dt, new[] { ( ( float )_sample.Enqueues, _color ), ( ( float )_sample.Dequeues, _color ) } );
							_queue.Logs_EnqueueDequeueCount.PushFront( (
								dt,
								(_sample.Enqueues, _color),
								(_sample.Dequeues, _color)
							) );
							_queue.AddDataPoint_DataReadWrite?.Add( dt, new[] { ( ( float )_sample.DataWrite, _color ), ( ( float )_sample.DataRead, _color ) } );
							_queue.Logs_DataReadWrite.PushFront( (
								dt,
								(_sample.DataWrite, _color),
								(_sample.DataRead, _color)
							) );
						}
					}
				}
			}
		}
		catch ( Exception _ex )
		{
			// The exception goes to DebugEx.Assert and is not rethrown.
			DebugEx.Assert( _ex );
		}
		finally
		{
			// Cleared in finally so that a failed tick does not block every later one.
			_metricsRefreshing = false;
		}
	}

	/// <summary>
	/// Deletes every queue that passes the current filter, not every queue. Assigning cts to
	/// BusyCancellationTokenSource lets the busy page cancel the request.
	/// </summary>
	public async Task btn_DeleteAll_Click()
	{
		await StartOperation( "APPJOBS", "" );

		CancellationTokenSource cts;
		using ( BusyCancellationTokenSource = cts = new CancellationTokenSource() )
		{
			try
			{
				try
				{
					if ( await ShowOperationOkCancel( "Are you sure you want to DELETE ALL job queue?", OperationIcons.Exclamation, "Cancel", "DELETE!" ) )
					{
						BusyStatusMsg = "Deleting all job queue ...";
						BusyOperationIcon = OperationIcons.Loading;

						// The ToList snapshot makes the set sent to the server the same set
						// removed afterwards.
						List<Queue> queues = Queues.GetFiltered().ToList();

						DeleteRequest req = new DeleteRequest()
						{
							QueueIds = ( from q in queues select q.Id ).ToArray()
						};

						DeleteResponse? rep = await Channel.SendRequestAsync<DeleteResponse>( req, cancellationToken: cts.Token );

						if ( rep is null || !rep.IsSuccess )
							await ShowOperationError( "Could not delete job queues" + Environment.NewLine + rep?.Message?.WrapWithParenthesis() );
						else
						{
							// Local removal happens only after the server reports success.
							Queues.RemoveFromSource( queues );
							foreach ( Queue q in queues )
								QueueLookup.Remove( q.Id );
							await ShowOperationSuccess( "Job Queues have been deleted successfully!" );
						}
					}
				}
				catch ( Exception ex )
				{
					await ShowOperationError( ex.Message );
				}
			}
			finally
			{
				// Runs in finally, so the busy state ends after a cancel, an error or a declined
				// confirmation.
				await EndOperation();
			}
		}
	}

	public async Task btn_Delete_Click( Queue queue )
	{
		await StartOperation( "APPJOBS", "" );

		CancellationTokenSource cts;
		using ( BusyCancellationTokenSource = cts = new CancellationTokenSource() )
		{
			try
			{
				try
				{
					if ( await ShowOperationOkCancel( $"Are you sure you want to DELETE job queue {queue.Name}?", OperationIcons.Exclamation, "Cancel", "DELETE!" ) )
					{
						BusyStatusMsg = $"Deleting job queue {queue.Name} ...";
						BusyOperationIcon = OperationIcons.Loading;

						DeleteRequest req = new DeleteRequest()
						{
							QueueId = queue.Id,
						};

						DeleteResponse? rep = await Channel.SendRequestAsync<DeleteResponse>( req, cancellationToken: cts.Token );

						if ( rep is null || !rep.IsSuccess )
							await ShowOperationError( "Could not delete job queue" + Environment.NewLine + rep?.Message?.WrapWithParenthesis() );
						else
						{
							// Removed from both collections so the tick stops updating a deleted
							// queue.
							Queues.Remove( queue );
							QueueLookup.Remove( queue.Id );
							await ShowOperationSuccess( $"Job Queue '{queue.Name}' has been deleted successfully!" );
						}
					}
				}
				catch ( Exception ex )
				{
					await ShowOperationError( ex.Message );
				}
			}
			finally
			{
				await EndOperation();
			}
		}
	}

	/// <summary>
	/// One row of the page: the queue's metadata plus its two metrics histories and the chart
	/// commands that draw them.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class Queue
	{
		public long Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public SDK.GlowAppScope Scope { get; set; }

		public bool IsPaused { get; set; }

		public bool IsEnabled { get; set; } = true;

		public DateTime LastMetricsTimestamp { get; set; } = DateTime.MinValue;

		public AddDataPointCommand AddDataPoint_EnqueueDequeueCount { get; } = new AddDataPointCommand();

		public AddDataPointCommand AddDataPoint_DataReadWrite { get; } = new AddDataPointCommand();

		/// <summary>
		/// Each buffer is bounded at 200 entries; every entry holds a timestamp and two counters,
		/// each paired with a colour slot that this file always sets to null.
		/// </summary>
		public readonly CircularBufferTS<(DateTime timestamp, (UInt64 Enqueues, object Color) Enqueues, (UInt64 Dequeues, object Color) Dequeues)> Logs_EnqueueDequeueCount = new CircularBufferTS<(DateTime timestamp, (UInt64 Enqueues, object Color) Enqueues, (UInt64 Dequeues, object Color) Dequeues)>( 200 );

		public readonly CircularBufferTS<(DateTime timestamp, (UInt64 DataWrite, object Color) DataWrite, (UInt64 DataRead, object Color) DataRead)> Logs_DataReadWrite = new CircularBufferTS<(DateTime timestamp, (UInt64 DataWrite, object Color) DataWrite, (UInt64 DataRead, object Color) DataRead)>( 200 );

		public Queue()
		{
			// The delegate turns every buffered sample into a timestamp with two float values and
			// adds them to c in one AddRange; a null c adds nothing. Counters above 2^24 lose
			// precision in the float conversion.
			AddDataPoint_EnqueueDequeueCount.FlushToNewOwner = ( c ) =>
			{
				if ( c is not null )
				{
					c.AddRange( (from e in Logs_EnqueueDequeueCount select ( e.timestamp as object, new[] { ( ( float )e.Enqueues.Enqueues, e.Enqueues.Color ), ( ( float )e.Dequeues.Dequeues, e.Dequeues.Color ) } )).ToList() );
				}
			};

			AddDataPoint_DataReadWrite.FlushToNewOwner = ( c ) =>
			{
				if ( c is not null )
				{
					c.AddRange( (from e in Logs_DataReadWrite select ( e.timestamp as object, new[] { ( ( float )e.DataWrite.DataWrite, e.DataWrite.Color ), ( ( float )e.DataRead.DataRead, e.DataRead.Color ) } )).ToList() );
				}
			};
		}

		public override string ToString()
		{
			// Returns Name, which may be null.
			return Name;
		}
	}

	/// <summary>
	/// Name is null for the shared-scope sentinel, which carries only a Label.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class ServiceInfo
	{
		public string Name { get; set; }
		public string Label { get; set; }
	}
}
