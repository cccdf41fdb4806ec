/*
 * Adapts an IFiber to IComponentFiber by passing identity, connection state, broadcast calls,
 * consumer registration and disposal straight to the wrapped fiber. Messages reach callers as
 * FiberEncapsulatedMsg values, and consumer callbacks are handed this wrapper rather than the
 * inner fiber.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public class DefaultComponentFiber : IComponentFiber
{
    /// <summary>
    /// Every member reads or calls through this fiber, and Dispose disposes it, so any other holder
    /// of the same fiber sees it disposed afterwards.
    /// </summary>
    private readonly Fiber.IFiber Fiber;

    public DefaultComponentFiber(Fiber.IFiber fiber)
    {
        Fiber = fiber;
    }

    public string QuantumSpace => Fiber.QuantumSpace;

    public string EntityID => Fiber.EntityId;

    public string EntityType => Fiber.EntityType;

    public bool IsConnected => Fiber.IsConnected;

    public ValueTask<IEnumerable<FiberEncapsulatedMsg>> BroadcastCallAsync<TResp>(string ExchangeName,
        string RoutingKey,
        FiberEncapsulatedMsg Message,
        CancellationToken cancellationToken,
        TimeSpan? Timeout = null,
        string AcceptOnlyFromEntityType = null)
    {
        // The response type given to the inner call is always FiberEncapsulatedMsg, whatever TResp
        // is.
        return Fiber.BroadcastCallAsync<FiberEncapsulatedMsg>(
            ExchangeName,
            RoutingKey,
            Message,
            cancellationToken,
            Timeout,
            AcceptOnlyFromEntityType);
    }

    public IQueueConsumer RegisterConsumer(
        string ExchangeName,
        string QueueName,
        string[] RoutingKeys,
        bool IsShared,
        Fiber.QueueTypes QueueType,
        QueueRxAsyncDelegate Callback)
    {
        return Fiber.RegisterConsumer(
            ExchangeName,
            QueueName,
            RoutingKeys,
            IsShared,
            QueueType,
            async (_f, _m, _c, _ctx) => { return await Callback(this, _m as FiberEncapsulatedMsg, _c, _ctx); });
    }


    public void Dispose()
    {
        Fiber.Dispose();
    }
}
