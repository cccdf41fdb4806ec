/*
 * Pairs an ActivateStreamRequest with the client it belongs to, so both travel together as
 * MessagePack keys 0 and 1.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages
{
    [MessagePackObject]
    public sealed partial class Forwarded_ActivateStreamRequest : IForwardedMessage
    {
        [Key(0)]
        public ClientUID ClientId { get; set; }

        [Key(1)]
        public ActivateStreamRequest Message { get; set; }

        /// <summary>
        /// Untyped view of Message for IForwardedMessage callers; assigning any object that is not
        /// an ActivateStreamRequest stores null through the as-cast.
        /// </summary>
        [NotMapped]
        object IForwardedMessage.Message { get => Message; set => Message = value as ActivateStreamRequest; }
    }
}
