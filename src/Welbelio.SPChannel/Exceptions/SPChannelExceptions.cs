/*
 * Exception types for transport failures. RemoteSocketClosedException derives from
 * TransportSocketException, so catching the base also catches remote closes. The security and
 * not-ready exceptions derive from Exception directly and are not caught that way.
 */
using System;
using System.ComponentModel;
using Welbelio.SPChannel.Transport;

namespace Welbelio.SPChannel.Exceptions;

[EditorBrowsable(EditorBrowsableState.Never)]
public class TransportSocketException : Exception
{
    public TransportSocketException(string msg) : base(msg)
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class RemoteSocketClosedException(string msg) : TransportSocketException(msg)
{
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class TransportSecurityException : Exception
{
    public TransportSecurityException(string msg) : base(msg)
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class TransportChannelNotReadyException : Exception
{
    public TransportChannelNotReadyException(string msg) : base(msg)
    {
    }
}
