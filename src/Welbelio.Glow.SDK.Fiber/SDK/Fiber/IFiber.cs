/*
 * Declares a messaging endpoint that is identified by quantum space and entity. It can send one
 * message to an exchange and routing key, then collect the replies. It can also register consumers
 * whose callback builds each reply.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Fiber;

public interface IFiber : IDisposable
{
  public long QuantumSpaceId { get; }
  public string QuantumSpace { get; }
  public string EntityId { get; }
  public string EntityType { get; }
  public bool IsConnected { get; }

  public ValueTask<IEnumerable<FiberMsg>> BroadcastCallAsync(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimeSpan? Timeout = default, string AcceptOnlyFromEntityType = null);
  /// <summary>
  /// Typed variant: the replies come back as a FiberMsg subtype.
  /// </summary>
  public ValueTask<IEnumerable<TResp>> BroadcastCallAsync<TResp>(string ExchangeName, string RoutingKey, FiberMsg Message, CancellationToken cancellationToken, TimeSpan? Timeout = default, string AcceptOnlyFromEntityType = null)
      where TResp : FiberMsg;
  /// <summary>
  /// The returned consumer is the handle used later for bindings, streams, pausing and disposal.
  /// </summary>
  public IQueueConsumer RegisterConsumer(string ExchangeName, string QueueName, string[] RoutingKeys, bool IsShared, QueueTypes QueueType, QueueRxAsyncDelegate Callback);
}
