/*
 * Runs a broker queue: Enqueue puts messages on a worker queue, and the worker picks a consumer
 * for each through the subclass's GetConsumer. It sends up to four messages at a time, either over
 * the consumer's active RPC channel or as a forwarded request to a remote node. Each sent message
 * is stored in pendingStatus under a fresh DeliveryId until a result, the periodic ack check or a
 * send failure removes it, and failures put it back on the queue. Consumers live in three
 * dictionaries guarded by lock(this). Each add or remove recomputes the XOR set hash codes and
 * pulses workerQueueSignal so that a worker waiting for a consumer tries again.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using static Welbelio.SPChannel.Serializers.MsgPack;
using Welbelio.VFSharp.Common;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using _TimespanEx = Welbelio.TimespanEx;

namespace Welbelio.Glow.Kaleidoscope.Queues;

internal abstract partial class BrokerQueueBase<TConsumerInfo> : BrokerQueue where TConsumerInfo : BrokerQueue.ConsumerInfo, new()
{
	protected BrokerQueueBase(QuantumSpaceInfo qSpace, string QueueName, _TimespanEx AutoDeleteTime, Client.QueueTypes QueueType) : base(qSpace, QueueName, AutoDeleteTime, QueueType)
	{
		// The worker queue calls workerThread_entrypoint for each dequeued message, and is built
		// with 131072 and DropRequest flooding protection.
		waiting = new RequestQueueConsumer<QueueMsg>(workerThread_entrypoint, 131072, RequestQueueConsumer.FloodingProtectionMethods.DropRequest);
		// Every 4 seconds the ack pass looks for messages that are still unacknowledged, and every
		// 15 seconds the set hash codes are recomputed from the dictionaries.
		ackPeriodicWorker = new PeriodicWorker(ackWorker, _TimespanEx.Seconds_4, true);
		hashCodeUpdatePeriodicWorker = new PeriodicWorker(updateConsumerSetHashCodePeriodicWorker, _TimespanEx.Seconds_15, true);
	}

	/// <summary>
	/// Looks in the debugger consumers first, then connected, then remote. A debugger entry
	/// therefore wins over a connected or remote one with the same id.
	/// </summary>
	public override ConsumerInfo? GetConsumer(ClientUID id)
	{
		//NOTE: the order of checks is important, do not change. 
		//if it is, then add a lock
		TConsumerInfo? res = _DebuggerConsumers.TryGetOrDefault(id);
		if (res is not null)
		{
			return res;
		}

		res = _ConnectedConsumers.TryGetOrDefault(id);
		if (res is not null)
		{
			return res;
		}

		res = _RemoteConsumers.TryGetOrDefault(id);

		return res;
	}

	public override bool Enqueue(QueueMsg msg, bool estimateConsumers, out int ConsumerEstimation)
	{
		ConsumerEstimation = 0;
		if (IsDisposed || msg is null) return false;
		// A request, or a message with no positive timeout, is refused while all three
		// dictionaries are empty. Other messages are queued anyway and wait in the worker until a
		// consumer appears.
		if (msg.Flags.HasFlag(QueueMsg.QueueMsgFlags.IsRequest) || msg.Timeout <= 0)
		{
			//if there's no consumers, because the exchange
			//makes sure there's at least one consumer
			if (_DebuggerConsumers.Count + _ConnectedConsumers.Count + _RemoteConsumers.Count <= 0)
			{
				return false;
			}
		}

		if (estimateConsumers)
		{
			ConsumerEstimation = _ConsumerEstimation(msg);
		}

		// The result comes from the worker queue, so a full or disposed queue can still return
		// false after the checks above pass.
		return waiting.TryEnqueue(msg);
	}

	public override bool AddConnectedQueueConsumer(ConnectedClientData ClientData, CommonRPCChannel Channel, bool IsDebugger, uint P2PRoutingKeyCode)
	{
		try
		{
			if (IsDisposed || ClientData is null) return false;
			lock (this)
			{
				// Only the connected dictionary is searched. If the client is already present, the
				// call returns true and the new Channel is not attached or wired up.
				TConsumerInfo? consumer = _ConnectedConsumers.TryGetOrDefault(ClientData.ClientId);

				if (consumer is not null)
				{
					return true;
				}
				else
				{
					consumer = new()
						{ ClientData = ClientData, P2PRoutingKeyCode = P2PRoutingKeyCode };

					// The Tag is how Channel_Closed and both message handlers find the consumer
					// behind a channel.
					Channel.Tag = consumer;

					Channel.Disposed += Channel_Disposed;
					Channel.Closed += Channel_Closed;

					if (Channel is CommonRPCChannel.IHasMessageEvents msghandler)
					{
						msghandler.OnMessageReceived = ConsumerChannel_OnMessageReceived;
						msghandler.OnRequestReceived = ConsumerChannel_OnRequestReceived;
					}

					consumer.Channels.Add(Channel);
					// An existing active channel is kept; the new one only becomes active when
					// there was none.
					consumer.ActiveChannel ??= Channel;

					_SetupNewQueueConsumer(consumer);

					if (IsDebugger)
					{
						_DebuggerConsumers.Add(ClientData.ClientId, consumer);
					}
					else
					{
						_ConnectedConsumers.Add(ClientData.ClientId, consumer);
					}

					// The hash is recomputed before the pulse, so a worker woken here already sees
					// the new consumer set.
					updateConsumerSetHashCode();
					workerQueueSignal.Pulse();
				}
			}

			return true;
		}
		catch (Exception ex) { DebugEx.Assert(ex, "Unhandled exception in AddQueueConsumer"); }

		return false;
	}

	public override bool AddRemoteQueueConsumer(RemoteClientData clientData, bool isDebugger, uint P2PRoutingKeyCode)
	{
		try
		{
			if (IsDisposed || clientData is null) return false;
			lock (this)
			{
				TConsumerInfo? consumer = _RemoteConsumers.TryGetOrDefault(clientData.ClientId);

				if (consumer is not null)
				{
					return true;
				}
				else
				{
					consumer = new()
						{ ClientData = clientData, P2PRoutingKeyCode = P2PRoutingKeyCode };

					_SetupNewQueueConsumer(consumer);

					if (isDebugger)
					{
						_DebuggerConsumers.Add(clientData.ClientId, consumer);
					}
					else
					{
						_RemoteConsumers.Add(clientData.ClientId, consumer);
					}

					updateConsumerSetHashCode();
					workerQueueSignal.Pulse();
				}
			}

			return true;
		}
		catch (Exception ex) { DebugEx.Assert(ex, "Unhandled exception in AddQueueConsumer"); }

		return false;
	}

	/// <summary>
	/// Always returns true, whether or not a consumer was found; disposal happens outside the lock.
	/// </summary>
	public override bool RemoveRemoteQueueConsumer(ClientUID clientId)
	{
		
		TConsumerInfo? consumer = null;
		lock (this)
		{
			// Debugger consumers added through the remote path are stored in _DebuggerConsumers
			// alone, so a remote one is looked up there as well.
			consumer = _RemoteConsumers.TryGetOrDefault(clientId) ?? (_DebuggerConsumers.TryGetOrDefault(clientId) is { IsRemoteConsumer: true } debugger ? debugger : null);
			if (consumer is not null)
			{
				_DebuggerConsumers.Remove(clientId);
				_RemoteConsumers.Remove(clientId);

				updateConsumerSetHashCode();

				workerQueueSignal.Pulse();
			}
		}

		consumer?.Dispose();

		return true;
	}
	protected virtual void _SetupNewQueueConsumer(TConsumerInfo info)
	{
	}

	/// <summary>
	/// Collects connected-consumer messages that carry WaitsAck, are still unacked and were sent
	/// more than 15 seconds ago, then hands each to _rspHandler without a transmit error. For
	/// example, one sent 16 seconds ago with no ack batch is queued again.
	/// </summary>
	private async ValueTask ackWorker(CancellationToken ct)
	{
		if (IsDisposed) return;

		_TimespanEx now = _TimespanEx.GetTimeStamp();
		List<QueueMsg>? deleteList = null;
		foreach (var (id, msg) in pendingStatus)
		{
			if (msg.Flags.HasFlag(QueueMsg.QueueMsgFlags.WaitsAck) && !msg._IsAcked && now - msg._TransmittedAt > _TimespanEx.Seconds_15)
			{
				// The entry stays pending, so _rspHandler's own Remove finds it and enqueues the
				// message again.
				(deleteList ??= [])
						.Add(msg);
			}
		}

		if (deleteList is not null)
		{
			foreach (var deletion in deleteList)
			{
				// WaitsAck is only set for connected consumers in addBrokerQueueMsgFlags, so
				// _Consumer here is the consumer that message was last sent to.
				_rspHandler((deletion._Consumer as TConsumerInfo)!, deletion, false);
			}
		}

		workerQueueSignal.Pulse();
	}

	/// <summary>
	/// Removes the closed channel from its consumer and promotes the next remaining channel to
	/// active. The consumer leaves the debugger and connected sets only when no channels are left.
	/// </summary>
	private async Task Channel_Closed(Channel Channel, string Message)
	{
		if (IsDisposed) return;

		if (Channel?.Tag is not TConsumerInfo cInfo) return;

		try
		{
			bool allConsumersLost = false;
			lock (this)
			{
				cInfo.Channels.Remove(Channel as CommonRPCChannel);
				if (cInfo.ActiveChannel == Channel)
					cInfo.ActiveChannel = cInfo.Channels.FirstOrDefault();

				if (cInfo.Channels.Count == 0)
				{
					allConsumersLost = true;
					_DebuggerConsumers.Remove(cInfo.ClientData.ClientId);
					_ConnectedConsumers.Remove(cInfo.ClientData.ClientId);
				}

				// Runs even when channels remain, so waiting workers also recheck after a single
				// channel closes.
				updateConsumerSetHashCode();
				workerQueueSignal.Pulse();
			}

			if (allConsumersLost)
			{
				// After the last channel is gone, the removal is broadcast to the quantum space,
				// and the wait for the broadcast is bounded to 250 ms.
				var msg = new ConsumerRemove() { QueueName = QueueNameLower, ClientId = cInfo.ClientData.ClientId };
				await qSpace.BroadcastRequest<GenericResponse>(msg)
					.AsTask().TimeoutAfter(_TimespanEx.FromMilliseconds(250));
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception in Channel_Closed");
		}
	}

	protected virtual void _OnChannelDisposed(Channel Channel, string Message)
	{
	}
	protected virtual async ValueTask<object?> ConsumerChannel_OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Message, CancellationToken cancellationToken)
	{
		if (IsDisposed) return null;

		TConsumerInfo? cInfo = Channel.Tag as TConsumerInfo;

		if (cInfo is null) DebugEx.Assert("Could not get consumer from channel");

		try
		{
			// A freeze or thaw Request only sets IsFrozen on the consumer and answers with
			// success.
			if (Message is Request freezeThawCmd)
			{
				cInfo.IsFrozen = freezeThawCmd.Freeze;
				return new Response() { IsSuccess = true };
			}
			else
			{
				DebugEx.Assert("Unknown request received");
				return null;
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception in ConsumerChannel_OnRequestReceived");
			return null;
		}
	}

	protected virtual ValueTask ConsumerChannel_OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
	{
		if (IsDisposed) return ValueTask.CompletedTask;

		TConsumerInfo? cInfo = Channel.Tag as TConsumerInfo;

		if (cInfo is null)
		{
			DebugEx.Assert("Could not get consumer from channel");
			return ValueTask.CompletedTask;
		}

		try
		{
			// An ack only marks the pending message as acked, which stops ackWorker from resending
			// it. The entry itself stays until a QueueMsgResult for that DeliveryId arrives.
			if (Message is QueueMsgAckBatch ackBatch)
			{
				if (ackBatch.DeliveryIds is not null)
				{
					foreach (var deliveryId in ackBatch.DeliveryIds)
					{
						if (pendingStatus.TryGetValue(deliveryId, out var pendingMsg))
						{
							pendingMsg._IsAcked = true;
						}
					}
				}
			}
			else if (Message is QueueMsgResult msgResult)
			{
				handleQueueMsgResult(cInfo, msgResult);
			}
			else if (Message is QueueMsgResultBatch batchMsgResult)
			{
				// A batch result carries up to four results, matching the four slots of
				// QueueMsgBatch.
				if (batchMsgResult.M0 is not null)
					handleQueueMsgResult(cInfo, batchMsgResult.M0);
				if (batchMsgResult.M1 is not null)
					handleQueueMsgResult(cInfo, batchMsgResult.M1);
				if (batchMsgResult.M2 is not null)
					handleQueueMsgResult(cInfo, batchMsgResult.M2);
				if (batchMsgResult.M3 is not null)
					handleQueueMsgResult(cInfo, batchMsgResult.M3);
			}
			else
			{
				DebugEx.Assert("Unknown message received");
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception in ConsumerChannel_OnMessageReceived");
		}

		return ValueTask.CompletedTask;
	}

	/// <summary>
	/// Status 0 and 2 drop the pending entry, and status 1 drops it and queues the message again.
	/// Any attached response is passed to the exchange on the thread pool without being awaited.
	/// </summary>
	private void handleQueueMsgResult(TConsumerInfo consumer, QueueMsgResult msgResult)
	{
		if (msgResult.StatusCode == 0)
		{
			_ = pendingStatus.Remove(msgResult.DeliveryId);
		}
		else if (msgResult.StatusCode == 1)
		{
			// Status 1 drops the pending entry and puts the message back on the queue, where its
			// resend adds a new one.
			if (pendingStatus.TryRemove(msgResult.DeliveryId, out var pendingMsg) && pendingMsg is not null)
			{
				Enqueue(pendingMsg);
			}
		}
		else if (msgResult.StatusCode == 2)
		{
			_ = pendingStatus.Remove(msgResult.DeliveryId);
		}
		else
		{
			DebugEx.Assert("Unknown message status code received");
		}

		if (msgResult.Response is not null)
		{
			#pragma warning disable CS4014
			Task.Run(() => Exchange.HandleExchangeMsg(qSpace, consumer.ClientData!, msgResult.Response, true));
			#pragma warning restore CS4014
		}
	}

	private async ValueTask workerThread_entrypoint(QueueMsg? newmsg)
	{
		if (IsDisposed || newmsg is null)
			return;

		//we can safely access this one too
		if (isTimedOut(newmsg))
			return;

		TConsumerInfo? consumer = null;
		do
		{
			if (IsDisposed)
				return;

			// A null consumer makes the worker wait for the next workerQueueSignal pulse and then
			// ask again.
			consumer = GetConsumer(newmsg);
			if (consumer is null)
			{
				ValueTask signalWait;
				// The wait is taken under the same lock that guards the consumer add and remove
				// sections, which pulse while holding it.
				lock (this)
				{
					signalWait = workerQueueSignal.WaitAsync();
				}
				await signalWait;
			}
			else if (!consumer.IsOpen)
			{
				// A consumer that is not open gets a 250 ms delay, but it is not null, so the loop
				// still ends and the message goes to that consumer.
				await Task.Delay(250)
						.ConfigureAwait(false);
			}
		}
		while (consumer is null);

		//tiny wait so consumers can finish processing
		if (waiting.Count == 0)
		{
			await Task.Yield();
			await Task.Yield();

			if (waiting.Count == 0)
			{
				await Task.Yield();
			}
		}

		QueueMsgBatch? batchMsg = null;
		bool batching = false;

		// Builds at most one batch: newmsg as M0, plus up to three more queued messages, skipping
		// timed-out ones. For example, with a timed-out a, then b and c queued, the batch is M0
		// newmsg, M1 b, M2 c and no M3.
		while (waiting.TryDequeueMore(out QueueMsg? m))
		{
			if (m is null)
				break;
			if (isTimedOut(m))
				continue;
			batching = true;
			batchMsg = new()
			{
				M0 = newmsg,
				M1 = m
			};

			while (waiting.TryDequeueMore(out m))
			{
				if (m is null)
					break;
				if (isTimedOut(m))
					continue;
				batchMsg.M2 = m;

				//msg is not null, and,
				//batchMsg.M2 is not null
				while (waiting.TryDequeueMore(out m))
				{
					if (m is null)
						break;
					if (isTimedOut(m))
						continue;
					batchMsg.M3 = m;
					break;
				}

				break;
			}

			break;
		}

		// DeliveryIds and pending entries are created before the send, so a result or ack arriving
		// quickly finds its entry.
		if (!batching)
		{
			GenerateIdAndAddToPending(newmsg);
		}
		else
		{
			if (batchMsg!.M0 is not null)
				GenerateIdAndAddToPending(batchMsg.M0);
			if (batchMsg.M1 is not null)
				GenerateIdAndAddToPending(batchMsg.M1);
			if (batchMsg.M2 is not null)
				GenerateIdAndAddToPending(batchMsg.M2);
			if (batchMsg.M3 is not null)
				GenerateIdAndAddToPending(batchMsg.M3);
		}

		if (!batching)
		{
			// ConsumeMsg is not awaited on a result, so the worker can return before the send
			// completes.
			ConsumeMsg(consumer, newmsg, null!);
		}
		else
		{
			ConsumeMsg(consumer, null!, batchMsg!);
		}
	}

	protected virtual void ConsumeMsg(TConsumerInfo consumer, QueueMsg? msg, QueueMsgBatch? batchMsg)
	{
		__sendMsg(consumer, msg, batchMsg);
	}

	/// <summary>
	/// Only connected consumers get WaitsAck, so messages forwarded to remote consumers are never
	/// rechecked by ackWorker.
	/// </summary>
	internal static void addBrokerQueueMsgFlags(QueueMsg msg, TConsumerInfo consumer, _TimespanEx now)
	{
		msg._Consumer = consumer;
		msg._TransmittedAt = now;
		msg.Flags |= consumer.IsConnectedConsumer ? QueueMsg.QueueMsgFlags.WaitsAck : QueueMsg.QueueMsgFlags.None;
	}

	protected async ValueTask __sendMsg(TConsumerInfo consumer, QueueMsg? msg, QueueMsgBatch? batchMsg)
	{
		_TimespanEx now = _TimespanEx.GetTimeStamp();
		if (msg is not null)
		{
			addBrokerQueueMsgFlags(msg, consumer, now);
		}
		else
		{
			if (batchMsg!.M0 is not null)
				addBrokerQueueMsgFlags(batchMsg.M0, consumer, now);
			if (batchMsg.M1 is not null)
				addBrokerQueueMsgFlags(batchMsg.M1, consumer, now);
			if (batchMsg.M2 is not null)
				addBrokerQueueMsgFlags(batchMsg.M2, consumer, now);
			if (batchMsg.M3 is not null)
				addBrokerQueueMsgFlags(batchMsg.M3, consumer, now);
		}

		if (consumer.IsConnectedConsumer)
		{
			CommonRPCChannel? Channel = consumer.ActiveChannel;

			// A missing, closed or disposed channel requeues the messages with txError false, so
			// the channel is not disposed here.
			if (Channel is null || !Channel.IsOpen || Channel.IsDisposed)
			{
				if (msg is not null)
				{
					_rspHandler(consumer, msg, false);
				}
				else
				{
					if (batchMsg!.M0 is not null)
						_rspHandler(consumer, batchMsg.M0, false);
					if (batchMsg.M1 is not null)
						_rspHandler(consumer, batchMsg.M1, false);
					if (batchMsg.M2 is not null)
						_rspHandler(consumer, batchMsg.M2, false);
					if (batchMsg.M3 is not null)
						_rspHandler(consumer, batchMsg.M3, false);
				}
				return;
			}

			try
			{
				// A single message is sent on its own and a batch is sent as one QueueMsgBatch
				// object.
				await Channel.SendMessageAsync(msg ?? (object)batchMsg!, Serializer_Index, MessagePriority.NormalPriority);
			}
			catch
			{
				// A send exception passes txError true, which can dispose the channel in
				// _rspHandler.
				if (msg is not null)
				{
					_rspHandler(consumer, msg, true);
				}
				else
				{
					if (batchMsg!.M0 is not null)
						_rspHandler(consumer, batchMsg.M0, true);
					if (batchMsg.M1 is not null)
						_rspHandler(consumer, batchMsg.M1, true);
					if (batchMsg.M2 is not null)
						_rspHandler(consumer, batchMsg.M2, true);
					if (batchMsg.M3 is not null)
						_rspHandler(consumer, batchMsg.M3, true);
				}
			}
		}
		else
		{
			RemoteClientData consumerData = (consumer.ClientData as RemoteClientData)!;

			ForwardQueueMessage request = new()
			{
				ClientId = consumer.ClientData!.ClientId,
				QueueName = QueueNameLower,
				Message = msg,
				BatchMessage = batchMsg
			};

			bool kickClient = false;
			try
			{
				// The remote node gets 40 seconds to acknowledge the forward. A null or
				// unsuccessful response is turned into an exception so that both failure paths
				// share the catch below.
				ForwardQueueMsgAck? response = await qSpace.SendRequestAsync<ForwardQueueMsgAck>(consumerData, request, _TimespanEx.FromSeconds(40), default, Serializer_Index);
				kickClient = response?.KickClient ?? false;
				if (response is null || !response.IsSuccess)
					throw new Exception("tx failed (not success)");

			}
			catch
			{
				// kickClient is true only when a response arrived asking for it; a timeout or
				// exception leaves it false.
				if (msg is not null)
				{
					_rspHandler(consumer, msg, kickClient);
				}
				else
				{
					if (batchMsg!.M0 is not null)
						_rspHandler(consumer, batchMsg.M0, kickClient);
					if (batchMsg.M1 is not null)
						_rspHandler(consumer, batchMsg.M1, kickClient);
					if (batchMsg.M2 is not null)
						_rspHandler(consumer, batchMsg.M2, kickClient);
					if (batchMsg.M3 is not null)
						_rspHandler(consumer, batchMsg.M3, kickClient);
				}
			}
		}
	}

	/// <summary>
	/// On a transmit error, a connected consumer's active channel is disposed only if nothing has
	/// been received on it for more than 60 seconds, and a remote consumer is removed outright.
	/// </summary>
	private void _rspHandler(TConsumerInfo consumer, QueueMsg msg, bool txError)
	{
		if (consumer.IsConnectedConsumer & txError)
		{
			CommonRPCChannel? c = consumer.ActiveChannel;
			if (c is not null && !c.IsDisposed && c.Connection.TimeSinceLastReceive > _TimespanEx.FromSeconds(60))
			{
				DebugEx.TraceLog($"[{QueueName}] Client failed to respond. Kicking out connected channel for {consumer.ClientData?.ClientId} ({c.Connection?.RemoteHost ?? "Unknown"})");
				c.Dispose();
			}
		}
		else if (consumer.IsRemoteConsumer & txError)
		{
			DebugEx.TraceLog($"[{QueueName}] RemoteClient failed to respond. Kicking out remote consumer {consumer.ClientData?.ClientId}");
			RemoveRemoteQueueConsumer(consumer.ClientData!.ClientId);
		}

		// Only the caller that removes the pending entry requeues the message. If a result or the
		// ack pass has already removed it, nothing is enqueued a second time.
		if (pendingStatus.Remove(msg.DeliveryId))
		{
			Enqueue(msg);
		}
	}

	/// <summary>
	/// The timeout is in seconds from arrival. With Timeout 30, a message 31 seconds old is timed
	/// out, while one 30 seconds old is not.
	/// </summary>
	private static bool isTimedOut(QueueMsg msg)
	{
		//0 == never
		if (msg.Timeout == 0) return false;
		//total time spent until now (for expiration purposes)
		int totalTimeSpent = (_TimespanEx.GetTimeStamp() - msg._ArrivalTimestamp).SecondsI;

		return totalTimeSpent > msg.Timeout;
	}

	protected void GenerateIdAndAddToPending(QueueMsg newmsg)
	{
		// Loops until the message holds a nonzero id not already in pendingStatus and TryAdd
		// succeeds. An id of 0, or one taken by another pending message, is replaced with the next
		// counter value.
		while (newmsg.DeliveryId == 0 || pendingStatus.ContainsKey(newmsg.DeliveryId) || !pendingStatus.TryAdd(newmsg.DeliveryId, newmsg))
		{
			newmsg.DeliveryId = (uint)Interlocked.Increment(ref msgidcnt);
		}
		//calculate time of flight until now
		newmsg.ToF = (uint)(_TimespanEx.GetTimeStamp() - newmsg._ArrivalTimestamp).MillisecondsI;

		// A message that had no timeout gets 40 here. If it is requeued later, isTimedOut drops it
		// once it is more than 40 seconds old, and Enqueue no longer treats it as having no
		// timeout.
		if (newmsg.Timeout == 0)
			newmsg.Timeout = 40;

		newmsg._IsAcked = false;
	}

	public override IEnumerable<ConsumerInfo> GetConsumers()
	{
		// The cached list is reused while the current set hash still matches the hash it was built
		// under.
		if (__cached_ConsumerSet_HashCode == ConsumerSetHashCode)
		{
			return __cached_ConsumerSet;
		}

		lock (this)
		{
			List<ConsumerInfo> res = [];

			foreach (var kv in _DebuggerConsumers)
			{
				(ClientUID clientId, TConsumerInfo info) = kv;
				res.Add(info);
			}
			foreach (var kv in _ConnectedConsumers)
			{
				(ClientUID clientId, TConsumerInfo info) = kv;
				res.Add(info);
			}
			foreach (var kv in _RemoteConsumers)
			{
				(ClientUID clientId, TConsumerInfo info) = kv;
				// A remote entry is skipped when a connected entry with the same id exists, so
				// that client is listed once.
				if (!_ConnectedConsumers.ContainsKey(clientId))
				{
					res.Add(info);
				}
			}

			__cached_ConsumerSet = res;
			__cached_ConsumerSet_HashCode = ConsumerSetHashCode;

			return __cached_ConsumerSet;
		}
	}

	#region Algorithm internals

	private async ValueTask updateConsumerSetHashCodePeriodicWorker(CancellationToken ct)
	{
		updateConsumerSetHashCode();
	}
	/// <summary>
	/// XORs the client ids of all three sets into ConsumerSetHashCode and only the connected ids
	/// into ConnectedConsumerSetHashCode. For example, ids 5 and 3 give 6, and removing 3 gives 5
	/// again.
	/// </summary>
	private void updateConsumerSetHashCode()
	{
		lock (this)
		{
			uint hashCode = 0;
			uint hashCode_1 = 0;
			uint p2pRoutingKeyCodeHashCode = 0;
			bool isP2PEnabled = true;

			if (_DebuggerConsumers.Count > 0)
			{
				foreach (var kv in _DebuggerConsumers)
				{
					(ClientUID id, TConsumerInfo info) = kv;
					hashCode ^= id.Value;
					p2pRoutingKeyCodeHashCode ^= info.P2PRoutingKeyCode;
					isP2PEnabled &= info.IsP2PEnabled;
				}
			}
			if (_ConnectedConsumers.Count > 0)
			{
				foreach (var kv in _ConnectedConsumers)
				{
					(ClientUID id, TConsumerInfo info) = kv;
					hashCode ^= id.Value;
					hashCode_1 ^= id.Value;
					p2pRoutingKeyCodeHashCode ^= info.P2PRoutingKeyCode;
					isP2PEnabled &= info.IsP2PEnabled;
				}
			}
			if (_RemoteConsumers.Count > 0)
			{
				foreach (var kv in _RemoteConsumers)
				{
					(ClientUID id, TConsumerInfo info) = kv;
					hashCode ^= id.Value;
					p2pRoutingKeyCodeHashCode ^= info.P2PRoutingKeyCode;
					isP2PEnabled &= info.IsP2PEnabled;
				}
			}

			ConsumerSetHashCode = hashCode;
			ConnectedConsumerSetHashCode = hashCode_1;
			// The routing key hash is published only when every consumer has P2P enabled; a single
			// consumer without it makes it 0.
			P2PRoutingKeyCodeSetHashCode = isP2PEnabled ? p2pRoutingKeyCodeHashCode : 0;
		}
	}

	#endregion
	/// <summary>
	/// Nothing happens when CanBeDisposed is false. IsDisposed is set first so that workers and
	/// handlers already running return early.
	/// </summary>
	public override void Dispose()
	{
		if (CanBeDisposed is false) return;
		if (IsDisposed) return;
		IsDisposed = true;

		try
		{
			qSpace?.DeleteQueue(QueueName);
		}
		catch { }

		// Each dictionary is emptied before its consumers are disposed in parallel.
		_ = Parallel.ForEach(_ConnectedConsumers.GetAndClear(), _c => _c.Value.DisposeSafe());
		_ = Parallel.ForEach(_DebuggerConsumers.GetAndClear(), _c => _c.Value.DisposeSafe());
		_ = Parallel.ForEach(_RemoteConsumers.GetAndClear(), _c => _c.Value.DisposeSafe());

		try
		{
			waiting.Dispose();
		}
		catch { }

		//Pulse ensures that the thread dies, if waiting
		workerQueueSignal.Pulse();

		try
		{
			ackPeriodicWorker.Dispose();
		}
		catch
		{
		}

		try
		{
			hashCodeUpdatePeriodicWorker.Dispose();
		}
		catch
		{
		}

		try
		{
			_OnDisposed();
		}
		catch
		{

		}
		__RaiseDisposeEvent();
	}

	protected virtual void _OnDisposed()
	{
	}

	#region things
	protected readonly RequestQueueConsumer<QueueMsg> waiting;
	/// <summary>
	/// Both workers are built in the constructor and disposed in Dispose.
	/// </summary>
	private readonly PeriodicWorker ackPeriodicWorker, hashCodeUpdatePeriodicWorker;
	private List<ConsumerInfo> __cached_ConsumerSet = [];
	private uint __cached_ConsumerSet_HashCode = 0;
	/// <summary>
	/// Incremented with Interlocked by GenerateIdAndAddToPending and cast to uint to form each new
	/// DeliveryId.
	/// </summary>
	private int msgidcnt = 0;

	/// <summary>
	/// Returns the number of consumers that will handle this message
	/// <para/>NOTICE: You do NOT need to call it, <seealso cref="Enqueue"/> will take care of it
	/// </summary>
	/// <returns></returns>
	protected abstract int _ConsumerEstimation(QueueMsg msg);
	/// <summary>
	/// Chooses the consumer for a message. Returning null makes the worker wait for a consumer
	/// change before trying again.
	/// </summary>
	protected abstract TConsumerInfo? GetConsumer(QueueMsg formsg);

	/// <summary>
	/// Each dictionary maps a client id to its consumer. Adds, removes and rebuilds that span
	/// several dictionaries are done under lock(this).
	/// </summary>
	protected readonly DictionaryTS<ClientUID, TConsumerInfo> _DebuggerConsumers = new(true), _ConnectedConsumers = new(true), _RemoteConsumers = new(true);
	protected readonly AsyncSignalingSlimSpinLock workerQueueSignal = new();
	/// <summary>
	/// Holds messages that were sent and have no final result yet, keyed by DeliveryId, with 31 as
	/// the initial capacity.
	/// </summary>
	protected readonly ConcurrentDictionary<uint, QueueMsg> pendingStatus = new(Environment.ProcessorCount.ClampFloor(8), 31);
	#endregion
}
