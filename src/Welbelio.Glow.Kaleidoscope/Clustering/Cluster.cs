/*
 * Runs this instance's node-to-node cluster: a server accepts links from peers, persistent
 * outgoing clients dial peers, and both feed their connections into one shared Mesh.
 * StartClusterAsync builds the mesh and the server. It then turns each configured cluster entry
 * into clients, by IP or through DNS, and starts background loops that query the discovery service
 * and re-resolve domains. Both negotiators exchange EnterMesh messages before mesh negotiation and
 * reject links that reach this same node, recording those IPs so no client is created for them
 * again. Node connect and disconnect events fan out to the system space and every quantum space,
 * and StopAsync tears everything down.
 */
using System.Net;
using Welbelio.Glow.Base.Discovery;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
using Welbelio.SPChannel;
using EnterMesh = Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Mesh;
using Welbelio.SPChannel.Messages.ChannelManagement;
using Welbelio.SPChannel.Transport.Sockets;

namespace Welbelio.Glow.Kaleidoscope.Clustering;

internal static class Cluster
{
	/// <summary>
	/// Every outgoing client, keyed "ip:port". Check-then-create sequences run under
	/// lock(spClients), so the config loop and the two heartbeat loops cannot create two clients
	/// for the same key.
	/// </summary>
	private static readonly DictionaryTS<string, Welbelio.SPChannel.Transport.Sockets.Client> spClients = new(isOrderedDict: true);
	/// <summary>
	/// Holds only the clients created from discovery results, keyed by the discovery entry's
	/// PublicIP:Port. This lets a client be dropped once its node no longer appears in a query.
	/// </summary>
	private static readonly DictionaryTS<string, Welbelio.SPChannel.Transport.Sockets.Client> discoverySPClients = new(isOrderedDict: true);
	/// <summary>
	/// The server and every client use this single protocol instance. Its type list is the base
	/// protocol types, then the API constants, then the cluster messages.
	/// </summary>
	private static Welbelio.SPChannel.Protocol proto = new("Kaleidoscope Cluster", 0,
		Protocol.Types.Concat(Welbelio.Glow.API.Internal.Kaleidoscope.Constants.Protocol).Concat([
			typeof(GenericResponse),
			typeof(EnterMesh.Request),
			typeof(EnterMesh.Response),
			typeof(OpenQSpaceChannelRequest),
			typeof(ClusterStateSnapshot),
			typeof(NodeSync),
			typeof(ClientConnected),
			typeof(ClientDisconnected),
			typeof(DeclareExchange),
			typeof(DeclareQueue),
			typeof(UnBindQueue),
			typeof(Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue.ConsumerAdd),
			typeof(Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue.ConsumerRemove),
			typeof(Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue.ForwardQueueMessage),
			typeof(Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue.ForwardQueueMsgAck),

			typeof(CreateTunnelOrStream),			
			typeof(Forwarded_QueueMsg),
			typeof(Forwarded_QueueMsgAck),
			typeof(Forwarded_QueueMsgAckBatch),
			typeof(Forwarded_QueueMsgResult),
			typeof(Forwarded_QueueMsgResultBatch),
			typeof(Forwarded_RequestStatusUpdateMsg),
			typeof(Forwarded_RequestCancelationMsg),

			typeof(Forwarded_ActivateTunnelRequest),
			typeof(Forwarded_ActivateStreamRequest),
		]).ToArray());

	/// <summary>
	/// Serves as the default port passed to GetHostAndPort for config entries, and as the port
	/// dialed for every discovered node.
	/// </summary>
	public static int ClusterServerPort;
	private static Server? spServer;
	/// <summary>
	/// Passed to each client as ServerPublicKey.
	/// </summary>
	private static string? PublicKey;
	/// <summary>
	/// Host/port pairs whose host is not an IP literal or did not resolve; DomainMonitorHeartbeat
	/// re-resolves them every 30 seconds.
	/// </summary>
	private static readonly HashSetTS<(string host, int port)> monitorDomains = new(isOrderedDict: true);
	/// <summary>
	/// Remote hosts that negotiation found to be this same node; createSPClient returns null for
	/// these addresses.
	/// </summary>
	private static readonly HashSetTS<string> detectedSelfIPs = new(isOrderedDict: true);

