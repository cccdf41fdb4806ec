using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// Channel for step-by-step dialogs such as negotiation: incoming requests are queued and taken
    /// in arrival order with GetRequest, and answered with SendResponseAsync. Its own requests
    /// (SendRequestAsync) get their responses as on any RPC channel.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SequentialChannel : CommonRPCChannel
    {
        private readonly System.Threading.Channels.Channel<(object request, uint MessageID)> requests = System.Threading.Channels.Channel.CreateUnbounded<(object, uint)>(new UnboundedChannelOptions { SingleReader = false, SingleWriter = false });

        /// <summary>Message id of each request taken but not yet answered.</summary>
        private readonly ConditionalWeakTable<object, StrongBox<uint>> pendingResponses = new();

        public SequentialChannel() : base() { }

        protected override ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            if (IsResponse)
                _handleIncomingResponse(Message, CorrelationID);
            else if (IsRequest && Message is not null)
                requests.Writer.TryWrite((Message, MessageID));
            return default;
        }

        /// <summary>
        /// Takes the next queued request. Its value is default when it is not a T (it is consumed
        /// anyway, and answered at once with a RemoteExceptionMessage so the peer's request does not
        /// wait out its timeout). Throws TimeoutException when none arrives within Timeout.
        /// </summary>
        public async Task<(T request, uint MessageID)> GetRequest<T>(TimespanEx Timeout, CancellationToken cancellationToken = default)
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            if (Timeout > TimespanEx.Zero && Timeout != TimespanEx.MaxTick)
                cts.CancelAfter((TimeSpan)Timeout);
            (object request, uint MessageID) item;
            try
            {
                item = await requests.Reader.ReadAsync(cts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                throw new TimeoutException($"No request received on channel '{Name}' within {Timeout}");
            }

            pendingResponses.AddOrUpdate(item.request, new StrongBox<uint>(item.MessageID));
            if (item.request is T t)
                return (t, item.MessageID);
            await SendResponseAsync(item.request, new Messages.RemoteExceptionMessage() { ExceptionType = typeof(InvalidOperationException).FullName, Message = $"Unexpected request {item.request.GetType().FullName} (expected {typeof(T).FullName})" }).ConfigureAwait(false);
            return (default!, item.MessageID);
        }

        /// <summary>Answers a request previously taken with GetRequest.</summary>
        public ValueTask SendResponseAsync(object Request, object Response, MessagePriority priority = MessagePriority.NormalPriority, CancellationToken cancellationToken = default)
        {
            if (Request is null || !pendingResponses.TryGetValue(Request, out var id))
                throw new InvalidOperationException("Unknown request (it was not taken with GetRequest)");
            pendingResponses.Remove(Request);
            return __txMessage(Response, false, true, id.Value, priority, cancellationToken);
        }

        /// <summary>Drops every queued request.</summary>
        public void Clear()
        {
            while (requests.Reader.TryRead(out _)) { }
        }

        protected override ValueTask<object?> RequestReceived(InProcessRequestInfo context, object request) => new ValueTask<object?>((object?)null);
    }
}
