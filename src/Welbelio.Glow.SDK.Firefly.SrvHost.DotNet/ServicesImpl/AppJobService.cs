/*
 * Runs distributed app jobs over the system fiber message bus. StartAsync turns each registered
 * job worker into worker instances, groups them by queue name in QueueWorkers and launches them.
 * The Enqueue, Schedule and Recurring methods return a builder that sends one Add request when it
 * is applied. ManageQueue and ManageJob return objects that send Manage, ListJobs, CountJobs,
 * ManageJob or GetJobEx requests. Every request goes to Constants.ExchangeName with a routing key
 * built from the shared topic token and "Lighthouse". BeginStopAsync starts stopping the workers
 * that StartAsync created, and StopAsync waits for those stops to finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Welbelio.Glow.API.Internal.Fiber.AppBus;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using DistributedJobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Add = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add;
using Manage = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage;
using ListJobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs;
using CountJobs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.CountJobs;

using Kaleidoscope = Welbelio.Glow.Fiber.Kaleidoscope;
using static Welbelio.Glow.SDK.Hologram;
using Constants = Welbelio.Glow.API.Internal.Fiber.AppBus.Constants;
using MsgPack = MessagePack.MessagePackSerializer;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.Kaleidoscope.Client;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

internal sealed class AppJobService : IAppJobService
{

	/// <summary>
	/// Holds the worker instances of one queue name. Registrations that resolve to the same queue
	/// add to the same list.
	/// </summary>
	private sealed class AppJobQueueInfo
	{
		public readonly List<AppJobQueueWorker> Workers = new List<AppJobQueueWorker>();
	}

	/// <summary>
	/// Maps a queue name to its workers. StartAsync fills it and BeginStopAsync walks it to stop
	/// every worker.
	/// </summary>
	private readonly DictionaryTS<string, AppJobQueueInfo> QueueWorkers = new DictionaryTS<string, AppJobQueueInfo>();
	/// <summary>
	/// Taken once from Registry.SystemFiberMQ in the constructor. The builders and managers read it
	/// through their owner, so they all use the same bus.
	/// </summary>
	private readonly Kaleidoscope::Fiber FiberMQ;
	private readonly IServiceProvider services;
	private readonly Glow.SDK.IJsonSerializer serializer_json;
	private readonly Glow.SDK.IMsgPackSerializer serializer_msgPack;
	private readonly ILogger logger;
	/// <summary>
	/// Stop tasks collected by BeginStopAsync. Both stop methods use this list as their lock
	/// object.
	/// </summary>
	private readonly List<Task> stopTasks = new List<Task>();
	/// <summary>
	/// Set under the stopTasks lock, so stops are started only on the first BeginStopAsync call.
	/// </summary>
	private bool isStopping;

	public AppJobService(
				IServiceProvider services,
				Glow.SDK.IJsonSerializer serializer_json,
				Glow.SDK.IMsgPackSerializer serializer_msgPack)
	{
		this.services = services;
		this.FiberMQ = Registry.SystemFiberMQ;
		this.serializer_json = serializer_json;
		this.serializer_msgPack = serializer_msgPack;

		// GetRequiredService throws if no ILogger<AppJobService> is registered, so the service
		// cannot be built without logging.
		this.logger = services.GetRequiredService<ILogger<AppJobService>>();
	}

	public async Task StartAsync()
	{
		// A null or empty result skips the building loop. The start loop below then has nothing to
		// launch unless QueueWorkers was filled before.
		var registrations = services.GetService<IEnumerable<FireflyAbstractionsExtensions.IAppJobWorkerRegistration>>()?.As<FireflyAbstractionsExtensions.AppJobWorkerRegistration>()?.ToList();

		if (registrations != null && registrations.Count > 0)
		{
			foreach (var reg in registrations)
			{
				var type = reg.JobType;
				// Collects the T of each IAppJobWorker<T> the worker type implements, by matching
				// names that start with the full name of IAppJobWorker followed by "`1". It is
				// only used when the registration gives no JobType.
				List<Type> ifaces = reg.Type.GetInterfaces()
											.Where(iface => iface.IsGenericType && iface.FullName.StartsWith(typeof(IAppJobWorker).FullName + "`1"))
											.Select(iface => iface.GenericTypeArguments[0])
											.ToList();
				// With no explicit JobType, exactly one matching interface decides the job type.
				// Zero or several matches throw, which ends StartAsync before the launch loop, so
				// no worker is started.
				if (type == null)
				{
					if (ifaces.Count == 1)
						type = ifaces[0];
					else
					if (ifaces.Count <= 0)
						throw new Exception("Could not detect job data-type for worker '" + reg.Type.AssemblyQualifiedName_Portable() + "'");
					else
						throw new Exception("Could not detect job data-type for worker '" + reg.Type.AssemblyQualifiedName_Portable() + "'. Worker implements multiple job types.");
				}

				// Parallelism of zero or less means ProcessorCount * 5 workers; for example, 8
				// processors give 40 instances. GlobalSingleConsumer then forces 1 whatever was
				// computed.
				int parallel = reg.Parallelism;
				if (parallel <= 0)
					parallel = Environment.ProcessorCount * 5;

				if (reg.GlobalSingleConsumer)
					parallel = 1;

				// The resolved name is written back into the registration, and that same
				// registration object is passed to every worker below.
				if (reg.Queue == null)
					reg.Queue = GetQueueNameFromType(type);

				if (!QueueWorkers.TryGetValue(reg.Queue, out AppJobQueueInfo queue))
					QueueWorkers[reg.Queue] = queue = new AppJobQueueInfo();


				// One lock per registration, shared by all of its parallel workers. Workers of
				// other registrations on the same queue get their own lock.
				AsyncLocker mutex = new AsyncLocker();

				for (int p = 0; p < parallel; p++)
				{

					// Closes AppJobQueueWorker<> over the detected job type and builds it through
					// reflection. The arguments must match a constructor in this exact order,
					// otherwise Activator.CreateInstance throws.
					var worker = Activator.CreateInstance(typeof(AppJobQueueWorker<>).MakeGenericType(type),
																								services,
																								reg,
																								FiberMQ,
																								serializer_json,
																								serializer_msgPack,
																								mutex
																							);

					ArgumentNullException.ThrowIfNull(worker);


					// Stored through the non-generic AppJobQueueWorker base, so the start and stop
					// loops need no knowledge of the job type.
					queue.Workers.Add((AppJobQueueWorker)worker);
				}
			}

		}

		//now start queue workers
		foreach (var kv in QueueWorkers.Values)
			foreach (var worker in kv.Workers)
			{
				// Each worker's StartAsync runs on the thread pool and is not awaited. StartAsync
				// returns once all workers are launched, and their start failures do not surface
				// here.
				Welbelio.Extensions.IgnoreWarning(Task.Run(worker.StartAsync));
			}

	}

	/// <summary>
	/// Static, so all AppJobService instances share the per-type queue names.
	/// </summary>
	static readonly DictionaryTS<Type, string> __cached_AssemblyQualifiedName = new();
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public string GetQueueNameFromType(Type jobType)
	{
		ArgumentNullException.ThrowIfNull(jobType);

		// Double-checked lookup: the lock-free read serves cached types, and the second read under
		// the lock keeps two threads from computing the same entry.
		if (!__cached_AssemblyQualifiedName.TryGetValue(jobType, out string name))
			lock (__cached_AssemblyQualifiedName)
				if (!__cached_AssemblyQualifiedName.TryGetValue(jobType, out name))
				{
					// The default name is the type's FullName, then ", ", then its AssemblyName().
					name = (jobType.FullName + ", " + jobType.AssemblyName()).WeakIntern();

					// An AppJobQueueNameAttribute with a non-blank QueueName replaces the default.
					// A null, empty or whitespace QueueName keeps the type-based name.
					AppJobQueueNameAttribute attr = jobType.GetCustomAttributes().As<AppJobQueueNameAttribute>().FirstOrDefault();
					if (!string.IsNullOrWhiteSpace(attr?.QueueName))
					{
						name = attr.QueueName;
					}


					__cached_AssemblyQualifiedName[jobType] = name;
				}

		return name;
	}

	/// <summary>
	/// Does nothing when there is no current Activity.
	/// </summary>
	private void AddTraceEvent(string name)
	{
		Activity.Current?.AddEvent(new ActivityEvent(name));
	}



	/// <summary>
	/// Builder returned by the Enqueue, Schedule and Recurring methods. The option methods change
	/// this instance and return it, so the last call wins. Nothing is sent until ApplyAsync runs,
	/// and every await or ApplyAsync call sends a new Add request.
	/// </summary>
	private sealed class enqueueHandler : IAppJobService.IAppJobEnqueueHandler,
																			IAppJobService.IAppJobAddHandler,
																			IAppJobService.IAppJobScheduleHandler,
																			IAppJobService.IAppRecurringJobHandler
	{
		private readonly AppJobService owner;
		private readonly string queue;
		private readonly object jobdata;
		private readonly CancellationToken creationCancellationToken;
		private readonly GlowAppScope scope;
		private DateTimeOffset? runAt;
		private string cronExpression;

		public enqueueHandler(AppJobService owner, string queue, object jobdata, DateTimeOffset? runAt, string cronExpression, CancellationToken cancellationToken, GlowAppScope scope)
		{
			this.owner = owner;
			this.queue = queue;
			this.jobdata = jobdata;
			this.creationCancellationToken = cancellationToken;
			this.scope = scope;
			this.runAt = runAt;
			this.cronExpression = cronExpression;
		}

		/// <summary>
		/// Makes the builder directly awaitable, so awaiting it applies it with no extra
		/// cancellation token.
		/// </summary>
		public TaskAwaiter<IAppJobService.AppJobSubmitResult> GetAwaiter()
		{
			return ApplyAsync().GetAwaiter();
		}

		public Task<IAppJobService.AppJobSubmitResult> ApplyAsync()
		{
			return ApplyAsync(CancellationToken.None);
		}

		/// <summary>
		/// Defaults: 20 retries, MsgPack payload, no description, no flags. tags stays null until a
		/// tag method runs.
		/// </summary>
		int maxRetries = 20;
		string Description;
		bool suppressIncidents;
		/// <summary>
		/// Together with suppressIncidents, this is OR-ed into AppJobDesc.Flags; both false sends
		/// 0.
		/// </summary>
		bool autoDelete;
		Dictionary<string, string?> tags;
		AppDataSerializer serializer = AppDataSerializer.MsgPack;
		/// <summary>
		/// Set by AddOrUpdate. It is sent as the job Id only when runAt is null, so one-time and
		/// cron jobs can carry it. Scheduled jobs, or a missing id, send Guid.Empty.
		/// </summary>
		Guid? jobId;

		public async Task<IAppJobService.AppJobSubmitResult> ApplyAsync(CancellationToken applyCancellationToken)
		{
			try
			{
				// The linked token cancels when either the token given at creation or the one
				// given here is cancelled.
				CancellationToken cancellationToken = CancellationTokenSource.CreateLinkedTokenSource(creationCancellationToken, applyCancellationToken).Token;

				Kaleidoscope::Fiber fiberMQ = owner.FiberMQ;

				string exchangeName = Constants.ExchangeName;
				string routingKey = fiberMQ.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);

				// Json encodes the serialized string as UTF-8 bytes and falls back to an empty
				// array when the serializer returns null. MsgPack bytes are used as they are. Any
				// other value throws NotSupportedException, which the catch below wraps.
				byte[] payload = serializer switch
				{
					AppDataSerializer.Json => owner.serializer_json.SerializeToString(jobdata) is { } json ? System.Text.Encoding.UTF8.GetBytes(json) : [],
					AppDataSerializer.MsgPack => owner.serializer_msgPack.Serialize(jobdata),
					_ => throw new NotSupportedException("serializer " + serializer)
				};

				// The job travels as an AppJobDesc; the worker of the queue decodes the payload as
				// its own job data type.
				Add.Request request = new Add.Request
				{
					Queue = queue,
					Scope = scope,
					Job = new AppJobDesc
					{
						Id = (runAt == null ? jobId : null) ?? Guid.Empty,
						Flags = (suppressIncidents ? AppJobDesc.eFlags.SuppressIncidents : 0) | (autoDelete ? AppJobDesc.eFlags.AutoDelete : 0),
						JobType = cronExpression != null ? AppJobTypes.Cron : AppJobTypes.OneTime,
						Serializer = serializer,
						RequestData = payload,
						Description = Description,
						MaxRetries = maxRetries,
						CronExpression = cronExpression,
						Tags = tags!,
					}
				};

				// RunAt is sent in UTC, so the caller's offset does not shift the schedule. For
				// example, 10:00+02:00 is sent as 08:00 UTC.
				if (runAt != null)
					request.RunAt = runAt.Value.ToUniversalTime();

				// The reply is cast with 'as', so a reply of another message type becomes null and
				// is reported as "no response".
				Add.Response response = await fiberMQ.CallAsync(exchangeName, routingKey, request, cancellationToken) as Add.Response;

				if (response == null)
					throw new Exception("no response");

				// A refusal uses the server's message, or a fixed text when it sends none.
				if (!response.IsSuccess)
					throw new AppJobScheduleException(response.Message ?? "Failed to schedule job");

				// The JobId comes from the server's reply, not from the local jobId, so a job sent
				// with Guid.Empty gets the id the server assigned.
				return new IAppJobService.AppJobSubmitResult
				{
					Queue = queue,
					Scope = scope,
					JobId = response.JobId,
				};
			}
			catch (Exception ex)
			{
				// Every failure is logged and rethrown as an AppJobScheduleException. One that is
				// already of that type is rethrown as it is. Any other, cancellation included, is
				// wrapped with the original as the inner exception.
				owner.logger.LogError(ex, "Failed to apply AppJob");

				AppJobScheduleException _ex;
				if (ex is AppJobScheduleException)
				{
					_ex = (AppJobScheduleException)ex;
				}
				else
				{
					_ex = new AppJobScheduleException(ex.Message, ex);
				}

				throw _ex;
			}
		}


		/// <summary>
		/// Stores the retry limit and returns this same builder; the value is sent unchanged as
		/// MaxRetries.
		/// </summary>
		public IAppJobService.IAppJobAddHandler WithRetries(int retries)
		{
			this.maxRetries = retries;
			return this;
		}

		public IAppJobService.IAppJobAddHandler WithDescription(string description)
		{
			this.Description = description;
			return this;
		}

		public IAppJobService.IAppJobAddHandler SuppressIncidents(bool supressIncidents = true)
		{
			this.suppressIncidents = supressIncidents;
			return this;
		}

		public IAppJobService.IAppJobAddHandler AutoDelete(bool autoDelete = true)
		{
			this.autoDelete = autoDelete;
			return this;
		}

		/// <summary>
		/// Adds a tag with a null value. Repeating a key overwrites it, so WithTag("a","1") then
		/// WithTag("a") leaves "a" mapped to null.
		/// </summary>
		public IAppJobService.IAppJobAddHandler WithTag(string tag)
		{
			tags ??= new Dictionary<string, string>();
			tags[tag] = null;
			return this;
		}

		/// <summary>
		/// The dictionary is created even for a null list, so Tags is then sent empty rather than
		/// null.
		/// </summary>
		public IAppJobService.IAppJobAddHandler WithTags(IEnumerable<string> tags)
		{
			this.tags ??= new Dictionary<string, string>();

			if (tags != null)
				foreach (string tag in tags)
					this.tags[tag] = null;

			return this;
		}

		/// <summary>
		/// Sets one tag to the given value; a later call with the same key replaces it.
		/// </summary>
		public IAppJobService.IAppJobAddHandler WithTag(string tag, string value)
		{
			tags ??= new Dictionary<string, string>();
			tags[tag] = value;
			return this;
		}

		/// <summary>
		/// Copies each pair in order; a later pair with the same tag overwrites an earlier one.
		/// </summary>
		public IAppJobService.IAppJobAddHandler WithTags(IEnumerable<(string tag, string value)> tags)
		{
			this.tags ??= new Dictionary<string, string>();

			if (tags!=null)
				foreach (var p in tags)
					this.tags[p.tag] = p.value;

			return this;
		}


		/// <summary>
		/// Passing null clears an id set earlier, so the job is added with Guid.Empty.
		/// </summary>
		public IAppJobService.IAppJobAddHandler AddOrUpdate(Guid? jobId)
		{
			this.jobId = jobId;
			return this;
		}
	}


	/// <summary>
	/// Takes the queue from the job's runtime type, so a null job throws NullReferenceException
	/// here. Nothing is sent until the returned builder is applied.
	/// </summary>
	public IAppJobService.IAppJobScheduleHandler ScheduleAsync(object job, 
																														 DateTimeOffset runAt, 
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																GetQueueNameFromType(job.GetType()), 
																job, 
																runAt, 
																null, 
																cancellationToken, 
																scope);
	}

	/// <summary>
	/// An explicit queue skips the type-based name and AppJobQueueNameAttribute.
	/// </summary>
	public IAppJobService.IAppJobScheduleHandler ScheduleAsync(string queue,
																														 object job, 
																														 DateTimeOffset runAt, 
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																queue, 
																job, 
																runAt, 
																null, 
																cancellationToken, 
																scope);
	}



	/// <summary>
	/// A one-time job with no runAt and no cron expression, queued by the job's runtime type.
	/// </summary>
	public IAppJobService.IAppJobEnqueueHandler EnqueueAsync(object job,
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																GetQueueNameFromType(job.GetType()), 
																job, 
																null, 
																null, 
																cancellationToken, 
																scope);
	}

	public IAppJobService.IAppJobEnqueueHandler EnqueueAsync(string queue, object job,
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																queue, 
																job, 
																null, 
																null, 
																cancellationToken, 
																scope);
	}

	/// <summary>
	/// A non-null cron expression makes ApplyAsync send the job as AppJobTypes.Cron.
	/// </summary>
	public IAppJobService.IAppRecurringJobHandler RecurringAsync(object job,
																														 string cronExpression, 
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																GetQueueNameFromType(job.GetType()), 
																job, 
																null, 
																cronExpression, 
																cancellationToken, 
																scope);
	}

	public IAppJobService.IAppRecurringJobHandler RecurringAsync(string queue,
																														 object job,
																														 string cronExpression, 
																														 CancellationToken cancellationToken, 
																														 GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new enqueueHandler(this, 
																queue, 
																job, 
																null, 
																cronExpression, 
																cancellationToken, 
																scope);
	}



	#region Queue Managment
	//--------

	private sealed class JobQueueManager : IAppJobService.IAppJobQueueManagment
	{
		/// <summary>
		/// Owner supplies the bus. Each instance targets one queue and scope, and computes the
		/// exchange and routing key once for all of its calls.
		/// </summary>
		private readonly AppJobService Owner;
		private readonly Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiber;
		private readonly string Queue;
		private readonly GlowAppScope Scope;

		private readonly string Exchange;
		private readonly string RoutingKey;

		/// <summary>
		/// A null bus throws here, so the calls below never run without one.
		/// </summary>
		public JobQueueManager(AppJobService Owner, string queue, GlowAppScope scope)
		{
			this.Owner = Owner;
			this.Queue = queue;
			this.Scope = scope;
			this.fiber = this.Owner.FiberMQ;
			ArgumentNullException.ThrowIfNull(fiber);

			Exchange = Constants.ExchangeName;
			RoutingKey = fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);
		}


		/// <summary>
		/// Each queue action sends one Manage request with no retry. A missing or wrong-typed reply
		/// throws "no response", and a refusal throws AppJobException.
		/// </summary>
		public async Task EnableAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request request = new Manage.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				Action = Manage.Request.Actions.Enable,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to enable queue");
		}

		/// <summary>
		/// Same request shape as EnableAsync, with Actions.Disable.
		/// </summary>
		public async Task DisableAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request request = new Manage.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				Action = Manage.Request.Actions.Disable,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to disable queue");
		}

		/// <summary>
		/// Same request shape, with Actions.Pause.
		/// </summary>
		public async Task PauseAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request request = new Manage.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				Action = Manage.Request.Actions.Pause,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to pause queue");
		}

		/// <summary>
		/// Resuming sends Actions.Continue.
		/// </summary>
		public async Task ResumeAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request request = new Manage.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				Action = Manage.Request.Actions.Continue,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to resume queue");
		}

		/// <summary>
		/// Lists with default options.
		/// </summary>
		public IAsyncEnumerable<AppJobInfo> ListAsync(CancellationToken cancellationToken)
		{
			return ListAsync(new IAppJobService.AppJobListingOptions(), cancellationToken);
		}

		/// <summary>
		/// The callback fills a fresh options object; a null callback throws NullReferenceException
		/// before anything is sent.
		/// </summary>
		public IAsyncEnumerable<AppJobInfo> ListAsync(Action<IAppJobService.AppJobListingOptions> options, CancellationToken cancellationToken)
		{
			IAppJobService.AppJobListingOptions opt = new IAppJobService.AppJobListingOptions();
			options(opt);

			return ListAsync(opt, cancellationToken);
		}

		/// <summary>
		/// As an async iterator it sends nothing until enumeration starts. Dates are converted to
		/// UTC, and a reversed range is swapped: from 18:00 to 09:00 is sent as 09:00 to 18:00.
		/// Unlike CountAsync, a null options object is not replaced.
		/// </summary>
		public async IAsyncEnumerable<AppJobInfo> ListAsync(IAppJobService.AppJobListingOptions options, [EnumeratorCancellation] CancellationToken cancellationToken)
		{
			long offset = 0;
			DateTimeOffset? datefrom = options.Filter_Date_From?.ToUniversalTime();
			DateTimeOffset? dateto = options.Filter_Date_To?.ToUniversalTime();
			
			if (datefrom != null && dateto != null)
				if (datefrom > dateto)
					MathTools.Swap(ref datefrom, ref dateto);

			// Stays null when no tag filter is given; otherwise each entry becomes a Key/Value
			// filter.
			List<DistributedJobs.ListJobs.Request.TagFilter> tagFilter = options.Filter_Tags?.Select(e => new DistributedJobs.ListJobs.Request.TagFilter
			{
				Key = e.Key,
				Value = e.Value
			})
			.ToList();
				
			DistributedJobs.ListJobs.Request.SortingRules sorting = default;

			DistributedJobs.ListJobs.Request request = new ListJobs.Request
			{
				Queue = Queue,
				Scope = Scope,
				Filter_TimestampFrom = datefrom?.UtcDateTime,
				Filter_TimestampTo = dateto?.UtcDateTime,

				Filter_Completed = options.Filter_Completed,
				Filter_Pending = options.Filter_Pending,
				Filter_Scheduled = options.Filter_Scheduled,
				Filter_Running = options.Filter_Running,

				Filter_Failed = options.Filter_Failed,
				Filter_Faulted = options.Filter_Faulted,
				Filter_Canceled = options.Filter_Canceled,

				Filter_OneTime = options.Filter_OneTime,
				Filter_Recurring = options.Filter_Recurring,

				Filter_Tags = tagFilter,

				SortingRule = sorting,
			};
			DistributedJobs.ListJobs.Response response = null;
			Exception last_ex = null;

			//fetch list work results:
			int retry = 0;
			// There are up to 5 attempts. Each is capped at 20 s by its own linked token, with 1 s
			// between attempts. After five failures with no response, the listing throws.
			while (retry < 5)
			{
				try
				{
					using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
					// The 20 s limit cancels only this attempt's linked token. That cancellation
					// reaches the general catch and is retried, because the caller's token is
					// still live.
					cts.CancelAfter(20_000);

					FiberMsg s = await fiber.CallAsync(Exchange, RoutingKey, request, cts.Token);

					response = s as DistributedJobs.ListJobs.Response;

					if (response != null)
						break;

					// A reply of another message type throws here and is caught just below, so it
					// counts as a failed attempt and is retried.
					throw new AppJobListException("no response", last_ex);
				}
				catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
				{
					// Only cancellation by the caller stops the loop. response stays null and
					// retry stays below 5, so enumeration then ends with no items and no
					// exception.
					break;
				}
				catch (Exception ex)
				{
					// Remembered so the final AppJobListException carries the cause of the latest
					// failed attempt.
					last_ex = ex;
				}

				//retry
				await Task.Delay(1_000);
				retry++;
			}

			// Five failed attempts end in AppJobListException, with the last error as the inner
			// exception.
			if (response == null && retry >= 5)
				throw new AppJobListException("Failed to completing job listing.", last_ex);

			// return results:
			if (response != null)
			{
				// A refusal from the server also throws. last_ex may be null here if the first
				// attempt got this reply.
				if (response.IsSuccess == false)
					throw new AppJobListException("Failed to completing job listing.", last_ex);

				// A null entry list yields nothing. Tick values below are read as UTC, and
				// ExecutionTimeMs as milliseconds.
				foreach (var j in response.Entries ?? [])
				{
					AppJobInfo job = new AppJobInfo
					{
						Id = j.Job.Id,

						JobType = j.Job.JobType,
						Serializer = j.Job.Serializer,

						DeploymentId = j.Job.DeploymentId,
						RayId = j.Job.RayId,
						ParentRayId = j.Job.ParentRayId,

						MaxRetries = j.Job.MaxRetries,
						RunCount = j.Job.RunCount,
						
						CronExpression = j.Job.CronExpression,

						Description = j.Job.Description,


						RequestData = j.Job.RequestData,
						ResultData = j.Job.ResultData,
						
						Tags = j.Job.Tags,
						
						State = j.State,
						
						ExecutionTime = TimeSpan.FromMilliseconds(j.ExecutionTimeMs),
						StatusPercentage = j.StatusPercentage,
						StatusMessage = j.StatusMessage,

						Failures = j.Failures,
						FailureMessage = j.FailureMessage,
						FailureException = j.FailureException,

						AssignedToEntity = j.AssignedToEntity,
						AssignmentTimeoutAt = (j.AssignmentTimeoutAtTicks.HasValue == false) ? null : new DateTimeOffset(j.AssignmentTimeoutAtTicks.Value, TimeSpan.Zero),

						AddedAt = new DateTimeOffset(j.AddedAtTicks, TimeSpan.Zero),
						EditAt = new DateTimeOffset(j.EditAtTicks, TimeSpan.Zero),
					};

					// Running jobs are dropped unless Filter_Running is set, even if the server
					// returned them.
					if (!options.Filter_Running && job.State == AppJobStates.Running)//don't return running jobs, to prevent similar-states-race-condition:
						continue;

					yield return job;

				}

			}
		}



		/// <summary>
		/// Counts with default options.
		/// </summary>
		public Task<long> CountAsync(CancellationToken cancellationToken)
		{
			return CountAsync(new IAppJobService.AppJobListingOptions(), cancellationToken);
		}


		public Task<long> CountAsync(Action<IAppJobService.AppJobListingOptions> options, CancellationToken cancellationToken)
		{
			IAppJobService.AppJobListingOptions opt = new IAppJobService.AppJobListingOptions();
			options(opt);

			return CountAsync(opt, cancellationToken);
		}

		/// <summary>
		/// A null options object is replaced with defaults. The date swap and tag mapping then
		/// match ListAsync.
		/// </summary>
		public async Task<long> CountAsync(IAppJobService.AppJobListingOptions options, CancellationToken cancellationToken)
		{
			options ??= new IAppJobService.AppJobListingOptions();

			DateTimeOffset? datefrom = options.Filter_Date_From?.ToUniversalTime();
			DateTimeOffset? dateto = options.Filter_Date_To?.ToUniversalTime();
			
			if (datefrom != null && dateto != null)
				if (datefrom > dateto)
					MathTools.Swap(ref datefrom, ref dateto);

			List<DistributedJobs.CountJobs.Request.TagFilter> tagFilter = options.Filter_Tags?.Select(e => new DistributedJobs.CountJobs.Request.TagFilter
			{
				Key = e.Key,
				Value = e.Value
			})
			.ToList();


			DistributedJobs.CountJobs.Request request = new CountJobs.Request
			{
				Queue = Queue,
				Scope = Scope,
				
				Filter_TimestampFrom = datefrom?.UtcDateTime,
				Filter_TimestampTo = dateto?.UtcDateTime,

				Filter_Completed = options.Filter_Completed,
				Filter_Pending = options.Filter_Pending,
				Filter_Scheduled = options.Filter_Scheduled,
				Filter_Running = options.Filter_Running,

				Filter_Failed = options.Filter_Failed,
				Filter_Faulted = options.Filter_Faulted,
				Filter_Canceled = options.Filter_Canceled,

				Filter_OneTime = options.Filter_OneTime,
				Filter_Recurring = options.Filter_Recurring,

				Filter_Tags = tagFilter,

			};
			DistributedJobs.CountJobs.Response response = null;
			Exception last_ex = null;

			//fetch list work results:
			int retry = 0;
			// Up to 5 attempts with no per-attempt timeout. Each failure waits a random 10 to 250
			// ms; cancellation exceptions are not caught and end the count at once.
			while (retry<5)
			{
				try
				{
					FiberMsg s = await fiber.CallAsync(Exchange, RoutingKey, request, cancellationToken);

					response = s as DistributedJobs.CountJobs.Response;

					if (response != null)
						break;

					// A wrong-typed reply is retried like any other failure.
					throw new Exception("no response");
				}
				catch (Exception ex) when (ex is not OperationCanceledException)
				{
					last_ex = ex;
					await Task.Delay(MathTools.GetRandomNumber(10, 250));
				}

				//retry
				retry++;
			}

			// return results:
			if (response == null || response.IsSuccess == false)
				throw new AppJobListException("Failed to completing job listing.", last_ex);

			// Reached only after a successful reply; a missing reply or a refusal throws just
			// above.
			return response.Count;
		}


		//--------
	}

	/// <summary>
	/// The queue comes from TJobType, including any AppJobQueueNameAttribute on it.
	/// </summary>
	public IAppJobService.IAppJobQueueManagment ManageQueue<TJobType>(GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobQueueManager(this, GetQueueNameFromType(typeof(TJobType)), scope);
	}

	public IAppJobService.IAppJobQueueManagment ManageQueue(Type jobType, GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobQueueManager(this, GetQueueNameFromType(jobType), scope);
	}

	/// <summary>
	/// Uses the queue name exactly as given.
	/// </summary>
	public IAppJobService.IAppJobQueueManagment ManageQueue(string queue, GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobQueueManager(this, queue, scope);
	}

	/// <summary>
	/// Job management for one id, on the queue derived from TJobType.
	/// </summary>
	public IAppJobService.IAppJobManagment ManageJob<TJobType>(Guid jobId, GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobManager(this, GetQueueNameFromType(typeof(TJobType)), jobId, scope);
	}

	public IAppJobService.IAppJobManagment ManageJob(Type jobType, Guid jobId, GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobManager(this, GetQueueNameFromType(jobType), jobId, scope);
	}

	public IAppJobService.IAppJobManagment ManageJob(string queue, Guid jobId, GlowAppScope scope = GlowAppScope.Unknown)
	{
		return new JobManager(this, queue, jobId, scope);
	}



	/// <summary>
	/// Targets one job id within one queue and scope. Each action is a single ManageJob or GetJobEx
	/// call with no retry.
	/// </summary>
	private sealed class JobManager : IAppJobService.IAppJobManagment
	{
		private readonly AppJobService Owner;
		private readonly Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiber;
		private readonly string Queue;
		private readonly Guid jobId;
		private readonly GlowAppScope Scope;

		private readonly string Exchange;
		private readonly string RoutingKey;

		public JobManager(AppJobService Owner, string queue, Guid jobId, GlowAppScope scope)
		{
			this.Owner = Owner;
			this.Queue = queue;
			this.jobId = jobId;
			this.Scope = scope;

			this.fiber = this.Owner.FiberMQ;
			ArgumentNullException.ThrowIfNull(fiber);

			Exchange = Constants.ExchangeName;
			RoutingKey = fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);
		}


		/// <summary>
		/// A missing or wrong-typed reply throws "no response"; a refusal throws AppJobException
		/// with the server's message or a fixed text.
		/// </summary>
		public async Task DeleteJobAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request request = new global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				JobId = this.jobId,
				Action = global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.Delete,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to delete job");

		}

		/// <summary>
		/// Same flow as DeleteJobAsync, with Actions.Cancel.
		/// </summary>
		public async Task CancelJobAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request request = new global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				JobId = this.jobId,
				Action = global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.Cancel,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
																) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to cancel job");

		}

		/// <summary>
		/// Same flow, with Actions.ReRun.
		/// </summary>
		public async Task ReRunJobAsync(CancellationToken cancellationToken)
		{
			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request request = new global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				JobId = this.jobId,
				Action = global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request.Actions.ReRun,
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
															) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException(response.Message ?? "Failed to (re)run job");
		}

		/// <summary>
		/// Sends loadDataPayload to the server as LoadDataPayload. A refusal throws "Failed to get
		/// job", and a successful reply with no Job throws "Job not found". State, timing, status,
		/// failure and assignment fields come from the reply itself, while the rest come from its
		/// Job.
		/// </summary>
		public async Task<AppJobInfo> GetJobInfoAsync(CancellationToken cancellationToken, bool loadDataPayload = true)
		{
			AppJobInfo ret = new AppJobInfo { Id = jobId };

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Request request = new global::Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Request
			{
				Queue = this.Queue,
				Scope = this.Scope,
				JobId = this.jobId,
				LoadDataPayload = loadDataPayload
			};

			Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Response response = await fiber.CallAsync(
																Exchange,
																RoutingKey,
																request,
																cancellationToken: cancellationToken
															) as Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Response;

			if (response == null)
				throw new Exception("no response");

			if (!response.IsSuccess)
				throw new AppJobException("Failed to get job");

			if (response.Job == null)
				throw new AppJobException("Job not found");




			var j = response.Job;

			ret.JobType = j.JobType;
			ret.Serializer = j.Serializer;

			ret.DeploymentId = j.DeploymentId;
			ret.RayId = j.RayId;
			ret.ParentRayId = j.ParentRayId;

			ret.MaxRetries = j.MaxRetries;
			ret.RunCount = j.RunCount;

			ret.CronExpression = j.CronExpression;

			ret.Description = j.Description;


			ret.RequestData = j.RequestData;
			ret.ResultData = j.ResultData;

			ret.Tags = j.Tags;

			ret.State = response.State;

			ret.ExecutionTime = response.ExecutionTime;
			ret.StatusPercentage = response.StatusPercentage;
			ret.StatusMessage = response.StatusMessage;

			ret.Failures = response.Failures;
			ret.FailureMessage = response.FailureMessage;
			ret.FailureException = response.FailureException;

			ret.AssignedToEntity = response.AssignedToEntity;
			ret.AssignmentTimeoutAt = (response.AssignmentTimeoutAt.HasValue == false) ? null : (DateTimeOffset)response.AssignmentTimeoutAt;

			ret.AddedAt = (DateTimeOffset)response.AddedAt;
			ret.EditAt = (DateTimeOffset)response.EditAt;

			return ret;
		}

		//--------
	}

	#endregion

	/// <summary>
	/// The body runs synchronously under the lock and has no await. The first call starts StopAsync
	/// of every worker on the thread pool and records the tasks; later calls return at once.
	/// </summary>
	public async Task BeginStopAsync()
	{
		lock (stopTasks)
		{
			if (isStopping)
				return;

			isStopping = true;

			foreach (var kv in QueueWorkers.Values)
				foreach (var worker in kv.Workers)
				{
					stopTasks.Add(Task.Run(worker.StopAsync));
				}
		}
	}

	/// <summary>
	/// Awaits a copy taken under the lock, so stop tasks recorded later are not awaited. Without an
	/// earlier BeginStopAsync it returns at once, and a worker's failed stop surfaces from WhenAll.
	/// </summary>
	public async Task StopAsync()
	{
		List<Task> copy;

		lock (stopTasks)
			copy = stopTasks.ToList();

		if (copy.Count > 0)
			await Task.WhenAll(copy);
	}
}