	private static PeriodicWorker? periodicInfoBroadcaster;

	public static bool IsStarted { get; private set; }
	public static KaleidoscopeUID MyNodeId => Kaleidoscope.Registry.KaleidoscopeId;
	
	public static Mesh<ClusterNode, OrdererSyncChannel>? Mesh { get; private set; }

	/// <summary>
	/// Returns true even when the server fails to start, because server errors and per-entry errors
	/// are caught and logged. A second call returns true without doing anything.
	/// </summary>
	public static async Task<bool> StartClusterAsync(string? pubKey, string? privKey, int serverClusterPort)
	{
		if (IsStarted) return true;

		// Set before any work, so a repeated call returns early and the heartbeat loops see the
		// cluster as running.
		IsStarted = true;
		PublicKey = pubKey;

		ClusterServerPort = serverClusterPort;


		// Created before the server and clients because their connection callbacks add connections
		// into it.
		Mesh = new("Kaleidoscope Cluster Mesh", MyNodeId.Value)
		{
			OnRequestReceived = OnMeshRequestReceived,
			OnMessageReceived = OnMeshMessageReceived
		};
		Mesh.OnNodeConnected += OnNodeConnected;
		Mesh.OnNodeDisconnected += OnNodeDisconnected;
		

		// start cluster server =================================
		try
		{
			SecurityModes mode = SecurityModes.RSA_AES;
			spServer = new(serverClusterPort, Protocol: proto, SecurityMode: mode, PrivateKey: privKey);
			spServer.ExchangePublicKeyFingerprintOnly = true;
			spServer.Negotiator = ServerSideNegiator;
		
			// Handlers are attached only when isNew is true, so a reconnect that reuses the same
			// connection object does not stack duplicate handlers.
			spServer.OnConnectionAccepted += (IServer _s, IServerConnection _c, bool isNew) =>
			{
				// Set on every accept, including reconnects.
				_c.MaxMessageSize = Protocol.MaxMessageSize;
				Mesh.AddNodeConnection(_c);
				if (isNew)
				{
					_c.OnDispose+= _ =>
					{
						Mesh.RemoveNodeConnection(_c);
					};
					// A closed link leaves the mesh at once (the server keeps it for a reconnect,
					// which joins it again); until then every request to the node would fail.
					_c.OnConnectionClose += (_, _) => Mesh?.RemoveNodeConnection(_c);
				}
			};

			if (await spServer.StartAsync().ConfigureAwait(false))
				DebugEx.TraceLog($"Cluster server started at port {serverClusterPort}");
			else
				DebugEx.TraceWarning($"Cluster server failed to start at port {serverClusterPort}");
		}
		catch (Exception ex)
		{
			DebugEx.TraceError(ex, "Unhandled exception while staring cluster node server");
		}
		// =======================================================

		bool enableDiscovery = false;
		// Each entry becomes clients, a monitored domain, or the discovery switch; one bad entry
		// is logged and skipped without stopping the rest.
		if (Kaleidoscope.Registry.Configs.ClusterNodes != null && Kaleidoscope.Registry.Configs.ClusterNodes.Count > 0)
		{
			foreach (var entry in Kaleidoscope.Registry.Configs.ClusterNodes)
			{
				if (!string.IsNullOrWhiteSpace(entry)) {
					try
					{
						var _hostPort = Tools.Network.GetHostAndPort(entry, ClusterServerPort);
						if (_hostPort == null)
						{
							DebugEx.TraceError("Could not get host/port from entry "+entry);
							continue;
						}

						var (host, port) = _hostPort.Value;

						// The special host "auto" enables the discovery loop, but only when a
						// public key was given.
						if (host?.ToLowerInvariant() == "auto")
						{
							enableDiscovery = !string.IsNullOrWhiteSpace(pubKey);
							continue;
						}

						if (host == null)
						{
							DebugEx.TraceError("Invalid ip detected in cluster entry "+entry);
							continue;
						}
						if (port == 0)
						{
							DebugEx.TraceError("Invalid port detected in cluster entry "+entry);
							continue;
						}

						// Skips an entry that points at this node's own server, meaning a loopback
						// host with the same port.
						if (await Tools.Network.IsLoopbackAsync(host).ConfigureAwait(false) && serverClusterPort == port)
							continue;

						if (host == "localhost")
						{
							createSPClient(IPAddress.Parse("127.0.0.1"), port);
							continue;
						}

						// A non-IP host is monitored even when it resolves now. The monitor later
						// finds the same ip:port keys already in spClients and skips them.
						if (!IPAddress.TryParse(host, out IPAddress? ip))
						{
							if (host != "localhost")
								monitorDomains.Add((host, port));
						}

						IPAddress[]? ips = null;
						try
						{
							// IP literals also pass through here; for them the lookup returns the
							// address itself.
							ips = await Dns.GetHostAddressesAsync(host);
						}
						catch
						{
							monitorDomains.Add((host, port));
							continue;
						}
						if (ips == null || ips.Length == 0)
						{
							monitorDomains.Add((host, port));
							continue;
						}

						// One client per resolved address, so a name with two A records yields two
						// clients.
						foreach (var _ip in ips)
							createSPClient(_ip, port);
					}
					catch (Exception ex)
					{
						DebugEx.TraceError(ex, "Unhandled exception while processing cluster node info for "+entry);
					}
				}
			}
		}

		// The discovery loop runs only when an "auto" entry, a public key and a discovery service
		// are all present.
		if (enableDiscovery && Kaleidoscope.Registry.DiscoveryService != null)
		{
			Task.Run(DiscoveryHeartbeat).IgnoreWarning();
		}

		if (monitorDomains != null && monitorDomains.Count > 0)
		{
			Task.Run(DomainMonitorHeartbeat).IgnoreWarning();
		}

		// Each node gets a randomized period between 13 and 17 seconds.
		periodicInfoBroadcaster = new(periodicInfoBroadcasterHandler, TimespanEx.FromSeconds(15 + MathTools.GetRandomNumber(-2f, 2f)));

		return true;
	}

