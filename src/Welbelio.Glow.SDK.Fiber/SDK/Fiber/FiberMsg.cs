using System.Text.Json.Serialization;
using MessagePack;

namespace Welbelio.Glow.SDK.Fiber;

/// <summary>
/// Base of every message carried over the Fiber buses. Derived messages number their own
/// MessagePack keys from 0, so the base holds no serialized member: the sender's entity id, entity
/// type, quantum space fence and service name travel in the bus envelope and the receiving fiber
/// attaches them here through the Set methods before the handler runs.
/// </summary>
[MessagePackObject]
public class FiberMsg
{
  /// <summary>
  /// Returned by a handler to have the bus put the message back on its queue (see FiberMsgRequeue).
  /// </summary>
  public static readonly FiberMsg RequeueMsg = new FiberMsgRequeue();

  [IgnoreMember][JsonIgnore] string entityId;
  [IgnoreMember][JsonIgnore] string entityType;
  [IgnoreMember][JsonIgnore] long quantumSpaceFence;
  [IgnoreMember][JsonIgnore] string serviceName;

  public string GetEntityId() => entityId;
  public void SetEntityId(string EntityId) => entityId = EntityId;

  public string GetEntityType() => entityType;
  public void SetEntityType(string EntityType) => entityType = EntityType;

  public long GetQuantumSpaceFence() => quantumSpaceFence;
  public void SetQuantumSpaceFence(long QuantumSpaceFence) => quantumSpaceFence = QuantumSpaceFence;

  public string GetServiceName() => serviceName;
  public void SetServiceName(string ServiceName) => serviceName = ServiceName;
}
