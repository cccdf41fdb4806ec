/*
 * Holds the state of one quantum space on this Kaleidoscope node: the clients connected here, the
 * clients reported by peer nodes, queues, exchanges, peer nodes and per-service loggers. It also
 * keeps the peers in step with that state. Instances come only from the private constructor,
 * through the static SystemSpace field or through GetOrCreateQuantumSpace, which registers a new
 * space in the registry and tells the cluster about it. Local changes (client connect and
 * disconnect, queue and exchange declarations, unbinds, consumer additions) first update the
 * dictionaries and then send a cluster message to the nodes in _Nodes; the underscore variants
 * called with InformCluster false apply the change without sending anything.
 * OnClusterNodeConnected opens a per-space channel to a new peer and sends it a full sync,
 * OnClusterNodeDisconnected drops what was reached through that peer, and messages, requests and
 * tunnels for a remote client are tried node by node over the nodes that reported it.
 */
using Welbelio.Glow.Kaleidoscope.Clustering;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages;
using Welbelio.Glow.Kaleidoscope.Queues;
using Welbelio.SPChannel;
using QuantumSpace = Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Kaleidoscope
{
    //Only quantum space, with id = 0 is considered as system space, and all system-wide stuff is operating on this space.
    //It is used to resolve services via discovery service, and other system-wide stuff.
    internal sealed class QuantumSpaceInfo
    {
        //QSpace Id
        public readonly long Id;

        //Clients/Services Connected to this Quantum Space (Connected locally)
        //W: AddConnectedClient(), RemoveConnectedClient()
        //R: GetConnectedClient(), GetClient(), Various functions for connecting/enumerating connected clients
        private readonly DictionaryTS<ClientUID, ConnectedClientData> _ConnectedClients = new(true);
        /// <summary>
        /// Read-only view of _ConnectedClients, built once in the constructor; changes go through
        /// AddConnectedClient and RemoveConnectedClient.
        /// </summary>
        public readonly IReadOnlyDictionary<ClientUID, ConnectedClientData> ConnectedClients;

        //Clients/Services Connected to other Kaleidoscopes and reside/present in this Quantum Space
        //W: AddRemoteClient(), RemoveRemoteClient()
        //R: AddRemoteQueueConsumer(), GetRemoteClient(), GetClient(), Various functions for connecting/enumerating connected clients
        private readonly DictionaryTS<ClientUID, RemoteClientData> _RemoteClients = new(true);
        /// <summary>
        /// Read-only view of _RemoteClients, built once in the constructor; changes go through
        /// AddRemoteClient, RemoveRemoteClient and OnClusterNodeDisconnected.
        /// </summary>
        public readonly IReadOnlyDictionary<ClientUID, RemoteClientData> RemoteClients;

        /// <summary>
        /// Reset to 0 by AddConnectedClient and RemoveConnectedClient each time the local client
        /// set changes; nothing in this class reads it.
        /// </summary>
        internal uint ConnectedClientsHashCode = 0;

        //All queues (including system queues) created on this quantum space
        //W: DeclareQueue()
        //R: various
        private readonly DictionaryTS<string, BrokerQueue> _Queues = new(StringComparer.OrdinalIgnoreCase, true);
        /// <summary>
        /// Keys are the trimmed, lower-cased queue names, and the comparer also ignores case, so
        /// "Orders" and "orders" address the same queue.
        /// </summary>
        public readonly IReadOnlyDictionary<string, BrokerQueue> Queues;
        /// <summary>
        /// Looks up the name as given, without trimming; a name with leading or trailing spaces
        /// only matches if the dictionary's comparer treats it as equal to a stored key.
        /// </summary>
        public BrokerQueue TryGetQueueOrDefault(string name) => _Queues.TryGetOrDefault(name);
        public bool TryGetQueue(string name, out BrokerQueue queue) => _Queues.TryGetValue(name, out queue);

        //All Exchanges (including system exchanges) in the queue
        //W: DeclareExchange()
        //R: various
        private readonly DictionaryTS<string, Exchange> _Exchanges = new(StringComparer.OrdinalIgnoreCase, true);
        /// <summary>
        /// Keys are the trimmed, lower-cased exchange names, matched ignoring case.
        /// </summary>
        public readonly IReadOnlyDictionary<string, Exchange> Exchanges;
        public Exchange TryGetExchangeOrDefault(string name) => _Exchanges.TryGetOrDefault(name);
        public bool TryGetExchange(string name, out Exchange queue) => _Exchanges.TryGetValue(name, out queue);

        //Nodes (Kaleidoscopes) connected to this Quantum Space
        //W: OnClusterNodeConnected, OnClusterNodeDisconnected
        //R: Cluster Messages.
        private readonly DictionaryTS<KaleidoscopeUID, QuantumSpaceNode> _Nodes = new(true);
        /// <summary>
        /// Peer nodes that share this space, keyed by their Kaleidoscope id; every broadcast and
        /// every per-client send in this class walks this dictionary.
        /// </summary>
        public IReadOnlyDictionary<KaleidoscopeUID, QuantumSpaceNode> Nodes;

        public uint RequestCount = 0;

        /// <summary>
        /// One logger per service name, matched ignoring case and created on demand by
        /// GetServiceLogger.
        /// </summary>
        private readonly DictionaryTS<string, ServiceLogger> ServiceLogs = new(StringComparer.OrdinalIgnoreCase, true);

        /// <summary>
        /// Space-wide logger created with a null service name, unlike the named loggers held in
        /// ServiceLogs.
        /// </summary>
        public readonly ServiceLogger Logger;
        /// <summary>
        /// Private, so spaces are only made by the SystemSpace initializer and by
        /// GetOrCreateQuantumSpace, which also registers them.
        /// </summary>
        private QuantumSpaceInfo(long id)
        {
            Id = id;
            ConnectedClients = _ConnectedClients.AsReadOnly();
            RemoteClients = _RemoteClients.AsReadOnly();
            Nodes = _Nodes.AsReadOnly();
            Queues = _Queues.AsReadOnly();
            Exchanges = _Exchanges.AsReadOnly();
            Logger = new ServiceLogger(this, null);
        }

        /// <summary>
        /// Double-checked creation: a lock-free lookup first, then a second lookup under a lock on
        /// ServiceLogs, so two threads asking for a new name at once end up with the same logger.
        /// With GetOrCreate false, an unknown name returns null and nothing is added.
        /// </summary>
        public ServiceLogger GetServiceLogger(string serviceName, bool GetOrCreate = true)
        {
            var logger = ServiceLogs.TryGetOrDefault(serviceName);
            if (logger == null && GetOrCreate)
            {
                lock (ServiceLogs)
                {
                    // Second check under the lock; another thread may have added this name between
                    // the first lookup and taking the lock.
                    if (!ServiceLogs.TryGetValue(serviceName, out logger))
                    {
                        ServiceLogs[serviceName] = logger = new ServiceLogger(this, serviceName);
                    }
                }
            }
            return logger;
        }

        /// <summary>
        /// Space 0 built at type initialization; GetOrCreateQuantumSpace returns the registry's
        /// SystemSpace for the system id and never creates a new instance for it.
        /// </summary>
        public static readonly QuantumSpaceInfo SystemSpace = new QuantumSpaceInfo(0);

        /// <summary>
        /// Returns the existing space for an id, or creates, registers and announces a new one.
        /// Creation happens under a lock on Registry.QuantumSpaces, so only one caller builds a
        /// given id. The cluster call is started inside that lock but awaited outside it, because
        /// C# does not allow await in a lock body. Exceptions in this part are asserted and
        /// swallowed, so the caller still gets whatever qSpace was set before the failure.
        /// </summary>
        public static async Task<QuantumSpaceInfo> GetOrCreateQuantumSpace(long id)
        {
            QuantumSpaceInfo qSpace = null;

            // The system id short-circuits the registry lookup and the lock.
            if (id == Registry.SystemSpaceId)
            {
                qSpace = Registry.SystemSpace;
            }

            Task waitTask = null;

            try
            {
                if (qSpace == null // So that lock doesnt become performance bottleneck
                    && !Registry.QuantumSpaces.TryGetValue(id, out qSpace) // If already exists, no need to lock
                    && (qSpace == null && !Registry.QuantumSpaces.TryGetValue(id, out qSpace))) // Double check said lock
                {
                    // Lookups outside the lock keep the common case of an existing space
                    // lock-free; the lock is taken only when the id is missing.
                    lock (Registry.QuantumSpaces) // lock after explicit check for performance
                    {
                        if (!Registry.QuantumSpaces.TryGetValue(id, out qSpace))
                        {
                            //Create it
                            qSpace = new QuantumSpaceInfo(id);
                            // Registered before the cluster is told, so lookups made while the
                            // announcement is still running find this instance and not a second
                            // one.
                            Registry.QuantumSpaces.Add(id, qSpace);

                            waitTask = Cluster.OnNewQuantumSpace(qSpace);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DebugEx.Assert(exc, "Unhandled exception while attempting to inform cluster");
            }

            // A new space waits briefly (TimespanEx.MilliSeconds_250) for the cluster
            // announcement; an existing space, or a failed announcement that left waitTask null,
            // returns at once.
            if (waitTask != null) await waitTask.TimeoutAfter(TimespanEx.MilliSeconds_250, false); //Wait for all nodes to switch to new quantum space

            return qSpace;
        }

        public ConnectedClientData GetConnectedClient(ClientUID clientId)
        {
            return _ConnectedClients.TryGetOrDefault(clientId);
        }

        public RemoteClientData GetRemoteClient(ClientUID clientId)
        {
            return _RemoteClients.TryGetOrDefault(clientId);
        }

        /// <summary>
        /// Local clients come first, so if an id is present in both dictionaries the
        /// ConnectedClientData is returned; null when it is in neither.
        /// </summary>
        public ClientData GetClient(ClientUID clientId)
        {
            return (ClientData)_ConnectedClients.TryGetOrDefault(clientId) ?? (ClientData)_RemoteClients.TryGetOrDefault(clientId);
        }

        /// <summary>
        /// Stores the client, overwriting any entry with the same ClientId, then sends a
        /// ClientConnected message to each peer node. The returned task completes when those sends
        /// finish, and their responses are not examined.
        /// </summary>
        public Task AddConnectedClient(ConnectedClientData client)
        {
            lock (_ConnectedClients)
            {
                // Assignment through the indexer, so a reconnecting client replaces its old data
                // rather than throwing.
                _ConnectedClients[client.ClientId] = client;
            }
            ConnectedClientsHashCode = 0;

            var req = new QuantumSpace.ClientConnected()
            {
                KaleidoscopeId = Registry.KaleidoscopeId,
                ClientId = client.ClientId,
                EntityId = client.EntityId,
                EntityType = client.EntityType,
                ServiceName = client.EntityType,
                IsDebugger = client.IsDebugger
            };

            //We don't care about the result of this request.
            return _Nodes.Values.AsyncConsumption(16, node => node.SendRequest<GenericResponse>(req).AsTask());
        }

        /// <summary>
        /// Removes the local client and then tells peer nodes with a ClientDisconnected message. An
        /// unknown id is removed without error and is still broadcast.
        /// </summary>
        public async Task RemoveConnectedClient(ClientUID clientId)
        {
            lock (_ConnectedClients)
            {
                _ConnectedClients.Remove(clientId);
            }
            ConnectedClientsHashCode = 0;

            var req = new QuantumSpace.ClientDisconnected()
            {
                KaleidoscopeId = Registry.KaleidoscopeId,
                ClientId = clientId,
            };

            // The broadcast is skipped when this space knows no node, so every peer is told of
            // the disconnect.
            if (_Nodes.Count > 0)
            {
                // Response values are discarded; only completion of the sends is awaited.
                await _Nodes.Values.AsyncConsumption(16, node => node.SendRequest<GenericResponse>(req).AsTask()).ConfigureAwait(false); //We don't care about the result of this request.
            }
        }

        /// <summary>
        /// Records that a peer Kaleidoscope reports a client in this space. The first report
        /// creates the RemoteClientData from the given details; later reports for the same client
        /// id only add another Kaleidoscope id and leave the stored entity data unchanged. Example:
        /// client C reported by node A and then node B gives one entry whose Kaleidoscope list
        /// holds A and B. Returns false only when the reporting id is this node's own id.
        /// </summary>
        internal bool AddRemoteClient(KaleidoscopeUID kaleidoscopeId, ClientUID clientId, string entityId, string entityType, long quantumSpaceFence, string serviceName, bool isDebugger)
        {
            if (kaleidoscopeId == Registry.KaleidoscopeId) return false; //Error: Remote request to add a local client

            lock (_RemoteClients) // Do not use DictionaryTS theadsafe function for this as it is quite large, we want to lock as low as we can for performance.
            {
                if (!_RemoteClients.TryGetValue(clientId, out var remoteClient)) _RemoteClients.Add(clientId, remoteClient = new RemoteClientData(clientId, entityId, entityType, Id, this, quantumSpaceFence, serviceName) { IsDebugger = isDebugger });
                remoteClient.AddKaleidoscope(kaleidoscopeId);
            }
            return true;
        }

        /// <summary>
        /// Detaches one reporting Kaleidoscope from a remote client. Returns false when the client
        /// is unknown or was never reported by that node. When RemoveKaleidoscope returns false,
        /// the whole client entry is dropped from this space.
        /// </summary>
        internal bool RemoveRemoteClient(KaleidoscopeUID kaleidoscopeId, ClientUID clientId)
        {
            lock (_RemoteClients) // Do not use DictionaryTS theadsafe function for this as it is quite large, we want to lock as low as we can for performance.
            {
                if (!_RemoteClients.TryGetValue(clientId, out var remoteClient) || !remoteClient.HasKaleidoscope(kaleidoscopeId)) return false; //Not found or error

                if (!remoteClient.RemoveKaleidoscope(kaleidoscopeId)) _RemoteClients.Remove(clientId); //Delete from quantum space
            }
            return true;
        }

        /// <summary>
        /// Public entry point that always informs the cluster when something changes.
        /// </summary>
        public Task<bool> DeclareExchange(string ExchangeName, string[] BindRoutingKeys, string BindQueueName) => _DeclareExchange(true, ExchangeName, BindRoutingKeys, BindQueueName);
        /// <summary>
        /// Trims and lower-cases the exchange name, creates the exchange if it is missing, and
        /// binds the queue when any of the given routing keys are not yet bound to it. Returns
        /// false for a blank name, or when routing keys come with a blank queue name. Returns true
        /// both for a new exchange and for one that already existed with no change, but only new or
        /// changed state is broadcast.
        /// </summary>
        internal async Task<bool> _DeclareExchange(bool InformCluster, string ExchangeName, string[] BindRoutingKeys, string BindQueueName)
        {
            // Example: "  Prices " becomes "prices", the same key used for lookup and storage.
            var modifiedExchangeName = ExchangeName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedExchangeName)) return false;
            if (BindRoutingKeys?.Length > 0 && string.IsNullOrWhiteSpace(BindQueueName)) return false;

            bool bNew = false;

            var exc = _Exchanges.TryGetOrDefault(modifiedExchangeName);
            if (exc == null)
            {
                // Creation is guarded by the instance lock, which _DeclareQueue also takes, with a
                // second lookup so two concurrent declarations produce one Exchange.
                lock (this)
                {
                    if (!_Exchanges.TryGetValue(modifiedExchangeName, out exc))
                    {
                        exc = new Exchange(this, modifiedExchangeName);
                        bNew = true;
                        _Exchanges.Add(modifiedExchangeName, exc);
                    }
                }
            }

            if (exc == null) return false;

            bool bChanged = false;
            if (BindRoutingKeys?.Length > 0)
            {
                // Only decides whether anything is missing; if at least one key is unbound, the
                // full BindRoutingKeys array is handed to BindQueue.
                var unBindedRKs = BindRoutingKeys.Where(rk => !exc.HasBinding(rk, BindQueueName)).ToList();
                if (unBindedRKs != null && unBindedRKs.Count > 0)
                {
                    exc.BindQueue(BindRoutingKeys, BindQueueName);
                    bChanged = true;
                }
            }

            // Passing InformCluster false applies the declaration locally and sends nothing.
            if (InformCluster && (bNew || bChanged))
            {
                // The broadcast carries the caller's original, untrimmed exchange name.
                var req = new QuantumSpace.DeclareExchange()
                {
                    ExchangeName = ExchangeName,
                    BindRoutingKeys = BindRoutingKeys,
                    BindQueueName = BindQueueName,
                };
                // IgnoreResults is false, so responses are collected and then discarded.
                var results = await BroadcastRequest<GenericResponse>(req, default, default, false).ConfigureAwait(false); //We dont care aboht the result of this request
            }

            return true;
        }

        /// <summary>
        /// Public entry point that always informs the cluster when a queue is created.
        /// </summary>
        public Task<bool> DeclareQueue(string QueueName, TimespanEx AutoDelete, Client.QueueTypes QueueType) => _DeclareQueue(true, QueueName, AutoDelete, QueueType);
        /// <summary>
        /// Trims and lower-cases the name for the dictionary key, creates a queue of the requested
        /// type if none exists, and broadcasts only newly created queues. An existing queue returns
        /// true whatever QueueType was asked for, and its type is not checked or changed.
        /// </summary>
        internal async Task<bool> _DeclareQueue(bool InformCluster, string QueueName, TimespanEx AutoDelete, Client.QueueTypes QueueType)
        {
            var modifiedQueueName = QueueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false;

            bool bNew = false;

            BrokerQueue queue = _Queues.TryGetOrDefault(modifiedQueueName);
            if (queue == null)
            {
                // Same instance lock as _DeclareExchange, re-checked inside so concurrent
                // declarations of one name create a single queue.
                lock (this) // During creation we do not want to allow anything
                {
                    if (!_Queues.TryGetValue(modifiedQueueName, out queue))
                    {
                        // The concrete class decides the delivery behaviour; each is constructed
                        // with the caller's original QueueName, while the dictionary key is the
                        // normalized name.
                        switch (QueueType)
                        {
                            case Client.QueueTypes.OrderedQueue:
                                queue = new OrderedQueue(this, QueueName, AutoDelete);
                                break;
                            case Client.QueueTypes.OrderedBroadcastQueue:
                                queue = new OrderedBroadcastQueue(this, QueueName, AutoDelete);
                                break;
                            case Client.QueueTypes.SingleMasterQueue:
                                queue = new SingleMasterQueue(this, QueueName, AutoDelete);
                                break;
                            case Client.QueueTypes.AsyncQueue:
                                queue = new AsyncQueue(this, QueueName, AutoDelete);
                                break;
                            case Client.QueueTypes.AsyncBroadcastQueue:
                                queue = new AsyncBroadcastQueue(this, QueueName, AutoDelete);
                                break;
                            default:
                                DebugEx.Assert("Unknown queue type", true);
                                break;
                        }
                        _Queues.Add(modifiedQueueName, queue);
                        bNew = true;
                    }
                }
            }

            if (queue == null) return false;

            // Passing InformCluster false creates the queue locally without telling peers.
            if (InformCluster & bNew)
            {
                var req = new QuantumSpace.DeclareQueue()
                {
                    QueueName = QueueName,
                    AutoDelete = AutoDelete,
                    QueueType = QueueType,
                };
                var results = await BroadcastRequest<GenericResponse>(req, default, default, false).ConfigureAwait(false); //We dont care aboht the result of this request
            }

            return true;
        }

        /// <summary>
        /// Public entry point that always informs the cluster after a successful unbind.
        /// </summary>
        public Task<bool> UnBindQueue(string ExchangeName, string[] RoutingKeys, string QueueName) => _UnBindQueue(true, ExchangeName, RoutingKeys, QueueName);
        /// <summary>
        /// Removes routing-key bindings between an existing exchange and a queue. Returns false for
        /// a blank exchange or queue name, null keys, an unknown exchange, or when
        /// Exchange.UnbindQueue reports failure. An empty key array returns true without looking up
        /// the exchange or broadcasting.
        /// </summary>
        internal async Task<bool> _UnBindQueue(bool InformCluster, string ExchangeName, string[] RoutingKeys, string QueueName)
        {
            var modifiedExchangeName = ExchangeName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedExchangeName)) return false;

            var modifiedQueueName = QueueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false;

            if (RoutingKeys == null) return false;
            if (RoutingKeys.Length == 0) return true; //Nothing to do

            Exchange exc = _Exchanges.TryGetOrDefault(modifiedExchangeName);
            if (exc == null) return false; //Exchange not exists - cant remove its binding

            // The exchange receives the caller's original QueueName, not the trimmed lower-case
            // form checked above.
            if (!exc.UnbindQueue(RoutingKeys, QueueName)) return false;

            if (InformCluster)
            {
                var req = new QuantumSpace.UnBindQueue()
                {
                    ExchangeName = ExchangeName,
                    RoutingKeys = RoutingKeys,
                    QueueName = QueueName,
                };
                var results = await BroadcastRequest<GenericResponse>(req, default, default, false).ConfigureAwait(false); //We dont care about the result of this request.
            }

            return true;
        }

        /// <summary>
        /// Subscribes a locally connected client to an existing queue, then tells each peer node
        /// with a high-priority ConsumerAdd request. Returns false when the name is blank, the
        /// queue is unknown, or the queue's AddConnectedQueueConsumer returns false.
        /// </summary>
        public async Task<bool> AddConnectedQueueConsumer(ConnectedClientData client, string QueueName, CommonRPCChannel Channel, uint P2PRoutingKeyCode)
        {
            var modifiedQueueName = QueueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false;

            var mq = _Queues.TryGetOrDefault(modifiedQueueName);
            if (mq == null) return false; //Queue doesnt exists

            // When AddConnectedQueueConsumer returns false, !false == true holds and the method
            // returns false.
            if (!mq?.AddConnectedQueueConsumer(client, Channel, client.IsDebugger, P2PRoutingKeyCode) == true) return false; //Already exists

            // Skips the broadcast entirely when no peer node is known.
            if (_Nodes.Count > 0)
            {
                //Notify other nodes.
                await Nodes.Values.AsyncConsumption(
                    16,
                    (node) =>
                        NotifyRemoteQueue_ConsumerAdd(node, client, QueueName, mq.QueueType.IsAsyncQueue(), P2PRoutingKeyCode)
                    ).ConfigureAwait(false); //Immediate = prioritize over other messages and requests
            }

            return true;
        }

        /// <summary>
        /// Adds a remote client object directly to an existing queue, with no cluster message,
        /// since the client already belongs to another node. Returns false for a blank or unknown
        /// queue, or when the queue rejects the consumer.
        /// </summary>
        public async Task<bool> AddRemoteQueueConsumer(RemoteClientData client, string QueueName, uint P2PRoutingKeyCode)
        {
            var modifiedQueueName = QueueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false;

            var mq = _Queues.TryGetOrDefault(modifiedQueueName);
            if (mq == null) return false; //Queue doesnt exists

            if (!mq?.AddRemoteQueueConsumer(client, client.IsDebugger, P2PRoutingKeyCode) == true) return false; //Already exists

            return true;
        }

        /// <summary>
        /// Sends one ConsumerAdd request to one peer and returns true only on a successful
        /// response. It returns false without sending when the node has no channel yet;
        /// OnClusterNodeConnected adds nodes before setting their channel.
        /// </summary>
        private static async Task<bool> NotifyRemoteQueue_ConsumerAdd(QuantumSpaceNode node, ConnectedClientData client, string QueueName, bool IsAsync, uint P2PRoutingKeyCode)
        {
            var txChannel = node.Channel;
            if (txChannel is null) return false;
            var req = new Clustering.Messages.BrokerQueue.ConsumerAdd()
            {
                ClientId = client.ClientId,
                QueueName = QueueName,
                IsAsync = IsAsync,
                P2PRoutingKeyCode = P2PRoutingKeyCode,
            };
            // HighPriority is used so the subscription can overtake other traffic queued on that
            // channel.
            var res = await txChannel.SendRequestAsync<GenericResponse>(req, MessagePriority.HighPriority, true).ConfigureAwait(false);
            return res?.IsSuccess == true;
        }

        /// <summary>
        /// Variant used when only the remote client's id is known: it resolves the id in
        /// _RemoteClients first and fails if this space has not been told about that client.
        /// </summary>
        public bool AddRemoteQueueConsumer(ClientUID clientId, string queueName, uint P2PRoutingKeyCode)
        {
            var modifiedQueueName = queueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false; //Invalid queue name

            var remoteClient = _RemoteClients.TryGetOrDefault(clientId);
            if (remoteClient == null) return false; //Remote Client with such Id Not Found

            var mq = _Queues.TryGetOrDefault(modifiedQueueName);
            if (mq == null) return false; //Queue doesnt exists

            return mq.AddRemoteQueueConsumer(remoteClient, remoteClient.IsDebugger, P2PRoutingKeyCode);
        }

        /// <summary>
        /// Removes and disposes a queue by its normalized name, swallowing any exception from
        /// Dispose. Peers are not informed here. Returns false for a blank or unknown name.
        /// </summary>
        public bool DeleteQueue(string queueName)
        {
            var modifiedQueueName = queueName?.Trim()?.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(modifiedQueueName)) return false;
            if (!_Queues.TryGetValue(modifiedQueueName, out var queue)) return false;
            _Queues.Remove(modifiedQueueName);
            try
            {
                queue?.Dispose();
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Registers a peer node in this space and, when the peer's main channel is open, opens a
        /// space-specific channel to it and sends it this node's state. If the main channel is not
        /// open, or the channel cannot be created, the node stays in _Nodes without a transmit
        /// channel.
        /// </summary>
        public async Task OnClusterNodeConnected(Welbelio.Glow.Kaleidoscope.Clustering.ClusterNode clusterNode)
        {
            //Add Node to collecoin so far broadcasts may add the node to its receivers.
            var node = new QuantumSpaceNode(this, clusterNode);
            // Added before any await, so broadcasts that start while the channel is being opened
            // already include this node.
            _Nodes.Add(node.NodeId, node);

            //Try open connection between quantum spaces.
            if (clusterNode.MainChannel is var mainChan && mainChan != null && mainChan.IsOpen)
            {
                // The request names this space's Id, so the peer knows which quantum space the new
                // channel serves.
                var req = new OpenQSpaceChannelRequest()
                {
                    Id = Id
                };
                var errMsg = new AsyncRef<string>();
                var errCode = new AsyncRef<int>();
                // errCode and errMsg are filled by the call when creation fails and are only used
                // in the trace below.
                var txChannel = await clusterNode.MainChannel.CreateNewChannelAsync<ParallelAsyncChannel>(req, default, default, null, errCode, errMsg).ConfigureAwait(false);
                if (txChannel == null)
                {
                    DebugEx.TraceError($"[qsId:{Id}] Could not open Cluster channel for new node ({node.NodeId}), ErrorCode={errCode}, ErrorMsg={errMsg}");
                    return;
                }
                // Until this line runs, NotifyRemoteQueue_ConsumerAdd treats the node as
                // unreachable and returns false.
                node.SetTxChannel(txChannel);

                //Inform the new node for our local connected clients
                var initReqs =
                    this._ConnectedClients
                    .Values
                    .Select((client) => new QuantumSpace.ClientConnected()
                    {
                        KaleidoscopeId = Registry.KaleidoscopeId,
                        ClientId = client.ClientId,
                        EntityId = client.EntityId,
                        EntityType = client.EntityType,
                        ServiceName = client.EntityType,
                        IsDebugger = client.IsDebugger
                    })
                    .ToList();
                // The sync carries exchanges and queues as well, and it is sent when there is at
                // least one local client, exchange or queue to report.
                if (initReqs != null && (initReqs.Count > 0 || _Exchanges.Count > 0 || _Queues.Count > 0))
                {
                    // One NodeSync request carries the local clients as ClientConnected entries,
                    // every exchange with each routing key mapped to its bound queues, and every
                    // queue's name, auto-delete time and type.
                    var res1 = await node.SendRequest<GenericResponse>(
                        new QuantumSpace.NodeSync()
                        {
                            Clients = initReqs,
                            Exchanges =
                                Exchanges
                                .Values
                                .Select(e => new QuantumSpace.NodeSync.ExhangeInfo()
                                {
                                    ExchangeName = e.ExchangeName,
                                    RoutingKeys = e.RoutingKeys.ToDictionaryEx(r => r, r => e.GetBindings(r).ToList()),
                                })
                                .ToList(),
                            Queues =
                                Queues
                                .Values
                                .Select(q => new QuantumSpace.DeclareQueue()
                                {
                                    QueueName = q.QueueName,
                                    AutoDelete = q.AutoDeleteTime,
                                    QueueType = q.QueueType,
                                })
                                .ToList()
                        }
                    ).ConfigureAwait(false);
                }

                //Inform new node about own queue subscribtions
                foreach (var queue in Queues.Values)
                {
                    // Queue consumers are announced after the sync, so the peer already knows the
                    // queues; only consumers of clients connected to this node are sent, and
                    // remote ones are left to their own nodes.
                    await queue.GetConsumers().Where(c => c.IsConnectedConsumer).AsyncConsumption(16, c => NotifyRemoteQueue_ConsumerAdd(node, c.ClientData as ConnectedClientData, queue.QueueName, queue.QueueType.IsAsyncQueue(), c.P2PRoutingKeyCode)).ConfigureAwait(false);
                }

            }
        }

        /// <summary>
        /// Removes the peer from _Nodes and detaches it from every remote client it reported.
        /// Clients for which RemoveKaleidoscope returns false are removed from this space.
        /// </summary>
        public async Task OnClusterNodeDisconnected(Welbelio.Glow.Kaleidoscope.Clustering.ClusterNode clusterNode)
        {
            // Cluster node ids are cast to KaleidoscopeUID, the key type of _Nodes and of remote
            // client Kaleidoscope lists.
            KaleidoscopeUID kUid = (KaleidoscopeUID)clusterNode.NodeId;
            _Nodes.Remove(kUid);
            lock (_RemoteClients)
            {
                foreach (var rc in _RemoteClients.Values)
                {
                    if (rc.HasKaleidoscope(kUid))
                        if (!rc.RemoveKaleidoscope(kUid))
                            _RemoteClients.Remove(rc.ClientId);
                }
            }

        }


        /// <summary>
        /// Tries the nodes that reported the client, in the order given by
        /// remoteClient.Kaleidoscopes, and returns after the first send that does not throw.
        /// Exceptions from individual nodes are swallowed. If no listed node is known here or every
        /// send throws, a general Exception is raised, including when the client has no
        /// Kaleidoscopes.
        /// </summary>
        public async ValueTask SendMessageAsync(RemoteClientData remoteClient, object Message, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        {
            foreach (var kUid in remoteClient.Kaleidoscopes)
            {
                var node = _Nodes.TryGetOrDefault(kUid);

                if (node != null)
                {
                    try
                    {
                        await node.SendMessage(Message, cancellationToken, Serializer);
                        return;
                    }
                    catch { }
                }
            }

            throw new Exception("Could not send message to any node");
        }

        /// <summary>
        /// Like SendMessageAsync, but a null response moves on to the next node, and if every node
        /// returns null the result is default (null). Exceptions from a node are not caught and end
        /// the loop.
        /// </summary>
        public async ValueTask<TRsp> SendRequestAsync<TRsp>(RemoteClientData remoteClient, object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null) where TRsp : class
        {
            foreach (var kUid in remoteClient.Kaleidoscopes)
            {
                var node = _Nodes.TryGetOrDefault(kUid);

                if (node != null)
                {
                    var res = await node.SendRequest<TRsp>(Request, Timeout, cancellationToken, Serializer);
                    if (res != null) return res;
                }
            }

            return default;
        }

        /// <summary>
        /// Sends one request to every peer node and gathers the non-null responses. With no nodes
        /// it returns an empty sequence. With nodes present and IgnoreResults true it returns null,
        /// since the list is never created. Exceptions are asserted and swallowed, and the
        /// responses collected so far are returned.
        /// </summary>
        public async ValueTask<IEnumerable<TResp>> BroadcastRequest<TResp>(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, bool IgnoreResults = false)
            where TResp : class
        {
            try
            {
                if (_Nodes.Count == 0) return Enumerable.Empty<TResp>();
            }
            catch (Exception exc)
            {
                DebugEx.Assert(exc, "Unhandled exception caught");
                return Enumerable.Empty<TResp>();
            }

            // Capacity matches the node count taken here; nodes added meanwhile just grow the
            // list.
            List<TResp> res = IgnoreResults ? null : new List<TResp>(_Nodes.Count);

            try
            {
                await _Nodes.Values.AsyncConsumption(16,
                    async n =>
                    {
                        var r = await n.SendRequest<TResp>(Request, Timeout, cancellationToken).ConfigureAwait(false);
                        // The callbacks can complete concurrently and List<T> is not thread-safe,
                        // so adds are serialized with a lock on the list.
                        if (r != null) if (!IgnoreResults) lock (res) res.Add(r);
                    }).ConfigureAwait(false);
                return res;
            }
            catch (Exception exc)
            {
                DebugEx.Assert(exc, "Unhandled exception caught");
                return res;
            }

        }

        /// <summary>
        /// Wraps the request for a remote client's tunnel or stream and asks each reporting node in
        /// turn to create the channel, returning the first non-null channel or null. The request is
        /// matched with as, so a request of neither type sends both fields as null.
        /// </summary>
        public async ValueTask<TunnelChannel> CreateTunnelAsync(RemoteClientData remoteClient, object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        {
            var req = new QuantumSpace.CreateTunnelOrStream()
            {
                ClientId = remoteClient.ClientId,
                OpenTunnelRequest = Request as Messages.Tunneling.OpenTunnelRequest,
                OpenStreamChannelRequest = Request as Messages.Streaming.OpenStreamChannelRequest,
            };
            foreach (var kUid in remoteClient.Kaleidoscopes)
            {
                var node = _Nodes.TryGetOrDefault(kUid);

                if (node != null)
                {
                    var t = await node.CreateNewChannelAsync<TunnelChannel>(req, Timeout, cancellationToken, Serializer).ConfigureAwait(false);
                    if (t != null) return t;
                }
            }

            return null;
        }

        /// <summary>
        /// Combines the space id, the local client ids, the exchange and queue names, and each
        /// queue's ConnectedConsumerSetHashCode into one 64-bit value by XOR. The key-set hashes
        /// come from ComputeUnorderedSequenceSimpleUHash64, and XOR itself ignores order, so the
        /// same sets give the same value on any node whatever the enumeration order. Example: with
        /// no clients, exchanges or queues, the result is Id XORed with the hashes those functions
        /// give for empty sequences.
        /// </summary>
        public ulong ComputeStateHashCode()
        {
            // Casts between long and ulong, and XOR on negative ids, must not throw, so the
            // expression runs unchecked.
            unchecked
            {
                return (ulong)((long)0
                    ^ Id

                    ^ (long)(ConnectedClients.Keys.Select(k => k.ToString()).ComputeUnorderedSequenceSimpleUHash64())

                    ^ (long)((Exchanges.Keys).ComputeUnorderedSequenceSimpleUHash64())
                    ^ (long)((Queues.Keys).ComputeUnorderedSequenceSimpleUHash64())
                ) ^ Queues.Values.Select(s => s.ConnectedConsumerSetHashCode).XOR_UInt();
            }
        }
    }
}