	/// <summary>
	/// Returns null for a self-detected IP or on any exception. The lock is the same object that
	/// callers already hold; C# Monitor locks are reentrant, so the nested lock does not deadlock.
	/// </summary>
	private static Welbelio.SPChannel.Transport.Sockets.Client? createSPClient(IPAddress ip, int port)
	{
		lock (spClients)
		{
			try
			{
				var mode = SecurityModes.RSA_AES;

				if (detectedSelfIPs.Contains(ip.ToString()))
					return null;

				Welbelio.SPChannel.Transport.Sockets.Client client = new(ip.ToStringEx(), port,
					Protocol: proto,
					SecurityMode: mode,
					ServerPublicKey: PublicKey);
				// The discovery loop sets this back to false before dropping a client.
				client.IsPersistent = true;
				client.Negotiator = ClientSideNegiator;
				client.OnConnectionOpen += _c =>
				{
					// Applied on each open, so reconnects keep the cluster size limit.
					client.MaxMessageSize = Protocol.MaxMessageSize;
					Mesh.AddNodeConnection(_c);
				};
				client.OnDispose += _ =>
				{
					Mesh.RemoveNodeConnection(client);
				};
				client.OnConnectionClose += (_, _) => Mesh?.RemoveNodeConnection(client);

				DebugEx.TraceLog($"[Cluster] Creating cluster client for node {ip}:{port}");

				// Registered before Connect starts, so ClientSideNegiator can find and remove the
				// client if the link turns out to reach this same node.
				spClients.Add($"{ip}:{port}", client);
				// Connect runs in the background so callers do not wait on the network.
				Task.Run(client.Connect).IgnoreWarning();

				return client;
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex);
				return null;
			}
		}
	}

	/// <summary>
	/// Every 30 seconds, reconciles discovery clients with the latest query. Clients for nodes that
	/// disappeared are dropped, and new nodes get clients. The loop exits when the service becomes
	/// null or the cluster stops.
	/// </summary>
	private static async Task DiscoveryHeartbeat()
	{
		while (Program.IsRunning && IsStarted)
		{
			var disco = Kaleidoscope.Registry.DiscoveryService;
			if (disco == null)
				return;
			var discoveredNodes = await disco.Query("Kaleidoscope").ConfigureAwait(false);

			if (discoveredNodes != null)
			{
				var nodeConnectionKeys = discoveredNodes.ToDictionaryEx(e => e.PublicIP+":"+e.Port);
				foreach (var nkv in discoverySPClients)
				{
					if (!nodeConnectionKeys.ContainsKey(nkv.Key))
					{
						// An open client is made non-persistent and disposes itself at its next
						// close; a closed one is disposed immediately. Either way, it is removed
						// from both maps.
						if (nkv.Value.IsOpen)
						{
							nkv.Value.IsPersistent = false;
							nkv.Value.OnConnectionClose += (IConnection _c, string _msg) =>
							{
								_c.Dispose();
							};
						}
						else
						{
							await nkv.Value.DisposeAsync();
						}
						discoverySPClients.Remove(nkv.Key);
						spClients.RemoveWhere(kv => kv.Value == nkv.Value);
					}
				}

				foreach (var nkv in nodeConnectionKeys)
				{
					try
					{
						// Skips this instance's own entity and nodes that are already tracked.
						if (nkv.Value.EntityID != Kaleidoscope.Registry.EntityId && 
							!discoverySPClients.ContainsKey(nkv.Key))
						{
							IPAddress ip = IPAddress.Parse(nkv.Value.PublicIP!);
							int port = ClusterServerPort;
							lock (spClients)
							{
								if (!spClients.ContainsKey($"{ip}:{port}"))
								{
									DebugEx.TraceLog($"[Cluster.DiscoveryService] discovered new ip {ip}:{port}");
									var client = createSPClient(ip, port);
									// A null client is not recorded, so the node is tried again on
									// the next round.
									if (client != null)
										discoverySPClients.Add(nkv.Key, client);
								}
							}
						}
					}
					catch
					{
					}

				}
			}

			await Task.Delay(TimespanEx.FromSeconds(30).MillisecondsI).ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Every 30 seconds, resolves each monitored domain, with at most 4 lookups in parallel, and
	/// creates clients for addresses not seen before. Failed lookups are skipped until the next
	/// round.
	/// </summary>
	private static async Task DomainMonitorHeartbeat()
	{
		var newDicovered = new DictionaryTS<string, (IPAddress ip, int port)>();
		// Persists across rounds, so each ip:port is handed to createSPClient once per loop
		// lifetime. newDicovered is cleared every round.
		var discovered = new HashSetTS<string>();

		foreach (var kv in monitorDomains)
		{
			var host = kv.host;
			DebugEx.TraceLog($"[Cluster.DomainMonitoring] Starting monitoring for domain {host} ...");
		}
		
		while (Program.IsRunning && IsStarted)
		{
			newDicovered.Clear();

			await ParallelEx.AsyncConsumption(monitorDomains, 4, async kv =>
			{
				string? host = kv.host;
				int port = kv.port;
				IPAddress[]? ips = null;
				try
				{
					ips = await Dns.GetHostAddressesAsync(host).ConfigureAwait(false);
				}
				catch
				{
					return;
				}
				if (ips == null || ips.Length == 0)
					return;
				foreach (var ip in ips)
				{
					string ipport = $"{ip}:{port}";
					if (!discovered.Contains(ipport))
					{
						newDicovered.Add(ipport, (ip, port));
						discovered.Add(ipport);
					}
				}
			}, wait: true).ConfigureAwait(false);

			if (newDicovered.Count > 0)
			{
				foreach (var newHost in newDicovered.Values)
				{
					var ip = newHost.ip;
					var port = newHost.port;
					try
					{
						lock(spClients)
						{
                            // A key already created from config or discovery is not dialed twice.
                            if (!spClients.ContainsKey($"{ip}:{port}"))
							{
								DebugEx.TraceLog($"[Cluster.DomainMonitoring] discovered new ip {ip}:{port}");
								createSPClient(ip, port);
							}
						}
                    }
                    catch
					{
					}
				}
			}

			await Task.Delay(TimespanEx.FromSeconds(30).MillisecondsI).ConfigureAwait(false);
		}
	}


	/// <summary>
	/// Stop cluster node server and all open client connections
	/// </summary>
	public static async Task StopAsync()
	{
		// Shuts down in order: broadcaster, mesh, server, then all clients, which are disposed 32
		// at a time. Each step's errors are swallowed so later steps still run.
		if (IsStarted)
		{
			IsStarted = false;

			try
			{
				// Exchange takes the worker and clears the field in one step, so only one caller
				// disposes it.
				Interlocked.Exchange(ref periodicInfoBroadcaster, null)?.Dispose();
			}
			catch
			{
			}

			try
			{
				var _mesh = Mesh;
				Mesh = null;
				_mesh?.Dispose();
			}
			catch
			{
			}

			try
			{
				var _spServer = spServer;
				Mesh = null;
				if (_spServer != null)
					await _spServer.StopAsync();
			}
			catch
			{
			}
			// GetAndClear empties the map while handing back the clients to dispose.
			await ParallelEx.AsyncConsumption(spClients.GetAndClear(), 32, k => k.Value.DisposeAsyncSafe().AsTask(), wait: true);
		}
	}

	static ValueTask OnMeshMessageReceived(MeshNodeBase Node, CommonRPCChannel Channel, object Message)
	{
		return ValueTask.CompletedTask;
	}

	/// <summary>
	/// Handles only OpenQSpaceChannelRequest; any other request yields null.
	/// </summary>
	static async ValueTask<object?> OnMeshRequestReceived(MeshNodeBase Node, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
	{
		if (Request is OpenQSpaceChannelRequest reqOpenQSpaceChannel)
		{
			// Denial code 0 means the space was not found; code 1 means the requesting node is not
			// known to the space.
			var qspace = await QuantumSpaceInfo.GetOrCreateQuantumSpace(reqOpenQSpaceChannel.Id).ConfigureAwait(false);

			if (qspace == null)
				return Channel.DenyNewChannel($"qSpace {reqOpenQSpaceChannel.Id} not found", 0);

			QuantumSpaceNode? clusterNode = null;
			// Retries for up to about 10 seconds, one try per second. The space learns of new
			// nodes through OnNodeConnected's background tasks, so the node may not be listed yet.
			for (int i = 0; i < 10; ++i)
			{
				clusterNode = qspace.Nodes.TryGetOrDefaultReadonly((KaleidoscopeUID)Node.NodeId, null);
				if (clusterNode != null)
					break;
				await Task.Delay(1000).ConfigureAwait(false);
			}

			if (clusterNode == null)
				return Channel.DenyNewChannel($"cluster node with id {Node.NodeId} not found", 1);

			// The accepted channel becomes the node's receive channel for that space.
			var newChannel = Channel.AcceptNewChannel<ParallelAsyncChannel>(Request, out var response);
			clusterNode.SetRxChannel(newChannel);

			return response;
		}

		return null;
	}

	/// <summary>
	/// Client half of the handshake. It sends this node's id and entity in EnterMesh, fails on a
	/// missing or unsuccessful reply, rejects a reply carrying this node's own id, and then runs
	/// mesh negotiation.
	/// </summary>
	static async Task ClientSideNegiator(Connection Connection, SequentialChannel Channel, bool IsNewConnection)
	{
		var enterMeshRsp = await Channel.SendRequestAsync<EnterMesh.Response>(new EnterMesh.Request()
		{
			NodeId = MyNodeId,
			EntityId = Kaleidoscope.Registry.EntityId
		}).ConfigureAwait(false);

		if (enterMeshRsp == null || !enterMeshRsp.IsSuccess)
			throw new NegotiationFailedException("Could not get EnterMesh response");

		if (enterMeshRsp.NodeId == MyNodeId)
		{
			detectedSelfIPs.Add(Connection.RemoteHost);
			spClients.RemoveWhere(kv => kv.Value == Connection);
			throw new NegotiationFailedException("Self connection rejected");
		}
		
		if (!await Mesh!.PerformClientSideNegotiation(Channel))
			throw new NegotiationFailedException("Mesh negotiation failed");

		// The cast relies on the connection's Tag holding its ClusterNode once mesh negotiation
		// succeeds.
		var meshnode = (ClusterNode)Connection.Tag!;
		meshnode.EntityId = enterMeshRsp.EntityId;
	}

	/// <summary>
	/// Server half of the handshake. It waits up to 60 seconds for EnterMesh, replies with this
	/// node's identity, then runs mesh negotiation and stores the peer's entity id on its node.
	/// </summary>
	static async Task ServerSideNegiator(Connection Connection, SequentialChannel Channel, bool IsNewConnection)
	{
		var req = (await Channel.GetRequest<EnterMesh.Request>(TimespanEx.Seconds_60)).Item1;

		if (req == null)
			throw new NegotiationFailedException("Could not get EnterMesh request");

		// On a self connection, a failure reply carrying this node's id is sent before throwing,
		// and the remote host is recorded as a self address.
		if (MyNodeId == req.NodeId)
		{
			detectedSelfIPs.Add(Connection.RemoteHost);
			await Channel.SendResponseAsync(req, new EnterMesh.Response
			{
				IsSuccess = false,
				NodeId = MyNodeId,
				EntityId = Kaleidoscope.Registry.EntityId
			});
			throw new NegotiationFailedException("Self connection rejected");
		}


		try
		{
			await Channel.SendResponseAsync(req, new EnterMesh.Response
			{
				IsSuccess = true,
				NodeId = MyNodeId,
				EntityId = Kaleidoscope.Registry.EntityId
			});
		}
		catch (Exception ex)
		{
			throw new NegotiationFailedException("Could not send EnterMesh response (" + ex.Message + ")", ex);
		}

		var cnreq = req;
		if (!await Mesh!.PerformServerSideNegotiation(Channel))
			throw new NegotiationFailedException("Mesh negotiation failed");
		var meshnode = (ClusterNode)Connection.Tag!;
		meshnode.EntityId = cnreq.EntityId;
	}

	/// <summary>
	/// The system space gets up to one second, blocking this handler. Quantum spaces are then
	/// notified in tasks nobody waits on.
	/// </summary>
	private static void OnNodeConnected(ClusterNode Node)
	{
		DebugEx.TraceLog($"[Cluster] Opened cluster connection with node ({Node.NodeId}, {Node.EntityId})");
		const int waitMS = 1000;
		_ = Task.Run(() => Kaleidoscope.Registry.SystemSpace.OnClusterNodeConnected(Node)).Wait(waitMS);
		foreach (var qs in Kaleidoscope.Registry.QuantumSpaces.Values)
		{
			_ = Task.Run(() => qs.OnClusterNodeConnected(Node));
		}
	}

	private static void OnNodeDisconnected(ClusterNode Node)
	{
		const int waitMS = 1000;
		_ = Task.Run(() => Kaleidoscope.Registry.SystemSpace.OnClusterNodeDisconnected(Node)).Wait(waitMS);
		foreach (var qs in Kaleidoscope.Registry.QuantumSpaces.Values)
		{
			_ = Task.Run(() => qs.OnClusterNodeDisconnected(Node));
		}
	}

	/// <summary>
	/// Replays every currently connected node into a newly created space, up to 16 at a time.
	/// </summary>
	public static async Task OnNewQuantumSpace(QuantumSpaceInfo qspace)
	{
		if (Mesh != null)
		{
			await ParallelEx.AsyncConsumption(Mesh.Nodes.Values, 16, entry => qspace.OnClusterNodeConnected(entry), wait: true).ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Runs on each broadcaster tick and returns a completed task without doing any work.
	/// </summary>
	static ValueTask periodicInfoBroadcasterHandler(CancellationToken ct)
	{
		return ValueTask.CompletedTask;
	}
}
