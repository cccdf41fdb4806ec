using System;
using System.ComponentModel;

namespace Welbelio.SPChannel.Exceptions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MessageTooLargeException : Exception
    {
        /// <summary>
        /// Size is the offending message length and Allowed the limit it exceeded.
        /// </summary>
        public readonly uint Size;
        public readonly uint Allowed;
        public readonly bool IsStream;
    }
}
