/*
 * Routes published messages from a named exchange to broker queues by routing key. Each normalized
 * key maps to a set of queue names. BindQueue and UnbindQueue edit those sets and keep XOR hash
 * codes in step, so comparing RoutingKeySetHashCode or ComputeP2PHashCode values shows whether
 * bindings changed. Enqueue resolves a key either directly or as a compound 'prefix>a|b' key whose
 * queue sets are intersected, then hands one queue message to each target queue. HandleExchangeMsg
 * is the entry point: an empty exchange name sends straight to the reply client, and any other
 * name goes through Enqueue.
 */
using Welbelio.VFSharp.Common.Types.Collections;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.Glow.Kaleidoscope.Queues;

namespace Welbelio.Glow.Kaleidoscope
{
    internal sealed class Exchange
    {
        /// <summary>
        /// Holds the queue names bound to one routing key, plus the XOR of their name hashes; the
        /// exchange changes both together under its lock.
        /// </summary>
        private sealed class RoutingKeyBindingInfo
        {
            public uint QueueSetHashCode = 0u;
            public readonly HashSetTS<string> Queues = new HashSetTS<string>(true);
        }

        /// <summary>
        /// Keys are normalized routing keys; 31 is the initial capacity.
        /// </summary>
        private readonly ConcurrentDictionary<string, RoutingKeyBindingInfo> _RoutingKeys = new ConcurrentDictionary<string, RoutingKeyBindingInfo>(Welbelio.Extensions.ClampFloor(Environment.ProcessorCount, 16), 31);
        /// <summary>
        /// Returns a snapshot copy, so a later bind or unbind does not change a collection that was
        /// already handed out.
        /// </summary>
        public IReadOnlyCollection<string> RoutingKeys => new System.Collections.ObjectModel.ReadOnlyCollection<string>(_RoutingKeys.Keys.ToList());

        public readonly string ExchangeName;

        public readonly QuantumSpaceInfo qSpace;

        /// <summary>
        /// XOR of the hash of every bound routing key and of every queue name in each key's set. A
        /// queue bound to two keys adds its hash twice, so it cancels out of this value while both
        /// bindings hold.
        /// </summary>
        public uint RoutingKeySetHashCode = 0u;

        public Exchange(QuantumSpaceInfo qSpace, string ExchangeName)
        {
            this.qSpace = qSpace;
            this.ExchangeName = ExchangeName;
        }

        /// <summary>
        /// Starts from the key's queue-set hash and XORs in each bound queue's own
        /// P2PRoutingKeyCodeSetHashCode. Queues no longer in the quantum space are skipped, and an
        /// unknown or null key yields 0.
        /// </summary>
        public uint ComputeP2PHashCode(string RoutingKey)
        {
            var rk = RoutingKey.ToNormalizedString();
            if (rk == null) return 0u;

            if (!_RoutingKeys.TryGetValue(rk, out var rkInfo)) return 0u;

            uint HashCode = rkInfo.QueueSetHashCode;
            foreach (var qname in rkInfo.Queues)
            {
                if (qSpace.TryGetQueue(qname, out BrokerQueue queue))
                {
                    HashCode ^= queue.P2PRoutingKeyCodeSetHashCode;
                }
            }
            return HashCode;
        }

        /// <summary>
        /// Returns the binding set itself rather than a copy, so its contents can change while the
        /// caller enumerates it.
        /// </summary>
        public IEnumerable<string> GetBindings(string RoutingKey)
        {
            var rk = RoutingKey.ToNormalizedString();
            if (rk == null) return Enumerable.Empty<string>();

            if (_RoutingKeys.TryGetValue(rk, out var rkInfo))
            {
                return rkInfo.Queues;
            }
            return Enumerable.Empty<string>();
        }

        public bool HasBinding(string RoutingKey, string QueueName)
        {
            var qn = QueueName.ToNormalizedString();
            if (qn == null) return false;

            // An empty string passes through ToNormalizedString unchanged instead of becoming
            // null, so it is rejected here before the lookup.
            if (string.IsNullOrEmpty(RoutingKey))
            {
                return false;
            }
            var rk = RoutingKey.ToNormalizedString();
            if (rk == null) return false;

            if (!_RoutingKeys.TryGetValue(rk, out var rkInfo)) return false;
            return rkInfo.Queues.Contains(qn);
        }

