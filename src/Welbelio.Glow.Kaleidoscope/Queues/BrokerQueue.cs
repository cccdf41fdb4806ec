using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope.Queues;

/// <summary>
/// What every broker queue of a quantum space offers to the exchanges, the cluster and the client
/// connections; BrokerQueueBase holds the consumer bookkeeping and delivery.
/// </summary>
internal abstract class BrokerQueue : IDisposable
{
	public readonly QuantumSpaceInfo qSpace;
	public readonly string QueueName;
	/// <summary>The name as the quantum space keys it (trimmed, lower case); peers are told this one.</summary>
	public readonly string QueueNameLower;
	public readonly TimespanEx AutoDeleteTime;
	public readonly QueueTypes QueueType;

	public bool IsDisposed { get; protected set; }
	/// <summary>System queues set this to false so Dispose leaves them alone.</summary>
	public bool CanBeDisposed = true;

	/// <summary>XOR of the ids of all consumers; changes whenever the consumer set changes.</summary>
	public uint ConsumerSetHashCode;
	/// <summary>XOR of the ids of the consumers connected to this node only.</summary>
	public uint ConnectedConsumerSetHashCode;
	public uint P2PRoutingKeyCodeSetHashCode;

	public abstract bool IsP2PEnabled { get; }

	public event Action<BrokerQueue>? Disposed;

	protected BrokerQueue(QuantumSpaceInfo qSpace, string QueueName, TimespanEx AutoDeleteTime, QueueTypes QueueType)
	{
		this.qSpace = qSpace;
		this.QueueName = QueueName;
		QueueNameLower = QueueName?.Trim().ToLowerInvariant();
		this.AutoDeleteTime = AutoDeleteTime;
		this.QueueType = QueueType;
	}

	public abstract ConsumerInfo? GetConsumer(ClientUID id);
	public abstract IEnumerable<ConsumerInfo> GetConsumers();
	public abstract bool Enqueue(QueueMsg msg, bool estimateConsumers, out int ConsumerEstimation);
	public bool Enqueue(QueueMsg msg) => Enqueue(msg, false, out _);
	public abstract bool AddConnectedQueueConsumer(ConnectedClientData ClientData, CommonRPCChannel Channel, bool IsDebugger, uint P2PRoutingKeyCode);
	public abstract bool AddRemoteQueueConsumer(RemoteClientData clientData, bool isDebugger, uint P2PRoutingKeyCode);
	public abstract bool RemoveRemoteQueueConsumer(ClientUID clientId);
	public abstract void Dispose();

	protected void __RaiseDisposeEvent()
	{
		try { Disposed?.Invoke(this); }
		catch (Exception ex) { DebugEx.Assert(ex, "Unhandled exception in queue Disposed event"); }
	}

	/// <summary>
	/// One consumer of the queue: a client connected here (with its subscription channels) or a
	/// client of another node (reached through the quantum space).
	/// </summary>
	public class ConsumerInfo : IDisposable
	{
		public ClientData? ClientData;
		public uint P2PRoutingKeyCode;
		public readonly List<CommonRPCChannel> Channels = [];
		public CommonRPCChannel? ActiveChannel;
		public bool IsFrozen;
		public bool IsDisposed { get; private set; }

		public bool IsConnectedConsumer => ClientData is ConnectedClientData;
		public bool IsRemoteConsumer => ClientData is RemoteClientData;
		/// <summary>A client registers a routing key code only when it listens for P2P links.</summary>
		public bool IsP2PEnabled => P2PRoutingKeyCode != 0;
		public bool IsOpen => !IsDisposed && (IsRemoteConsumer || (ActiveChannel is { } c && c.IsOpen && !c.IsDisposed));

		public virtual void Dispose()
		{
			if (IsDisposed) return;
			IsDisposed = true;
			CommonRPCChannel[] channels;
			lock (Channels)
			{
				channels = Channels.ToArray();
				Channels.Clear();
			}
			ActiveChannel = null;
			foreach (var c in channels)
			{
				try { c.Dispose(); } catch { }
			}
		}
	}
}

internal abstract partial class BrokerQueueBase<TConsumerInfo>
{
	/// <summary>
	/// A disposed consumer channel is handled as a closed one (unless the close already removed it).
	/// </summary>
	private Task Channel_Disposed(Channel Channel, string Message)
	{
		_OnChannelDisposed(Channel, Message);
		if (Channel?.Tag is TConsumerInfo cInfo && cInfo.Channels.Contains(Channel as CommonRPCChannel))
			return Channel_Closed(Channel, Message);
		return Task.CompletedTask;
	}
}
