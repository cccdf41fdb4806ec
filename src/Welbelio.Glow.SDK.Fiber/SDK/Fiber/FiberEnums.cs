/*
 * Lists the queue delivery modes and the streaming directions used by consumers.
 */
namespace Welbelio.Glow.SDK.Fiber;

public enum QueueTypes
{
  OrderedQueue = 0,
  OrderedBroadcastQueue = 1,
  AsyncQueue = 10,
  AsyncBroadcastQueue = 11,
  SingleMasterQueue = 20,
}

public enum StreamingDirection
{
  IntOut = 0,
  In = 1,
  Out = 2
}
