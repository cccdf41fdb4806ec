/*
 * Implements a peer connection over an abstract transport, and subclasses supply the actual byte
 * I/O through the `_TransportTx`, `_TransportTxFastMessage` and `_On*` hooks. Outgoing messages
 * get a 22-byte header and take one of two paths. Small raw buffers and IFastMessage objects go
 * out as a single packet. Everything else is serialized into pooled chunk streams and split into
 * fragments. Incoming packets are decoded, reassembled into messages or pipe-backed streams,
 * deserialized and handed to the target channel's `__onRX`. Negotiation rewrites the shared
 * message-type and serializer tables so both peers use the same numbering. Channel ids 0, 1 and 2
 * are the fixed main, negotiation and internal channels, and the internal one carries ping,
 * cancellation, status and channel-disposal traffic. Two periodic workers run heartbeat pings with
 * proof-of-life closing and drop stale partial fragments.
 */
using Microsoft.Extensions.Logging;
using MessagePack;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Exceptions;
using Welbelio.SPChannel.Helpers;
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Messages.ChannelManagement;
using Welbelio.SPChannel.Messages.ConnectionManagement;
using Welbelio.SPChannel.Messages.ReliableOrdererChannel;
using Welbelio.SPChannel.Messages.RequestCancellation;
using Welbelio.SPChannel.Messages.RequestMonitor;
using Welbelio.SPChannel.Messages.StreamChannel;
using Welbelio.SPChannel.Serializers;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;
using System.Threading;
using System.Runtime.CompilerServices;
using System.IO.Pipelines;
using Welbelio.SPChannel.Messages.Mesh;
using Welbelio.ObjectRecycler;
using Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

namespace Welbelio.SPChannel;

