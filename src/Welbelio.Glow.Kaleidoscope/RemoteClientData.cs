/*
 * Represents a client reached through the quantum space rather than over its own connection.
 * Messages and requests are wrapped with this client's id by IForwardedMessage.WrapMessage and
 * handed to QuantumSpace for delivery, while tunnel requests pass through unwrapped. The client
 * reports a fixed round-trip time and load instead of measured values. It also tracks the
 * kaleidoscope ids it is associated with: callers add ids as they appear and use the result of
 * RemoveKaleidoscope to tell when none are left.
 */
using Welbelio.Glow.Kaleidoscope.Clustering.Messages;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Kaleidoscope
{
    internal sealed class RemoteClientData : ClientData
    {
        private static readonly TimespanEx DefaultRemoteRTT = TimespanEx.FromMilliseconds(1000.00);
        private readonly QuantumSpaceInfo QuantumSpace;

        /// <summary>
        /// RTT and Load are constants rather than measurements, so every remote client reports 1000
        /// ms and 200.
        /// </summary>
        public override TimespanEx RTT => DefaultRemoteRTT;
        public override byte Load => 200;

        private readonly DictionaryTS<KaleidoscopeUID, KaleidoscopeInfo> _Kaleidoscopes = new DictionaryTS<KaleidoscopeUID, KaleidoscopeInfo>(true);

        public IReadOnlyList<KaleidoscopeUID> Kaleidoscopes => _Kaleidoscopes.Keys;

        public RemoteClientData(
            ClientUID ClientId,
            string EntityId, string EntityType, long QuantumSpaceId, QuantumSpaceInfo QuantumSpace, long QuantumSpaceFence, string ServiceName)
            : base(ClientId, EntityId, EntityType, QuantumSpaceId, QuantumSpaceFence, ServiceName, false)
        {
            this.QuantumSpace = QuantumSpace;
        }

        /// <summary>
        /// Adding is idempotent: an id already present returns its existing info. The lock joins
        /// the check and the add into one step, so two callers cannot insert the same id.
        /// </summary>
        public KaleidoscopeInfo AddKaleidoscope(KaleidoscopeUID kaleidoscopeId)
        {
            lock (this)
            {
                if (_Kaleidoscopes.TryGetValue(kaleidoscopeId, out KaleidoscopeInfo ki))
                {
                    return ki;
                }

                ki = new KaleidoscopeInfo(kaleidoscopeId);
                _Kaleidoscopes.Add(kaleidoscopeId, ki);
                return ki;
            }
        }

        /// <summary>
        /// Returns true while at least one kaleidoscope is still recorded and false once the set is
        /// empty. Removing an unknown id changes nothing but still reports that state.
        /// </summary>
        public bool RemoveKaleidoscope(KaleidoscopeUID kaleidoscopeId)
        {
            lock (this)
            {
                _Kaleidoscopes.Remove(kaleidoscopeId);
                return _Kaleidoscopes.Count > 0;
            }
        }

        public bool HasKaleidoscope(KaleidoscopeUID kaleidoscopeId)
        {
            return _Kaleidoscopes.ContainsKey(kaleidoscopeId);
        }

        public override ValueTask SendMessageAsync(object Message, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        {
            var msg = IForwardedMessage.WrapMessage(ClientId, Message);
            return QuantumSpace.SendMessageAsync(this, msg, cancellationToken, Serializer);
        }

        public override async ValueTask<TRsp> SendRequestAsync<TRsp>(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        {
            var req = IForwardedMessage.WrapMessage(ClientId, Request);
            return await QuantumSpace.SendRequestAsync<TRsp>(this, req, Timeout, cancellationToken, Serializer);
        }

        public override async Task<TunnelChannel> CreateTunnelAsync(object Request, TimespanEx? Timeout = default, CancellationToken cancellationToken = default, ISerializer Serializer = null)
        {
            // Unlike messages and requests, the tunnel request is not wrapped, and the MsgPack
            // Serializer_Index is used when no serializer is given.
            return await QuantumSpace.CreateTunnelAsync(this, Request, Timeout, cancellationToken, Serializer: Serializer ?? Welbelio.SPChannel.Serializers.MsgPack.Serializer_Index);
        }

        public sealed class KaleidoscopeInfo
        {
            public readonly KaleidoscopeUID KaleidoscopeId;

            public KaleidoscopeInfo(KaleidoscopeUID KaleidoscopeId)
            {
                this.KaleidoscopeId = KaleidoscopeId;
            }
        }
    }
}
