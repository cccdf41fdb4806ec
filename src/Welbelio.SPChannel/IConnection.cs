/*
 * Defines one connection that multiplexes channels keyed by uint IDs. Over it the connection sends
 * messages with priority, correlation and message IDs, queries or cancels remote requests, and
 * reports timing, load and traffic counters. Channels join and leave through RegisterChannel and
 * UnregisterChannel, and the read-only Channels dictionary shows the current set. Opening, closing
 * and disposal are announced through events. A negotiator delegate receives the connection, a
 * SequentialChannel and a flag telling whether the connection is new. TimeSinceLastReceive is the
 * only member with a body, derived from LastReceiveTimestamp.
 */
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Messages.RequestMonitor;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using Welbelio.SPChannel.Transport.Sockets;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.SPChannel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IConnection : IDisposable, IAsyncDisposable
	{
		public string Name { get; set; }
		public bool IsOpen { get; }
		public IReadOnlyDictionary<uint, Channel> Channels { get; }
		public string RemoteHost { get; }
		public string RemotePort { get; }
		public string RemoteEndpoint { get; }
		public bool IsPersistent { set; get; }

		/// <summary>
		/// MaxMessageSize can be set by callers, while MaxTransportPacketSize is read-only and so
		/// comes from the implementation.
		/// </summary>
		public int MaxMessageSize { get; set; }
		public int MaxTransportPacketSize { get; }

		public object Tag { get; set; }

		public string LastConnectionError { get; set; }

		public TimespanEx RTT { get; }
		public byte RemoteHostLoad { get; }
		/// <summary>
		/// Write-only: callers supply a function returning a byte for the local load, and the
		/// remote side's load is read back as a byte too.
		/// </summary>
		public Func<byte> GetLocalHostLoad { set; }

		public TimespanEx ConnectionProofOfLifeTimeout { get; set; }

		public bool IsServerSide { get; }
		public bool IsClientSide { get; }

		public delegate Task NegiationHandlerDelegate(Connection Connection, SequentialChannel Channel, bool IsNewConnection);
		public NegiationHandlerDelegate Negotiator { set; get; }

		public ParallelAsyncChannel MainChannel { get; }

		public delegate void OnConnectionEventDelegate(IConnection connection);
		public delegate void OnConnectionCloseEventDelegate(IConnection connection, string Message);
		public delegate void OnDisposeDelegate(IConnection connection);

		public TimespanEx OpenTimestamp { get; }
		public TimespanEx ClosedTimestamp { get; }
		public TimespanEx LastReceiveTimestamp { get; }
		/// <summary>
		/// Computed from the monotonic clock on every read, so two reads never return the same span.
		/// </summary>
		public TimespanEx TimeSinceLastReceive { get { return (TimespanEx.GetTimeStamp() - this.LastReceiveTimestamp); } }

		public bool RegisterChannel(Channel channel);
		public bool UnregisterChannel(Channel channel, bool IsDisposed, string Message);

		/// <summary>
		/// Generic over the channel type; one call carries both request and response flags, both
		/// IDs, a priority and the serializer to use for this message.
		/// </summary>
		public ValueTask TxMessage<TChannel>(TChannel channel, object Message, bool IsRequest, bool IsResponse, uint CorrelationID,
											uint MessageID,
											MessagePriority priority, CancellationToken cancellationToken,
											ISerializer Serializer)
			where TChannel : Channel;

		/// <summary>
		/// The nullable result lets an implementation report that no channel ID could be produced.
		/// </summary>
		public uint? GenerateChannelID();

		public ValueTask<bool> CancelRequest(Channel channel, uint RequestId);
		public ValueTask<StatusResponse> GetRequestStatus(Channel channel, uint RequestId);
		/// <summary>
		/// Status can be asked for one request ID or for a collection of them; the batch overload
		/// returns a single batch response.
		/// </summary>
		public ValueTask<StatusResponseBatch> GetRequestStatus(Channel channel, ICollection<uint> RequestIds);

		public Task Close(string Message);

		public event OnConnectionEventDelegate? OnConnectionOpen;

		public event OnConnectionCloseEventDelegate? OnConnectionClose;
		public event OnDisposeDelegate? OnDispose;

		public (ulong txMetric, ulong rxMetric) GetMetrics(bool Reset);

		public ulong GetMetricsTx(bool Reset);
		public ulong GetMetricsRx(bool Reset);
	}
}