/// <summary>
/// Class representing a SPChannel-secured connection with a remote peer.
/// Users of the library should never need to use this class directly.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class Connection : IConnection, IDisposable, IAsyncDisposable
{
	/// <summary>
	/// Sent as `ClientVersion` or `ServerVersion` in the hello exchange; it is computed once per
	/// process.
	/// </summary>
	private static readonly string AssemblyVersion = typeof(Connection).Assembly.GetName().Version.ToStringInvariant();

	/// <summary>
	/// Sum of the header fields read on receive: flags 1 + type id 2 + length 4 + serializer 1 +
	/// channel 4 + message 4 + correlation 4 + fragment id 2 = 22 bytes.
	/// </summary>
	protected const int HeaderSize = 22;
	/// <summary>
	/// Channel ids below this value are never handed out by `GenerateChannelID` and are skipped by
	/// channel restore and unregistration. The same constant also serves as the ten-second timeout
	/// for status requests and for the channel-open wait during restore.
	/// </summary>
	private const int reservedChannelCount = 10;

	/// <summary>
	/// Not readonly: a non-persistent connection swaps it to null after negotiation, and the
	/// negotiation methods copy it into a local before use.
	/// </summary>
	private Channels.SequentialChannel NegotiationChannel;
	/// <summary>
	/// Channel id 2. It carries Ping/Pong, cancellation, status queries, DisposedEvent and
	/// Disconnection; its handlers are wired in the constructor.
	/// </summary>
	protected readonly AsyncChannel InternalChannel;
	public string Name { get; set; }

	/// <summary>
	/// Symmetric key unique to this connection (for use by applications)
	/// </summary>
	public byte[] ConnectionKey { get; internal set; }

	#region Submodules

	#region IntrinsicMessages

	// Hard-coded Serializer IDs taken by intrinsic serializers
	private const byte IntrinsicSerializers_Raw = 0;																	// Byte[] 
	private const byte IntrinsicSerializers_Stream = 1;																	// Stream
	private const byte IntrinsicSerializers_Json = 2;																	// JSON
	private const byte IntrinsicSerializers_Msgpack = 3;																// MsgPack
	private const byte IntrinsicSerializers_Msgpack_Index = 4;															// MsgPack_Index (4)
	private const byte IntrinsicSerializers_IMessage = 5;																// IMessage interface (5)
	/// <summary>
	/// Ids 0 to 6 are reserved for these intrinsic serializers. Custom serializers are numbered
	/// from 7, both in the constructor and in both negotiation paths.
	/// </summary>
	private const byte IntrinsicSerializers_IFastMessage = 6;															// IFastMessage interface 


	#endregion

	#endregion

	#region Connection State

	/// <summary>
	/// Comes from the static `_chunkedStreamCache`, so every connection with the same packet size
	/// and stream limit shares one pool of ChunkStream objects.
	/// </summary>
	private Constructor1_Disposable0_Resetter1<ChunkStream> _chunkedStreamCachePool;
	/// <summary>
	/// Starts at 10 on the server and 11 on the client. `GenerateChannelID` adds 2 before using it,
	/// so the first ids are 12 and 13, and each side keeps its own parity.
	/// </summary>
	private int channelidcnt;

	public readonly Protocol Protocol;
	public bool IsServerSide { get; private set; }
	public bool IsClientSide => !IsServerSide;
	public string SslProtocol { get; protected internal set; }
	public string LocalHost { get; protected internal set; }
	public string LocalPort { get; protected internal set; }

	public string RemoteHost { get; protected internal set; }
	public string RemotePort { get; protected internal set; }
	/// <summary>
	/// A host "peer" with port "5000" gives "peer:5000"; a null or empty port yields just the host.
	/// </summary>
	public string RemoteEndpoint => RemoteHost + (!RemotePort.IsNullOrEmpty() ? ":" + RemotePort : null);
	public bool IsOpen { get; protected set; } = false;
	public bool IsNegotiating { get; protected set; } = false;
	/// <summary>
	/// Remains zero until `Open` runs. Client negotiation passes `OpenTimestamp.IsZero` to the
	/// Negotiator as its "new connection" flag.
	/// </summary>
	public TimespanEx OpenTimestamp { get; protected set; } = TimespanEx.Zero;
	public TimespanEx ClosedTimestamp { get; protected set; } = TimespanEx.Zero;
	/// <summary>
	/// Read-only view over `_Channels`. It reflects later additions and removals, including the
	/// null placeholder left in slot 1 when the negotiation channel is dropped.
	/// </summary>
	public IReadOnlyDictionary<uint, Channel> Channels { get; private set; }

	private readonly ConcurrentDictionary<uint, Channel> _Channels = new ConcurrentDictionary<uint, Channel>(Extensions.ClampFloor(Environment.ProcessorCount, 8), 31);
	/// <summary>
	/// Returns null for unknown ids instead of throwing.
	/// </summary>
	public Channel this[uint Index] => _Channels.TryGetOrDefault(Index);
	/// <summary>
	/// Serializes negotiation runs, so client and server negotiation never overlap on one
	/// connection and table swaps do not interleave.
	/// </summary>
	private readonly AsyncLocker NegotiationLocker = new AsyncLocker();
	/// <summary>
	/// Channel id 0. It is marked non-disposable, and `UnregisterChannel` refuses to remove it.
	/// </summary>
	public ParallelAsyncChannel MainChannel { get; private set; }
	/// <summary>
	/// Application hook awaited on both sides after the hello exchange, with the negotiation
	/// channel available for its own messages. A NegotiationFailedException fails negotiation.
	/// </summary>
	public IConnection.NegiationHandlerDelegate Negotiator { get; set; } = null;

	public event IConnection.OnConnectionEventDelegate OnConnectionOpen;
	public event IConnection.OnConnectionCloseEventDelegate OnConnectionClose;
	public event IConnection.OnDisposeDelegate OnDispose;
	public string LastConnectionError { get; set; }

	/// <summary>
	/// Minimum log level for the connection's own logging
	/// </summary>
	public LogLevel LogLevel { get; set; } = LogLevel.Debug;

	/// <summary>
	/// Maximum size in bytes allowed for negotiation messages (helloRequest/Response, negotiationRequest/Response)
	/// </summary>
	public int NegotiationMaxMessageSize { get; set; } = 5 * 1024 * 1024 - 44;
	/// <summary>
	/// Limit for non-stream messages once the connection is open. Before `Open`, sends and fragment
	/// reassembly use `NegotiationMaxMessageSize` instead.
	/// </summary>
	public int MaxMessageSize { get; set; } = 30 * 1024 * 1024 - 44;
	/// <summary>
	/// Limit for stream payloads in both directions. It is also part of the chunk-stream cache key,
	/// together with `MaxTransportPacketSize`.
	/// </summary>
	public uint MaxStreamSize { get; init; } = 4294966271;
	/// <summary>
	/// Indicate if this connection can/should be reused for other connections later.
	/// Whether this field is effectively honored is primarily up to the application layer that uses this connection.
	/// During negotiation the server side keeps the connection persistent only if both peers request it;
	/// a non-persistent connection disposes of its negotiation channel once negotiation completes.
	/// </summary>
	public virtual bool IsPersistent { get; set; } = true;
	/// <summary>
	/// Set once under `lock(this)` in `DisposeAsync`; later dispose calls return immediately.
	/// </summary>
	public bool IsDisposed { get; private set; } = false;
	/// <summary>
	/// Free-use object. Can be just an object to hold anything related to a connection.
	/// It is disposed together with the connection if it is disposable.
	/// </summary>
	public object Tag { get; set; }

	#endregion

	#region Address Book

	/// <summary>
	/// Index is the wire message-type id. The constructor fills it in local order, and negotiation
	/// replaces it with the agreed order. Readers copy the reference into a local before indexing
	/// because negotiation swaps the whole array.
	/// </summary>
	private Type[] _Protocol = Array.Empty<Type>();
	/// <summary>
	/// Reverse map of `_Protocol`, from type to wire id, used when sending. It is replaced together
	/// with `_Protocol` during negotiation.
	/// </summary>
	private FrozenDictionary<Type, ushort> _ProtocolLookup = FrozenDictionary<Type, ushort>.Empty;
	/// <summary>
	/// Serializer id to instance. Ids 0 to 6 map to null because the intrinsic serializers are
	/// handled by dedicated code paths.
	/// </summary>
	private FrozenDictionary<byte, ISerializer> _Serializers = FrozenDictionary<byte, ISerializer>.Empty;
	/// <summary>
	/// Serializer name, in its original case, to id. Sending looks up custom serializers here by
	/// `Serializer.Name`.
	/// </summary>
	private FrozenDictionary<string, byte> _SerializerNames = FrozenDictionary<string, byte>.Empty;
	/// <summary>
	/// The order is part of the wire format: `byte[]` is id 0, used for raw and stream payloads,
	/// and HelloRequest is id 1, which the receive path special-cases during negotiation. These 27
	/// entries always precede the application types, so the first application type gets id 27 in
	/// the constructor.
	/// </summary>
	private readonly Type[] IntrinsicMessages =
	[
		typeof(byte[]),

		typeof(HelloRequest),
		typeof(HelloResponse),
		typeof(Messages.Ping),
		typeof(Messages.Pong),
		typeof(DisposedEvent),
		typeof(ChannelOpenResponse),
		typeof(ChannelRestore.StateRequest),
		typeof(ChannelRestore.StateResponse),
		typeof(NegotiationResult.Request),
		typeof(NegotiationResult.Response),
		typeof(Disconnection),
		typeof(Messages.TunnelChannel.TunnelMessage),
		typeof(Acks),
		typeof(StreamDisposed),
		typeof(RemoteExceptionMessage),
		typeof(Request),
		typeof(Response),
		typeof(CancelationConfirmation),
		typeof(StatusRequest),
		typeof(StatusResponse),
		typeof(StatusResponseBatch),
		typeof(Messages.UpdateKeySet.Request),
		typeof(Messages.UpdateKeySet.Response),
		typeof(Registration.Request),
		typeof(Registration.Response),
		typeof(MainChannelOpen.Request),
	];
	/// <summary>
	/// Deduplicated application types in the caller's order. It is never modified, and negotiation
	/// rebuilds the wire tables from it.
	/// </summary>
	private readonly List<Type> _ProtocolBlueprint;
	private readonly List<ISerializer> _CustomSerializers;

	/// <summary>
	/// Returns a copy, so callers cannot alter the blueprint.
	/// </summary>
	public List<Type> GetProtocol() => _ProtocolBlueprint.ToList();

	public List<ISerializer> GetSerializers() => _CustomSerializers.ToList();

	#endregion

	#region Streaming-specific

	/// <summary>
	/// Streams being reassembled from fragments, keyed by channel and message id. An entry is
	/// removed once all bytes are written or when too many out-of-order fragments pile up.
	/// </summary>
	private readonly DictionaryTS<(uint ChannelID, uint MessageID), OnewayStubStream> streams = new();

	#endregion

	#region RTT

	/// <summary>
	/// Protected so transports can stamp it on receive. Zero means nothing has been received yet or
	/// the connection has closed, and the heartbeat then skips its timeout check.
	/// </summary>
	protected TimespanEx _LastReceiveTimestamp = TimespanEx.Zero;

	public TimespanEx LastReceiveTimestamp => _LastReceiveTimestamp;

	/// <summary>
	/// Zero, not a huge value, when no timestamp exists, so a connection that has received nothing
	/// is never timed out by the heartbeat.
	/// </summary>
	public TimespanEx TimeSinceLastReceive => _LastReceiveTimestamp.IsZero ? TimespanEx.Zero : TimespanEx.GetTimeStamp() - _LastReceiveTimestamp;

	/// <summary>
	/// Starts at one second. The heartbeat overwrites it with measured ping times, with elapsed
	/// waiting time for stalled pings, or with sentinels while closed.
	/// </summary>
	private TimespanEx _rtt = TimespanEx.FromSeconds(1);
	public TimespanEx RTT => IsOpen ? _rtt : TimespanEx.MaxValue;
	/// <summary>
	/// Passed to the heartbeat worker in the constructor as its interval.
	/// </summary>
	public TimespanEx LatencyUpdateInterval = TimespanEx.FromSeconds(3);

	#endregion

	#region Load Reporting

	/// <summary>
	/// Handler that must return the local host load (1-100). This is being sent upon inquiry/ping from remote host
	/// </summary>
	public Func<byte> GetLocalHostLoad { private get; set; } = HostLoadCalculator.GetCurrentLoad;

	/// <summary>
	/// Value (1-100) delivered by the remote peer during ping/pong messages.
	/// </summary>
	public byte RemoteHostLoad { get; private set; } = 0;

	#endregion

	#region Metrics

	/// <summary>
	/// Incremented with `Interlocked.Add` in both send paths. Only payload bytes are counted, not
	/// headers.
	/// </summary>
	private ulong _TotalBytesSent = 0;

	/// <summary>
	/// Thread-safe total bytes sent (actual over the wire)
	/// </summary>
	public ulong TotalBytesSent { get => _TotalBytesSent; set => _TotalBytesSent = value; }

	/// <summary>
	/// Protected so transport subclasses can add received bytes.
	/// </summary>
	protected ulong _TotalBytesReceived = 0;

	/// <summary>
	/// Thread-safe total bytes received (actual over the wire)
	/// </summary>
	public ulong TotalBytesReceived { get => _TotalBytesReceived; set => _TotalBytesReceived = value; }

	/// <summary>
	/// Baselines for the Reset mode of `GetMetrics`, `GetMetricsTx` and `GetMetricsRx`.
	/// </summary>
	private ulong _prevTotalBytesSentSnapshot = 0;
	private ulong _prevTotalBytesReceivedSnapshot = 0;

	#endregion

	#region Periodic Workers

	/// <summary>
	/// Runs `pingpong_heartbeat` every `LatencyUpdateInterval`.
	/// </summary>
	private PeriodicWorker heartbeat_periodicWorker;
	/// <summary>
	/// Runs `periodicWorkerEntry` every three seconds to drop stale fragment sets.
	/// </summary>
	private readonly PeriodicWorker periodicWorker;

	#endregion

	#region TimeOut

	/// <summary>
	/// Maximum time allowed without any proof of a connection being active (e.g. receiving of data)
	/// This is needed for situations where a connection has half-closed w/o us noticing (cable cut) and the TCP timeout would be too long
	/// </summary>
	public TimespanEx ConnectionProofOfLifeTimeout { get; set; } = TimespanEx.FromSeconds(240);

	#endregion

	#region Fragmentation

	/// <summary>
	/// Buffers size associated with large payloads (when supported by the transport)
	/// </summary>
	public int MaxTransportPacketSize { get; init; }
	/// <summary>
	/// Shared pool for temporary buffers
	/// </summary>
	protected static ArrayPool<byte> bufferPool => ArrayPool<byte>.Shared;

	/// <summary>
	/// Non-stream fragments keyed by channel and message id. Entries are created by the first
	/// fragment and removed on completion, on exceeding the size limit, or after 30 idle seconds.
	/// </summary>
	private readonly DictionaryTS<(uint ChannelID, uint MessageID), FragmentedPacketInfo> fragments = new();

	/// <summary>
	/// Holds metadata of a message that is being fragmented. Each fragment is kept in its own buffer.
	/// When all fragments have arrived they are assembled into a newly allocated buffer.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private sealed class FragmentedPacketInfo
	{
		/// <summary>
		/// Compared against the current time by `periodicWorkerEntry`; more than 30 seconds without
		/// a new fragment discards the set.
		/// </summary>
		public TimespanEx LastFragmentArrivedAt;
		/// <summary>
		/// Total length of all the fragments
		/// </summary>
		public int Length;
		/// <summary>
		/// Fragments in no specific order
		/// </summary>
		public readonly Dictionary<int, byte[]> Fragments = new Dictionary<int, byte[]>();
	}

	/// <summary>
	/// Bit flags carried in the first header byte. A cancelable request, for example, is Request |
	/// IsCancelable = 17.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	private enum MessageFlags : byte
	{
		None = 0,
		Request = 1,
		Response = 2,
		IsIntrinsicMessage = 4,
		Reserved = 8,
		IsCancelable = 16,
	}

	#endregion

	#region Construction/Open/Close

	/// <summary>
	/// Creates a new connection
	/// </summary>
	/// <param name="IsServerSide"></param>
	/// <param name="Protocol"></param>
	/// <param name="Serializers"></param>
	/// <param name="MaxTransportPacketSize"></param>
	public Connection(bool IsServerSide,
						Protocol Protocol, IList<ISerializer> Serializers,
						int MaxTransportPacketSize)
	{
		// A protocol with no application types is rejected.
		if (Protocol == null || Protocol.Types == null || Protocol.Types.Count == 0)
			throw new ArgumentNullException(nameof(Protocol), "Protocol cannot be null or empty");

		this.MaxTransportPacketSize = MaxTransportPacketSize;

		this.IsServerSide = IsServerSide;
		this.Protocol = Protocol;
		// `GetUnique` drops duplicates. The count comparison below then turns any dropped entry
		// into an exception.
		this._ProtocolBlueprint = Protocol.Types.GetUnique().ToList();
		this._CustomSerializers = Serializers?.GetUnique()?.ToList() ?? [];
		this.Channels = this._Channels.AsReadOnly();
		// Each connection gets 32 fresh random bytes, independent of the peer.
		this.ConnectionKey = Welbelio.Cryptography.Tools.GenerateRandomBuffer(32);

		// Client side uses odd channel ids, server side uses even ids
		channelidcnt = reservedChannelCount + (!IsServerSide ? 1 : 0);

		if (_ProtocolBlueprint.Count != Protocol.Types.Count)
			throw new Exception("Duplicate entries found in protocol");
		if (Serializers != null && _CustomSerializers.Count != Serializers.Count)
			throw new Exception("Duplicate entries found in serializers");

		#region Protocol Preparation

		// Intrinsic types take ids 0 to 26, and application types follow in blueprint order from
		// 27. These tables are only provisional until negotiation replaces them.
		_Protocol = new Type[IntrinsicMessages.Length + _ProtocolBlueprint.Count];
		int ptr = 0;
		Dictionary<Type, ushort> protocolDict = [];
		foreach (var type in IntrinsicMessages)
		{
			_Protocol[ptr] = type;
            protocolDict[type] = (ushort)ptr;
            ptr++;
		}
		foreach (var type in _ProtocolBlueprint)
		{
			_Protocol[ptr] = type;
            protocolDict[type] = (ushort)ptr;
            ptr++;
		}

		_ProtocolLookup = protocolDict.ToFrozenEx()!;


		Dictionary<byte, ISerializer> serializersDict = [];
		Dictionary<string, byte> serializersIDDict = [];
        // First positions are reserved for the intrinsic serializers
        serializersDict[IntrinsicSerializers_Raw] =  // byte 0
            serializersDict[IntrinsicSerializers_Stream] =    // byte 1
            serializersDict[IntrinsicSerializers_Json] =      // byte 2
            serializersDict[IntrinsicSerializers_Msgpack] =   // byte 3
            serializersDict[IntrinsicSerializers_Msgpack_Index] = // byte 4
            serializersDict[IntrinsicSerializers_IMessage] =      // byte 5
            serializersDict[IntrinsicSerializers_IFastMessage] =  // byte 6
                null;

        // Seven reserved entries exist at this point, so the first custom serializer gets id 7,
        // the next 8, and so on.
        ptr = serializersDict.Count;
        if (Serializers != null)
		{
			foreach (var ser in Serializers)
			{
                serializersDict[(byte)ptr] = ser;
                serializersIDDict[ser.Name] = (byte)ptr;
                ptr++;
            }
        }

        _Serializers = serializersDict.ToFrozenEx()!;
        _SerializerNames = serializersIDDict.ToFrozenEx()!;


        #endregion

        #region Create default services

        // The three fixed channels are inserted straight into `_Channels` at ids 0 to 2, bypassing
        // `RegisterChannel`. They use MsgPack and cannot be disposed until `DisposeAsync` flips
        // `CanBeDisposed`.
        MainChannel = new ParallelAsyncChannel() { Name = "Main Channel", Serializer = MsgPack.Serializer, CanBeDisposed = false };
        MainChannel.setParams(this, null, 0);
		_Channels[0] = MainChannel;
		// Negotiation and internal traffic run at high priority at least, so control messages are
		// not queued behind application data.
		NegotiationChannel = new SequentialChannel() { Name = "Negotiation Channel", Serializer = MsgPack.Serializer, CanBeDisposed = false, MinimumPriority = MessagePriority.HighPriority };
        NegotiationChannel.setParams(this, null, 1);
		_Channels[1] = NegotiationChannel;
        InternalChannel = new AsyncChannel() { Name = "Internal Channel", Serializer = MsgPack.Serializer, CanBeDisposed = false, MinimumPriority = MessagePriority.HighPriority };
        InternalChannel.setParams(this, null, 2);
        _Channels[2] = InternalChannel;
        
		// Incoming internal requests and one-way messages are routed to the two virtual handlers
		// below, which subclasses may extend.
		InternalChannel.OnRequestReceived = InternalChannel_OnRequestReceived;
		InternalChannel.OnMessageReceived = InternalChannel_OnMessageReceived;
		
		#endregion

		#region Periodic workers (for pingpong and proof of life check)
        // Created here but driven by PeriodicWorker. `DisposeAsync` disposes both workers.
        heartbeat_periodicWorker = new PeriodicWorker(pingpong_heartbeat, LatencyUpdateInterval);
		periodicWorker = new PeriodicWorker(periodicWorkerEntry, TimespanEx.Seconds_3);
        #endregion

        #region Chunk stream cache
        // The lock makes concurrently constructed connections with the same sizes share a single
        // pool rather than each creating one.
        var requestedChunkedStreamCacheKey = (MaxTransportPacketSize, MaxStreamSize);
		lock (_chunkedStreamCache)
		{
			if (!_chunkedStreamCache.TryGetValue(requestedChunkedStreamCacheKey, out _chunkedStreamCachePool))
			{
				// Multiple transports may use the same connection (e.g. udp and tcp) having different payload sizes
				_chunkedStreamCache[requestedChunkedStreamCacheKey] = _chunkedStreamCachePool = new Constructor1_Disposable0_Resetter1<ChunkStream>(() => new ChunkStream(MaxTransportPacketSize, MaxStreamSize), s => s.Reset(), 256);
            }
		}
		// Pre-prime the chunk stream cache
		for (int i=0; i<reservedChannelCount; i++)
		{
			var tmpchunk = getChunkStream();
			returnChunkStream(ref tmpchunk);
		}
        #endregion
    }

	/// <summary>
	/// Generate a new ChannelID
	/// Note: This method does not register the channel within the connection,
	/// use RegisterChannel to do this.
	/// ServerSide -> even: 12, 14, 16, ...
	/// ClientSide -> odd: 13, 15, 17, ...
	/// </summary>
	/// <returns></returns>
	uint? IConnection.GenerateChannelID()
	{
		// Stepping by 2 keeps server ids even and client ids odd, so the two peers never pick the
		// same id. Up to 5000 candidates are tried, and ids already in use and `uint.MaxValue`
		// (the "no parent" marker in channel restore) are skipped. Null means no free id was
		// found.
		for (int loops = 0; loops < 5000; loops++)
		{
			var ChannelID = (uint)Interlocked.Add(ref channelidcnt, 2);

			// If the int counter wraps, the cast yields values of 2^31 and above; after a full
			// wrap the small values below `reservedChannelCount` are rejected here.
			if (ChannelID >= reservedChannelCount && ChannelID != uint.MaxValue && !_Channels.ContainsKey(ChannelID))
				return ChannelID;
		}

		return null;
	}

	/// <summary>
	/// Adds a channel under its own ChannelID. It returns false for null or for an id already
	/// present, and never replaces an existing channel.
	/// </summary>
	bool IConnection.RegisterChannel(Channel channel)
	{
		try
		{
			if (channel == null)
				return false;

			if (_Channels.ContainsKey(channel.ChannelID))
				return false;

			_Channels[channel.ChannelID] = channel;

			return true;
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "RegisterChannel failed");
			return false;
		}
	}

	/// <summary>
	/// Removes a channel only if it is the exact instance registered under its id. The main channel
	/// and reserved ids are refused. The peer is then told through a DisposedEvent on the internal
	/// channel, which its `InternalChannel_OnMessageReceived` answers by disposing its own channel
	/// with that id.
	/// </summary>
	bool IConnection.UnregisterChannel(Channel channel, bool IsDisposed, string Message)
	{
		try
		{
			if (channel == null || channel == MainChannel || channel.ChannelID < reservedChannelCount)
				return false;

			if (!_Channels.ContainsKey(channel.ChannelID))
				return false;

			var chk = _Channels.TryGetOrDefault(channel.ChannelID);
			if (chk != channel)
				return false;

			_Channels.Remove(channel.ChannelID);

			var _internalChannel = InternalChannel;

			var channelID = channel.ChannelID;
			// The notice is sent in the background and its failures are swallowed, so
			// unregistering never waits on the network.
			if (channel != _internalChannel)
				_ = Task.Run(async() =>
				{
					try
					{
						await _internalChannel.SendMessageAsync(new DisposedEvent()
						{
							ChannelID = channelID,
							Message = Message
						});
					}
					catch
					{
					}
				});

			return true;
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "UnregisterChannel failed");
			return false;
		}
	}

	/// <summary>
	/// Marks the connection open under the lock shared with `OnClose`, so a concurrent close sees a
	/// consistent state. From here on the larger `MaxMessageSize` applies instead of the
	/// negotiation limit. Each channel's `OnOpen` runs afterwards, and a failing one does not stop
	/// the others or the `OnConnectionOpen` event.
	/// </summary>
	protected internal async Task Open()
	{
		lock (opencloseLocker)
		{
			if (IsDisposed)
				throw new ObjectDisposedException(nameof(Connection));

			IsOpen = true;
		}

		OpenTimestamp = TimespanEx.GetTimeStamp();
		await _Open();

		foreach (var channel_kv in _Channels)
			if (channel_kv.Value is Channel channel)
				try
				{
					await channel.OnOpen().ConfigureAwait(false);
				}
				catch { }
		OnConnectionOpen?.Invoke(this);
	}

	/// <summary>
	/// Transport hook awaited by `Open` after IsOpen is set and before channels are notified.
	/// </summary>
	protected virtual Task _Open() => Task.CompletedTask;

	/// <summary>
	/// Closes the connection and all associated resources (releasing the socket etc)
	/// </summary>
	public virtual Task Close(string Message)
	{
		return OnClose(Message);
	}

	/// <summary>
	/// Called when connection closed
	/// </summary>
	protected async Task OnClose(string Message)
	{
		try
		{
			bool wasOpen, wasNeg;
			lock (opencloseLocker)
			{
				if (!IsNegotiating && !IsOpen && Message != "Disposing")
					return;

				wasOpen = IsOpen;
				wasNeg = IsNegotiating;
				IsNegotiating = false;
				IsOpen = false;
			}

			ClosedTimestamp = TimespanEx.GetTimeStamp();
			// Resetting to zero makes `TimeSinceLastReceive` report zero, so the heartbeat does
			// not trigger a second close.
			_LastReceiveTimestamp = TimespanEx.Zero;

			// IsNegotiating was cleared just above, so `TxMessage` does not reject this send for
			// not being on the negotiation channel. The peer gets at most two seconds of waiting,
			// and failures are ignored.
			if (wasOpen || wasNeg)
				try { await InternalChannel.SendMessageAsync(new Disconnection() { IsDisposing = this.IsDisposed, Message = Message }).TimeoutAfter(TimespanEx.FromSeconds(2)); } catch { }

			if (LogLevel <= LogLevel.Information) DebugEx.TraceLog($"[SPC] [rep:{RemoteEndpoint}, lep:{LocalPort}]  Connection closed to {RemoteHost}:{RemotePort}  {Message?.TrimOrNull()?.WrapIfNotNull("(Message=", ")")}");

			// Order of teardown: every channel's `OnClose`, then the `OnConnectionClose` event,
			// then disposal of non-persistent channels, then the transport's `_OnClose`.
			// Persistent channels survive for reuse by a later negotiation.
			foreach (var kv in _Channels)
			{
				var Parameter = kv.Value;
				if (Parameter != null)
					try
					{
						await Parameter.OnClose(Message).ConfigureAwait(false);
					}
					catch
					{
					}
			}

			OnConnectionClose?.Invoke(this, Message);


			foreach (var kv in _Channels)
			{
				var Parameter = kv.Value;
				if (Parameter != null && !Parameter.IsPersistent)
					try
					{
						await Parameter.DisposeAsync().ConfigureAwait(false);
					}
					catch
					{
					}
			}

			try
			{
				await _OnClose(Message);
			}
			catch
			{
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception caught in OnClose('" + Message + "')");
		}
	}

	/// <summary>
	/// Transport hook called last in `OnClose`; its exceptions are swallowed there.
	/// </summary>
	protected virtual ValueTask _OnClose(string Message)
	{
		return ValueTask.CompletedTask;
	}

	/// <summary>
	/// Guards the IsOpen and IsNegotiating transitions in `Open` and `OnClose`.
	/// </summary>
	private readonly object opencloseLocker = new object();

	#endregion

	#region Message Handling

	/// <summary>
	/// Handles one-way messages on the internal channel. Disconnection is accepted and ignored
	/// here, and unknown types only raise a debug assertion.
	/// </summary>
	protected virtual ValueTask InternalChannel_OnMessageReceived(IConnection Connection, Channel Channel, object Message)
	{
		switch (Message)
		{
			#region Disposed Event
			case DisposedEvent disposed:

				{
					// The peer has disposed its channel with this id, so the local one is disposed
					// too, without awaiting. Unknown ids are ignored.
					var qwe = this._Channels?.TryGetOrDefault(disposed.ChannelID);
					qwe?.DisposeAsync("Remote Message : " + disposed.Message);
				}
				break;
			#endregion
			case Disconnection disconnection:
				break;
			default:
				DebugEx.Assert("Unknown message received (" + Message.GetType().FullName + ")", true);
				break;
		}

		return ValueTask.CompletedTask;
	}

	/// <summary>
	/// Answers internal requests from the peer: Ping with Pong, cancellation requests, and single
	/// or batched status queries. A null return means the request type was not recognised.
	/// </summary>
	protected virtual async ValueTask<object> InternalChannel_OnRequestReceived(IConnection Connection, Channel Channel, object _req, CancellationToken cancellationToken)
	{
		switch (_req)
		{
			#region Ping
			case Ping ping:
                // The peer reports its load in every ping, which is how `RemoteHostLoad` stays
                // current.
                RemoteHostLoad = ping.HostLoad;
                return new Pong() { Nonce = ping.Nonce };
            #endregion
            #region Cancellation
            case Request reqCancel:
				var _channel = _Channels.TryGetOrDefault(reqCancel.ChannelId);

				// Cancellation is delegated to the target channel's `__CancelRequest`; an unknown
				// channel yields IsSuccess false.
				return new Response() { IsSuccess = _channel != null ? _channel.__CancelRequest(reqCancel.RequestId) : false };
            #endregion
            #region Status
            case StatusRequest statusReq:
                // A non-null RequestIds list selects batch mode. Each id gets its own
                // StatusResponse keyed by id, so a repeated id keeps only its last result.
                if (statusReq.RequestIds != null)
				{
					var _channelbatch = _Channels.TryGetOrDefault(statusReq.ChannelId);
					if (_channelbatch == null)
					{
						return new StatusResponseBatch
						{
							IsSuccess = false
						};
					}

					var responses = new Dictionary<uint, StatusResponse>();

					foreach (var id in statusReq.RequestIds)
					{
						var success = _channelbatch.__StatusRequest(
							id,
							out bool isRunning,
							out float progress,
							out string status,
							out string data
						);

						responses[id] = new StatusResponse
						{
							IsSuccess = success,
							IsRunning = isRunning,
							Progress = progress,
							Status = status,
							Data = data
						};
					}
					return new StatusResponseBatch
					{
						IsSuccess = true,
						Responses = responses
					};
				}
				else
				{
					var _channel1 = _Channels.TryGetOrDefault(statusReq.ChannelId);
					if (_channel1 == null)
					{
						return new StatusResponse
						{
							IsSuccess = false
						};
					}

					// Single request path
					var success = _channel1.__StatusRequest(
						statusReq.RequestId,
						out bool isRunning,
						out float progress,
						out string status,
						out string data
					);

					return new StatusResponse
					{
						IsSuccess = success,
						IsRunning = isRunning,
						Progress = progress,
						Status = status,
						Data = data
					};
				}
            #endregion
            default:
				DebugEx.Assert("Unknown msg received", true);
				return null;
		}	
	}


	#endregion

	#region Chunk Stream Cache

	/// <summary>
	/// Static and shared by all connections, keyed by transport packet size and stream limit. The
	/// constructor locks it while looking up or adding a pool.
	/// </summary>
	private static readonly DictionaryTS<(int transportPacketSize, uint streamMax), Constructor1_Disposable0_Resetter1<ChunkStream>> _chunkedStreamCache = new (true);
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private ChunkStream getChunkStream() => _chunkedStreamCachePool.GetRawObject();

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void returnChunkStream(ref ChunkStream stream)
	{
		try
		{
			_chunkedStreamCachePool.Recycle(stream);
			// Clears the caller's reference so the recycled stream is not touched again. Recycling
			// failures are swallowed.
			stream = default;
		}
		catch { }
	}

	#endregion

	#region Negotiation

	/// <summary>
	/// Client half of the handshake, run under `NegotiationLocker`. It sends HelloRequest with its
	/// type and serializer names, then adopts the numbering from the server's HelloResponse. Next
	/// it runs the Negotiator and, if the server treats this as a new connection, restores or
	/// disposes local channels. Finally it confirms with NegotiationResult. It returns false on
	/// failure, and only a NegotiationFailedException with DisableReconnect escapes.
	/// </summary>
	public async Task<bool> PerformClientSideNegotiation(TimespanEx Timeout, AsyncRef<string> ErrorMsg = null )
	{
		await NegotiationLocker.GetLockAsync();

		string ER = null;
		SequentialChannel channel = NegotiationChannel;
		
		try
		{
			try
			{
				if (channel == null)
				{
					ER = "No negotiation channel available";
					return false;
				}

				if (!IsClientSide)
					throw new InvalidOperationException("Client must send hello");

				IsNegotiating = true;

				// Names are lowercased full type names cut at the first comma. For example, type
				// Welbelio.SPChannel.Messages.Ping becomes "welbelio.spchannel.messages.ping", and
				// both sides match on this form.
				var protocol = IntrinsicMessages.Concat(_ProtocolBlueprint).ToList();

				var ProtocolCache = protocol.ToDictionaryEx(
					type => type.FullName.LeftOf(',').ToLowerInvariant()
				               )!;
				var ClientSerializersCache = _CustomSerializers?.ToDictionaryEx(
					ser => ser.Name.ToLowerInvariant()
												   );

				var client_hello = new HelloRequest()
				{
					ClientVersion = AssemblyVersion,
					ProtocolName = this.Protocol.Name,
					ProtocolVersion = this.Protocol.Version,
					Protocol = protocol.Select(type => type.FullName.LeftOf(',').ToLowerInvariant()).ToArray(),
					Serializers = ClientSerializersCache?.Keys.ToArray(),
					IsPersistentConnection = this.IsPersistent
				};

				// Wait for server negotiation
				var response = await channel.SendRequestAsync<HelloResponse>(client_hello, Timeout).ConfigureAwait(false);

				if (response == null)
				{
					return false;
				}

				// Adopt the protocol and serializer ordering of the server
				var serversideprocessedProtocol = new Type[response.Protocol.Length];
				var ServerProtocolCache = new Dictionary<Type, ushort>(128);

				var ServerSerializersCache = new Dictionary<byte, ISerializer>(16);
				var ServerSerializersIDCache = new Dictionary<string, byte>(16);

				// Position i in the server's list becomes wire id i here. A name the client does
				// not know leaves a null slot, so the ids of later entries still line up with the
				// server's.
				for (ushort i = 0; i < response.Protocol.Length; i++)
				{
					if (ProtocolCache.TryGetValue(response.Protocol[i], out var type))
					{
						serversideprocessedProtocol[i] = type;
						ServerProtocolCache[type] = i;
					}
				}

				// first dictionary entries (id 0 to 6 inclusive) are reserved for the intrinsic serializers
				ServerSerializersCache[IntrinsicSerializers_Raw] = null;
				ServerSerializersCache[IntrinsicSerializers_Stream] = null;
				ServerSerializersCache[IntrinsicSerializers_Json] = null;
				ServerSerializersCache[IntrinsicSerializers_Msgpack] = null;
				ServerSerializersCache[IntrinsicSerializers_Msgpack_Index] = null;
				ServerSerializersCache[IntrinsicSerializers_IMessage] = null;
				ServerSerializersCache[IntrinsicSerializers_IFastMessage] = null;

				// The seven reserved keys are 0 to 6, so counter is 7.
				int counter = ServerSerializersCache.Keys.Max() + 1;

				if (response.Serializers != null)
				{
					// Id 7 + i mirrors the server, whose list holds only its non-null serializers
					// in id order. If the server sends ["a", "b"] and the client knows only "b",
					// "b" still gets id 8.
					for (byte i = 0; i < response.Serializers.Length; i++)
					{
						if (ClientSerializersCache.TryGetValue(response.Serializers[i], out var ser))
						{
							var j = (byte)(counter + i);
							ServerSerializersCache[j] = ser;
							// Keyed by the serializer's original-case Name, because that is what
							// `TxMessageNormal` looks up.
							ServerSerializersIDCache[ser.Name] = j;
						}
					}
				}

				// All four tables are swapped together; from here on both send and receive use the
				// server's numbering.
				_Protocol = serversideprocessedProtocol;
				_ProtocolLookup = ServerProtocolCache.ToFrozenEx()!;
				_Serializers = ServerSerializersCache.ToFrozenEx()!;
				_SerializerNames = ServerSerializersIDCache.ToFrozenEx()!;

				// Application Negotiation (client)
				try
				{
					if (Negotiator != null)
						await Negotiator(this, channel, OpenTimestamp.IsZero).ConfigureAwait(false);
				}
				catch (NegotiationFailedException ex)
				{
					ER = $"Application negotiator failed ({ex.Message})";
					if (ex.DisableReconnect)
						throw;
					return false;
				}
				catch (Exception ex)
				{
					ER = $"Application negotiation unhandled exception caught ({ex.Message})";
					DebugEx.Assert(ex, "Application negotiation unhandled exception caught");
					return false;
				}

				// Restore channels when the remote peer sees this as a new connection
				if (!response.IsExistingConnection)
				{
					foreach (var kv in _Channels)
					{
						if (kv.Value != null && !kv.Value.IsPersistent)
							try
							{
								await kv.Value.DisposeAsync().ConfigureAwait(false);
							}
							catch
							{
							}
					}

					// Restore runs only if the server sent a channel list and the client owns
					// channels beyond the reserved ids.
					if (response.Channels != null && _Channels.Values.Any(c => c.ChannelID >= reservedChannelCount))
					{
						var channelRestoreList = new List<Channel>();
						var channelRestoreSet = new HashSet<Channel>();

						// Adds the channel and its ancestors, parents first
						void addChannelChain(Channel chan)
						{
							var chain = new List<Channel>();

							while (chan is not null)
							{
								chain.Add(chan);
								chan = (chan.Parent == chan) ? null : chan.Parent;
							}

							chain.Reverse();

							foreach (var c in chain)
							{
								if (!channelRestoreSet.Contains(c))
								{
									channelRestoreList.Add(c);
									channelRestoreSet.Add(c);
								}
							}
						}

						// `ushort.MaxValue` marks a channel without an open request. A type
						// missing from the table maps to 0.
						ushort getProtocolTypeId(Type _t)
						{
							if (_t == null)
								return ushort.MaxValue;
							else
								return _ProtocolLookup.TryGetOrDefault(_t, (ushort)0);
						}

						// `byte.MaxValue` marks a channel whose serializer has no negotiated id.
						byte getSerializerId(Channel _c) => _SerializerNames.TryGetOrDefault(_c.Serializer?.Name ?? string.Empty, byte.MaxValue);

						foreach (var c in _Channels.Values)
							addChannelChain(c);

						// The five arrays are index-aligned, one entry per channel with parents
						// first. A root channel has parent `uint.MaxValue`, and the open request
						// travels as JSON with its wire type id so the server can recreate the
						// channel through the parent.
						var stateRequest = new ChannelRestore.StateRequest()
						{
							ChannelIDs = channelRestoreList.Select(_c => _c.ChannelID).ToArray(),
							ChannelParentIDs = channelRestoreList.Select(_c => _c.Parent?.ChannelID ?? uint.MaxValue).ToArray(),
							ChannelInitRequest = channelRestoreList.Select(_c => _c.__ChannelOpenRequest?.ToJSON()).ToArray(),
							ChannelInitReqType = channelRestoreList.Select(_c => _c.__ChannelOpenRequest?.GetType()).Select(getProtocolTypeId).ToArray(),
							ChannelSerializer = channelRestoreList.Select(getSerializerId).ToArray()
						};

						// Doubled timeout, because the server replays each channel's open request
						// and may wait up to ten seconds per channel.
						var stateResponse = await channel.SendRequestAsync<ChannelRestore.StateResponse>(stateRequest, Timeout * 2).ConfigureAwait(false);
						if (stateResponse == null || !stateResponse.IsSuccess)
							return false;

						if (stateResponse.ChannelIDs != null)
						{
							// Dispose channels the remote peer could not restore
							var remoteChannels = stateResponse.ChannelIDs.ToHashSet();
							// Channels missing from the server's reply could not be recreated
							// there and are disposed locally; reserved ids are kept.
							foreach (var c in _Channels.Values)
							{
								if (c == null || c.ChannelID < reservedChannelCount || remoteChannels.Contains(c.ChannelID))
									continue;

								try
								{
									await c.DisposeAsync().ConfigureAwait(false);
								}
								catch
								{
								}
							}
						}
					}
				}

				var neg_req = new NegotiationResult.Request()
				{
					IsSuccess = true
				};

				var neg_rsp = await channel.SendRequestAsync<NegotiationResult.Response>(neg_req, Timeout).ConfigureAwait(false);
				if (neg_rsp == null || !neg_rsp.IsSuccess)
					return false;
				// The server sends on its channels as soon as it has sent the response.
				IsNegotiating = false;

				// Non-persistent: after a short pause the negotiation channel is detached and
				// disposed. Slot 1 stays registered with a null value, so later packets for id 1
				// are dropped on receive.
				if (!IsPersistent)
				{
					await Task.Delay(100);

					var sc = Interlocked.Exchange(ref NegotiationChannel, null)!;
					_Channels[1] = null;
					sc.CanBeDisposed = true;
					await sc.DisposeAsyncSafe();
				}

				return true;
			}
			catch (NegotiationFailedException ex) when (ex.DisableReconnect)
			{
				ER = ex.Message;
				throw;
			}
			catch (Exception ex)
			{
				ER = ex.Message;
				if (LogLevel <= LogLevel.Information)
					DebugEx.Assert(ex, "Unhandled exception caught");
				return false;
			}
		}
		finally
		{
			// Always runs: clears IsNegotiating, releases the lock, reports the error text through
			// ErrorMsg (null on success) and clears the negotiation channel's pending state.
			await Task.Delay(100);
			IsNegotiating = false;
			NegotiationLocker.ReleaseLock();
			ErrorMsg?.SetValue(ER);
			channel?.Clear();
		}
	}

	/// <summary>
	/// Server half of the handshake, run under `NegotiationLocker`. It waits for HelloRequest,
	/// checks the protocol name, builds tables in the client's order from names it knows, and
	/// replies with the resulting order. Then it runs the Negotiator and serves ChannelRestore
	/// requests until the client sends NegotiationResult. `IsNewConnection` is reported to the
	/// client as IsExistingConnection and passed to the Negotiator.
	/// </summary>
	protected internal async Task<bool> PerformServerSideNegotiation(TimespanEx Timeout, bool IsNewConnection, AsyncRef<string> ErrorMsg = null)
	{
		await NegotiationLocker.GetLockAsync();
		
		string ER = null;
		SequentialChannel channel = this.NegotiationChannel;
		
		try
		{
			if (channel == null)
			{
				ER = "No negotiation channel available";
				return false;
			}

			if (!IsServerSide)
				throw new InvalidOperationException("Server must process hello");

			IsNegotiating = true;

			var client_hello = (await channel.GetRequest<HelloRequest>(Timeout).ConfigureAwait(false)).Item1;
			if (client_hello == null || client_hello.Protocol == null)
			{
				var aer = $"Could not get HelloRequest ({(client_hello?.Protocol == null ? "null protocol" : "null msg")})";
				ER = aer;
				return false;
			}

			if (client_hello.ProtocolName != this.Protocol.Name)
			{
				ER = $"Protocol name mismatch. (server='{this.Protocol.Name}', client='{client_hello.ProtocolName}')";
				return false;
			}

			// The connection stays persistent only if both sides asked for it.
			this.IsPersistent &= client_hello.IsPersistentConnection;

			var protocol = IntrinsicMessages.Concat(_ProtocolBlueprint).ToList();
			var ClientProtocolCache = protocol.ToDictionaryEx(
				type => type.FullName.LeftOf(',').ToLowerInvariant()
			               )!;
			var ClientSerializersCache = _CustomSerializers?.ToDictionaryEx(
				ser => ser.Name.ToLowerInvariant()
			                                               )!;

			// Build the processed protocol
			var clientsideProcessedProtocol = new Type[client_hello.Protocol.Length];
			var ClientSideProcessedProtocolCache = new Dictionary<Type, ushort>(128);

			var ClientSideProcessedSerializersCache = new Dictionary<byte, ISerializer>(16);
			var ClientSideProcessedSerializersIDCache = new Dictionary<string, byte>(16);

			int ptr = 0;
			// Unknown names are skipped and ids stay contiguous: a client list [a, x, b] with x
			// unknown gives a = 0 and b = 1. The client then adopts this compacted order from
			// HelloResponse.
			foreach (var item in client_hello.Protocol)
			{
				if (ClientProtocolCache.TryGetValue(item, out var type))
				{
					clientsideProcessedProtocol[ptr] = type;
					ClientSideProcessedProtocolCache[type] = (ushort)ptr;
					ptr++;
				}
			}

			// first dictionary entries (id 0 to 6 inclusive) are reserved for the intrinsic serializers
			ClientSideProcessedSerializersCache[IntrinsicSerializers_Raw] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_Stream] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_Json] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_Msgpack] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_Msgpack_Index] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_IMessage] = null;
			ClientSideProcessedSerializersCache[IntrinsicSerializers_IFastMessage] = null;

			ptr = ClientSideProcessedSerializersCache.Keys.Max() + 1;

			if (client_hello.Serializers != null)
			{
				foreach (var item in client_hello.Serializers)
				{
					// Client names are lowercased for the lookup. Matching serializers get ids
					// from 7 in the client's order, and unknown ones are skipped without leaving
					// gaps.
					if (ClientSerializersCache.TryGetValue(item.ToLowerInvariant(), out var ser))
					{
						ClientSideProcessedSerializersCache[(byte)ptr] = ser;
						ClientSideProcessedSerializersIDCache[ser.Name] = (byte)ptr;
						ptr++;
					}
				}
			}

			_Protocol = clientsideProcessedProtocol;
			_ProtocolLookup = ClientSideProcessedProtocolCache.ToFrozenEx()!;
			_Serializers = ClientSideProcessedSerializersCache.ToFrozenEx()!;
			_SerializerNames = ClientSideProcessedSerializersIDCache.ToFrozenEx()!;

			// Protocol names go out ordered by id, so index equals id. Serializers exclude the
			// null reserved entries, so position i corresponds to id 7 + i, which is what the
			// client relies on. Channels lists every current id, including the fixed ones.
			var helloServerResponse = new HelloResponse()
			{
				ServerVersion = AssemblyVersion,

				Protocol = _ProtocolLookup
						.OrderBy(kv => kv.Value)
						.Select(kv => kv.Key.FullName.LeftOf(',').ToLowerInvariant())
						.ToArray(),

				Serializers = _Serializers
						.Where(kv => kv.Value != null)
						.OrderBy(kv => kv.Key)
						.Select(kv => kv.Value.Name.ToLowerInvariant())
						.ToArray(),
				IsExistingConnection = !IsNewConnection,

				Channels = _Channels.Values.Select(c => c.ChannelID).ToArray()
			};

			try
			{
				await channel.SendResponseAsync(client_hello, helloServerResponse).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				ER = $"Could not send HelloResponse ({ex.Message})";
				return false;
			}

			// Application Negotiation (server)
			try
			{
				if (Negotiator != null)
					await Negotiator(this, channel, IsNewConnection).ConfigureAwait(false);
			}
			catch (NegotiationFailedException ex)
			{
				ER = $"Application negotiator failed ({ex.Message})";
				return false;
			}
			catch (Exception ex)
			{
				if (ex is not OperationCanceledException)
					DebugEx.Assert(ex, "User negotiation unhandled exception caught");
				return false;
			}

			NegotiationResult.Request neg_req = null;

			// Sync any missing channels until the client completes the negotiation
			while (true)
			{
				var enc = await channel.GetRequest<object>(Timeout).ConfigureAwait(false);
				var msg = enc.Item1;
				if (msg == null)
				{
					ER = $"Unknown request received (sync loop)";
					return false;
				}
				else if (msg is NegotiationResult.Request)
				{
					neg_req = msg as NegotiationResult.Request;
					break;
				}
				else if (msg is ChannelRestore.StateRequest csr)
				{
					int i;
					// A request with any array missing gets no StateResponse and the loop waits
					// for the next message.
					if (csr.ChannelIDs == null || csr.ChannelParentIDs == null
							|| csr.ChannelInitRequest == null || csr.ChannelSerializer == null || csr.ChannelInitReqType == null)
						continue;

					for (i = 0; i < csr.ChannelIDs.Length; i++)
					{
						// Reserved numbers
						if (csr.ChannelIDs[i] < reservedChannelCount)
							continue;

						try
						{
							var tmpchannelid = csr.ChannelIDs[i];
							var tmpparentid = csr.ChannelParentIDs[i];
							var tmpminitreq = csr.ChannelInitRequest[i];
							var tmpminitreqtype = csr.ChannelInitReqType[i];

							// The parent must already exist here, and the open-request type is
							// resolved through the freshly negotiated `_Protocol`.
							var _parent = (tmpparentid == uint.MaxValue) ? null : _Channels.TryGetOrDefault(tmpparentid);
							var _minit = (tmpminitreqtype == ushort.MaxValue) ? null : _Protocol.TryGetOrDefault(tmpminitreqtype);

							if (_parent == null || _minit == null || tmpminitreq == null)
								continue;

							var _minit_fromjson = tmpminitreq != null ? tmpminitreq.FromJSON(_minit) : null;

							// Create and handshake channel
							ChannelOpenResponse _chresponse = null;
							try
							{
								// Replays the client's original open request into the parent's
								// receive path. The intercept captures the parent's outgoing
								// ChannelOpenResponse and returns true so it is not sent to the
								// client. Other outgoing traffic passes through.
								TaskCompletionSource<ChannelOpenResponse> tcs_rsp = new TaskCompletionSource<ChannelOpenResponse>(TaskCreationOptions.RunContinuationsAsynchronously);

								_parent.tx_intercept_cb = (__Message, __IsRequest, __IsResponse, __CorrelationID, __Serializer) =>
								{
									if (__IsResponse)
									{
										if (__Message is ChannelOpenResponse _chresp)
										{
											TaskEx.RunSafe(() => tcs_rsp.SetResult(_chresp));
											return true;
										}
									}

									return false;
								};
								(_parent as Channels.CommonRPCChannel)?.__onRX(_minit_fromjson, true, false, 0, 0, false);

								// Waits up to ten seconds for the replayed open to produce its
								// response.
								_chresponse = await tcs_rsp.Task.AwaitEx(TimespanEx.FromSeconds(reservedChannelCount), null);
							}
							catch
							{
							}
							finally
							{
								// Always removed so the parent's later traffic reaches the
								// transport normally.
								_parent.tx_intercept_cb = null;
							}

							if (_chresponse == null || _chresponse.ChannelID == 0)
							{
								// Missed channel request from clientside
								continue;
							}

							// The replayed open created the channel under a fresh server id. It is
							// moved to the id the client already uses, so both sides address it
							// the same way.
							var __oldid = _chresponse.ChannelID;
							var ___channel = _Channels.TryGetOrDefault(__oldid);
							_Channels.Remove(__oldid);

							if (___channel == null)
							{
								// Invalid response from client
								continue;
							}

							___channel.ChannelID = tmpchannelid;
							_Channels[tmpchannelid] = ___channel;

							_parent = null;
							_chresponse = null;
						}
						catch
						{
						}
					}

					// Reports every channel that now exists, and the client disposes any of its
					// channels that are not listed.
					var stateResponse = new ChannelRestore.StateResponse()
					{
						ChannelIDs = _Channels.Values.Select(_c => _c.ChannelID).ToArray(),
						IsSuccess = true
					};

					try
					{
						await channel.SendResponseAsync(msg, stateResponse).ConfigureAwait(false);
					}
					catch (Exception ex)
					{
						ER = $"Could not set StateResponse ({ex.Message})";
						return false;
					}
				}
			}

			if (neg_req == null || !neg_req.IsSuccess)
			{
				ER = $"neg_req is null";
				return false;
			}

			var send_response = new NegotiationResult.Response()
			{
				IsSuccess = true
			};

			try
			{
				// Once this response is out, the client starts sending on its channels, so
				// IsNegotiating is cleared right away.
				await channel.SendResponseAsync(neg_req, send_response);
				// The client sends on its channels as soon as it has this response.
				IsNegotiating = false;
			}
			catch (Exception ex)
			{
				ER = $"Could not send NegotiationResult.Response ({ex.Message})";
				return false;
			}

			// Mirrors the client: the negotiation channel is detached and disposed when the
			// connection is not persistent.
			if (!IsPersistent)
			{
				// Force client side to dispose of the connection
				await Task.Delay(100);

				var sc = Interlocked.Exchange(ref NegotiationChannel, null)!;
				_Channels[1] = null;
				sc.CanBeDisposed = true;
				await sc.DisposeAsyncSafe();
			}
		}
		catch (OperationCanceledException ex)
		{
			ER = $"Operation Canceled ({ex.Message})";
			return false;
		}
		catch (Exception ex)
		{
			ER = $"Unhandled exception caught ({ex.Message})";
			DebugEx.TraceError(ex, $"[SPC] [rep:{RemoteEndpoint}, lep:{LocalPort}] Unhandled exception caught");
			return false;
		}
		finally
		{
			await Task.Delay(100);
			IsNegotiating = false;
			NegotiationLocker.ReleaseLock();
			ErrorMsg?.SetValue(ER);
			if (LogLevel <= LogLevel.Information && ER != null)
			{
				DebugEx.TraceLog($"[SPC] [rep:{RemoteEndpoint}, lep:{LocalPort}] Server negotiation failed : {ER}");
			}
			channel?.Clear();
		}

		return true;
	}

	#endregion

	#region Send

	/// <summary>
	/// Chooses the send path. IFastMessage objects with a positive Length and raw byte buffers that
	/// fit in one transport packet skip serialization and fragmentation. Everything else goes
	/// through `TxMessageNormal`. With a 1400-byte packet size, a 1000-byte `byte[]` goes the fast
	/// way with serializer id 0, while a 5000-byte one is fragmented. During negotiation only the
	/// negotiation channel may send.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ValueTask TxMessage<TChannel>(TChannel channel, object Message, bool IsRequest, bool IsResponse, uint CorrelationID, uint MessageID, MessagePriority priority, CancellationToken cancellationToken, ISerializer Serializer)
		where TChannel : Channel
	{
		if (Message == null || channel == null)
			throw new TransportChannelNotReadyException("Message/Channel is null or sending while negotiation in progress");

		if (IsNegotiating && channel != NegotiationChannel)
			throw new TransportChannelNotReadyException("Message/Channel is null or sending while negotiation in progress");

        #region Choose IFastMessage

		int length = (Message as IFastMessage)?.Length ?? 0;
		byte serializerId = IntrinsicSerializers_IFastMessage;
		if (length <= 0)
		{
			var msgType = Message?.GetType();
			if (msgType == typeof(byte[]))
				length = ((byte[])Message).Length;
			else if (msgType == typeof(ReadOnlyMemory<byte>))
				length = ((ReadOnlyMemory<byte>)Message).Length;
			else if (msgType == typeof(Memory<byte>))
				length = ((Memory<byte>)Message).Length;
			else if (msgType == typeof(ArraySegment<byte>))
				length = ((ArraySegment<byte>)Message).Count;

			// A raw buffer longer than one packet keeps the IFastMessage id here, but the length
			// check below routes it to the normal path.
			if( length > 0)
				if (length <= this.MaxTransportPacketSize)
					serializerId = IntrinsicSerializers_Raw;
		}

		if (length <= 0 || length > MaxTransportPacketSize)
			return TxMessageNormal(channel, Message, IsRequest, IsResponse, CorrelationID, MessageID, priority, cancellationToken, Serializer);

		return TxMessageFastMessage(channel,Message,length,IsRequest,IsResponse,CorrelationID,MessageID,serializerId,priority,cancellationToken);
        #endregion
    }

	/// <summary>
	/// Sends a message that fits in a single transport packet, without serialization buffering or fragmentation
	/// </summary>
	/// <exception cref="Exception"></exception>
	private ValueTask TxMessageFastMessage<TChannel>(TChannel channel, object Message, int fastMessageLength, bool IsRequest, bool IsResponse, uint CorrelationID, uint MessageID, byte serializerId, MessagePriority priority, CancellationToken cancellationToken)
	where TChannel : Channel
	{
        #region Build Flags
        cancellationToken.ThrowIfCancellationRequested();

        MessageFlags mainflags = MessageFlags.None;
        if (IsRequest)
            mainflags |= MessageFlags.Request;

        if (IsResponse)
            mainflags |= MessageFlags.Response;

        if (IsRequest && cancellationToken.CanBeCanceled)
            mainflags |= MessageFlags.IsCancelable;
        #endregion

        #region MsgTypeID + Length
        ushort msgTypeID = 0;
		// Raw payloads use type id 0 (`byte[]`); every other fast message needs its type in the
		// negotiated lookup.
		if (serializerId != 0 && !_ProtocolLookup.TryGetValue(Message!.GetType(), out msgTypeID))
            throw new Exception("Could not find message type id");

        #endregion

        #region Build Header

        HeaderInfo header = default;
        header.Flags = (byte)mainflags;
        header.MsgTypeID = msgTypeID;
        header.MessageLength = (uint)fastMessageLength;
        header.SerializerID = serializerId;
        header.ChannelID = channel.ChannelID;
        header.MessageID = MessageID;
        header.CorrelationID = CorrelationID;
        // `ushort.MaxValue` tells the receiver the message is not fragmented.
        header.FragmentID = ushort.MaxValue;
        #endregion

        // Counts payload bytes only, as the normal path does.
        _ = Interlocked.Add(ref _TotalBytesSent, (ulong)fastMessageLength);
        return _TransportTxFastMessage(header, Message, priority, cancellationToken);
    }

	  
    /// <summary>
    /// Sends one header-plus-fragment. `link` is shared by all fragments of a stream and null
    /// otherwise.
    /// </summary>
    protected abstract ValueTask _TransportTx(AsyncRef<object> link, HeaderInfo header, ReadOnlyMemory<byte> payload, MessagePriority priority, CancellationToken cancellationToken);
    /// <summary>
    /// Sends a single-packet message whose payload is still the raw buffer or IFastMessage object;
    /// the receiving side is `_OnTransportRxFastMessage`.
    /// </summary>
    protected abstract ValueTask _TransportTxFastMessage(HeaderInfo header, object payload, MessagePriority priority, CancellationToken cancellationToken);

    /// <summary>
    /// Serializes a message and sends it over the transport, split in fragments when needed
    /// </summary>
    /// <exception cref="Exception"></exception>
	private async ValueTask TxMessageNormal<TChannel>(TChannel channel, object Message, bool IsRequest, bool IsResponse, uint CorrelationID, uint MessageID, MessagePriority priority, CancellationToken cancellationToken, ISerializer Serializer)
		where TChannel : Channel
	{
		ChunkStream chunkedStream = null;
		byte[] streamReaderFragmentBuffer = null; // reusable buffer for stream reader which will return fragments
		AsyncRef<object> link = null;
        try
        {
	        #region Build Flags
	        cancellationToken.ThrowIfCancellationRequested();

	        MessageFlags mainflags = MessageFlags.None;
	        if (IsRequest)
		        mainflags |= MessageFlags.Request;

	        if (IsResponse)
		        mainflags |= MessageFlags.Response;

	        if (IsRequest && cancellationToken.CanBeCanceled)
		        mainflags |= MessageFlags.IsCancelable;

	        #endregion

	        var MessageType = Message?.GetType();
	        var preSerialized = Message as PreSerializedMessage;
	        var iMessage = Message as IMessage;
	        var isStream = Message is Stream;

	        #region MsgTypeID + Length
	        // A pre-serialized message uses its declared type, and id 0 counts as not found there
	        // because 0 is `byte[]`. Raw buffers and streams use 0. A HelloRequest during
	        // negotiation uses 1, matching the receive side, which maps id 1 to HelloRequest while
	        // negotiating whatever the current table holds.
	        ushort msgTypeID;
	        if (preSerialized != null)
	        {
		        msgTypeID = _ProtocolLookup.TryGetOrDefault(preSerialized.Type);
		        if (msgTypeID == 0)
			        throw new Exception("Could not detect protocol type");
	        }
	        else if (MessageType == typeof(byte[]) || MessageType == typeof(ReadOnlyMemory<byte>)
			        || MessageType == typeof(Memory<byte>) || MessageType == typeof(ArraySegment<byte>) || isStream)
		        msgTypeID = 0;
            else if (IsNegotiating && Message is HelloRequest)
                msgTypeID = 1;
            else if (!_ProtocolLookup.TryGetValue(MessageType, out msgTypeID))
		        throw new Exception("Could not find message type id");

            #endregion

            #region Serializer ID
            // Order of precedence: raw buffer, stream, IMessage, then JSON when no serializer is
            // given, then the two MsgPack variants by instance or name, then a custom serializer
            // by name. A custom name missing from the negotiated table throws.
            byte serializerID;
            if (MessageType == typeof(byte[]) || MessageType == typeof(ReadOnlyMemory<byte>)
                                               || MessageType == typeof(Memory<byte>) || MessageType == typeof(ArraySegment<byte>))
                serializerID = IntrinsicSerializers_Raw; // serialier id
            else if (isStream)
                serializerID = IntrinsicSerializers_Stream; // serialier id
            else if (iMessage != null)
		        serializerID = IntrinsicSerializers_IMessage;
	        else if (Serializer == null)
		        serializerID = IntrinsicSerializers_Json;
	        else if (Serializer == MsgPack.Serializer || Serializer.Name == "MsgPack")
		        serializerID = IntrinsicSerializers_Msgpack;
	        else if (Serializer == MsgPack.Serializer_Index || Serializer.Name == "MsgPack_Index")
		        serializerID = IntrinsicSerializers_Msgpack_Index;
	        else
	        {
		        serializerID = _SerializerNames.TryGetOrDefault(preSerialized?.Serializer?.Name ?? Serializer.Name, (byte)0);
		        if (serializerID == 0)
			        throw new Exception("Could not detect serializer");
	        }
            #endregion

            #region Build underlying payload [raw, serialized2buffer or stream]
	        ReadOnlyMemory<byte> payload = ReadOnlyMemory<byte>.Empty;
	        IList<ReadOnlyMemory<byte>> payloads = null;
	        if (preSerialized != null)
	        {
                // Raw data contains serialized IMessage, just pass through
                payload = preSerialized.Payload;
	        }
	        else if (serializerID == IntrinsicSerializers_Raw)
	        {
		        if (MessageType == typeof(byte[]))
			        payload = Message as byte[];
		        else if (MessageType == typeof(ReadOnlyMemory<byte>))
			        payload = (ReadOnlyMemory<byte>)Message;
		        else if (MessageType == typeof(Memory<byte>))
			        payload = (Memory<byte>)Message;
		        else if (MessageType == typeof(ArraySegment<byte>))
			        payload = (ArraySegment<byte>)Message;
		        else
			        throw new Exception("Could not detect serialize raw msg");
	        }
	        else if (serializerID == IntrinsicSerializers_Stream)
	        {
		        // Streams are not buffered; they are read fragment by fragment in the send loop,
		        // so the stream must still be readable when sending starts.
		        isStream = true;
		        payload = null;

		        // check readable
		        if (!IsOpen || !((Stream)Message).CanRead)
			        throw new Exception("Could not read stream (not open or readable)");
	        }
	        else if (serializerID == IntrinsicSerializers_IMessage || serializerID == IntrinsicSerializers_Msgpack
	                 || serializerID == IntrinsicSerializers_Msgpack_Index || serializerID == IntrinsicSerializers_Json || Serializer != null)
	        {
		        // The serialized bytes stay in the pooled ChunkStream. A single chunk becomes the
		        // payload, and several chunks are sent as one fragment each.
		        chunkedStream = getChunkStream();
		        if (serializerID == IntrinsicSerializers_IMessage)
			        iMessage!.Pack(chunkedStream);
		        else if (serializerID == IntrinsicSerializers_Msgpack)
			        await MsgPack.Serializer.Pack(Message, chunkedStream).ConfigureAwait(false);
		        else if (serializerID == IntrinsicSerializers_Msgpack_Index)
			        await MsgPack.Serializer_Index.Pack(Message, chunkedStream).ConfigureAwait(false);
		        else if (serializerID == IntrinsicSerializers_Json)
			        await Message.ToJSON(chunkedStream).ConfigureAwait(false);
		        else if (Serializer != null)
			        await Serializer.Pack(Message, chunkedStream).ConfigureAwait(false);
                    
		        var chunkCount = chunkedStream.ChunkCount;
		        if (chunkCount == 0)
			        throw new Exception("Cannot send zero-chunk payload");
		        if (chunkCount == 1)
			        payload = chunkedStream.GetFirstChunk();
		        else
			        payloads = chunkedStream.GetChunks();
	        }
	        else
		        throw new Exception("Could not serialize msg (unknown serializer)");

	        #endregion

	        #region Complete Message Length
	        uint payloadLength = 0;
	        // The stream's Length must be available up front because it goes into the header, and
	        // the receiver uses it to know when the stream is complete.
	        if (isStream)
	        {
		        long streamLength;
		        try
		        {
			        streamLength = ((Stream)Message).Length;
		        }
		        catch
		        {
			        throw new Exception("Cannot send stream without known length");
		        }
		        if (streamLength > uint.MaxValue)
			        throw new MessageTooLargeException(uint.MaxValue, this.MaxStreamSize, true);
		        payloadLength = (uint)streamLength;
	        }
	        else
		        payloadLength = (uint)(payloads?.Sum(p=>p.Length) ?? payload.Length);
            #endregion

	        #region Verify length protocol limits
	        if (!isStream && payloadLength == 0)
		        throw new Exception("Cannot send zero-length msg");

	        // Check message length against message size limits
	        var maxSize = (uint)(!IsOpen ? this.NegotiationMaxMessageSize : isStream ? (int)this.MaxStreamSize : this.MaxMessageSize);
	        if (payloadLength > maxSize)
	        {
		        if (LogLevel <= LogLevel.Error)
			        DebugEx.TraceLog($"[SPC] [rep:{this.RemoteEndpoint}, lep:{LocalPort}] {(isStream ? "Stream" : "Message")} send rejected due to size. MaxSize={maxSize} , Size={payloadLength}");
		        throw new MessageTooLargeException(payloadLength, maxSize, isStream);
	        }
	        #endregion

	        #region Compute number of fragments
	        ushort fragmentCount;
	        long fragmentTotal;
	        // With several chunks, the fragment count is the chunk count. Otherwise it is the
	        // length divided by the packet size, rounded up. With 1400-byte packets, 3000 bytes
	        // gives c = 2, and since 2 × 1400 ≠ 3000 that makes 3 fragments (1400, 1400, 200);
	        // exactly 2800 bytes gives 2.
	        if (payloads != null)
		        fragmentTotal = payloads.Count;
	        else if (payloadLength < this.MaxTransportPacketSize)
		        fragmentTotal = 1;
	        else
	        {
		        var c = (long)payloadLength / MaxTransportPacketSize;
		        if (c * MaxTransportPacketSize == payloadLength)
			        fragmentTotal = c;
		        else
			        fragmentTotal = c + 1;
	        }
	        // The fragment id is a ushort and `ushort.MaxValue` means unfragmented, so more than
	        // 65535 fragments cannot be numbered.
	        if (fragmentTotal > ushort.MaxValue)
		        throw new Exception("Cannot send msg (too many fragments)");
	        fragmentCount = (ushort)fragmentTotal;
	        #endregion

	        #region Configure link (between all fragments + may be stream)
	        if (isStream && fragmentCount > 0)
		        link = new AsyncRef<object>();
            #endregion

            #region Prepare Header
            HeaderInfo header = default; // only these fields are constant accross all fragments
            header.Flags = ((byte)mainflags);
            header.MsgTypeID = (msgTypeID);
            header.MessageLength = (payloadLength);
            header.SerializerID = (serializerID);
            header.ChannelID = channel.ChannelID;
            header.MessageID = (MessageID);
            header.CorrelationID = CorrelationID;
            #endregion

            int fragOffset = 0;
            for (ushort frag = 0; frag < fragmentCount; frag++)
	        {
                #region Prepare Flags
                MessageFlags fragmentFlags = MessageFlags.None;
                cancellationToken.ThrowIfCancellationRequested();
	            // Fragments are numbered from 0; a lone fragment carries `ushort.MaxValue`, so the
	            // receiver treats it as a complete message.
	            header.FragmentID = fragmentCount == 1 ? ushort.MaxValue : frag; // no fragmentation with a single fragment
	            #endregion

	            #region Prepare Fragment
	            ReadOnlyMemory<byte> fragment;
	            if (payloads != null)
		            fragment = payloads[frag];
	            else if (fragmentCount == 1 && !isStream)
		            fragment = payload;
	            else
	            {
		            // Each fragment is at most one packet; the last one carries the remainder.
		            var fragSize = (int)Math.Min((uint)MaxTransportPacketSize, payloadLength - fragOffset);

		            if (!isStream)
		            {
			            fragment = payload[fragOffset..(fragOffset + fragSize)];
		            }
		            else
		            {
			            if (fragSize == 0)
				            // This shouldn't be possible due to checks for streamsize % maxpacket
				            fragment = new ReadOnlyMemory<byte>([], 0, 0);
			            else
			            {
				            // One rented buffer is reused for all stream fragments and replaced
				            // only when a larger fragment is needed; the finally block returns it.
				            if (streamReaderFragmentBuffer == null || streamReaderFragmentBuffer.Length < fragSize)
				            {
					            if (streamReaderFragmentBuffer != null)
					            {
						            bufferPool.Return(streamReaderFragmentBuffer);
						            streamReaderFragmentBuffer = null;
					            }

					            streamReaderFragmentBuffer = bufferPool.Rent(fragSize);
				            }

				            var ro = 0;
				            // Stream reads may return fewer bytes than asked, so up to 1024 reads
				            // fill one fragment. A zero-byte read means the stream ended before
				            // its stated Length.
				            for (int ii = 0; ii < 1024; ii++)
				            {
					            var readRemaining = fragSize - ro;
					            var r = await ((Stream)Message).ReadAsync(streamReaderFragmentBuffer.AsMemory(ro, readRemaining), cancellationToken).ConfigureAwait(false);
					            if (r <= 0)
						            throw new Exception("Failed to complete stream reading");

					            ro += r;
					            if (ro == fragSize)
						            break;

					            cancellationToken.ThrowIfCancellationRequested();
				            }

				            if (ro != fragSize)
					            throw new Exception("Failed to complete stream reading (fragment is smaller than expected)");

				            fragment = new ReadOnlyMemory<byte>(streamReaderFragmentBuffer, 0, fragSize);
			            }
		            }
	            }
	            #endregion

				#region Send fragment
	            header.Flags = (byte)((byte)mainflags | (byte)fragmentFlags);

	            var __tx = _TransportTx(link, header, fragment, priority, cancellationToken);
	            // Awaiting only when the send is still pending, then yielding, keeps fragments in
	            // order in the channel's priority queue without costing synchronous completions
	            // anything.
	            if (!__tx.IsCompleted)
	            {
		            await __tx;
		            await Task.Yield(); // Ensures that message order in channel priority queue is respected per fragment
	            }
	            #endregion

	            #region Operations between fragments
	            fragOffset += fragment.Length; // message payload sent so far

	            Interlocked.Add(ref _TotalBytesSent, (ulong)fragment.Length);
	            #endregion
            }
        }
        finally
        {
	        if (streamReaderFragmentBuffer != null)
		        bufferPool.Return(streamReaderFragmentBuffer);

	        returnChunkStream(ref chunkedStream);
        }
	}


	#endregion

	#region Receive
	/// <summary>
	/// Handles a message (or a fragment of it) received by the transport
	/// </summary>
	/// <param name="header"></param>
	/// <param name="payload"></param>
	/// <returns></returns>
	protected async ValueTask _OnTransportRx(ReadOnlyMemory<byte> header, ReadOnlyMemory<byte> payload)
	{
		int headeroff = 0;

        var maxPayloadSize = IsOpen ? this.MaxMessageSize : this.NegotiationMaxMessageSize;
		byte[] assembled = null;

		MessageFlags flags = (MessageFlags)header.ReadByte(ref headeroff);
		ushort MessageTypeID = header.ReadUInt16(ref headeroff);
		uint payloadlength = header.ReadUInt32(ref headeroff);

		byte serializerid = header.ReadByte(ref headeroff);

		uint channelID = header.ReadUInt32(ref headeroff);
		uint messageID = header.ReadUInt32(ref headeroff);
		uint correlationID = header.ReadUInt32(ref headeroff);
		ushort fragmentID = header.ReadUInt16(ref headeroff);

		var isStream = serializerid == IntrinsicSerializers_Stream;

		// This early check applies `MaxMessageSize` even before open. The tighter negotiation
		// limit is enforced on the reassembled total below.
		if (payloadlength > (!isStream ? (long)this.MaxMessageSize : this.MaxStreamSize))
		{
            if (LogLevel <= LogLevel.Error) DebugEx.TraceError($"[SPC] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] (" + (!isStream ? "Msg" : "Stream") + " rejected. Too large (size=" + (payloadlength) + " , max allowed=" + (!isStream ? this.MaxMessageSize : this.MaxStreamSize) + ")");
			return;
		}

		// No need to lock etc, because they use concurrent dictionaries, and we assume no one alters channels during negotiation
		var Channel = _Channels.TryGetOrDefault(channelID);
		if (Channel == null)
			return;
		if (IsNegotiating && Channel != NegotiationChannel)
			return;

		Type msgtype = null;
		// While negotiating, id 1 always means HelloRequest, whatever the current table holds.
		// This matches the sender's choice of id 1.
		if (this.IsNegotiating && MessageTypeID == 1)
			msgtype = typeof(HelloRequest);
		else
		{
			var protocolTypes = _Protocol;
			// Ids beyond the table, or null slots left for types this side does not know, yield a
			// null type and the packet is dropped.
			if (MessageTypeID < protocolTypes.Length)
				msgtype = protocolTypes[MessageTypeID];
		}

		if (msgtype == null)
		{
			if (LogLevel <= LogLevel.Error) DebugEx.TraceError($"[SPC] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Msg rejected. Unknown message type id ({MessageTypeID})");
			return;
		}

		if (!isStream && fragmentID != ushort.MaxValue)
		{
			var fragKey = (channelID, messageID);

			// Double-checked creation: the lock is taken only when no entry exists, so two
			// fragments arriving together share one FragmentedPacketInfo.
			if (!fragments.TryGetValue(fragKey, out FragmentedPacketInfo packet))
			{
				lock (fragments)
				{
					if (!fragments.TryGetValue(fragKey, out packet))
						fragments[fragKey] = packet = new FragmentedPacketInfo();
				}
			}

			if (packet == null)
				return;

			// The per-message fragment dictionary is its own lock, which also serializes the
			// completeness check and the assembly.
			Dictionary<int, byte[]> copy = packet.Fragments;
			lock (copy)
			{
				// Fragment exists already, maybe a second transport instance is already polling this fragment
				if (copy.ContainsKey(fragmentID))
					return;

				copy[fragmentID] = payload.ToArray();
				packet.LastFragmentArrivedAt = TimespanEx.GetTimeStamp();
				// Running byte total. Completion is judged by the total reaching the header's
				// length, not by a fragment count. Fragments 0, 1, 2 of 1400, 1400 and 200 bytes
				// complete at 3000 in any arrival order.
				var x = packet.Length += payload.Length;
				if (x > maxPayloadSize)
				{
					// The total went past the limit, so the whole partial message is discarded.
					fragments.Remove(fragKey);
					if (copy != null)
						copy.Clear();
					return;
				}

				if (x != payloadlength)
					return;

				fragments.Remove(fragKey);

				assembled = new byte[x];
				var offy = 0;

				try
				{
					// Copies fragments in id order 0, 1, 2…; a missing id aborts the message
					// without delivering it.
					for (var i = 0; i < copy.Count; i++)
					{
						var qwe = copy.TryGetOrDefault(i);
						if (qwe == null)
						{
							if (LogLevel <= LogLevel.Error) DebugEx.TraceError($"[SPC] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Message de-fragmentation failed (missing fragment) msgSize=" + (payloadlength) + ", payload=" + (payload.Length) + "(" + (payloadlength) + "), type=" + msgtype.FullName);
							return;
						}

						qwe.CopyTo(assembled, offy);
						offy += qwe.Length;
					}
				}
				catch
				{
					copy.Clear();
					return;
				}

				copy.Clear();
				payload = new ReadOnlyMemory<byte>(assembled);
			}
		}

		object decodedMessage = null;
        if (serializerid == IntrinsicSerializers_Raw)
            decodedMessage = assembled ?? payload.ToArray();
        else if (isStream)
        {
			// A stream that fits in one packet arrives whole and is delivered as a MemoryStream.
			if (fragmentID == ushort.MaxValue)
			{
				// Whole stream in a single packet
				decodedMessage = new MemoryStream(assembled ?? payload.ToArray());
			}
			else
			{
				var streamKey = (channelID, messageID);
				// The first fragment to arrive, whatever its id, creates the reassembly stream
				// sized by the header length.
				if (!streams.TryGetValue(streamKey, out OnewayStubStream stream))
				{
					lock (streams)
					{
						if (!streams.TryGetValue(streamKey, out stream))
							streams[streamKey] = stream = new OnewayStubStream(payloadlength);
					}
				}

				decodedMessage = stream;
				if (stream != null)
				{
					await stream.Locker.GetLockAsync();
					try
					{
						// Only the next expected fragment is written to the pipe. Later ones are
						// held back, up to 32 of them; past that the stream is abandoned, its
						// writer completed and its entry removed.
						if (fragmentID != stream.LastFragmentID + 1)
						{
							// Out of order fragment; keep it until the missing ones arrive
							if (stream.fragments.Count < 32)
							{
								stream.fragments[fragmentID] = payload.ToArray();
								return;
							}

							stream.fragments.Clear();
							await (stream?.pipe?.Writer?.CompleteAsync()).SafeAwait().ConfigureAwait(false);
							streams.Remove(streamKey);
							return;
						}

						stream.LastFragmentID = fragmentID;
						try
						{
							await (stream?.pipe?.Writer?.WriteAsync(payload)).SafeAwait().ConfigureAwait(false);
						}
						catch
						{
						}
						stream.DataWritten += payload.Length;

						// Flush any buffered fragments that are now in order
						while (stream.fragments.TryGetValue(stream.LastFragmentID + 1, out var nextFragment))
						{
							stream.LastFragmentID++;
							stream.fragments.Remove(stream.LastFragmentID);
							try
							{
								await (stream?.pipe?.Writer?.WriteAsync(nextFragment)).SafeAwait().ConfigureAwait(false);
							}
							catch
							{
							}
							stream.DataWritten += nextFragment.Length;
						}

						// Once the written bytes reach the header length, the pipe writer is
						// completed so the reader sees the end of the stream, and the entry is
						// removed.
						if (stream.DataWritten >= payloadlength)
						{
							try
							{
								await (stream?.pipe?.Writer?.CompleteAsync()).SafeAwait().ConfigureAwait(false);
							}
							catch
							{
							}
							streams.Remove(streamKey);
						}
					}
					finally
					{
						stream.Locker.ReleaseLock();
					}
				}

				// Only the first fragment delivers the stream to the channel
				if (fragmentID != 0)
					return;
			}
        }
        else if (serializerid == IntrinsicSerializers_IMessage)
        {
			// Deserialize via IMessage interface
			if (!typeof(IMessage).IsAssignableFrom(msgtype))
				return;
			// IMessage types are created through their parameterless constructor and unpacked from
			// a MemoryStream.
			var msg = (IMessage)Activator.CreateInstance(msgtype);

			if (assembled != null)
			{
				using (var ms = new MemoryStream(assembled))
					msg?.UnPack(ms);
			}
			else
			{
				// The payload is only a memory view, so it is copied into a rented array of the
				// right length to back the MemoryStream.
				var rented = bufferPool.Rent(payload.Length);
				try
				{
					payload.CopyTo(rented);
					using (var ms = new MemoryStream(rented, 0, payload.Length))
						msg?.UnPack(ms);
				}
				finally
				{
					bufferPool.Return(rented);
				}
			}

			decodedMessage = msg;
        }
        else if (serializerid == IntrinsicSerializers_Json)
            decodedMessage = payload.FromJSON(msgtype);
        else if (serializerid == IntrinsicSerializers_Msgpack)
            decodedMessage = MsgPack.Serializer.Unpack(msgtype, payload);
        else if (serializerid == IntrinsicSerializers_Msgpack_Index)
            decodedMessage = MsgPack.Serializer_Index.Unpack(msgtype, payload);
        else if (serializerid == IntrinsicSerializers_IFastMessage)
        {
            // Cannot be here because fastmessages are not buffered for fragmentation, but require complete header+payload
            DebugEx.Assert("Should not be here!", true);
			decodedMessage = null;
        }
        // Custom serializer
        else
            decodedMessage = _Serializers.TryGetOrDefault(serializerid)?.Unpack(msgtype, payload);

        // Channel delivery is started but not awaited, so the transport's receive loop is not held
        // up by message handling.
        if (decodedMessage != null)
			_ = Channel.__onRX(decodedMessage, HasFlag(flags, MessageFlags.Request), HasFlag(flags, MessageFlags.Response), messageID, correlationID, HasFlag(flags, MessageFlags.IsCancelable));
	}

	/// <summary>
	/// Synchronous receive for single-packet messages. The header is read without the fragment
	/// field, and the payload must fit in one transport packet. Only raw (id 0) and IFastMessage
	/// (id 6) payloads are handled; other serializer ids are ignored.
	/// </summary>
	protected void _OnTransportRxFastMessage(ReadOnlyMemory<byte> headerMem, ReadOnlyMemory<byte> payloadMem)
	{
        int headeroff = 0;
        var header = headerMem.Span;
        var payload = payloadMem.Span;

        MessageFlags flags = (MessageFlags)header.ReadByte(ref headeroff);
        ushort MessageTypeID = header.ReadUInt16(ref headeroff);
        uint payloadlength = header.ReadUInt32(ref headeroff);

        byte serializerid = header.ReadByte(ref headeroff);

        uint channelID = header.ReadUInt32(ref headeroff);
        uint messageID = header.ReadUInt32(ref headeroff);
        uint correlationID = header.ReadUInt32(ref headeroff);

        if (payloadlength > this.MaxTransportPacketSize)
        {
            if (LogLevel <= LogLevel.Error) DebugEx.TraceError($"[SPC] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Msg rejected. Too large (size={payloadlength} , max allowed={MaxTransportPacketSize}");
            return;
        }

        var Channel = _Channels.TryGetOrDefault(channelID);
        if (Channel == null)
            return;

        if (IsNegotiating && Channel != NegotiationChannel)
            return;

        if (serializerid == IntrinsicSerializers_Raw)
        {
			object newPayload;

			// The span is only valid during this call, so the channel receives either a fresh
			// array or, if it supports it, an ArraySegment over a rented pool array sized to the
			// payload.
			if (!Channel.supportsRentSharedPayloadBuffer)
			{
				// we need to pass along copies of the data because the buffer will be returned by the underlying transport already in the call stack
				newPayload = payload.ToArray();
			}
			else
			{
				var ezPayload = bufferPool.Rent(payload.Length);
				payload.CopyTo(ezPayload);
				newPayload = new ArraySegment<byte>(ezPayload, 0, payload.Length);
			}

			_ = Channel.__onRX(newPayload, HasFlag(flags, MessageFlags.Request), HasFlag(flags, MessageFlags.Response), messageID, correlationID, HasFlag(flags, MessageFlags.IsCancelable));
        }
        else if (serializerid == IntrinsicSerializers_IFastMessage)
        {
            var protocolTypes = _Protocol;
            var fastType = MessageTypeID < protocolTypes.Length ? protocolTypes[MessageTypeID] : null;
            // The resolved type must implement IFastMessage; it is then created with its
            // parameterless constructor and unpacked straight from the span starting at offset 0.
            if (fastType == null || !typeof(IFastMessage).IsAssignableFrom(fastType))
            {
                if (LogLevel <= LogLevel.Error) DebugEx.TraceError($"[SPC] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Msg rejected. Unknown message type id ({MessageTypeID})");
                return;
            }
            var msg = (IFastMessage)Activator.CreateInstance(fastType)!;
            var offset = 0;
            msg.UnPack(ref offset, payload);
            _ = Channel.__onRX(msg, HasFlag(flags, MessageFlags.Request), HasFlag(flags, MessageFlags.Response), messageID, correlationID, HasFlag(flags, MessageFlags.IsCancelable));
        }
	}

    /// <summary>
    /// Plain bitwise test: flags 17 contains Request (1) and IsCancelable (16), but not Response
    /// (2).
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool HasFlag(MessageFlags flags, MessageFlags flag) => (flags & flag) != 0;

    #endregion
    #region Pingpong/LoopbackDetection & heartbeat

	/// <summary>
	/// This heartbeat performs the following:
	/// - performs ping (which updates lastreceivetimestamp and rtt)
	/// - closes the connection when no proof of life arrived within <see cref="ConnectionProofOfLifeTimeout"/>
	/// </summary>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	private async ValueTask pingpong_heartbeat(CancellationToken cancellationToken)
	{
		try
		{
			// Do not ping during negotiation
			if (IsDisposed || !IsOpen || IsNegotiating)
			{
				_rtt = TimespanEx.FromSeconds(9999);
				return;
			}

			var pingtimeout = TimespanEx.FromSeconds(30);
			var pingtask = Ping(pingtimeout);
			var delaycounter = 0;
			// While the ping is outstanding, `_rtt` is raised every 500 ms to at least the elapsed
			// wait. With `_rtt` at 40 ms, it reads 1500 ms after three ticks, so a stalled link
			// shows up before the ping times out.
			while (!pingtask.IsCompleted)
			{
				await Task.Delay(500);
				if (pingtask.IsCompleted)
					break;

				if (IsDisposed)
					return;

				delaycounter += 500;
				_rtt = TimespanEx.FromMilliseconds(Math.Max(_rtt.MillisecondsI, delaycounter));
            }

			var pong = await pingtask;
            if (pong != null)
			{
				_LastReceiveTimestamp.UpdateTimeStampInterlocked(); // update because ping also counts as proof of life
				_rtt = pong.Value;
			}
			else
			{
				// A lost ping is recorded as the full 30-second timeout.
				_rtt = pingtimeout;
			}

			if (IsDisposed || !IsOpen || IsNegotiating)
			{
				_rtt = TimespanEx.FromSeconds(9999);
				return;
			}

			var timesincelastrx = TimeSinceLastReceive;

			if (!IsDisposed && IsOpen && !timesincelastrx.IsZero && timesincelastrx > ConnectionProofOfLifeTimeout)
			{
				try
				{
					await OnClose("Connection timeout detected from heartbeat (timeSinceProofOfLife:" + timesincelastrx.Seconds + "s, last ping:" + (pong == null ? "null" : (object)pong.Value.MillisecondsL) + "ms, rtt:" + _rtt.MillisecondsL + "ms)");
				}
				catch
				{
					// A failing close is followed by a one-second pause before the worker's next
					// run.
					await Task.Delay(1000);
				}
			}
		}
		catch (Exception ex)
		{
            DebugEx.Assert(ex, "pingpong_heartbeat unhandled exception caught");
		}
	}

	/// <summary>
	/// Asks the peer to cancel a request on the given channel. The peer's
	/// `InternalChannel_OnRequestReceived` passes it to that channel's `__CancelRequest`. It
	/// returns false when either channel is closed, on a 20-second timeout, or when the peer
	/// reports failure.
	/// </summary>
	public async ValueTask<bool> CancelRequest(Channel channel, uint RequestId)
	{
		if (channel == null || !InternalChannel.IsOpen || !channel.IsOpen)
			return false;

		var request = new Request()
		{
			ChannelId = channel.ChannelID, // The channel originating/performing the request
			RequestId = RequestId
		};

		var x = await InternalChannel.SendRequestAsync<Response>(request, TimespanEx.FromSeconds(20), MessagePriority.NormalPriority, true).ConfigureAwait(false);

		return x?.IsSuccess ?? false;
	}

	/// <summary>
	/// Queries one request's status on the peer with a ten-second timeout. The result is null if a
	/// channel is closed or no answer arrives.
	/// </summary>
	public ValueTask<StatusResponse> GetRequestStatus(Channel channel, uint RequestId)
	{
        if (channel == null || !InternalChannel.IsOpen || !channel.IsOpen)
            return new ValueTask<StatusResponse>((StatusResponse)null);


        var request = new StatusRequest()
		{
			ChannelId = channel.ChannelID,
			RequestId = RequestId
		};

        return InternalChannel.SendRequestAsync<StatusResponse>(request, TimespanEx.FromSeconds(reservedChannelCount), MessagePriority.NormalPriority, true);
    }

    /// <summary>
    /// Batch variant: a non-null RequestIds makes the peer answer with one StatusResponseBatch
    /// keyed by request id.
    /// </summary>
    public ValueTask<StatusResponseBatch> GetRequestStatus(Channel channel, ICollection<uint> RequestId)
    {
        if (channel == null || !InternalChannel.IsOpen || !channel.IsOpen)
            return new ValueTask<StatusResponseBatch>((StatusResponseBatch)null);

        var request = new StatusRequest()
        {
            ChannelId = channel.ChannelID,
            RequestIds = RequestId,
        };

        return InternalChannel.SendRequestAsync<StatusResponseBatch>(request, TimespanEx.FromSeconds(reservedChannelCount), MessagePriority.NormalPriority, true);
    }

    /// <summary>
    /// Get a latency figure ping/pong messages for the channel RTT.
    /// ON LAN this can return a value quite high (e.g. 500ms) on initial messages sent,
    /// due to ARP query timings blocking onward transmit.
    /// </summary>
    /// <param name="Timeout"></param>
    /// <returns></returns>
    public async Task<TimespanEx?> Ping(TimespanEx? Timeout = null)
	{
		try
		{
			if (!IsOpen)
				return null;

			var localload = GetLocalHostLoad?.Invoke() ?? 0;

			var sendTimestamp = TimespanEx.GetTimeStamp();
            var ping = new Ping()
			{
				Nonce = MathTools.GetRandomNumberInt64(),
                HostLoad = localload
            };

			if (await InternalChannel.SendRequestAsync<Pong>(ping, Timeout ?? TimespanEx.OneMinute, MessagePriority.HighPriority, true).ConfigureAwait(false) == null)
				return null;

			return TimespanEx.GetTimeStamp() - sendTimestamp;
		}
		catch
		{
			return null;
		}
	}
	#endregion
	#region Other methods

	/// <summary>
	/// Determine if the remote host is loopback
	/// </summary>
	/// <param name="FullDNSCheck"></param>
	/// <param name="allowDocker0"></param>
	/// <returns></returns>
	public virtual Task<bool> IsLoopbackAsync(bool FullDNSCheck = false, bool allowDocker0 = false)
	{
		return Welbelio.Tools.Network.IsLoopbackAsync(RemoteHost, FullDNSCheck, allowDocker0);
	}

	#endregion

	#region Metrics

	/// <summary>
	/// Without Reset, the running totals are returned. With Reset, the bytes since the previous
	/// reset are returned and the current totals become the new baseline: 5000 sent at the first
	/// reset returns 5000, and 7000 at the next returns 2000.
	/// </summary>
	public (ulong txMetric, ulong rxMetric) GetMetrics(bool Reset)
	{
		ulong sentnow = _TotalBytesSent;
		ulong recnow = _TotalBytesReceived;
		if (Reset)
		{
			var prevSent = Interlocked.Exchange(ref _prevTotalBytesSentSnapshot, sentnow);
			var prevRec = Interlocked.Exchange(ref _prevTotalBytesReceivedSnapshot, recnow);

			sentnow -= prevSent;
			recnow -= prevRec;
		}

		return (sentnow, recnow);
	}

	public ulong GetMetricsTx(bool Reset)
	{
		ulong sentnow = _TotalBytesSent;
		if (Reset)
		{
			var prevSent = Interlocked.Exchange(ref _prevTotalBytesSentSnapshot, sentnow);
            sentnow -= prevSent;
		}

		return sentnow;
	}

	public ulong GetMetricsRx(bool Reset)
	{
		ulong recnow = _TotalBytesReceived;
		if (Reset)
		{
            var prevRec = Interlocked.Exchange(ref _prevTotalBytesReceivedSnapshot, recnow);
            recnow -= prevRec;
		}

		return recnow;
	}
	#endregion

	#region Misc misc

	#region _periodicWorkerEntry
    
    /// <summary>
    /// Runs every three seconds. Fragment sets idle for more than 30 seconds are removed and their
    /// buffers released. An override replaces this cleanup unless it calls the base.
    /// </summary>
    protected virtual ValueTask periodicWorkerEntry(CancellationToken ct)
	{
        // Cleanup unfinished fragmented messages
        var tsnow = TimespanEx.GetTimeStamp();
		foreach (var kv in fragments)
		{
			var key = kv.Key;
			var v = kv.Value;
			if (tsnow - v.LastFragmentArrivedAt > TimespanEx.Seconds_30)
			{
				fragments.Remove(key);
                lock (v.Fragments)
                    v.Fragments.Clear();
			}
		}

		return ValueTask.CompletedTask;
	}
    #endregion
    #endregion

	#region Dispose

	/// <summary>
	/// Blocks the calling thread until the asynchronous disposal finishes.
	/// </summary>
	public void Dispose()
	{
		DisposeAsync(null).AsTask().Wait();
	}

	public void Dispose(string msg)
	{
		DisposeAsync(msg).AsTask().Wait();
	}

	public ValueTask DisposeAsync()
	{
		return DisposeAsync(null);
	}

	/// <summary>
	/// Runs once. The channel map is snapshotted and cleared first, so packets arriving during
	/// teardown find no channel and are dropped. Each channel, the fixed ones included, is then
	/// forced disposable and disposed. Then come the `_OnDisposed` hook, the worker shutdown and
	/// `OnClose("Disposing")`, which also notifies the peer if the connection was open. Open
	/// streams, events, the OnDispose callback and a disposable Tag are cleaned up last.
	/// </summary>
	public async ValueTask DisposeAsync(string Message)
	{
		try
		{
			lock (this)
			{
				if (IsDisposed)
					return;
				IsDisposed = true;
			}

			var channels = _Channels.ToArray();
			_Channels.Clear();

			foreach (var kv in channels)
			{
				if (kv.Value != null)
					try
					{
						kv.Value.CanBeDisposed = true;
						await kv.Value.DisposeAsync();
					}
					catch
					{
					}
			}

			try
			{
				await _OnDisposed();
			}
			catch
			{
			}

			try
			{
				heartbeat_periodicWorker.Dispose();
			}
			catch
			{
			}

			try
			{
				periodicWorker.Dispose();
			}
			catch
			{
			}

			// The "Disposing" message makes `OnClose` run even on an already closed connection.
			// Its channel loops find nothing now that the map is empty, but the transport's
			// `_OnClose` still runs.
			await OnClose("Disposing");

			var openStreams = streams.ToArray();
			streams.Clear();
			foreach (var kv in openStreams)
			{
				try
				{
					await kv.Value.DisposeAsync().ConfigureAwait(false);
				}
				catch
				{
				}
			}

			OnConnectionOpen = null;
			OnConnectionClose = null;
			fragments.Clear();

			// The handler is detached before it is invoked, so it fires only once, and its
			// exceptions are swallowed.
			var onDispose = OnDispose;
			OnDispose = null;
			if (onDispose != null)
				try
				{
					onDispose(this);
				}
				catch
				{
				}

			// An async-disposable Tag is disposed that way only; the synchronous IDisposable path
			// is then skipped.
			if (Tag is IAsyncDisposable asyncDisposableTag)
			{
				await asyncDisposableTag.DisposeAsyncSafe();
				return;
			}

			if (Tag is IDisposable disposableTag)
				disposableTag.DisposeSafe();
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception while disposing connection");
		}
	}

	/// <summary>
	/// Subclass hook awaited after the channels are disposed and before the workers stop and
	/// `OnClose` runs.
	/// </summary>
	protected virtual ValueTask _OnDisposed()
	{
		return ValueTask.CompletedTask;
	}

	#endregion
}
