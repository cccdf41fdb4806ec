/*
 * Batches log messages per quantum space and service and ships them to Lighthouse over the fiber
 * bus. EntityLoggingService fills pooled LogMsg objects and routes each one to a lazily created
 * LoggingServiceQueue. That queue splits messages into eight buckets by bits of the ray nonce, and
 * each bucket is a consumer that sends batches with retries. After sending, each message is reset
 * and returned to the shared pool. Disposal first drains the queues and then clears them.
 */
namespace Welbelio.Glow.Base.Logging
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Threading.Tasks;
	using Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
	using Welbelio.Glow.API.Internal.Lighthouse;
	using Welbelio.Glow.Fiber.Kaleidoscope;
	using Welbelio.Glow.SDK;
	using Microsoft.Extensions.Logging;
	using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class EntityLoggingService: IAsyncDisposable
	{
		private readonly Welbelio.Glow.Fiber.Kaleidoscope.Fiber systemFiberMQ;
		private readonly bool IsReactor;

		public bool IsDisposed { get; private set; }

		/// <summary>
		/// One queue per (quantum space, service) pair, created on first use by getQueue.
		/// </summary>
		private readonly DictionaryTS<(long QuantumSpaceId, string ServiceName), LoggingServiceQueue> msgQueues = new();
		/// <summary>
		/// Caches the reported state type name per runtime type, including null for types that are
		/// deliberately left unnamed.
		/// </summary>
		private readonly ConcurrentDictionary<Type, string?> cached_Types = new();

		public EntityLoggingService(Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ, bool IsReactor)
		{
			this.systemFiberMQ = SystemFiberMQ;
			this.IsReactor = IsReactor;
		}

		/// <summary>
		/// Double-checked lookup: a lock-free read first, then a second check under the lock, so
		/// concurrent first calls create only one queue per key.
		/// </summary>
		private LoggingServiceQueue? getQueue(long quantumSpaceId, string serviceName)
		{
			if (msgQueues.TryGetValue((quantumSpaceId, serviceName), out LoggingServiceQueue? channel))
			{ return channel; }

			lock (msgQueues)
			{
				if (msgQueues.TryGetValue((quantumSpaceId, serviceName), out channel))
				{ return channel; }

				return msgQueues[(quantumSpaceId, serviceName)] = channel = new LoggingServiceQueue(quantumSpaceId, serviceName, systemFiberMQ, IsReactor);
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public bool LogLevelFilter(Microsoft.Extensions.Logging.LogLevel level, Microsoft.Extensions.Logging.LogLevel LogLevel)
		{
			// True when level is at or above the threshold, for example Warning (3) against
			// Information (2).
			return (int)level >= (int)LogLevel;
		}

		public void SubmitLog(long qSpaceId, string serviceName, LogMsgBatch.LogMsg msg)
		{
			// Messages whose ray id is invalid are dropped, and so are null messages.
			if (msg is null || !msg.PhotonId.RayId.IsValid()) { return; }
			this.getQueue(qSpaceId, serviceName)?.SubmitLog(msg);
		}

		public LogMsgBatch.LogMsg? SubmitLog(
			Microsoft.Extensions.Logging.LogLevel logLevel,
			long qSpaceId, string serviceName,
			PhotonId photon, string Category, 
			string message, 
			object? state = null, Exception? exception = null,
			string? moduleName = null, string? actionName = null, DateTime? timestamp = null,
			string? stateJson = null, string? stateType = null, string? exceptionJson = null, string? exceptionType = null,
			LogMsgBatch.LogMsg.EventIdDescriptor eventId = default, 
			bool isEnrichment = false,
			LogMsgBatch.LogMsg.ScopeDescriptor scope = default,
			Dictionary<string, string>? properties = null,
			bool isClientSide = false,
			LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null, LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null
			, string? app_userid = null, string? app_username = null, string? app_useremail = null
			, bool isConsoleLog = false, bool isOrphan = false
		)
		{
			// An invalid ray yields null, and nothing is taken from the pool.
			if (!photon.RayId.IsValid()) { return null; }
			var flags =
				0
				| (isEnrichment ? LogEntryFlags.Enrichment : 0)
				| (isClientSide ? LogEntryFlags.ClientSide : 0)
				| (isConsoleLog ? LogEntryFlags.IsConsoleLog : 0)
				| (isOrphan ? LogEntryFlags.IsOrphan : 0)
				| ((state != null || stateJson != null) && (entryInfo != null || exitInfo != null) ? LogEntryFlags.HasTraceData : 0)
			;

			var stateType_ = stateType;
			// An explicit stateType wins; otherwise the cache is consulted, and because it also
			// stores null, anonymous and PhotonTraceInfo types are looked up only once.
			if (state != null && stateType_ == null && !cached_Types.TryGetValue(state.GetType(), out stateType_))
			{
				stateType_ = state.GetType().AssemblyQualifiedName_Portable().Clamp(1000);
				if (stateType_?.Contains("f__AnonymousType") == true) { stateType_ = null; }
				if (stateType_ == "Welbelio.Glow.API.Internal.Photon.PhotonTraceInfo, Welbelio.Glow.API.Internal") { stateType_ = null; }
				cached_Types[state.GetType()] = stateType_;
			}

			// The instance comes from the static pool; the same object is returned to the caller
			// and queued, and the queue handler later resets and recycles it.
			var log = cache_LogMsg.GetRawObject();
			log.TimestampTicks = timestamp?.Ticks ?? TimespanEx.Get_DateTimeUTC_Timestamp().Ticks;
			log.Flags = flags;
			log.PhotonId = photon;
			log.ModuleName = moduleName;
			log.ActionName = actionName;
			log.Category = Category;
			log.LogLevel = logLevel;
			log.Message = message;
			log.Properties =
				properties is { Count: > 0 }
					? properties.Select(kv => new LogMsgBatch.LogMsg.LogProperty { Key = kv.Key, Value = kv.Value }).ToArray()
					: null;
			log.EventId = eventId;
			log.State = stateJson ?? (state != null ? state.ToJSON() : null);
			log.StateType = stateType_;
			log.Scope = scope;

			log.EntryInfo = entryInfo;
			log.ExitInfo = exitInfo;

			// Only the message and stack trace of a live exception are serialized; without one,
			// the caller's preformatted JSON is used.
			log.Exception = exception is not null ? new { exception.Message, exception.StackTrace }.ToJSON() : exceptionJson;
			log.ExceptionType = exception?.GetType().AssemblyQualifiedName_Portable() ?? exceptionType;

			log.App_UserId = app_userid;
			log.App_UserEmail = app_useremail;
			log.App_UserName = app_username;
			SubmitLog(qSpaceId, serviceName, log);
			return log;
		}

		public async ValueTask DisposeAsync()
		{
			if (IsDisposed) { return; }
			// The flag is set before awaiting, so a second call returns at once.
			IsDisposed = true;
			try
			{
				// GetAndClear empties the map, and each removed queue is disposed with its
				// failures swallowed, so one bad queue cannot stop the rest.
				await ParallelEx.AsyncConsumption<KeyValuePair<(long QuantumSpaceId, string ServiceName), LoggingServiceQueue>>(
					msgQueues.GetAndClear(),
					32,
					async kv =>
					{
						try { await kv.Value.DisposeAsyncSafe(); }
						catch { }
					},
					true);
			}
			catch { }
		}

		/// <summary>
		/// Shared by every service instance; messages come back here once their batch has been
		/// handled.
		/// </summary>
		private static readonly StrongObjectRecycler<LogMsgBatch.LogMsg> cache_LogMsg = StrongObjectRecycler.Create<LogMsgBatch.LogMsg>(null, 100);

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private sealed class LoggingServiceQueue : IAsyncDisposable
		{
			private readonly long qSpaceId;
			private readonly string serviceName;
			private readonly bool IsReactor;
			private readonly Welbelio.Glow.Fiber.Kaleidoscope.Fiber systemFiberMQ;

			public LoggingServiceQueue(long QuantumSpaceId, string ServiceName, Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ, bool IsReactor)
			{
				qSpaceId = QuantumSpaceId;
				serviceName = ServiceName;
				systemFiberMQ = SystemFiberMQ;
				this.IsReactor = IsReactor;

				for (int i = 0; i < BucketCount; i++)
				{
					// Each bucket holds up to 50,000 pending messages, drops the oldest on
					// overflow and hands the handler batches of up to 512.
					msgQueues[i] = new RequestQueueConsumer<LogMsgBatch.LogMsg>(_loggingPipeRQCHandler, MaxQueuedRequests: 50_000, floodingProtection: RequestQueueConsumer.FloodingProtectionMethods.DropOlder, BatchMaxItemCount: BatchMaxItemCount);
				}
			}

			private const int BatchMaxItemCount = 512;
			private bool isFlushing = false;
			private bool IsDisposing = false;
			private const int BucketCount = 8;
			private const int BucketMask = BucketCount - 1;
			// Here: bits 12..14 hold the 3-bit bucket id
			private readonly RequestQueueConsumer<LogMsg>[] msgQueues = new RequestQueueConsumer<LogMsg>[BucketCount];

			/// <summary>
			/// Takes bits 12 to 14 of the nonce: 0x5000 &gt;&gt; 12 = 5, and 5 &amp; 7 = 5; 0xF000
			/// gives 15 &amp; 7 = 7.
			/// </summary>
			private static int getRayBucket(uint nonce) => ((int)nonce >>> 12) & BucketMask;
			private static int getRayBucket(ulong nonce) => ((int)(nonce >> 12) & BucketMask);

			public void SubmitLog(LogMsg msg)
			{
				if (IsDisposing) { return; }
				// Messages that share a ray nonce always go to the same consumer.
				var bucketIndex = getRayBucket(msg.PhotonId.RayId.Nonce2);
				msgQueues[bucketIndex].EnqueueAsync(msg);
			}

			private static readonly StrongObjectRecycler<List<LogMsg>> cache_ItemList = StrongObjectRecycler.Create<List<LogMsg>>(null, 8);

			private async ValueTask _loggingPipeRQCHandler(ArraySegment<LogMsg> items)
			{
				// Every message in a batch came from one consumer, so the first message identifies
				// the bucket for all of them.
				if (items.Count == 0) { return; }

				// The segment is copied into a pooled list because the request carries a list.
				var itemList = cache_ItemList.GetRawObject();
				itemList.Clear();
				try
				{
					foreach (var item in items) { itemList.Add(item); }

					// Select queue by bucket
					var bucketId = getRayBucket(items[0].PhotonId.RayId.Nonce2);
					var msgQueue = msgQueues[bucketId];

					var req = new LogMsgBatch.Request
					{
						qSpace = qSpaceId,
						ServiceName = serviceName,
						Batch = itemList,
					};
					try
					{
						// Up to ten attempts; a thrown exception is swallowed and the next attempt
						// starts at once.
						for (int retryCount = 0; retryCount < 10; retryCount++)
						{
							try
							{
								if (systemFiberMQ is not { } fiberMQ) { return; }
								var resp = await fiberMQ.CallAsync(
									Welbelio.Glow.API.Internal.Fiber.LoggingBus.Constants.ExchangeName,
									fiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true),
									req,
									CancellationToken.None,
									default,
									default,
									default,
									(uint)(bucketId + 1)
								) as LogMsgBatch.Response;
								// A failure without DropLog waits five seconds and retries, unless
								// disposal has started.
								if (resp is not { IsSuccess: true } && resp is not { DropLog: true })
								{
									if (IsDisposing) { return; }
									await Task.Delay(TimeSpan.FromSeconds(5));
									continue;
								}
								else if (resp is not { IsSuccess: true } && resp is { DropLog: true })
								{
									if (IsDisposing) { return; }
									// On DropLog, this bucket's pending messages are cleared ten
									// times, three seconds apart, so about thirty seconds of
									// backlog is discarded; the batch is not retried.
									for (int i_ = 0; i_ < 10; i_++)
									{
										await Task.Delay(TimeSpan.FromSeconds(3)); //give it a bit more time
										msgQueue.Clear();
									}
								}
								break;
							}
							catch { }
						}
						// Paces non-reactor senders after a partial batch: one second when more
						// than 50 items were sent, otherwise 100 ms. Full batches and flushing
						// skip the pause so a backlog drains quickly.
						if (IsReactor == false && items.Count != BatchMaxItemCount && !this.isFlushing) { await Task.Delay(items.Count > 50 ? 1000 : 100); }
					}
					catch (Exception ex) { DebugEx.Assert(ex, "Unhandled exception while send log msges"); }
					finally
					{
						// Runs whether the send succeeded, failed or returned early, so every
						// message goes back to the pool.
						if (items != null && items.Count > 0)
						{
							// reset items
							foreach (var item in items)
							{
								item.Reset();
								EntityLoggingService.cache_LogMsg.Recycle(item);
							}
						}
					}
				}
				finally
				{
					itemList.Clear();
					cache_ItemList.Recycle(itemList);
				}
			}

			public async ValueTask DisposeAsync()
			{
				// IsDisposing stops new submissions and further retries, and isFlushing removes
				// the pacing delay.
				this.IsDisposing = true;
				this.isFlushing = true;
				try
				{
					await Task.Delay(100);              // give handlers time to complete
					foreach (var channel in msgQueues) // allow each bucket to finish
					{
						if (channel.Count > 0)
						{
							await Task.Delay(500);
						}
					}

					// Up to ten rounds; each round waits 100 ms per non-empty bucket, scanning in
					// order, and ends at the first empty bucket.
					for (int tries = 0; tries < 10; tries++)
					{
						foreach (var channel in this.msgQueues)
						{
							if (channel.Count == 0) { break; }
							await Task.Delay(100);
						}
					}
				}
				catch { }

				// Anything still queued after the waits is discarded before each consumer is
				// disposed.
				foreach (var channel in this.msgQueues)
				{
					try
					{
						channel.Clear();
						channel.Dispose();
					}
					catch { }
				}
			}
		}
	}
}
