/*
 * Adapts the generic Fiber messaging API to a Kaleidoscope client connection. The constructor
 * resolves settings from its arguments and a semicolon-separated connection string, then builds a
 * ClientConnection whose open and close events are relayed to the base class; StartAsync must run
 * before the connection is used. Outgoing sends, RPC calls and broadcasts pack a FiberMsg and go
 * through one cached Producer per exchange. Incoming queue messages reach OnRX, which finds the
 * user's callback through a lookup table, stamps the sender's identity on the message and turns
 * the callback's reply into a delivery result. Routing-key builders, tunnel and stream helpers,
 * connection info and disposal complete the adapter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Text;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.Base.Discovery;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Client.P2P;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using IntrinsicMessages = Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;
using StreamingDirection = Welbelio.Glow.SDK.Fiber.StreamingDirection;

namespace Welbelio.Glow.Fiber.Kaleidoscope;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Fiber : Welbelio.Glow.Fiber.Fiber
{
	#region [ Messaging fields ]

	/// <summary>
	/// Set by either constructor, either over a host connection string or over an existing tunnel
	/// connection; every messaging, tunnel and stream call goes through it.
	/// </summary>
	private readonly ClientConnection Client;
	/// <summary>
	/// Only created when the host list contains the entry "auto"; otherwise it stays null and the
	/// ClientConnection receives null for discovery.
	/// </summary>
	public readonly DiscoveryService DiscoveryService;

	/// <summary>
	/// Kept so the connection event handlers can decide whether to trace; it is set only by the
	/// connection-string constructor, after any "loglevel" key has been applied.
	/// </summary>
	private LogLevel Loglevel;
	/// <summary>
	/// Holds the single connection task shared by every StartAsync caller; it is never reset, so a
	/// failed start is rethrown to later callers too.
	/// </summary>
	private Task StartTask;

	/// <summary>
	/// Reports false instead of throwing when no client exists.
	/// </summary>
	public override bool IsConnected => Client?.IsOpen ?? false;
	public string LastConnectionErrorMessage => Client?.LastConnectionErrorMessage;

	/// <summary>
	/// Passes the client's thread-safe list through, so hosts added here are seen by the connection
	/// itself.
	/// </summary>
	public ListTS<(string host, int port)> ExtraHosts => Client?.ExtraHosts;

	#endregion

	#region [ Cache fields  ]

	// Message routing keys caches
	static DictionaryTS<(ulong id, string), string> cache_RoutingKeyWithId_ArgCount1 = new(true);
	/// <summary>
	/// These caches are static, so every Fiber instance in the process shares the same computed
	/// keys; the keyed variants include the deployment version in their tuple so the same words
	/// under different versions do not collide.
	/// </summary>
	static DictionaryTS<string, string> cache_RoutingKey_ArgCount1 = new(true);

	static DictionaryTS<(ulong id, string, string), string> cache_RoutingKeywithId_ArgCount2 = new(true);
	static DictionaryTS<(string, string), string> cache_RoutingKey_ArgCount2 = new(true);

	static DictionaryTS<(ulong id, string, string, string), string> cache_RoutingKeywithId_ArgCount3 = new(true);
	static DictionaryTS<(string, string, string), string> cache_RoutingKey_ArgCount3 = new(true);

	static DictionaryTS<(string, string, string, string), string> cache_RoutingKey_ArgCount4 = new(true);

	#endregion

	#region [ Producers && Consumers ]

	/// <summary>
	/// One Producer per exchange name, created on first use by GetClient.
	/// </summary>
	readonly DictionaryTS<string, Producer> producers = new(true);
	/// <summary>
	/// Maps queue names to the user-facing consumers returned by RegisterConsumer and
	/// GetExistingConsumer.
	/// </summary>
	readonly DictionaryTS<string, QueueConsumer> consumers = new(true);
	/// <summary>
	/// Lets OnRX go from the low-level consumer that received a message back to the user's
	/// QueueConsumer and its callback.
	/// </summary>
	readonly DictionaryTS<BasicQueueConsumer, QueueConsumer> consumerLookup = new(true);

	/// <summary>
	/// In the code shown, this is used only by GetClient to keep two threads from creating a
	/// Producer for the same exchange.
	/// </summary>
	readonly object locker = new();

	#endregion

	/// <summary>
	/// Explicit arguments win over connection-string keys; a null or whitespace argument falls back
	/// to the key, and required values that stay missing raise ArgumentNullException.
	/// </summary>
	public Fiber(
		string qSpaceName,
		long? qSpaceId,
		IEnumerable<Type> FiberProtocol,
		string EntityID,
		string EntityType,
		string ConnectionString,
		string AuthKeyId,
		string AuthKey,
		string ServerPublicKey,
		string ServerPublicKeySalt,
		LogLevel loglevel = LogLevel.Debug,
		bool? IsP2PEnabled = null,
		long QuantumSpaceFence = 0,
		string ServiceName = null,
		bool IsPersistentChannel = true
	) : base(
		qSpaceName,
		qSpaceId ?? 0,
		EntityID,
		EntityType,
		ConnectionString,
		AuthKeyId,
		AuthKey
	)
	{
		// A null connection string throws here, so this constructor cannot be used without one
		// even when all other arguments are given; the string is split on ';' into pairs separated
		// by '='.
		var ci =
			(ConnectionString == null
				? null
				: ConnectionString.BreakToSimpleKeyValuePairDictionary(';', '='))
			?? throw new ArgumentNullException(nameof(ConnectionString));

		// The base constructor already received the name and id; they are assigned again here so
		// the connection-string fallbacks take effect.
		QuantumSpace =
			qSpaceName?.TrimOrNull()
			?? ci.TryGetOrDefault("qspace")?.TrimOrNull()
			?? throw new ArgumentNullException("qSpace");

		// The explicit id wins; otherwise "qSpaceId" is parsed as a 64-bit number, and if neither
		// is present the constructor throws.
		QuantumSpaceId =
			qSpaceId
			?? ci.TryGetOrDefault("qSpaceId")?.ParseToInt64()
			?? throw new ArgumentNullException(nameof(qSpaceId));

		Hostname =
			ci.TryGetOrDefault("host")?.TrimOrNull()
			?? throw new ArgumentNullException("Host");

		// Port stays a string because it is handed to ClientConnection as text; the product
		// default is used when the key is absent.
		Port =
			ci.TryGetOrDefault("port")?.TrimOrNull()
			?? (
				API.Internal.Constants.ProductPort_Kaleidoscope
			).ToString();

		// Entity id, type and auth values are optional here: when both the argument and the key
		// are missing they simply stay null.
		EntityId =
			EntityID?.TrimOrNull()
			?? ci.TryGetOrDefault("clientname")?.TrimOrNull()
			;
		base.EntityType =
			EntityType?.TrimOrNull()
			?? ci.TryGetOrDefault("clienttype")?.TrimOrNull()
			;
		this.AuthKeyId =
			AuthKeyId?.TrimOrNull()
			?? ci.TryGetOrDefault("authkeyid")?.TrimOrNull()
			;
		this.AuthKey =
			AuthKey?.TrimOrNull()
			?? ci.TryGetOrDefault("authkey")?.TrimOrNull()
			;

		Transport =
			ci.TryGetOrDefault("transport")?.TrimOrNull()
			?? "sockets"
			;

		// A malformed "p2pport_from" value falls back to the product default rather than failing
		// the constructor; "p2pport_to" follows the same rule.
		P2PPortRange_Start =
			ci.TryGetOrDefault("p2pport_from")?.TrimOrNull().ParseToInt32(API.Internal.Constants.ProductPort_Kaleidoscope_P2P_From)
				?? API.Internal.Constants.ProductPort_Kaleidoscope_P2P_From
			;

		P2PPortRange_End =
			ci.TryGetOrDefault("p2pport_to")?.TrimOrNull().ParseToInt32(API.Internal.Constants.ProductPort_Kaleidoscope_P2P_To)
				?? API.Internal.Constants.ProductPort_Kaleidoscope_P2P_To
			;

		ServerPublicKey =
			ServerPublicKey?.TrimOrNull()
			?? ci.TryGetOrDefault("authoritypublickey")?.TrimOrNull()
			;

		ServerPublicKeySalt =
			ServerPublicKeySalt?.TrimOrNull()
			?? ci.TryGetOrDefault("authoritypublickeysalt")?.TrimOrNull()
			;

		//

		if (ci.ContainsKey("loglevel"))
			System.Enum.TryParse(ci["loglevel"].TrimOrNull() ?? "debug", out loglevel);

		// A "loglevel" key in the connection string overrides the loglevel argument when present,
		// since the parse above writes straight into the parameter.
		Loglevel = loglevel;

		// A single "p2pport" key pins both ends of the range to one port, overriding
		// "p2pport_from" and "p2pport_to".
		if (ci.ContainsKey("p2pport"))
			P2PPortRange_Start = P2PPortRange_End = ci.TryGetOrDefault("p2pport")?.TrimOrNull().ParseToInt32(API.Internal.Constants.ProductPort_Kaleidoscope_P2P_From) ?? API.Internal.Constants.ProductPort_Kaleidoscope_P2P_From;

		// P2P defaults: an explicit "true" or "false" key wins; otherwise it is off for
		// Kaleidoscope entities and on for every other entity type.
		string p2p = ci.TryGetOrDefault("p2p")?.TrimOrNull()?.ToLowerInvariant();
		if (!string.IsNullOrWhiteSpace(p2p) && (p2p == "true" || p2p == "false"))
			base.IsP2PEnabled = p2p == "true";
		else if (base.EntityType == EntityNames.Kaleidoscope)
			base.IsP2PEnabled = false;
		else
			base.IsP2PEnabled = true;

		// The checks below can only turn P2P off: a zero port bound disables it, and so does an
		// explicit false argument, whereas a true argument never enables it.
		if (P2PPortRange_Start == 0 || P2PPortRange_End == 0)
			base.IsP2PEnabled = false;
		if (IsP2PEnabled.HasValue && !IsP2PEnabled.Value)
			base.IsP2PEnabled = false;

		if (loglevel <= LogLevel.Information)
			DebugEx.TraceLog("[FiberMQ] Connecting to '" + Hostname + "' ...");

		if (Hostname?.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)?.Contains("auto") == true)
		{
			this.DiscoveryService = new DiscoveryService(ServerPublicKey: null, Salt: null, EntityType: base.EntityType, EntityId: EntityId, UseCloudServices: false)
			{
				QueryFilter_EntityType = Welbelio.Glow.API.Internal.EntityNames.Kaleidoscope,
			};
		}

		// Transport names are matched case-insensitively, and any unrecognised name falls back to
		// sockets.
		var transport = Transport?.ToLowerInvariant() switch
		{
			"sockets" => Welbelio.Glow.Kaleidoscope.Client.Transports.Sockets,
			"namedpipes" => Welbelio.Glow.Kaleidoscope.Client.Transports.NamedPipes,
			_ => Welbelio.Glow.Kaleidoscope.Client.Transports.Sockets,
		};

		// The two nulls sit in the constructor slots between the entity type and the server public
		// key.
		Client = new ClientConnection(
			QuantumSpace,
			QuantumSpaceId,
			FiberProtocol,
			Hostname,
			Port,
			EntityId,
			base.EntityType,
			null,
			null,

			ServerPublicKey,

			this.AuthKeyId,
			this.AuthKey,
			DiscoveryService,
			transport,
			base.IsP2PEnabled,

			QuantumSpaceFence,
			ServiceName,
			IsPersistentChannel
		);

		// Must follow construction because the log level is not a constructor argument.
		Client.LogLevel = loglevel;

		// Both handlers are removed again in _OnDisposed.
		Client.OnConnectionOpenEvent += Client_OnConnectionOpenEvent;
		Client.OnConnectionCloseEvent += Client_OnConnectionCloseEvent;

		// The P2P mesh may be absent, so the resolved port range is only pushed to it when it
		// exists.
		if (Client.P2PMesh != null)
		{
			Client.P2PMesh.P2P_PortRange_Start = P2PPortRange_Start;
			Client.P2PMesh.P2P_PortRange_End = P2PPortRange_End;
		}

		// The server key is handed to discovery only when it passes the public-key validity check;
		// otherwise discovery keeps the null key it was created with.
		if (this.DiscoveryService != null)
			if (ServerPublicKey != null && Welbelio.Cryptography.Asymmetric.Common.IsValidPublicKey(ServerPublicKey))
				this.DiscoveryService.SetServerPublicKey(ServerPublicKey, ServerPublicKeySalt);
	}

	/// <summary>
	/// Builds a fiber on top of an already established tunnel connection: no connection string is
	/// parsed, and no P2P, discovery, port or log-level settings are applied.
	/// </summary>
	public Fiber(
		string qSpaceName, long qSpaceId,
		IEnumerable<Type> FiberProtocol,
		string EntityId,
		string EntityType,
		Connection TunnelConnection
	)
		:
		base(
			qSpaceName,
			qSpaceId,
			EntityId,
			EntityType,
			null,
			null,
			null
		)
	{
		Client =
			new ClientConnection(
				QuantumSpace,
				qSpaceId,
				FiberProtocol,
				TunnelConnection,
				EntityId,
				EntityType
			);

		Client.OnConnectionOpenEvent += Client_OnConnectionOpenEvent;
		Client.OnConnectionCloseEvent += Client_OnConnectionCloseEvent;
	}

	/// <summary>
	/// Safe to call many times or concurrently: all callers await the same connection task.
	/// </summary>
	public override async Task StartAsync()
	{
		// Yielding first makes the caller's call return before any locking or connecting work
		// runs.
		await Task.Yield();
		// The lock makes the null check and the assignment one step, so two racing callers cannot
		// start two connection attempts.
		lock (this)
		{
			if (StartTask == null)
				StartTask = _doStartAsync();
		}

		await StartTask;
	}

	/// <summary>
	/// Does nothing when the client is already open, for example after a reconnect.
	/// </summary>
	private async Task _doStartAsync()
	{
		await Task.Yield();
		if (Client != null && !Client.IsOpen)
			await Client.StartConnection();
	}


	/// <summary>
	/// Returns null once the fiber is disposed; callers turn that into an exception or a null
	/// result.
	/// </summary>
	Producer GetClient(string ExchangeName)
	{
		if (IsDisposed)
			return null;

		// The unlocked read serves the common case; the second read inside the lock prevents two
		// threads from each adding a Producer for the same exchange.
		var c = producers.TryGetOrDefault(ExchangeName, null);
		if (c == null)
		{
			lock (locker)
			{
				c = producers.TryGetOrDefault(ExchangeName);
				if (c == null)
					producers.Add(ExchangeName, c = new Producer(Client, ExchangeName));
			}
		}

		return c;
	}

	/// <summary>
	/// Fire-and-forget send. It returns false when SetupMessage rejects the message, and otherwise
	/// the producer's success flag.
	/// </summary>
	public override async ValueTask<bool> SendMessage(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		TimespanEx? Timeout = null,
		ushort ConsumerSelectionKey = 0,
		bool EarlyExit = false,

		bool enableP2PForRoutingKey = false,

		MessagePriority priority = MessagePriority.NormalPriority
	)
	{
		//
		if (IsDisposed)
			throw new ObjectDisposedException("Fiber");
		if (Message == null)
			throw new ArgumentException(nameof(Message));

		// SetupMessage may replace the message through the reference, so the packed message is the
		// one it returns.
		if (!SetupMessage(ref Message))
			return false;

		var ProducerClient = GetClient(ExchangeName);
		if (ProducerClient == null)
			throw new Exception("Could not get fiber client (producer)");


		// Packing yields the bytes plus the message type and serializer id, which travel with the
		// payload so the receiver can unpack it.
		var msg = PackMessage(Message, out var msgType, out var serializer);
		var n = await ProducerClient.SendMessageAsync(
			msg,
			msgType,
			RoutingKey,
			Timeout,
			serializer,
			ConsumerSelectionKey,
			EarlyExit,

			enableP2PForRoutingKey,
			priority
		)
		.ConfigureAwait(false);

		return n.IsSuccess;
	}

	/// <summary>
	/// Forwards to the full overload with no progress callback.
	/// </summary>
	public override ValueTask<FiberMsg> CallAsync(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		CancellationToken cancellationToken,

		TimespanEx? Timeout = null,

		int DeliveryRetries = 0,
		TimespanEx? DeliveryRetryTimeout = null,
		uint PreferredConsumer = 0,
		string AcceptOnlyFromEntityType = null,
		AsyncRef<uint> ResponseProducerId = null,
		AsyncRef<string> ResponseProducerEntityId = null,
		bool EarlyExit = false,

		bool enableP2PForRoutingKey = false,
		bool doNotUseP2P = false,

		MessagePriority priority = MessagePriority.NormalPriority
	)
	=> CallAsync(
		ExchangeName,
		RoutingKey,
		Message,
		cancellationToken,

		Timeout,

		DeliveryRetries,
		DeliveryRetryTimeout,
		PreferredConsumer,
		AcceptOnlyFromEntityType,
		ResponseProducerId,
		ResponseProducerEntityId,
		EarlyExit,
		null,

		enableP2PForRoutingKey,
		doNotUseP2P,

		priority
	);


	/// <summary>
	/// Request-response over the exchange. Failures are reported as distinct exceptions: no
	/// delivery, no response within the timeout, or a response without its message envelope.
	/// </summary>
	public async ValueTask<FiberMsg> CallAsync(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		CancellationToken cancellationToken,

		TimespanEx? Timeout = null,

		int DeliveryRetries = 0,
		TimespanEx? DeliveryRetryTimeout = null,
		uint PreferredConsumer = 0,
		string AcceptOnlyFromEntityType = null,
		AsyncRef<uint> ResponseProducerId = null,
		AsyncRef<string> ResponseProducerEntityId = null,
		bool EarlyExit = false,

		OnProgressReportDelegate progressReport = null,

		bool enableP2PForRoutingKey = false,
		bool doNotUseP2P = false,

		MessagePriority priority = MessagePriority.NormalPriority
	)
	{
		//
		if (IsDisposed)
			throw new ObjectDisposedException("Fiber");
		if (Message == null)
			throw new ArgumentException(nameof(Message));

		if (!SetupMessage(ref Message))
			return null;

		var ProducerClient = GetClient(ExchangeName);
		if (ProducerClient == null)
			throw new Exception("Could not get a fiber client");

		//
		var msg = PackMessage(Message, out Type msgType, out byte serializer);

		var x = await ProducerClient.CallAsync<Producer.RPCResponseInfo>(
			msg,
			msgType,
			RoutingKey,
			cancellationToken,
			Timeout,
			serializer,
			DeliveryRetries,
			DeliveryRetryTimeout,
			PreferredConsumer,
			EarlyExit,
			progressReport,
			enableP2PForRoutingKey,
			doNotUseP2P,
			priority
		)
		.ConfigureAwait(false);

		if (x == null)
			throw new DeliveryFailedException();

		// A response with no body or no type is treated as a timeout.
		if (x.Response == null || x.ResponseType == null)
			throw new RPCTimeoutException();

		try
		{
			var m = x.Msg;
			if (m == null)
				throw new DeliveryFailed2Exception();

			// The producer identity outputs are filled before the entity-type checks, so a caller
			// may see them set even when the call then throws InvalidPeerException.
			ResponseProducerEntityId?.SetValue(x?.Msg?.ProducerEntityId);

			ResponseProducerId?.SetValue(x?.Msg?.ProducerClientId.Value ?? 0);

			// The returned message is unpacked into a new object, so it stays valid after the
			// response info is recycled in the finally block.
			var n = UnPackMessage(x.Response, x.ResponseType, x.Serializer) as FiberMsg;

			// error entity type in fiber msg
			if (!CheckEntityType(ref m))
				throw new InvalidPeerException("Unknown entity type detected in fiber msg");

			// AcceptOnlyFromEntityType is compared after CheckEntityType has swapped in the
			// canonical name for the sender type.
			if (AcceptOnlyFromEntityType != null && m.ProducerEntityType != AcceptOnlyFromEntityType)
				throw new InvalidPeerException("AcceptOnlyFromEntityType violated (received:" + m.ProducerEntityType + ")");

			// Copies the sender's identity from the envelope onto the message so handlers can read
			// who answered.
			n.SetEntityId(m.ProducerEntityId);
			n.SetEntityType(EntityNames.GetInternedEntityType(m.ProducerEntityType));
			n.SetQuantumSpaceFence(m.ProducerQuantumSpaceFence);
			n.SetServiceName(m.ProducerServiceName);

			return n;

		}
		finally
		{
			// Recycling returns the response info for reuse; nothing may read x after this.
			ProducerClient.RecycleRPCResponseInfo(ref x);
		}
	}

	/// <summary>
	/// Unlike CallAsync, every failure here yields null or a dropped response instead of an
	/// exception.
	/// </summary>
	public override async ValueTask<IEnumerable<TResp>> BroadcastCallAsync<TResp>(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		CancellationToken cancellationToken,
		TimespanEx? Timeout = null,
		string AcceptOnlyFromEntityType = null,
		bool EarlyExit = false,

		bool enableP2PForRoutingKey = false
	)
	{
		//
		if (
			IsDisposed
			|| Message == null
			|| !SetupMessage(ref Message)
		)
			return null;

		//
		var client = GetClient(ExchangeName);
		if (client == null)
			return null;

		//
		var msg = PackMessage(Message, out Type msgType, out byte serializer);
		// The 1024 argument is passed to the producer as given.
		var responses = 
			await client
				.BroadcastCallAsync<Producer.RPCResponseInfo>(
					msg,
					msgType,
					RoutingKey,
					cancellationToken,
					Timeout,
					serializer,
					EarlyExit,
					1024,
					enableP2PForRoutingKey
				)
		;

		if (responses == null)
			return null;

		// Each response is checked on its own: a missing envelope, an unknown or rejected sender
		// type, a payload that is not TResp, or any exception drops only that response.
		return
			responses.Select(rsp =>
			{
				try
				{
					var m = rsp.Msg;
					if (m == null)
						return null;

					var n = UnPackMessage(rsp.Response, rsp.ResponseType, rsp.Serializer) as FiberMsg;

					// error entity type in fiber msg
					if (!CheckEntityType(ref m))
						return null;

					if (AcceptOnlyFromEntityType != null && m.ProducerEntityType != AcceptOnlyFromEntityType)
						return null;

					n.SetEntityId(m.ProducerEntityId);
					n.SetEntityType(EntityNames.GetInternedEntityType(m.ProducerEntityType));
					n.SetQuantumSpaceFence(m.ProducerQuantumSpaceFence);
					n.SetServiceName(m.ProducerServiceName);

					return n as TResp;
				}
				catch
				{
					return null;
				}
			})
			.WhereNotNull()
			.ToList()
		;

	}

	/// <summary>
	/// Looks up a consumer by the queue name given at registration; a null name, disposal or any
	/// exception yields null.
	/// </summary>
	public override QueueConsumer GetExistingConsumer(string QueueName)
	{
		try
		{
			if (IsDisposed)
				return null;

			if (QueueName == null)
				return null;

			return consumers.TryGetOrDefault(QueueName);
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex);
			return null;
		}
	}

	/// <summary>
	/// Every invalid input, a missing client or any exception makes this return null instead of
	/// throwing, including an unmapped queue type.
	/// </summary>
	public override QueueConsumer RegisterConsumer(
		string ExchangeName, string QueueName, string[] RoutingKeys,
		bool IsShared, Welbelio.Glow.SDK.Fiber.QueueTypes QueueType,
		QueueRxAsyncDelegate Callback)
	{
		try
		{
			{
				if (IsDisposed)
					return null;
				if (ExchangeName == null)
					return null;

				if (QueueName == null)
					return null;

				if (RoutingKeys == null || RoutingKeys.Length == 0)
					return null;

				if (Callback == null)
					return null;

				var c = Client;
				if (c == null)
					return null;

				// The shared flag is passed inverted, and every message is routed to this fiber's
				// OnRX rather than straight to the user callback.
				var kalei_consumer = new BasicQueueConsumer(
					c, ExchangeName, QueueName, RoutingKeys,
					OnRX,
					!IsShared,
					false,
					null,
					ToKaleidoscopeQueueType(QueueType));

				var userConsumer = new QueueConsumer(this)
				{
					AsyncQueueConsumer = kalei_consumer,
					callback = Callback,
				};

				// The consumer is stored under two keys: by queue name for GetExistingConsumer and
				// by its low-level consumer for OnRX.
				consumers.Add(QueueName, userConsumer);
				consumerLookup.Add(kalei_consumer, userConsumer);

				return userConsumer;
			}
		}
		catch (Exception ex) { DebugEx.Assert(ex); return null; }
	}

	/// <summary>
	/// Turns one received queue message into a delivery decision: Drop, Requeue, or a packed reply
	/// for the sender.
	/// </summary>
	private async ValueTask<RxHandlerResult> OnRX(BasicQueueConsumer kalei_consumer, QueueMsg queueMsg, Type payloadgType, CancellationToken cancellationToken, Welbelio.Glow.Kaleidoscope.Client.IHandlerContext ctx)
	{
		// A consumer that is missing from the lookup, for example after disposal has cleared it,
		// causes the message to be dropped.
		var queueConsumer = consumerLookup?.TryGetOrDefault(kalei_consumer);
		if (queueConsumer == null)
			return RxHandlerResult.Drop;

		var handler = queueConsumer.callback;
		if (handler == null)
			return RxHandlerResult.Drop;

		// A declared payload type must derive from FiberMsg; a missing type falls back to FiberMsg
		// itself.
		if (payloadgType != null && !typeof(FiberMsg).IsAssignableFrom(payloadgType))
			return RxHandlerResult.Drop;

		payloadgType ??= typeof(FiberMsg);

		var _msg = UnPackMessage(queueMsg.Payload, payloadgType, queueMsg.Serializer) as FiberMsg;
		if (_msg == null)
			return RxHandlerResult.Drop;

		// error entity type in fiber msg
		if (
			string.IsNullOrWhiteSpace(queueMsg.ProducerEntityType)
			|| string.IsNullOrWhiteSpace(queueMsg.ProducerEntityId)
		)
		{
			DebugEx.Assert("Unknown entity info in fiber msg");
			return RxHandlerResult.Drop;
		}

		if (
			!CheckEntityType(ref queueMsg)
		)
		{
			DebugEx.Assert("Unknown entity type detected in fiber msg");
			return RxHandlerResult.Drop;
		}

		_msg.SetEntityId(queueMsg.ProducerEntityId);
		_msg.SetEntityType(EntityNames.GetInternedEntityType(queueMsg.ProducerEntityType));
		_msg.SetQuantumSpaceFence(queueMsg.ProducerQuantumSpaceFence);
		_msg.SetServiceName(queueMsg.ProducerServiceName);

		// Callbacks always get a context object, the shared empty one when the transport supplied
		// none.
		var ctx_adapt = ctx == null
			? HandlerContextAdaptation.Empty
			: new HandlerContextAdaptation(ctx);
		var rspMsg = await handler(this, _msg, cancellationToken, ctx_adapt).ConfigureAwait(false);
		// A null reply or FiberMsgReject drops the message, FiberMsgRequeue asks for redelivery,
		// and any other reply is packed and sent back to the producing entity.
		if (rspMsg == null || rspMsg is FiberMsgReject)
			return RxHandlerResult.Drop;

		if (rspMsg is FiberMsgRequeue)
			return RxHandlerResult.Requeue;

		byte[] rspMsgData = PackMessage(rspMsg, out var rspMsgType, out var rspMsgSerializer);

		return new RxHandlerResult(rspMsgData, rspMsgType, rspMsgSerializer, queueMsg.ProducerEntityId);
	}


	#region [ helpers ]

	/// <summary>
	/// Replaces the characters the key builders use as separators, so an argument cannot add its
	/// own separator: "a.b:c" becomes "a::b__colon__c", because the colon is replaced before the
	/// dot turns into "::". A null argument becomes "[null]".
	/// </summary>
	string escapeRoutingKeyArgument(string arg)
	{
		if (arg == null)
			return "[null]";

		if (arg.Contains(':'))
			arg = arg.Replace(":", "__colon__");

		if (arg.Contains('>'))
			arg = arg.Replace(">", "__DS__");

		if (arg.Contains('|'))
			arg = arg.Replace("|", "__DSP__");
		
		if (arg.Contains('.'))
			arg = arg.Replace(".", "::"); 
		
		return arg;
	}

	/// <summary>
	/// For example 3 gives "#3:", so buildWithId(3, "orders.new") gives "#3:orders.new".
	/// </summary>
	private string buildId(ulong v)
	=> "#" + v.ToString() + ":";

	private string buildWithId(ulong v, string key)
	=> key == null
		? null
		: buildId(v) + key
	;

	#endregion

	#region [ build cached routing keys if required ]

	/// <summary>
	/// Deployment-version overloads build the plain key, then prefix it: ("Orders", version 3)
	/// gives "#3:orders", which is cached under the pair (3, "Orders").
	/// </summary>
	public override string BuildRoutingKey(ulong DeploymentVersion, string arg1, bool cacheIt = true)
	{
		if (!cacheIt)
			return buildWithId(DeploymentVersion, BuildRoutingKey(arg1, cacheIt));

		var q = (DeploymentVersion, arg1);

		if (cache_RoutingKeyWithId_ArgCount1.TryGetValue(q, out var n))
			return n;

		n = buildWithId(DeploymentVersion, BuildRoutingKey(arg1, cacheIt));
		cache_RoutingKeyWithId_ArgCount1[q] = n = n.ToLowerInvariant();
		return n;
	}

	/// <summary>
	/// Cached results are stored lowercased and keyed by the raw argument, so "Orders" and "orders"
	/// occupy two entries with the same value.
	/// </summary>
	public override string BuildRoutingKey(string arg1, bool cacheIt = true)
	{
		if (!cacheIt)
			return escapeRoutingKeyArgument(arg1);
		
		if (cache_RoutingKey_ArgCount1.TryGetValue(arg1, out var n))
			return n;

		n = escapeRoutingKeyArgument(arg1);
		cache_RoutingKey_ArgCount1[arg1] = n = n.ToLowerInvariant();
		return n;
	}

	public override string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, bool cacheIt = true)
	{
		if (!cacheIt)
			return buildWithId(DeploymentVersion, BuildRoutingKey(arg1, arg2, cacheIt));

		var q = (DeploymentVersion, arg1, arg2);

		if (cache_RoutingKeywithId_ArgCount2.TryGetValue(q, out var n))
			return n;

		n = buildWithId(DeploymentVersion, BuildRoutingKey(arg1, arg2, cacheIt));
		cache_RoutingKeywithId_ArgCount2[q] = n = n.ToLowerInvariant();
		return n;
	}

	/// <summary>
	/// Arguments are escaped one by one and joined with '.', for example ("Orders", "eu.west")
	/// gives "orders.eu::west".
	/// </summary>
	public override string BuildRoutingKey(string arg1, string arg2, bool cacheIt = true)
	{
		if (!cacheIt)
			return escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2);
		
		var q = (arg1, arg2);

		if (cache_RoutingKey_ArgCount2.TryGetValue(q, out var n))
			return n;

		n = escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2);
		cache_RoutingKey_ArgCount2[q] = n = n.ToLowerInvariant();
		return n;
	}

	public override string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, string arg3, bool cacheIt = true)
	{
		if (!cacheIt)
			return buildWithId(DeploymentVersion, BuildRoutingKey(arg1, arg2, arg3, cacheIt));

		var q = (DeploymentVersion, arg1, arg2, arg3);

		if (cache_RoutingKeywithId_ArgCount3.TryGetValue(q, out var n))
			return n;

		n = buildWithId(DeploymentVersion, BuildRoutingKey(arg1, arg2, arg3, cacheIt));
		cache_RoutingKeywithId_ArgCount3[q] = n = n.ToLowerInvariant();
		return n;
	}

	public override string BuildRoutingKey(string arg1, string arg2, string arg3, bool cacheIt = true)
	{
		if (!cacheIt)
			return escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2) + "." + escapeRoutingKeyArgument(arg3);

		var q = (arg1, arg2, arg3);

		if (cache_RoutingKey_ArgCount3.TryGetValue(q, out var n))
			return n;

		n = escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2) + "." + escapeRoutingKeyArgument(arg3);
		cache_RoutingKey_ArgCount3[q] = n = n.ToLowerInvariant();
		return n;
	}

	/// <summary>
	/// This overload keeps no cache of its own; only the inner four-argument key is cached, when
	/// cacheIt is set.
	/// </summary>
	public override string BuildRoutingKey(ulong DeploymentVersion, string arg1, string arg2, string arg3, string arg4, bool cacheIt = true)
	{
		return buildWithId(DeploymentVersion, BuildRoutingKey(arg1, arg2, arg3, arg4, cacheIt));
	}

	public override string BuildRoutingKey(string arg1, string arg2, string arg3, string arg4, bool cacheIt = true)
	{
		if (!cacheIt)
			return escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2) + "." + escapeRoutingKeyArgument(arg3) + "." + escapeRoutingKeyArgument(arg4);

		var q = (arg1, arg2, arg3, arg4);

		if (cache_RoutingKey_ArgCount4.TryGetValue(q, out var n))
			return n;

		n = escapeRoutingKeyArgument(arg1) + "." + escapeRoutingKeyArgument(arg2) + "." + escapeRoutingKeyArgument(arg3) + "." + escapeRoutingKeyArgument(arg4);
		cache_RoutingKey_ArgCount4[q] = n = n.ToLowerInvariant();
		return n;
	}

	public override string BuildRoutingKey(ulong DeploymentVersion, params string[] args) => buildWithId(DeploymentVersion, BuildRoutingKey(args));

	/// <summary>
	/// Any number of arguments; cacheIt does not apply here and nothing is cached.
	/// </summary>
	public override string BuildRoutingKey(params string[] args)
	{
		if (args == null)
			return null;

		var L = args.Length;
		var L2 = args.Length - 1;

		// The arguments are escaped in place, so the caller's array holds the escaped values
		// afterwards.
		for (var i = 0; i < L; i++)
		{
			var c = args[i];
			if (c == null)
				args[i] = "[null]";
			else
				args[i] = escapeRoutingKeyArgument(c);
		}

		// Uses a pooled ZString builder, released by the using statement, to join with '.' without
		// a trailing separator: ["A", "B"] gives "a.b".
		using var x = ZString.CreateStringBuilder(true);

		for (var i = 0; i < L; i++)
		{
			x.Append(args[i]);

			if (i != L2)
				x.Append('.');
		}

		return x.ToString().ToLowerInvariant();
	}

	/// <summary>
	/// Appends one bracketed tag, for example ("orders", "Region", "eu") gives "orders[region:eu]";
	/// the base key is lowercased too but not escaped.
	/// </summary>
	public string BuildRoutingKeyWithTag(string baseRoutingKey, string key, string value)
	{
		return
		(
			baseRoutingKey
			+ "["
			+ escapeRoutingKeyArgument(key)
			+ ":"
			+ escapeRoutingKeyArgument(value)
			+ "]"
		).ToLowerInvariant();
	}

	/// <summary>
	/// Appends tags after '&gt;' joined by '|', for example ("orders", [("a","1"), ("b","2")])
	/// gives "orders&gt;[a:1]|[b:2]". With a null or empty list the base key is returned unchanged
	/// and not lowercased.
	/// </summary>
	public string BuildDynamicRoutingKeyWithTags(string baseRoutingKey, List<(string, string)> tags)
	{
		if (tags == null || tags.Count == 0)
			return baseRoutingKey;

		var firstArgument = true;
		StringBuilder s = new();
		s.Append(baseRoutingKey);
		s.Append('>');

		foreach (var x in tags)
		{
			var key = escapeRoutingKeyArgument(x.Item1);
			var value = escapeRoutingKeyArgument(x.Item2);

			// Pairs whose escaped key or value is blank are skipped; a null becomes "[null]" and
			// is kept, and if every pair is skipped the result ends with '>'.
			if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(value))
				continue;

			if (!firstArgument) { s.Append('|'); }
			firstArgument = false;
			s.Append('[');
			s.Append(key);
			s.Append(':');
			s.Append(value);
			s.Append(']');
		}

		return s.ToString().ToLowerInvariant();
	}	
	#endregion

	// tunnels
	public async Task<TunnelChannel> OpenBrokerTunnel(
		object UserData,
		AsyncRef<int> ErrorCode = null,
		AsyncRef<string> ErrorMessage = null
	)
	{
		// Returns null rather than waiting when the connection is not open.
		if (Client is not ClientConnection c || !c.IsOpen)
			return null;

		return await c.OpenBrokerTunnel(UserData, ErrorCode, ErrorMessage).ConfigureAwait(false);
	}

	public async Task<TunnelChannel> CreateTunnel(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		CancellationToken cancellationToken,
		TimespanEx? Timeout = null,
		AsyncRef<object> Response = null
	)
	{
		// The tunnel is negotiated with an RPC; the answer must be the OpenTunnelAnswer wrapper
		// produced by AcceptTunnel or RejectTunnel on the receiving side.
		var z = await CallAsync(
			ExchangeName,
			RoutingKey,
			Message,
			cancellationToken,
			Timeout
		).ConfigureAwait(false);

		if (z is not IntrinsicMessages.OpenTunnelAnswer r)
			return null;

		var q = asAnswer<OpenTunnelAnswer>(r.Answer);
		// The peer's user response is reported even when the tunnel is refused, so callers can
		// read why.
		Response?.SetValue(q?.UserResponse);

		// A tunnel opens only when the answer is accepted and carries a valid client id and a
		// non-blank token.
		if (q == null || !q.IsAccepted || !q.ClientId.IsValid() || string.IsNullOrWhiteSpace(q.TunnelToken))
			return null;

		return await Client.OpenTunnel(q, cancellationToken, Timeout).ConfigureAwait(false);
	}

	/// <summary>
	/// Accepts either the inner answer object or the wrapper message, and unwraps the wrapper with
	/// asAnswer.
	/// </summary>
	public async Task<TunnelChannel> CreateTunnel(
		object TunnelID,
		CancellationToken cancellationToken,
		TimespanEx? Timeout = null,
		Action<TunnelChannel> ChannelSetup = null
	)
	{
		if (IsDisposed)
			return null;

		var t =
			TunnelID as OpenTunnelAnswer
			?? asAnswer<OpenTunnelAnswer>(asAnswer<IntrinsicMessages.OpenTunnelAnswer>(TunnelID)?.Answer);
		if (t == null)
			return null;

		return await Client.OpenTunnel(
			t,
			cancellationToken,
			Timeout,
			ChannelSetup
		).ConfigureAwait(false);
	}

	/// <summary>
	/// Wraps the client's refusal in the intrinsic message that CreateTunnel unwraps on the calling
	/// side.
	/// </summary>
	public FiberMsg RejectTunnel(object Response)
	{
		return new IntrinsicMessages.OpenTunnelAnswer()
		{
			Answer = Client.RejectTunnel(Response)
		};
	}

	/// <summary>
	/// Wraps the client's acceptance in the same intrinsic message; NewTunnelHandler is passed to
	/// the client with the response and context.
	/// </summary>
	public FiberMsg AcceptTunnel(
		object Response,
		object Context,
		Func<object, TunnelChannel, Task> NewTunnelHandler,
		TimespanEx? Timeout = null
	)
	{
		return new IntrinsicMessages.OpenTunnelAnswer()
		{
			Answer = Client.AcceptTunnel(Response, Context, NewTunnelHandler, Timeout)
		};
	}

	/// <summary>
	/// An answer carried in an object member (the intrinsic answers' Answer, GetFileResponse.StreamInfo,
	/// a body stream id) arrives unpacked in MessagePack's plain shape (object[] or a map): it is read
	/// again as T. Null when it is not one.
	/// </summary>
	private static T asAnswer<T>(object o) where T : class
	{
		// A null input yields null, and an object that already is a T is returned without the
		// serializer round trip.
		if (o is null or T)
			return o as T;
		try
		{
			var options = Welbelio.Extensions.GeneratedResolvers.Options(false);
			// Serializing the plain shape and deserializing it as T rebuilds the typed object; any
			// mismatch throws and becomes null below.
			return MessagePack.MessagePackSerializer.Deserialize<T>(MessagePack.MessagePackSerializer.Serialize(o, options), options);
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Delegates straight to the client.
	/// </summary>
	public void CloseTunnel(object tunnelId)
	{
		Client.CloseTunnel(tunnelId);
	}


	// streaming

	public override async Task<Stream> CreateStream(
		string ExchangeName,
		string RoutingKey,
		FiberMsg Message,
		StreamingDirection Direction,
		CancellationToken cancellationToken,
		TimespanEx? Timeout = null,
		long? Length = null
	)
	{
		var z = await CallAsync(
			ExchangeName,
			RoutingKey,
			Message,
			cancellationToken,
			Timeout
		);


		// Stream answers arrive in the OpenStreamAnswer wrapper, and the inner
		// answer must be an OpenStreamChannelAnswer.
		if (z is not IntrinsicMessages.OpenStreamAnswer r)
			return null;

		// The stream opens only for an accepted answer with a valid client id and a non-blank
		// stream token; anything else yields null.
		if
		(
			asAnswer<OpenStreamChannelAnswer>(r.Answer) is not
			OpenStreamChannelAnswer q
			|| !q.IsAccepted
			|| !q.ClientId.IsValid()
			|| string.IsNullOrWhiteSpace(q.StreamToken)
		) return null;

		// The direction is converted between the two enums by numeric value, so both must keep
		// matching values.
		return await Client.OpenStream(q, (SPChannel.StreamingDirection)Direction, cancellationToken, Timeout, Length).ConfigureAwait(false);
	}

	/// <summary>
	/// Like the tunnel variant, this takes either the inner OpenStreamChannelAnswer or the
	/// OpenStreamAnswer wrapper.
	/// </summary>
	public override async Task<Stream> CreateStream(
		object streamID,
		StreamingDirection Direction,
		CancellationToken cancellationToken,
		TimespanEx? Timeout = null,
		long? Length = null
	)
	{
		if (IsDisposed)
			return null;

		var s =
			streamID as OpenStreamChannelAnswer
			?? asAnswer<OpenStreamChannelAnswer>(asAnswer<IntrinsicMessages.OpenStreamAnswer>(streamID)?.Answer);
		if (s == null)
			return null;

		return await Client.OpenStream(
			s,
			(SPChannel.StreamingDirection)Direction,
			cancellationToken,
			Timeout,
			Length
		).ConfigureAwait(false);
	}

	/// <summary>
	/// The wrapped answer is what the calling side's CreateStream expects to receive.
	/// </summary>
	public override FiberMsg RejectStream(object Response)
	{
		return new IntrinsicMessages.OpenStreamAnswer()
		{
			Answer = Client.RejectStream(Response)
		};
	}

	/// <summary>
	/// Wraps the client's acceptance in the stream intrinsic message, converting the direction by
	/// numeric value as CreateStream does.
	/// </summary>
	public override FiberMsg AcceptStream(
		object Response,
		StreamingDirection Direction,
		object Context,
		Func<object, Stream, CancellationToken, Task> NewStreamHandler,
		TimespanEx? Timeout = null,
		long? Length = null
	)
	{
		return new IntrinsicMessages.OpenStreamAnswer()
		{
			Answer = Client.AcceptStream(Response, (SPChannel.StreamingDirection)Direction, Context, NewStreamHandler, Timeout, Length)
		};
	}

	/// <summary>
	/// Delegates straight to the client.
	/// </summary>
	public override void CloseStream(object streamId)
	{
		Client.CloseStream(streamId);
	}

	// events
	private void Client_OnConnectionOpenEvent(ClientConnection connection)
	{
		// Traces only at Information level or more verbose, then raises the base
		// connection-established event.
		if (Loglevel <= LogLevel.Information)
			DebugEx.TraceLog("[FiberMQ] Connection to '" + connection.RemoteHosts + "' opened.");

		InvokeEvent_OnConnectionEstablished();
	}
	private void Client_OnConnectionCloseEvent(ClientConnection connection, string Message)
	{
		// Mirrors the open handler and includes the close reason in the trace before raising the
		// base connection-lost event.
		if (Loglevel <= LogLevel.Information)
			DebugEx.TraceLog($"[FiberMQ] Connection to '{connection.RemoteHosts}' closed ({Message}).");

		InvokeEvent_OnConnectionLost();
	}

	/// <summary>
	/// Maps each SDK queue type one-to-one; any other value throws, which RegisterConsumer catches
	/// and turns into null.
	/// </summary>
	private static Welbelio.Glow.Kaleidoscope.Client.QueueTypes ToKaleidoscopeQueueType(Welbelio.Glow.SDK.Fiber.QueueTypes QueueType)
	{
		return QueueType switch
		{
			Welbelio.Glow.SDK.Fiber.QueueTypes.OrderedQueue => Welbelio.Glow.Kaleidoscope.Client.QueueTypes.OrderedQueue,
			Welbelio.Glow.SDK.Fiber.QueueTypes.OrderedBroadcastQueue => Welbelio.Glow.Kaleidoscope.Client.QueueTypes.OrderedBroadcastQueue,
			Welbelio.Glow.SDK.Fiber.QueueTypes.AsyncQueue => Welbelio.Glow.Kaleidoscope.Client.QueueTypes.AsyncQueue,
			Welbelio.Glow.SDK.Fiber.QueueTypes.AsyncBroadcastQueue => Welbelio.Glow.Kaleidoscope.Client.QueueTypes.AsyncBroadcastQueue,
			Welbelio.Glow.SDK.Fiber.QueueTypes.SingleMasterQueue => Welbelio.Glow.Kaleidoscope.Client.QueueTypes.SingleMasterQueue,
			_ => throw new Exception("Unknown queue type"),
		};
	}

	/// <summary>
	/// Builds a snapshot of the client id, connection string, broker endpoints and, when a P2P mesh
	/// exists, peer endpoints.
	/// </summary>
	public override ConnectionInfo GetConnectionInfo(bool ignoreP2PSelfConnections)
	{
		var c = new ConnectionInfo
		{
			ClientId = Client.ClientId.ToString(),
			ConnectionString = ConnectionString,

			Endpoints =
				Client.Kaleidoscopes
					.Values
					.Select(k =>
				{
					var e = new EndpointInfo
					{
						RemoteEndpoint = k.RemoteEndpoint,
						RemoteEntityId = k.KaleidoscopeEntityId,
						RemoteEntityType = EntityNames.Kaleidoscope,
						IsOpen = k.IsOpen,
					};
					// A missing round-trip time is reported as -1.
					e.RTT = k.RTT?.MillisecondsI ?? -1;
					return e;
				})
				.ToList(),

		};

		// Stays null when there is no P2P mesh. With ignoreP2PSelfConnections, peers sharing this
		// fiber's entity id are left out, and a peer with a service name is shown as "id-service",
		// for example "node1-billing".
		c.P2PEndpoints =
			Client.P2PMesh
				?.Peers
				?.Values
				?.Where(k => !ignoreP2PSelfConnections || k.EntityId != this.EntityId)
				?.Select(k => new EndpointInfo
				{
					RemoteEndpoint = k.Connection?.RemoteHost,
					RemoteEntityId = k.ServiceName == null ? k.EntityId : (k.EntityId + "-" + k.ServiceName),
					RemoteEntityType = k.EntityType,
					IsOpen = k.IsOpen,
					RTT = k.RTT.MillisecondsI,
				})
				?.ToList()
		;

		return c;
	}

	/// <summary>
	/// Delegates to the client; Reset is passed through unchanged.
	/// </summary>
	public (ulong totalReceived, ulong totalSent) GetMetrics(bool Reset)
		=> Client.GetMetrics(Reset);

	/// <summary>
	/// Checks the envelope's sender type and writes the canonical name back into the envelope.
	/// </summary>
	static bool CheckEntityType(ref QueueMsg msg)
	{
		var q = msg.ProducerEntityType;
		var r = CheckEntityType(ref q);
		msg.ProducerEntityType = q;

		return r;
	}

	/// <summary>
	/// Accepts only the six known entity names and replaces a match with the shared constant
	/// instance; any other value, null included, returns false.
	/// </summary>
	static bool CheckEntityType(ref string entityType)
	{
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.Firefly)
			entityType = Welbelio.Glow.API.Internal.EntityNames.Firefly;
		else
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.Blaze)
			entityType = Welbelio.Glow.API.Internal.EntityNames.Blaze;
		else
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.Kaleidoscope)
			entityType = Welbelio.Glow.API.Internal.EntityNames.Kaleidoscope;
		else
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.Lighthouse)
			entityType = Welbelio.Glow.API.Internal.EntityNames.Lighthouse;
		else
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.Prism)
			entityType = Welbelio.Glow.API.Internal.EntityNames.Prism;
		else
		if (entityType == Welbelio.Glow.API.Internal.EntityNames.ReactorDebugger)
			entityType = Welbelio.Glow.API.Internal.EntityNames.ReactorDebugger;
		else
			return false;

		return true;
	}

	/// <summary>
	/// Tears down in order: the base first, then the event hooks, consumers, producers and finally
	/// the client.
	/// </summary>
	protected override void _OnDisposed()
	{
		base._OnDisposed();

		try {

			try { Client.OnConnectionOpenEvent -= Client_OnConnectionOpenEvent; }
			catch { }

			try { Client.OnConnectionCloseEvent -= Client_OnConnectionCloseEvent; }
			catch { }

			// Clearing the lookup first makes OnRX drop messages that still arrive for consumers
			// being shut down.
			consumerLookup.Clear();

			// Consumers and producers are each disposed concurrently, with up to 1500 ms per
			// group; a timed-out wait does not stop disposal from continuing.
			consumers.GetAndClear().AsyncConsumption(
				c => c.Value.DisposeAsyncSafe().AsTask(),
				true)
					.Wait(1500);

			producers.GetAndClear().AsyncConsumption(
				c => c.Value.DisposeAsyncSafe().AsTask(),
				true)
					.Wait(1500);

			try
			{
				Client.Dispose();
			}

			catch { }
		}
		catch(Exception ex)
		{
			// Any failure during teardown is reported through the assert helper and not rethrown.
			DebugEx.Assert(ex, "Unhandled exception in fiber.kaleidoscope dispose");
		}
	}
}
