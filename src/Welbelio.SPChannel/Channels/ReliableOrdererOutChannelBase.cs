using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Messages.ReliableOrdererChannel;

namespace Welbelio.SPChannel.Channels
{
    /// <summary>
    /// Sending side of a reliable ordered channel (its peer is a ReliableOrdererInChannelBase):
    /// messages get consecutive ids from 1, stay pending until the peer acknowledges them (Acks),
    /// and ids the peer reports missing are sent again. At most MaxPendingMessages are in flight.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class ReliableOrdererOutChannelBase : Channel
    {
        public const int MaxPendingMessages = 64;

        /// <summary>Called with each message once the peer acknowledged it.</summary>
        public Action<object> OnMessageAcked;

        public bool IsDisposing { get; private set; }

        private readonly Dictionary<uint, object> pending = new();
        private readonly SemaphoreSlim window = new(MaxPendingMessages, MaxPendingMessages);
        private readonly SemaphoreSlim sendLock = new(1, 1);
        private uint lastID;

        public ReliableOrdererOutChannelBase() : base() { }

        /// <summary>Sends Message in order; waits while MaxPendingMessages are unacknowledged.</summary>
        public async ValueTask SendMessage(object Message, CancellationToken cancellationToken)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("Channel");

            await window.WaitAsync(cancellationToken).ConfigureAwait(false);
            uint id = 0;
            try
            {
                // Ids are taken and sent under one lock, so they leave in id order.
                await sendLock.WaitAsync(cancellationToken).ConfigureAwait(false);
                try
                {
                    id = ++lastID;
                    if (id == 0)
                        id = ++lastID;
                    lock (pending)
                        pending[id] = Message;
                    await __txMessage(Message, false, false, 0, id, MessagePriority.NormalPriority, cancellationToken).ConfigureAwait(false);
                }
                finally
                {
                    sendLock.Release();
                }
            }
            catch
            {
                bool removed;
                lock (pending)
                    removed = id != 0 && pending.Remove(id);
                if (removed || id == 0)
                    window.Release();
                throw;
            }
        }

        protected override async ValueTask _OnRX(object Message, bool IsRequest, bool IsResponse, uint MessageID, uint CorrelationID, bool IsCancelable)
        {
            if (Message is not Acks acks)
                return;

            if (acks.received is not null)
            {
                foreach (var id in acks.received)
                {
                    object? msg;
                    lock (pending)
                    {
                        if (!pending.Remove(id, out msg))
                            continue;
                    }
                    window.Release();
                    try
                    {
                        OnMessageAcked?.Invoke(msg);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "OnMessageAcked handler failed");
                    }
                }
            }

            if (acks.missing is not null && !IsDisposed)
            {
                foreach (var id in acks.missing)
                {
                    object? msg;
                    lock (pending)
                    {
                        if (!pending.TryGetValue(id, out msg))
                            continue;
                    }
                    try
                    {
                        await __txMessage(msg, false, false, 0, id, MessagePriority.NormalPriority, CancellationToken.None).ConfigureAwait(false);
                    }
                    catch { }
                }
            }
        }

        protected override ValueTask _OnBeforeDispose()
        {
            IsDisposing = true;
            return base._OnBeforeDispose();
        }
    }
}
