/*
 * Exposes a Kaleidoscope-backed queue consumer to the Fiber layer. Queue binding, freezing,
 * thawing and disposal go to an underlying BasicQueueConsumer held in AsyncQueueConsumer, while
 * tunnel accept and reject go to the owning Fiber. Binding calls return false when the Fiber is
 * disposed, or when that consumer is absent or disposed.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.Fiber;
using System.Collections.Concurrent;
using Welbelio.SPChannel.Channels;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio;
using System.Buffers;

namespace Welbelio.Glow.Fiber.Kaleidoscope;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class QueueConsumer : Welbelio.Glow.Fiber.QueueConsumer
{
    public readonly Fiber Fiber;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal QueueRxAsyncDelegate callback;
        
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal Welbelio.Glow.Kaleidoscope.Client.BasicQueueConsumer AsyncQueueConsumer;

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected internal QueueConsumer(Fiber Fiber) : base(Fiber)
    {
        this.Fiber = Fiber;
    }

    public override Task<bool> BindQueue(string Exchange, string[] RoutingKeys)
    {
        if (Fiber.IsDisposed) return TaskEx.False;

        // The field is read once into a local, so the null check, the disposed check and the call
        // all act on the same instance even if the field is reassigned meanwhile.
        Welbelio.Glow.Kaleidoscope.Client.BasicQueueConsumer c = AsyncQueueConsumer;
        if (c is not null && !c.IsDisposed)
            return c.BindQueue(Exchange, RoutingKeys);
        else
            return TaskEx.False;
    }

    public override Task<bool> UnbindQueue(string Exchange, string[] RoutingKeys)
    {
        if (Fiber.IsDisposed) return TaskEx.False;

        Welbelio.Glow.Kaleidoscope.Client.BasicQueueConsumer c = AsyncQueueConsumer;
        if (c is not null && !c.IsDisposed)
            return c.UnbindQueue(Exchange, RoutingKeys);
        else
            return TaskEx.False;
    }


    /// <summary>
    /// Tunnel replies are handled by the owning Fiber, not by the underlying consumer.
    /// </summary>
    public object RejectTunnel(object Response) => Fiber.RejectTunnel(Response);
    public object AcceptTunnel(object Response, object Context, Func<object, TunnelChannel, Task> NewTunnelHandler, TimespanEx? Timeout = null) => Fiber.AcceptTunnel(Response, Context, NewTunnelHandler, Timeout);

    /// <summary>
    /// With no underlying consumer, Freeze and Thaw complete at once without effect.
    /// </summary>
    public override Task Freeze() => AsyncQueueConsumer?.Freeze() ?? Task.CompletedTask;

    public override Task Thaw() => AsyncQueueConsumer?.Thaw() ?? Task.CompletedTask;

    protected override ValueTask __DisposeAsync() => AsyncQueueConsumer.DisposeAsyncSafe();




}
