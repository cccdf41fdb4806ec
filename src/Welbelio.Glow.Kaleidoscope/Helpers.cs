/*
 * Shared conversions for exchange routing: name normalization, sorting queue types into async and
 * non-async, and turning an exchange message into the queue message that queues hold.
 */
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;
using System;
using System.Buffers;

namespace Welbelio.Glow.Kaleidoscope
{
    internal static class Helpers
    {
        /// <summary>
        /// Characters allowed in an already normalized name: lowercase ASCII letters, digits and
        /// printable punctuation, with no space and no uppercase.
        /// </summary>
        private static readonly SearchValues<char> _stringPatternChars =
            SearchValues.Create("abcdefghijklmnopqrstuvwxyz1234567890`~!@#$%^&*()_+-=[]{};'\\:\"|,./<>?");

        /// <summary>
        /// A string made only of allowed characters is returned as is without allocating, and so
        /// are an empty string and null. Anything else is trimmed and lowercased with the invariant
        /// culture, or becomes null if it is all whitespace. For example, ' Orders ' gives 'orders'
        /// and '   ' gives null. Inner spaces survive, so 'a b' stays 'a b'.
        /// </summary>
        public static string ToNormalizedString(this string rk)
        {
            var span = rk.AsSpan();
            if (span.Length > 0 && span.ContainsAnyExcept(_stringPatternChars))
            {
                return !span.IsWhiteSpace() ? rk.Trim().ToLowerInvariant() : null;
            }
            return rk;
        }

        /// <summary>
        /// A queue type not listed here hits a debug assertion and is then treated as async.
        /// </summary>
        public static bool IsAsyncQueue(this QueueTypes QueueType)
        {
            if (QueueType == QueueTypes.AsyncQueue || QueueType == QueueTypes.AsyncBroadcastQueue)
            {
                return true;
            }
            if (QueueType == QueueTypes.OrderedQueue || QueueType == QueueTypes.OrderedBroadcastQueue || QueueType == QueueTypes.SingleMasterQueue)
            {
                return false;
            }
            DebugEx.Assert("Unknown QueueType");
            return true;
        }

        /// <summary>
        /// Producer identity comes from the sending client, and content fields come from the
        /// message. Only the four listed flags carry over, so other exchange flags such as
        /// NeedDeliveryInformation are dropped. The arrival time is a fresh timestamp, not the one
        /// HandleExchangeMsg wrote on the request.
        /// </summary>
        public static QueueMsg QueueMsgFromExchangeMsg(ClientData client, ExchangeMsg exmsg)
        {
            return new QueueMsg
            {
                ProducerClientId = client.ClientId,
                ProducerEntityId = client.EntityId,
                ProducerEntityType = client.EntityType,
                ProducerQuantumSpaceFence = client.QuantumSpaceFence,
                ProducerServiceName = client.ServiceName,

                Payload = exmsg.Payload,
                MsgType = exmsg.MsgType,
                ReplyTo = exmsg.ReplyTo,
                Serializer = exmsg.Serializer,
                Timeout = exmsg.Timeout,
                ToF = exmsg.ToF,

                Flags = (exmsg.Flags.HasFlag(ExchangeMsg.ExchangeMsgFlags.IsRequest) ? QueueMsg.QueueMsgFlags.IsRequest : QueueMsg.QueueMsgFlags.None) |
                        (exmsg.Flags.HasFlag(ExchangeMsg.ExchangeMsgFlags.IsResponse) ? QueueMsg.QueueMsgFlags.IsResponse : QueueMsg.QueueMsgFlags.None) |
                        (exmsg.Flags.HasFlag(ExchangeMsg.ExchangeMsgFlags.EarlyExit) ? QueueMsg.QueueMsgFlags.EarlyExit : QueueMsg.QueueMsgFlags.None) |
                        (exmsg.Flags.HasFlag(ExchangeMsg.ExchangeMsgFlags.IsCancellable) ? QueueMsg.QueueMsgFlags.IsCancellable : QueueMsg.QueueMsgFlags.None),
                _ArrivalTimestamp = TimespanEx.GetTimeStamp(),
                _PreferredConsumer = exmsg.PreferredConsumer
            };
        }
    }
}
