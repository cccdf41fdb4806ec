/*
 * Describes a disposable messaging handle that is identified by a space, an entity ID and an
 * entity type. It can broadcast a call and collect several reply messages, or register queue
 * consumers whose incoming messages go to a QueueRxAsyncDelegate callback.
 */
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.SDK.Firefly;

public interface IComponentFiber : IDisposable
{
    string QuantumSpace { get; }
    string EntityID { get; }
    string EntityType { get; }
    bool IsConnected { get; }

    ValueTask<IEnumerable<FiberEncapsulatedMsg>> BroadcastCallAsync<TResp>(string ExchangeName, string RoutingKey, FiberEncapsulatedMsg Message, CancellationToken cancellationToken, TimeSpan? Timeout = null, string? AcceptOnlyFromEntityType = null);
    IQueueConsumer RegisterConsumer(string ExchangeName, string QueueName, string[] RoutingKeys, bool IsShared, QueueTypes QueueType, QueueRxAsyncDelegate Callback);
}

/// <summary>
/// This is the Callback type that RegisterConsumer takes. It receives a fiber, the incoming
/// message, a cancellation token and a handler context, and produces a reply message
/// asynchronously.
/// </summary>
[HideApiDocumentation]
public delegate Task<FiberEncapsulatedMsg> QueueRxAsyncDelegate(IComponentFiber fiber, FiberEncapsulatedMsg msg, CancellationToken cancellationToken, IHandlerContext ctx);
