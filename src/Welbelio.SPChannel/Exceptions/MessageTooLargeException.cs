/*
 * Exception for a message or stream that exceeds an allowed size. Its text names the kind and both
 * sizes, for example "Stream too large (size=5000, max allowed=4096)".
 */
using System;
using System.ComponentModel;

namespace Welbelio.SPChannel.Exceptions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MessageTooLargeException : Exception
    {
        public readonly uint Size;
        public readonly uint Allowed;
        /// <summary>
        /// Only chooses the word "Stream" or "Message" in the text; both sizes are kept as given.
        /// </summary>
        public readonly bool IsStream;

        public MessageTooLargeException(uint Size, uint Allowed, bool IsStream)
            : base($"{(IsStream ? "Stream" : "Message")} too large (size={Size}, max allowed={Allowed})")
        {
            this.Size = Size;
            this.Allowed = Allowed;
            this.IsStream = IsStream;
        }
    }
}
