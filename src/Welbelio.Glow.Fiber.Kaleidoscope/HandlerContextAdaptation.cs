/*
 * Wraps a Kaleidoscope client handler context so that it can serve as the SDK IHandlerContext,
 * passing progress updates through to it.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Fiber.Kaleidoscope;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class HandlerContextAdaptation(Welbelio.Glow.Kaleidoscope.Client.IHandlerContext ctx) : IHandlerContext
{
    public static readonly HandlerContextAdaptation Empty = new(null);

    public readonly Welbelio.Glow.Kaleidoscope.Client.IHandlerContext Kaleidoscope_IHandlerContext = ctx;

    /// <summary>
    /// When the wrapped context is null, as it is for Empty, this call does nothing.
    /// </summary>
    public void UpdateProgress(byte progress, byte state, string status) 
        => Kaleidoscope_IHandlerContext?.UpdateProgress(progress, state, status);
}
