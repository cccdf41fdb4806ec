using System;
using System.ComponentModel;

namespace Welbelio.SPChannel.Transport.NamedPipes
{
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ServerFlags : uint
    {
        None = 0,
    }

    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ClientFlags : uint
    {
        None = 0,
        /// <summary>
        /// IsSideLink is the only client option; ServerFlags defines none.
        /// </summary>
        IsSideLink = 1
    }

    /// <summary>
    /// Options of a named-pipe client or server; none are defined yet.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class NamedPipeOptions
    {
    }
}
