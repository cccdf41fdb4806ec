/*
 * Wraps a single QueueMsgResult together with its client id so it can be forwarded as one
 * MessagePack object with keys 0 and 1.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages
{
    [MessagePackObject]
    public sealed partial class Forwarded_QueueMsgResult : IForwardedMessage
    {
        [Key(0)]
        public ClientUID ClientId { get; set; }

        [Key(1)]
        public QueueMsgResult Message { get; set; }

        /// <summary>
        /// Explicit IForwardedMessage member, reached only through that interface; NotMapped keeps
        /// it out of data-annotation mappings.
        /// </summary>
        [NotMapped]
        object IForwardedMessage.Message
        {
            get
            {
                return Message;
            }
            set
            {
                // A value of any other type, or null, leaves Message null rather than throwing.
                Message = value as QueueMsgResult;
            }
        }
    }
}