        /// <summary>
        /// Returns false only for an invalid queue name or an empty key list. Null or whitespace
        /// keys are skipped, and the result is still true even when nothing new was bound.
        /// </summary>
        public bool BindQueue(string[] RoutingKeys, string QueueName)
        {
            var qname = QueueName.ToNormalizedString();
            if (qname == null) return false;

            if (RoutingKeys == null || RoutingKeys.Length == 0) return false;

            foreach (var key in RoutingKeys)
            {
                var k = key.ToNormalizedString();
                if (k == null) continue;
                // The lock joins the lookup, the set change and both hash updates into one step,
                // so concurrent binds cannot create a key twice or let the hashes drift from the
                // sets.
                lock (this)
                {
                    if (!_RoutingKeys.TryGetValue(k, out var rkInfo) || rkInfo == null)
                    {
                        _RoutingKeys[k] = rkInfo = new RoutingKeyBindingInfo();
                        // A new key mixes its own hash into the exchange-wide code, and
                        // UnbindQueue XORs it out again when the key's last queue leaves. With a
                        // key hash of 0x10 and a queue hash of 0x3, binding moves the code from 0
                        // to 0x13 and unbinding returns it to 0.
                        RoutingKeySetHashCode ^= Welbelio.Extensions.ComputeSimpleUHash(k);
                    }
                    // The hashes are XOR-ed only when the queue was not already bound.
                    if (rkInfo.Queues.Contains(qname)) continue;
                    rkInfo.Queues.Add(qname);
                    var code = Welbelio.Extensions.ComputeSimpleUHash(qname);
                    rkInfo.QueueSetHashCode ^= code;
                    RoutingKeySetHashCode ^= code;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors BindQueue: unknown keys and queues not bound to a key are ignored, and the
        /// result is true unless the queue name or the key list is invalid.
        /// </summary>
        public bool UnbindQueue(string[] RoutingKeys, string QueueName)
        {
            var qname = QueueName.ToNormalizedString();
            if (qname == null) return false;

            if (RoutingKeys == null || RoutingKeys.Length == 0) return false;

            foreach (var key in RoutingKeys)
            {
                var k = key.ToNormalizedString();
                if (k == null) continue;
                lock (this)
                {
                    if (_RoutingKeys.TryGetValue(k, out var rkInfo))
                    {
                        // The code is XOR-ed only when the queue was bound.
                        if (!rkInfo.Queues.Contains(qname)) continue;
                        rkInfo.Queues.Remove(qname);
                        var code = Welbelio.Extensions.ComputeSimpleUHash(qname);
                        rkInfo.QueueSetHashCode ^= code;
                        RoutingKeySetHashCode ^= code;
                        // Dropping an emptied key makes later direct lookups of it fail in Enqueue
                        // and ComputeP2PHashCode, and takes its hash out of the exchange-wide
                        // code.
                        if (rkInfo.Queues.Count == 0)
                        {
                            _RoutingKeys.Remove(k);
                            RoutingKeySetHashCode ^= Welbelio.Extensions.ComputeSimpleUHash(k);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns an error code instead of throwing. QueueDeliveryCount counts the queues whose
        /// Enqueue accepted the message, and ConsumerEstimation sums their estimates. A result of
        /// None can still mean zero deliveries when bound queues are missing or refuse the message.
        /// </summary>
        public Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes Enqueue(ClientData client, Messages.ExchangeMsg msg, ICollection<string> deliveredToQueues, bool estimateConsumers, out int QueueDeliveryCount, out int ConsumerEstimation)
        {
            ConsumerEstimation = 0;
            QueueDeliveryCount = 0;
            var rk = msg.RoutingKey.ToNormalizedString();
            if (rk == null) return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidRoutingKey;

            RoutingKeyBindingInfo rkInfo;
            // A key with no direct binding is read as compound: the text before the first '>' is a
            // prefix, and each '|'-separated part after it is appended to that prefix. For
            // 'orders>eu|paid', with 'orderseu' bound to {a, b} and 'orderspaid' bound to {b, c},
            // the target set is {b}. A direct binding wins even when the key contains '>'.
            if (!_RoutingKeys.TryGetValue(rk, out rkInfo) || rkInfo == null)
            {
                int ex_ind = rk.AsSpan().IndexOf('>');
                if (ex_ind == -1)
                {
                    return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidRoutingKey;
                }

                string pattern_prefix = rk.Substring(0, ex_ind);
                var rest_ = rk.Substring(ex_ind + 1);
                var pattern = rest_.Split('|', StringSplitOptions.RemoveEmptyEntries);
                if (pattern == null || pattern.Length == 0)
                {
                    return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidRoutingKey;
                }

                // The first part seeds this set, and each later part removes the queues it does
                // not share, leaving the intersection.
                HashSet<string> S = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                bool first = true;
                for (int i = 0; i < pattern.Length; i++)
                {
                    var rkey = pattern_prefix + pattern[i];
                    RoutingKeyBindingInfo tmpRKInfo;
                    // Every part must name an existing key; one missing part fails the whole
                    // compound key.
                    if (!_RoutingKeys.TryGetValue(rkey, out tmpRKInfo) || tmpRKInfo == null)
                    {
                        return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidRoutingKey;
                    }
                    if (first)
                    {
                        S.AddFromSource(tmpRKInfo.Queues);
                        first = false;
                    }
                    else
                    {
                        S.RemoveWhere(_rk => !tmpRKInfo.Queues.Contains(_rk));
                    }
                }

                // An empty intersection is reported as an invalid key rather than treated as a
                // delivery to nobody.
                if (S.Count == 0)
                {
                    return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidRoutingKey;
                }

                // This temporary binding serves only this message and is never stored in
                // _RoutingKeys, so it does not touch the hash codes.
                rkInfo = new RoutingKeyBindingInfo();
                rkInfo.Queues.AddFromSource(S);
            }

            // One queue message is built, and that same instance is passed to every target queue.
            var qmsg = Helpers.QueueMsgFromExchangeMsg(client, msg);
            if (qmsg == null)
            {
                return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.QueueMessageInvalid;
            }
            // Copying to an array first lets binds and unbinds change the set while delivery runs.
            Span<string> sl = rkInfo.Queues.ToArray().AsSpan();
            for (int i = 0; i < sl.Length; i++)
            {
                var queueId = sl[i];
                // Names that are bound but no longer in the quantum space are skipped without
                // error.
                if (qSpace.TryGetQueue(queueId, out BrokerQueue queue))
                {
                    if (queue.Enqueue(qmsg, estimateConsumers, out int es_c))
                    {
                        ConsumerEstimation += es_c;
                        QueueDeliveryCount++;
                        if (deliveredToQueues != null)
                        {
                            deliveredToQueues.Add(queue.QueueName);
                        }
                    }
                }
            }
            return Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.None;
        }

        /// <summary>
        /// Stamps the request's ArrivalTimestamp, then picks a route by exchange name. Enqueue is
        /// asked for consumer estimates only when isMsg is false.
        /// </summary>
        public static async ValueTask<Glow.Kaleidoscope.Messages.ExchangeMsgAck> HandleExchangeMsg(QuantumSpaceInfo quantumSpace, ClientData client, Glow.Kaleidoscope.Messages.ExchangeMsg req, bool isMsg)
        {
            var exchangeName = req.ExchangeName.ToNormalizedString();
            bool includeLDDR = req.Flags.HasFlag(Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags.NeedDeliveryInformation);
            req.ArrivalTimestamp = TimespanEx.GetTimeStamp();

            Glow.Kaleidoscope.Messages.ExchangeMsgAck result;

            // No exchange name means a direct send to the client named by ReplyTo, bypassing
            // queues; on success the ack reports one queue and one consumer.
            if (string.IsNullOrWhiteSpace(exchangeName))
            {
                if (!req.ReplyTo.IsValid())
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidParameters
                    };
                }

                ReplyInfo replyTo = req.ReplyTo;
                if (!replyTo.IsValid())
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.InvalidParameters
                    };
                }

                ClientData rcl = quantumSpace.GetClient(req.ReplyTo.ClientId);
                if (rcl == null)
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.ClientNotFound
                    };
                }

                var rqmsg = Helpers.QueueMsgFromExchangeMsg(client, req);
                if (rqmsg == null)
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.QueueMessageInvalid
                    };
                }

                // Any exception from the send becomes ClientDeliveryFailed with zero counts.
                try
                {
                    await rcl.SendMessageAsync(rqmsg);
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = true,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.None,
                        DeliveredToQueuesCount = 1,
                        DeliveredToConsumerEstimationCount = 1
                    };
                }
                catch
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.ClientDeliveryFailed,
                        DeliveredToQueuesCount = 0,
                        DeliveredToConsumerEstimationCount = 0
                    };
                }
            }
            else
            {
                var exchange = quantumSpace.TryGetExchangeOrDefault(exchangeName);
                if (exchange == null)
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.ExchangeNotFound
                    };
                }

                // The list of delivered queue names is built only when the sender set
                // NeedDeliveryInformation; otherwise DeliveredToQueues stays null in the ack.
                var _LCDR = includeLDDR ? new List<string>() : null;
                var errorCode = exchange.Enqueue(client, req, _LCDR, !isMsg, out var deliveredToQueues, out var deliveredToConsumerEstimations);
                if (errorCode != Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.None)
                {
                    return new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                    {
                        IsSuccess = false,
                        ErrorCode = errorCode
                    };
                }

                result = new Glow.Kaleidoscope.Messages.ExchangeMsgAck
                {
                    IsSuccess = true,
                    ErrorCode = Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes.None,
                    DeliveredToQueuesCount = deliveredToQueues,
                    DeliveredToConsumerEstimationCount = deliveredToConsumerEstimations,
                    DeliveredToQueues = _LCDR
                };
            }

            return result;
        }
    }
}
