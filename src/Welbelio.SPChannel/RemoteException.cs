/*
 * Exception that carries, beside its message, an exception type name and a stack trace as plain
 * strings; only code in this assembly can construct it.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;


namespace Welbelio.SPChannel;
[EditorBrowsable(EditorBrowsableState.Never)]
public class RemoteException : Exception
{
    public readonly string ExceptionType;
    public readonly string RemoteStackTrace;
    internal RemoteException(string exceptionType, string message, string stackTrace) : base(message)
    {
        this.ExceptionType = exceptionType;
        this.RemoteStackTrace = stackTrace;
    }
}
