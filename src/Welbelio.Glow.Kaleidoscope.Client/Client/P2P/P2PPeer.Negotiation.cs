using System.Threading.Tasks;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope.Client.P2P;

public sealed partial class P2PPeer
{
    /// <summary>
    /// Client side of the P2P handshake on an outgoing link: presents this client and the broker's
    /// signature for the connection to the peer, and checks the peer's answer and signature.
    /// </summary>
    private async Task Negotiator(Connection Connection, SequentialChannel Channel, bool IsNewConnection)
    {
        var cc = Mesh.ClientConnection;

        byte[]? signature;
        long signatureUnixTimestamp;
        lock (this)
        {
            signature = OutgoingConnectionRequestSignature;
            signatureUnixTimestamp = OutgoingConnectionRequestSignatureUnixTimestamp;
        }

        var rsp = await Channel.SendRequestAsync<Response>(new Request()
        {
            Version = P2PProtocol.Version.ToString(),
            ClientId = Mesh.MyUID,
            TargetClientId = ClientId,
            EntityId = cc.EntityId,
            EntityType = cc.EntityType,
            QuantumSpaceFence = cc.QuantumSpaceFence,
            ServiceName = cc.ServiceName,
            Signature = signature,
            SignatureUnixTimestamp = signatureUnixTimestamp,
        }, TimespanEx.Seconds_30).ConfigureAwait(false);

        if (rsp is null)
            throw new NegotiationFailedException("No hello response from peer");
        if (!rsp.IsSuccess)
            throw new NegotiationFailedException(rsp.Message ?? "Peer rejected the connection");
        if (rsp.ClientId != ClientId)
            throw new NegotiationFailedException("Connected to an unexpected peer");
        if (!Mesh.VerifyPeerSignature(ClientId, EntityId, EntityType, QuantumSpaceFence, ServiceName, rsp.Signature, rsp.SignatureUnixTimestamp))
            throw new NegotiationFailedException("Invalid peer signature");

        lock (this)
        {
            IncommingConnectionRequestSignature = rsp.Signature;
            IncommingConnectionRequestSignatureUnixTimestamp = rsp.SignatureUnixTimestamp;
        }
    }
}
