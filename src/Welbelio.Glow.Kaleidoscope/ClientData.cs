using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope
{
    /// <summary>
    /// A client (service or entity) of a quantum space, as the broker sees it: connected to this
    /// node (ConnectedClientData) or to another node of the cluster (RemoteClientData).
    /// </summary>
    internal abstract class ClientData
    {
        public readonly ClientUID ClientId;
        public readonly string EntityId;
        public readonly string EntityType;
        public readonly long QuantumSpaceId;
        public readonly long QuantumSpaceFence;
        public readonly string ServiceName;
        /// <summary>True when the client's connection ends on this node.</summary>
        public readonly bool IsConnected;
        public bool IsDebugger { get; set; }

        public abstract TimespanEx RTT { get; }
        public abstract byte Load { get; }

        protected ClientData(ClientUID ClientId, string EntityId, string EntityType, long QuantumSpaceId, long QuantumSpaceFence, string ServiceName, bool IsConnected)
        {
            this.ClientId = ClientId;
            this.EntityId = EntityId;
            this.EntityType = EntityType;
            this.QuantumSpaceId = QuantumSpaceId;
            this.QuantumSpaceFence = QuantumSpaceFence;
            this.ServiceName = ServiceName;
            this.IsConnected = IsConnected;
        }

        public abstract ValueTask SendMessageAsync(object Message, CancellationToken cancellationToken = default, ISerializer Serializer = null);
        public abstract ValueTask<TRsp> SendRequestAsync<TRsp>(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null) where TRsp : class;
        public abstract Task<TunnelChannel> CreateTunnelAsync(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null);
    }

    /// <summary>
    /// A client whose connection ends on this node; everything is sent over its main channel.
    /// </summary>
    internal sealed class ConnectedClientData : ClientData
    {
        public readonly IConnection Connection;
        public readonly QuantumSpaceInfo QuantumSpace;
        public readonly string AuthKeyId;
        public readonly byte[] P2PPublicKey;
        public readonly int P2PPort;

        public override TimespanEx RTT => Connection.RTT;
        public override byte Load => Connection.RemoteHostLoad;

        public ConnectedClientData(IConnection Connection, QuantumSpaceInfo QuantumSpace, Messages.Hello.Request hello, bool IsDebugger)
            : base(hello.ClientId, hello.EntityId, hello.EntityType, QuantumSpace.Id, hello.QuantumSpaceFence, hello.ServiceName, true)
        {
            this.Connection = Connection;
            this.QuantumSpace = QuantumSpace;
            AuthKeyId = hello.AuthKeyId;
            P2PPublicKey = hello.P2PPublicKey;
            P2PPort = hello.P2PPort;
            this.IsDebugger = IsDebugger;
        }

        public override ValueTask SendMessageAsync(object Message, CancellationToken cancellationToken = default, ISerializer Serializer = null)
            => Connection.MainChannel.SendMessageAsync(Message, cancellationToken, Serializer);

        public override ValueTask<TRsp> SendRequestAsync<TRsp>(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null)
            => Connection.MainChannel.SendRequestAsync<TRsp>(Request, Timeout, cancellationToken, Serializer);

        /// <summary>Hands a message a peer node forwarded for this client to its connection.</summary>
        public ValueTask ForwardMessage(object Message, CancellationToken cancellationToken)
            => Connection.MainChannel.SendMessageAsync(Message, cancellationToken);

        /// <summary>Hands a request a peer node forwarded for this client to its connection and returns the client's answer.</summary>
        public async ValueTask<object> ForwardRequest(object Request, CancellationToken cancellationToken)
            => await Connection.MainChannel.SendRequestAsync<object>(Request, null, cancellationToken).ConfigureAwait(false);

        public override Task<TunnelChannel> CreateTunnelAsync(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null)
            => Connection.MainChannel.CreateNewChannelAsync<TunnelChannel>(Request, Timeout, cancellationToken, Serializer ?? Welbelio.SPChannel.Serializers.MsgPack.Serializer_Index);
    }
}
