/*
 * Client contract that adds a disposed-state flag on top of IDisposable.
 */
using System;

namespace Welbelio.Glow.SDK.Client
{
    public interface IGlowClient : IDisposable
    {
        bool IsDisposed { get; }
    }
}
