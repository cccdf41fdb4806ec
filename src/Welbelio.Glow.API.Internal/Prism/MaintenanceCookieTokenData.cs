/*
 * MessagePack payload with integer keys 0 to 2 carrying a nonce, a qspace value and an expiry
 * time; it holds data only and checks nothing.
 */
using System;
using System.Buffers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MessagePack;

// ReSharper disable once CheckNamespace
namespace Welbelio.Glow.API.Internal.Prism;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MaintenanceCookieTokenData
{
    [Key(0)]
    public int Nonce { get; set; }

    [Key(1)]
    public long qspace { get; set; }

    [Key(2)]
    public DateTimeOffset ExpiresAt { get; set; }
}
