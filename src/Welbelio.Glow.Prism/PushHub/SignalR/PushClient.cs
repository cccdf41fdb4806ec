/*
 * Sends topic messages to one SignalR connection through its IClientProxy. A send made with a
 * cancellable token registers a callback that tells the client about cancellation with a
 * CANCEL_REQUEST message carrying the correlation id. Failed sends and failed cancel notices
 * dispose the client, and a disposal not caused by a disconnect aborts the hub connection.
 */
using Microsoft.AspNetCore.SignalR;
using Welbelio.Glow.SDK.Client;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Prism;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    internal sealed class PushClient : Welbelio.Glow.Prism.PushHub.PushClient
    {
        public HubCallerContext HubCallerContext;
        public string SignalRConnectionId;
        public IClientProxy? clientProxy;

        public override async Task<bool> Push(string topic, byte[] message, Dictionary<ClientId.Serializers, byte[]>? messages, CorrelationUID correlationId, CancellationToken cancellationToken)
        {
            if (IsDisposed) return false;

            // The null check and the sends below use the same local snapshot of the proxy field.
            var _clientProxy = clientProxy; if (_clientProxy == null) return false;

            if (message == null)
            {
                // Without a raw message, the pre-serialized variant for this client's Serializer
                // is used; if none exists the push returns false.
                message = messages?.TryGetOrDefault(Serializer);
            }
            if (message == null) return false;

            try
            {
                if (!cancellationToken.CanBeCanceled)
                {
                    await __send(topic, message, correlationId, cancellationToken);
                }
                else
                {
                    // The cancel notice is fired without being awaited, and the registration is
                    // removed once the send finishes.
                    using (cancellationToken.Register(() => Cancel(correlationId).IgnoreWarning()))
                        await __send(topic, message, correlationId, cancellationToken);
                }

                return true;

                Task __send(string topic, byte[] message, CorrelationUID correlationId, CancellationToken cancellationToken)
                {
                    // With a valid correlation id the client also receives the id and whether the
                    // send can be cancelled, so it can match a later CANCEL_REQUEST.
                    if (correlationId.IsValid())
                        return _clientProxy.SendAsync(topic, new SerializedMessage(message), correlationId.Value, cancellationToken.CanBeCanceled, cancellationToken);
                    else
                        return _clientProxy.SendAsync(topic, new SerializedMessage(message), cancellationToken);
                }

            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Cancellation requested by the caller is not treated as a failure: the client
                // stays alive.
                return false;
            }
            catch (Exception ex)
            {
                if (QuantumSpace != null && QuantumSpace.LogLevel <= LogLevel.Debug)
                {
                    DebugEx.Assert(ex, $"Exception while sending data to signalR client {this.ClientId}");
                }

                // Any other send failure is logged at Debug level or lower and then disposes the
                // client.
                await DisposeAsync();
            }
            return false;
        }
        public override async Task<bool> Cancel(CorrelationUID correlationId)
        {
            if (IsDisposed || correlationId.IsValid() == false) return false;

            var _clientProxy = clientProxy; if (_clientProxy == null) return false;

            try
            {
                await _clientProxy.SendAsync("CANCEL_REQUEST", correlationId.Value);
                return true;
            }
            catch
            {
                await DisposeAsync();
            }

            return false;
        }
        protected override async ValueTask __DisposeAsync(bool isDisconnecting)
        {
            // When disposal comes from the connection already disconnecting the abort is skipped;
            // abort errors are ignored.
            if (isDisconnecting == false)
            {
                try
                {
                    HubCallerContext?.Abort();
                }
                catch { /* ok.. */ }
            }
        }
    }
}
