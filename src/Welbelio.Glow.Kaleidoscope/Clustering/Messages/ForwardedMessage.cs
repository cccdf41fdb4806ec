/*
 * Pairs a client-bound message with the target client's identifier so one node can hand it to the
 * node that holds that client. WrapMessage picks the wrapper class that matches the message's
 * runtime type. The receiving side reads ClientId and the untyped Message through the interface
 * and forwards the inner message. Each wrapper stores the message under its concrete type with
 * fixed MessagePack keys, so the exact type is restored on deserialization, while an explicit
 * interface property exposes it as object.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages
{
    /// <summary>
    /// Common view of every forwarding wrapper, so receivers need not know the concrete message
    /// type.
    /// </summary>
    public interface IForwardedMessage
    {
        ClientUID ClientId { get; set; }
        object? Message { get; set; }

        /// <summary>
        /// Tests the message against nine known types in turn and returns the matching wrapper.
        /// Anything else raises a debug assertion and yields null, so callers must handle a null
        /// result.
        /// </summary>
        public static IForwardedMessage? WrapMessage(ClientUID ClientId, object Message)
        {
            if (Message is QueueMsg)
            {
                return new Forwarded_QueueMsg
                {
                    ClientId = ClientId,
                    Message = Message as QueueMsg,
                };
            }
            else if (Message is QueueMsgAck)
            {
                return new Forwarded_QueueMsgAck
                {
                    ClientId = ClientId,
                    Message = Message as QueueMsgAck,
                };
            }
            else if (Message is QueueMsgAckBatch)
            {
                return new Forwarded_QueueMsgAckBatch
                {
                    ClientId = ClientId,
                    Message = Message as QueueMsgAckBatch,
                };
            }
            else if (Message is QueueMsgResult)
            {
                return new Forwarded_QueueMsgResult
                {
                    ClientId = ClientId,
                    Message = Message as QueueMsgResult,
                };
            }
            else if (Message is QueueMsgResultBatch)
            {
                return new Forwarded_QueueMsgResultBatch
                {
                    ClientId = ClientId,
                    Message = Message as QueueMsgResultBatch,
                };
            }
            else if (Message is RequestStatusUpdateMsg)
            {
                return new Forwarded_RequestStatusUpdateMsg
                {
                    ClientId = ClientId,
                    Message = Message as RequestStatusUpdateMsg,
                };
            }
            else if (Message is RequestCancelationMsg)
            {
                return new Forwarded_RequestCancelationMsg
                {
                    ClientId = ClientId,
                    Message = Message as RequestCancelationMsg,
                };
            }
            else if (Message is ActivateTunnelRequest)
            {
                return new Forwarded_ActivateTunnelRequest
                {
                    ClientId = ClientId,
                    Message = Message as ActivateTunnelRequest,
                };
            }
            else if (Message is ActivateStreamRequest)
            {
                return new Forwarded_ActivateStreamRequest
                {
                    ClientId = ClientId,
                    Message = Message as ActivateStreamRequest,
                };
            }
            else
            {
                Welbelio.DebugEx.Assert("Unknown message, cannot be forwarded");
                return null;
            }
        }
    }

    namespace ForwardedMessages
    {
        [MessagePackObject]
        public sealed partial class Forwarded_QueueMsg : IForwardedMessage
        {
            /// <summary>
            /// Keys 0 and 1 are positions on the wire; changing them breaks exchange with peers
            /// that use the current layout.
            /// </summary>
            [Key(0)]
            public ClientUID ClientId { get; set; }

            [Key(1)]
            public QueueMsg? Message { get; set; }

            /// <summary>
            /// Setting this through the interface with a value of another type stores null, because
            /// of the as cast.
            /// </summary>
            [NotMapped]
            object? IForwardedMessage.Message { get => Message; set => Message = value as QueueMsg; }
        }

        [MessagePackObject]
        public sealed partial class Forwarded_QueueMsgAck : IForwardedMessage
        {
            [Key(0)]
            public ClientUID ClientId { get; set; }

            [Key(1)]
            public QueueMsgAck? Message { get; set; }

            [NotMapped]
            object? IForwardedMessage.Message { get => Message; set => Message = value as QueueMsgAck; }
        }
    }
}
