/*
 * Exception whose message is the given text prefixed with "broken link:" with no space added.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;


using MessagePack;

namespace Welbelio.SPChannel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class BrokenLinkException : Exception
{
    public BrokenLinkException(string message)
        : base("broken link:" + message)
    {

    }
}
