/*
 * Tracks remote nodes by node id and routes traffic to them. A server-side or client-side
 * negotiation exchanges a registration Request and Response, gets or creates the node for the
 * peer's id, and tags the connection and its main channel with that node. AddNodeConnection must
 * run after that, because it ignores untagged connections. It points the channel's handlers at the
 * mesh and adds the channel to the node. RemoveNodeConnection removes the node from the map once
 * it has no open channel left. SendRequest and BroadcastMessage reach peers only through each
 * node's MainChannel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Channels;
using static Welbelio.SPChannel.Messages.Mesh.Registration;
using Welbelio.SPChannel.Transport;

namespace Welbelio.SPChannel.Mesh;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Mesh<TMeshNode, TMeshChannel>(string MeshName, uint NodeId) : Mesh(MeshName, NodeId), IDisposable
        where TMeshNode : MeshNodeBase, new()
    where TMeshChannel : CommonRPCChannel, CommonRPCChannel.IHasMessageEvents, new()
{
    public IReadOnlyDictionary<uint, TMeshNode> Nodes => _Nodes;

    /// <summary>
    /// Node table keyed by the remote peer's node id, shared by negotiation, removal, sending and
    /// Dispose.
    /// </summary>
    private readonly DictionaryTS<uint, TMeshNode> _Nodes = new(true);



    public delegate void OnNodeConnectedDelegate(TMeshNode Node);
    public delegate void OnNodeDisconnectedDelegate(TMeshNode Node);
    public delegate ValueTask OnMessageReceivedDelegate(TMeshNode Node, CommonRPCChannel Channel, object Message);
    public delegate ValueTask<object?> OnRequestReceivedDelegate(TMeshNode Node, CommonRPCChannel Channel, object Request, System.Threading.CancellationToken cancellationToken);

    /// <summary>
    /// Both events start with an empty handler, so raising them never fails for lack of a
    /// subscriber.
    /// </summary>
    public event OnNodeConnectedDelegate OnNodeConnected = c => { };
    public event OnNodeDisconnectedDelegate OnNodeDisconnected = c => { };
    public OnMessageReceivedDelegate OnMessageReceived;
    public OnRequestReceivedDelegate OnRequestReceived;

    /// <summary>
    /// Adds a this-mesh connection to the mesh
    /// </summary>
    public void AddNodeConnection(IConnection connection)
    {
        // Only connections that a negotiation has tagged with a node are accepted; any other
        // connection is ignored silently.
        if (connection.Tag is not TMeshNode Node) return;
        if (IsDisposed) return;

        var MainChannel = connection.MainChannel;
        // These assignments replace whatever handlers the channel had. From now on, inbound
        // traffic on it is resolved to the node through Channel.Tag.
        MainChannel.OnMessageReceived = _OnMessageReceived;
        MainChannel.OnRequestReceived = _OnRequestReceived;

        Node.Channels.Add(MainChannel);

        // Exchange resets the flag to 0 and returns its old value. Only the first call after a
        // negotiation created the node sees 1, so OnNodeConnected fires once per new node, on a
        // continuation 250 ms later.
        if (Interlocked.Exchange(ref Node.__isnew, 0) == 1) // newly created node
            Task.Delay(250).ContinueWith(_ => OnNodeConnected?.Invoke(Node)).IgnoreWarning();

    }

    public async Task<bool> PerformServerSideNegotiation(SequentialChannel NegotiationChannel)
    {
        // Waits up to 40 seconds for the peer's registration. A missing request fails the
        // negotiation before any node is created.
        var RegistrationReq = (await NegotiationChannel.GetRequest<Request>(TimespanEx.FromSeconds(40)).ConfigureAwait(false)).request;
        if (RegistrationReq == null) return false;

        var RegistrationResp = new Response
        {
            IsSuccess = true,
            NodeId = this.MyNodeId
        };

        try
        {
            // If the response cannot be sent, the negotiation returns false and leaves the node
            // table untouched.
            await NegotiationChannel.SendResponseAsync(RegistrationReq, RegistrationResp).ConfigureAwait(false);
        } catch { return false; }


        while (true)
        {
            // Keyed by the id the peer sent. A new node is built with Activator through
            // _createNodeInstance.
            var Node = _Nodes.TryGetOrAdd(RegistrationReq.NodeId, _createNodeInstance, out var isnew);
        
            lock (Node) // we lock in case two negotiations for the same node happen at the same time.
            {
                // A node that RemoveNodeConnection dropped in the meantime is not reused.
                if (!ReferenceEquals(_Nodes.TryGetOrDefault(RegistrationReq.NodeId), Node)) continue;

                var Channel = NegotiationChannel.Connection.MainChannel;
                Channel.Connection.Tag = Node;
                Channel.Tag = Node;
                // The flag is set only when this call created the node. AddNodeConnection later
                // consumes it.
                if (isnew) Node.__isnew = 1;
            }

            return true;
        }
    }

    public async Task<bool> PerformClientSideNegotiation(SequentialChannel NegotiationChannel)
    {
        var req = new Request
        {
            NodeId = MyNodeId,
        };
        // The client sends its own id and keys the node by the NodeId in the server's response.
        var RegistrationResp = await NegotiationChannel.SendRequestAsync<Response>(req).ConfigureAwait(false);
        if (RegistrationResp == null) return false;

        while (true)
        {
            var Node = _Nodes.TryGetOrAdd(RegistrationResp.NodeId, _createNode, out var isnew);
            lock (Node) // we lock in case two negotiations for the same node happen at the same time.
            {
                // A node that RemoveNodeConnection dropped in the meantime is not reused.
                if (!ReferenceEquals(_Nodes.TryGetOrDefault(RegistrationResp.NodeId), Node)) continue;

                var Channel = NegotiationChannel.Connection.MainChannel;
                Channel.Connection.Tag = Node;
                Channel.Tag = Node;
                if (isnew) Node.__isnew = 1;
            }

            return true;
        }
    }

    public void RemoveNodeConnection(IConnection Connection)
    {
        // A null connection, or one that was never tagged by a negotiation, is ignored.
        if (Connection?.Tag is not TMeshNode Node) return;

        lock (Node) // we lock in case two negotiations for the same node happen at the same time.
        {
            CommonRPCChannel Channel = Connection.MainChannel;
            Node.Channels.Remove(Channel);

            // MainChannel returns null when no remaining channel is both open and not disposed.
            // Channels that are present but closed therefore also lead to removal.
            if (Node.MainChannel == null) // no more active channels
            {
                // remove Node form the dictionary
                _Nodes.Remove(Node.NodeId);
                // Disposing the node also disposes its remaining channels.
                Node.Dispose();


                // The disconnect handler runs on the thread pool, outside the node lock.
                Task.Run(() => OnNodeDisconnected?.Invoke(Node)).IgnoreWarning(); // let the event propagate in an new task
            }
        }
    }

    /// <summary>
    /// An unknown node, or one without a usable channel, yields Default instead of an error. A null
    /// Timeout falls back to DefaultRequestTimeout.
    /// </summary>
    public ValueTask<TResp?> SendRequest<TResp>(uint NodeId, object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer Serializer = null, TResp? Default = null) where TResp : class
    {
        var Node = _Nodes.TryGetOrDefault(NodeId);
        if (Node == null) return ValueTask.FromResult(Default!);

        var MainChannel = Node.MainChannel;
        if (MainChannel == null || MainChannel.IsDisposed) return ValueTask.FromResult(Default!);

        return MainChannel.SendRequestAsync<TResp>(Request, Timeout ?? DefaultRequestTimeout, cancellationToken, Serializer);

    }

    /// <summary>
    /// Each node is sent to through its own MainChannel. Nodes without a usable channel are
    /// skipped, and a failure on one node is swallowed inside its lambda, so the other sends go
    /// ahead.
    /// </summary>
    public ValueTask BroadcastMessage(object Message, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        => new ValueTask(_Nodes.Values.AsyncConsumption(32, async (node) =>
        {
            try
            {
                var chan = node.MainChannel;
                if (chan == null || chan.IsDisposed) return;
                await chan.SendMessageAsync(Message, cancellationToken, Serializer);
            }
            catch
            {
            }
        }));


    // PRIVATES
    public ValueTask _OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object? Message) => OnMessageReceived?.Invoke(Channel.Tag as TMeshNode, Channel, Message) ?? default;
    /// <summary>
    /// When no request handler is set, default gives a completed null result.
    /// </summary>
    public ValueTask<object?> _OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, System.Threading.CancellationToken cancellationToken)
        => OnRequestReceived?.Invoke(Channel.Tag as TMeshNode, Channel, Request, cancellationToken) ?? default;

    private static TMeshNode _createNode(uint id) => new TMeshNode { NodeId = id };

    internal static TMeshNode _createNodeInstance(uint id)
    {
        var node = Activator.CreateInstance(typeof(TMeshNode)) as TMeshNode;
        node.NodeId = id;
        return node;
    }




    /// <summary>
    /// The finalizer runs Dispose only if it has not already happened.
    /// </summary>
    ~Mesh()
    {
        if (!IsDisposed)
            Dispose();
    }

    public void Dispose()
    {
        try
        {
            // The flag check and the set happen under one lock, so only one caller runs the
            // cleanup.
            lock (this)
            {
                if (IsDisposed)
                    return;

                IsDisposed = true;
            }

            GC.SuppressFinalize(this);

            // GetAndClear empties the table and disposes every node that was in it. Any exception
            // here is swallowed.
            foreach (var kv in _Nodes.GetAndClear())
                kv.Value.Dispose();

        }
        catch
        {

        }
    }
}
