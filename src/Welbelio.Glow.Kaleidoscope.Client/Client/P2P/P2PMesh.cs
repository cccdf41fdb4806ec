/*
 * Keeps this client's direct peer connections: it opens a listening port, asks each open broker
 * connection for its client list, filters peers by entity type and service name, and connects to
 * the rest with broker-issued signatures. Two periodic workers share the Peers dictionary.
 * Discovery runs every 10 seconds and adds, connects and prunes peers, while a selector runs every
 * 2 seconds and lets each peer pick its best connection. Incoming connections go through
 * Negotiator, which verifies the requester's broker signature before attaching the connection to a
 * peer. DisposeAsync stops both workers, unregisters from the listener and disposes every peer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages;
using Welbelio.Glow.Kaleidoscope.Messages;
using GetClients = Welbelio.Glow.Kaleidoscope.Messages.GetClients;
using GetClientP2PInfo = Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope.Client.P2P;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class P2PMesh : IAsyncDisposable
{

	public ClientConnection ClientConnection;
	public readonly ClientUID MyUID;

	public int Port => listener?.Port ?? 0;
	public byte[]? PublicKey => listener?.PublicKey;
	public readonly ConcurrentDictionary<ClientUID, P2PPeer> Peers = [];
	/// <summary>
	/// Maps routing key codes issued by RegisterQueueConsumer to their consumers; 0 is never
	/// issued, so it can mark failure.
	/// </summary>
	internal readonly ConcurrentDictionary<uint, BasicQueueConsumer> P2PRoutingKeyCodes = new(Environment.ProcessorCount.ClampFloor(8), 31);

	private LogLevel LogLevel => ClientConnection.LogLevel;
	public bool IsRunning { get; private set; } = false;
	public bool IsDisposed { get; private set; } = false;

	private P2PSockListener? listener = null;
	private PeriodicWorker? discoveryWorker;
    /// <summary>
    /// When true, discovery ignores any peer whose entity type equals this client's.
    /// </summary>
    public bool IgnoreSameTypePeers = false;
	public int P2P_PortRange_Start = P2PProtocol.FromPort;
	public int P2P_PortRange_End = P2PProtocol.ToPort;

	/// <summary>
	/// Clients rejected by the type rules in discovery. They are skipped without further requests
	/// until RequestP2PPeer removes them.
	/// </summary>
	private readonly HashSetTS<ClientUID> ignoredPeers = new(true);
	/// <summary>
	/// Cleared at the end of every discovery pass.
	/// </summary>
	private readonly HashSetTS<ClientUID> requestedPeers = [];

	private PeriodicWorker? peerConnectionSelectorPeriodicWorker;

	public P2PMesh(ClientConnection Connection)
	{
		ClientConnection = Connection;
		MyUID	= Connection.ClientId;
		discoveryWorker = new(discoveryWorkerHandler, TimespanEx.FromSeconds(10), true);
		peerConnectionSelectorPeriodicWorker = new(peerConnectionSelectorPeriodicWorkerHandler, TimespanEx.FromSeconds(2), true);
	}

	/// <summary>
	/// Returns false both when no port in the range opens and on an exception. Only success sets
	/// listener and IsRunning, and until then Port reads 0 and PublicKey reads null.
	/// </summary>
	public async Task<bool> StartServer()
	{
		try
		{
			var r = await P2PSockListener.GetServer(P2P_PortRange_Start, P2P_PortRange_End, this);
			if (r == null)
			{
				if (LogLevel <= LogLevel.Warning) $"[Kaleidoscope.P2PMesh] Could not open a port in the range of {P2P_PortRange_Start}-{P2P_PortRange_End}".TraceWarning();
				return false;
			}

			listener = r;
			IsRunning = true;
			if (LogLevel <= LogLevel.Trace) $"[Kaleidoscope.P2PMesh] server started at port {Port}".TraceLog();
			return true;
		}
		catch (Exception E)
		{
			if(LogLevel <= LogLevel.Error) E.TraceError("Unhandled exception while starting p2pmesh server");
			return false;
		}
	}

	internal void OnConnectionAccepted(IServer Server, IServerConnection Connection, bool IsNew, P2PPeer peer)
	{
		// A missing or disposed peer is ignored, and a peer owned by another mesh is rejected with
		// an exception.
		if (peer == null || peer.IsDisposed) return;
		if (peer.Mesh != this) throw new("Invalid owner or peer");

		peer.SetupAcceptedIncomingConnection(Connection as Connection);
		if (LogLevel <= LogLevel.Trace) $"[Kaleidoscope.P2PMesh] peer ({peer?.ClientId}, {peer?.EntityId}) accepted.".TraceLog();
	}

	public bool TryGetClient(ClientUID id, out P2PPeer client)
		=> Peers.TryGetValue(id, out client!);

	public P2PPeer? GetClient(ClientUID id)
		=> Peers.TryGetOrDefault(id);

	public bool HasClient(ClientUID id)
		=> Peers.ContainsKey(id);

	public bool HasConnectedClient(ClientUID id)
		=> GetClient(id)?.IsOpen ?? false;

	public bool TryGetConnectedClient(ClientUID id, out P2PPeer client)
	{
		return Peers.TryGetValue(id, out client!) && client.IsOpen;
	}

	/// <summary>
	/// A failure for one peer is asserted and does not stop the loop. Enumerating the concurrent
	/// dictionary tolerates peers being added or removed meanwhile.
	/// </summary>
	async ValueTask peerConnectionSelectorPeriodicWorkerHandler(CancellationToken ct)
	{
		foreach (var (_cuid, peer) in Peers)
		{
			try
			{
				peer.SelectBestConnection();
			}
			catch (Exception E)
			{
				E.Assert($"failed while selecting connection for peer {peer.ClientId}");
			}
		}
	}

	async ValueTask discoveryWorkerHandler(CancellationToken ct)
	{
		try
		{
			if(IsDisposed) return;
			// Collects every client id that any broker reports in this pass; peers missing from it
			// are disposed at the end.
			HashSet<ClientUID> activePeers = [];

			var kaleidoscopes = ClientConnection.Kaleidoscopes.Select(k => k.Value).Where(k => k?.SPCConnection?.IsOpen == true).ToList();
			// With no open broker the pass returns before pruning, so existing peers are kept.
			if (kaleidoscopes == null || kaleidoscopes.Count == 0) return;

			foreach (var broker in kaleidoscopes)
			{
				var mainChannel = broker.SPCConnection?.MainChannel;
				if (mainChannel == null || !mainChannel.IsOpen) continue;

				// Once 30 seconds have passed for this broker, the known hash is cleared so the
				// request does not present the last seen set, and a small random offset is added
				// to the stored timestamp.
				if (TimespanEx.TimeElapsedAndUpdate(ref broker.lastClientSetHashCodeTimestamp, TimespanEx.Seconds_30))
				{
					broker.lastClientSetHashCodeTimestamp += MathTools.GetRandomNumber(0, 5);
					broker.lastClientSetHashCode = 0;
				}

				var rsp = await mainChannel.SendRequestAsync<GetClients.Response>(new GetClients.Request()
				{
					KnownSetHashCode = broker.lastClientSetHashCode
				});

				// On failure or NotModified, the broker's previous list still counts as active, so
				// its peers are not pruned.
				if (rsp is not { IsSuccess: true, NotModified: false })
				{
					activePeers.AddFromSource(broker.Peers);
					continue;
				}

				broker.lastClientSetHashCode = rsp.ClientSetHashCode;
				// The broker's list is replaced; a null client list leaves the broker with no
				// active peers for this pass.
				broker.Peers.Clear();
				if (rsp.Clients == null) continue;
                broker.Peers.AddFromSource(rsp.Clients.Select(p => p.ClientId));
                activePeers.AddFromSource(broker.Peers);

                foreach (var cInfo in rsp.Clients)
				{
					if (!cInfo.IsP2PEnabled || ignoredPeers.Contains(cInfo.ClientId!)) continue;

					// Skips a known peer that already has a connection to this exact IP and port.
					if (Peers.TryGetValue(cInfo.ClientId, out var peer) && peer.HasConnection(cInfo.IP, cInfo.P2PPort)) continue;

					try
					{
						GetClientP2PInfo.Response? rsp2 = await mainChannel.SendRequestAsync<GetClientP2PInfo.Response>(new GetClientP2PInfo.Request() { ClientId = cInfo.ClientId! });
						if (rsp2 == null || !rsp2.IsSuccess || string.IsNullOrWhiteSpace(rsp2.IP) || rsp2.Port == 0)
						{

							if (LogLevel <= LogLevel.Trace) $"[Kaleidoscope.P2PMesh] Rejected client {rsp2?.EntityId} ({rsp2?.IsSuccess}). ip:{rsp2?.IP} port:{rsp2?.Port}".TraceLog();
							// Clearing the hash keeps the next pass from getting NotModified, so
							// this client is asked about again.
							broker.lastClientSetHashCode = 0;
                            continue;
                        }

                        // Type rules. Prism-Prism pairs are ignored, and so are Firefly-Firefly
                        // pairs where neither side has a service name. A Prism paired with a
                        // Firefly that has no service name is ignored in either direction. A
                        // Firefly pair where exactly one side has a service name is ignored only
                        // when the entity ids differ. For example, a local Firefly with service
                        // "x" and a remote Firefly without one is ignored unless both share an
                        // EntityId.
                        if (IgnoreSameTypePeers && rsp2.EntityType == this.ClientConnection.EntityType)
                        {
                            this.ignoredPeers.Add(cInfo.ClientId);
                            continue;
                        }
                        else if (this.ClientConnection.EntityType == "Prism" && rsp2.EntityType == "Prism")
                        {
                            this.ignoredPeers.Add(cInfo.ClientId);
                            continue;
                        }
                        else if (this.ClientConnection.EntityType == "Firefly" && rsp2.EntityType == "Firefly" && this.ClientConnection.ServiceName == null && rsp2.ServiceName == null)
                        {
                            this.ignoredPeers.Add(cInfo.ClientId);
                            continue;
                        }
                        else if ((this.ClientConnection.EntityType == "Prism" && rsp2.EntityType == "Firefly" && rsp2.ServiceName == null) || (this.ClientConnection.EntityType == "Firefly" && rsp2.EntityType == "Prism" && this.ClientConnection.ServiceName == null))
                        {
                            this.ignoredPeers.Add(cInfo.ClientId);
                            continue;
                        }
                        else if (this.ClientConnection.EntityType == "Firefly" && rsp2.EntityType == "Firefly")
                        {
                            if ((this.ClientConnection.ServiceName != null && rsp2.ServiceName == null) || (this.ClientConnection.ServiceName == null && rsp2.ServiceName != null))
                            {
                                if (this.ClientConnection.EntityId != rsp2.EntityId)
                                {
                                    this.ignoredPeers.Add(cInfo.ClientId);
                                    continue;
                                }
                            }
                        }

                        // peer is null when the id was not in Peers. Rechecking under the lock
                        // keeps discovery and Negotiator from both creating a peer for the same
                        // id.
                        if (peer == null)
						{
							lock (Peers) if (!Peers.TryGetValue(cInfo.ClientId, out peer))
							{
								Peers[cInfo.ClientId] = peer = new(this, cInfo.ClientId, rsp2.EntityId, rsp2.EntityType, rsp2.QuantumSpaceFence, rsp2.ServiceName);
							}
						}

						// Stores the broker's signature for the outgoing handshake; the peer lock
						// guards these fields against concurrent readers.
						lock (peer)
						{
							peer.PublicKey						= rsp2.PublicKey;
							peer.OutgoingConnectionRequestSignature			= rsp2.ConnectionRequestSignature;
							peer.OutgoingConnectionRequestSignatureUnixTimestamp	= rsp2.ConnectionRequestSignatureUnixTimestamp;
						}

						// Any exception from the connect, including from its 2-second bound, is
						// asserted below, and the loop moves to the next client.
						await peer.Connect(rsp2.IP, rsp2.Port).TimeoutAfter(TimespanEx.Seconds_2);

						if (LogLevel <= LogLevel.Trace) $"[Kaleidoscope.P2PMesh] New peer ({cInfo.ClientId}, {rsp2.EntityId}) discovered at {rsp2.IP} on port {rsp2.Port}".TraceLog();

						// Pauses 5 to 10 seconds after each attempted connection, so one pass
						// spreads new connections out while holding the discovery worker.
						await Task.Delay(TimeSpan.FromSeconds(MathTools.GetRandomNumber(5, 10)));
					}
					catch (Exception E)
					{
						E.Assert("Unhandled exception caught while connecting new client");
					}
				}
				

			}

            // Removes peers that no broker listed this pass. Remove returning true ensures each
            // peer is disposed once.
            foreach (var (cuid, cb) in Peers)
            {
                if (!activePeers.Contains(cuid) && Peers.Remove(cuid))
                {
                    try
                    {
						await cb.DisposeAsync();
                    }
                    catch (Exception E)
                    {
                        E.Assert("Unhandled exception while removing p2p peer");
                    }
                }
            }
            requestedPeers.Clear();
        }
        catch
		{

		}
	}

	/// <summary>
	/// Tries up to 10,000 random nonzero codes not already in use and returns the first one stored.
	/// Returns 0 only if every try hit 0 or a taken code.
	/// </summary>
	public uint RegisterQueueConsumer(BasicQueueConsumer consumer)
	{
		for (var i = 0; i < 10_000; i++) // max 10_000
		{
			var routingKeyCode = (uint)MathTools.GetRandomNumber();
			if (routingKeyCode == 0) continue;
			if (P2PRoutingKeyCodes.ContainsKey(routingKeyCode)) continue;

			P2PRoutingKeyCodes[routingKeyCode] = consumer;
			return routingKeyCode;
		}
		return 0;
	}

	public void UnRegisterQueueConsumer(uint keycode)
	{
		P2PRoutingKeyCodes.Remove(keycode);
	}

	public (ulong BytesIn, ulong BytesOut) GetMetrics(bool Reset)
	{
		ulong bi = 0, bo = 0;
		foreach (var (cuid, cb) in Peers)
		{
			// links report (sent, received)
			var (boo, bii) = cb.GetMetrics(Reset);
			// Peers report (sent, received), so the pair is swapped into in and out. Reset is
			// passed through to each peer.
			bi += bii; bo += boo;
		}

		return (bi, bo);
	}

	public void RequestP2PPeer(ClientUID peer)
	{
		var changed = false;
		// The non-short-circuit | runs both Add and Remove. If the id was newly requested or was
		// ignored, every broker's hash is cleared so the next discovery pass reconsiders it.
		if (changed | requestedPeers.Add(peer) | ignoredPeers.Remove(peer))
			foreach (var (_, broker) in ClientConnection.Kaleidoscopes)
				broker.lastClientSetHashCode = 0;
	}

	/// <summary>
	/// Checks a broker's signature of the claims "from → this client" (P2PConnectionClaims, signed
	/// with the broker's private key). Without a broker public key there is nothing to check
	/// against, and the connection is allowed.
	/// </summary>
	internal bool VerifyPeerSignature(ClientUID fromClientId, string fromEntityId, string fromEntityType, long fromQuantumSpaceFence, string? fromServiceName, byte[]? signature, long signatureUnixTimestamp)
	{
		var authorityKey = ClientConnection.ServerPublicKey;
		if (string.IsNullOrWhiteSpace(authorityKey)) return true;
		// With a broker key present, a missing signature is rejected.
		if (signature is null) return false;

		// The requester fills the From side and this client the To side, with the requester's
		// timestamp; field values must match what the broker signed.
		var claims = new P2PConnectionClaims()
		{
			QuantumSpaceId = ClientConnection.QuantumSpaceId,
			FromClientId = fromClientId.ToString(),
			FromEntityId = fromEntityId,
			FromEntityType = fromEntityType,
			FromQuantumSpaceFence = fromQuantumSpaceFence,
			FromServiceName = fromServiceName,
			ToClientId = MyUID.ToString(),
			ToEntityId = ClientConnection.EntityId,
			ToEntityType = ClientConnection.EntityType,
			ToQuantumSpaceFence = ClientConnection.QuantumSpaceFence,
			ToServiceName = ClientConnection.ServiceName,
			UnixTimestamp = signatureUnixTimestamp,
		}.GetSerialized();

		// A null serialization counts as a failed check.
		return claims is not null && Welbelio.Cryptography.Asymmetric.Common.VerifyData(authorityKey, claims, signature);
	}

	/// <summary>
	/// Server side of the P2P handshake (the listener found this mesh by the requested target id):
	/// checks the requester's signature, attaches the connection to its peer (created if discovery
	/// has not met it yet) and answers with this client's id and a broker signature for the
	/// requester.
	/// </summary>
	internal async Task Negotiator(Connection Connection, SequentialChannel Channel, Messages.Hello.Request request)
	{
		var version = P2PProtocol.Version.ToString();
		// The failure response is sent before throwing, so the requester learns why the hello was
		// refused.
		if (IsDisposed || !request.ClientId.IsValid())
		{
			await Channel.SendResponseAsync(request, new Messages.Hello.Response() { Version = version, IsSuccess = false, Message = "Invalid request", ClientId = MyUID });
			throw new NegotiationFailedException("Invalid p2p hello");
		}

		if (!VerifyPeerSignature(request.ClientId, request.EntityId, request.EntityType, request.QuantumSpaceFence, request.ServiceName, request.Signature, request.SignatureUnixTimestamp))
		{
			await Channel.SendResponseAsync(request, new Messages.Hello.Response() { Version = version, IsSuccess = false, Message = "Invalid signature", ClientId = MyUID });
			throw new NegotiationFailedException("Invalid p2p connection signature");
		}

		P2PPeer peer;
		// The same locked recheck as in discovery, so only one peer exists per client id.
		lock (Peers) if (!Peers.TryGetValue(request.ClientId, out peer!))
		{
			Peers[request.ClientId] = peer = new(this, request.ClientId, request.EntityId, request.EntityType, request.QuantumSpaceFence, request.ServiceName);
		}

		lock (peer)
		{
			peer.IncommingConnectionRequestSignature = request.Signature;
			peer.IncommingConnectionRequestSignatureUnixTimestamp = request.SignatureUnixTimestamp;
		}

		byte[]? signature = null;
		long signatureUnixTimestamp = 0;
		// Asks the broker for a signature over this client's claims toward the requester. Without
		// a main channel or on failure, a successful response still goes out with a null signature
		// and timestamp 0.
		var mainChannel = ClientConnection.ActiveMainChannel;
		if (mainChannel is not null)
		{
			var sig = await mainChannel.SendRequestAsync<Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response>(
				new Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request() { ToClientId = request.ClientId });
			if (sig is { IsSuccess: true })
			{
				signature = sig.Signature;
				signatureUnixTimestamp = sig.SignatureUnixTimestamp;
			}
		}

		// Tags the connection with its peer before answering.
		Connection.Tag = peer;
		await Channel.SendResponseAsync(request, new Messages.Hello.Response()
		{
			Version = version,
			IsSuccess = true,
			ClientId = MyUID,
			Signature = signature,
			SignatureUnixTimestamp = signatureUnixTimestamp,
		});
	}

	public async ValueTask DisposeAsync()
	{
		// Only the first call gets past the lock; later calls return at once.
		lock (this)
		{
			if (IsDisposed) return;
			IsDisposed = true;
		}

		IsRunning = false;

		// Each shutdown step swallows its own exception so the following steps still run.
		try
		{
			discoveryWorker?.Dispose();
		}
		catch
		{

		}

		try
        {
			peerConnectionSelectorPeriodicWorker?.Dispose();
        }
        catch
        {

        }

		try
		{
			listener!.Unregister(this);
        }
		catch 
		{ 

		}
		
		// Disposes every peer before the dictionaries are cleared.
		await Peers.AsyncConsumption(c => c.Value.DisposeAsyncSafe().AsTask(), true);
		Peers.Clear();
		P2PRoutingKeyCodes.Clear();
	}
}
