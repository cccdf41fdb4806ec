using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Welbelio.SPChannel;

/// <summary>
/// Thrown when channel negotiation fails.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class NegotiationFailedException : Exception
{
    /// <summary>
    /// Gets or sets whether further reconnects should be disabled.
    /// </summary>
    public bool DisableReconnect { get; set; }

    /// <inheritdoc cref="Exception(string)" />
    public NegotiationFailedException(string message) : base(message) { }

    /// <inheritdoc cref="Exception(string,Exception?)" />
    public NegotiationFailedException(string message, Exception innerException) : base(message, innerException) { }
}
