namespace Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets;

using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

/// <summary>
/// API - GetRoutingTargets Response
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : ApiMessage
{
  /// <summary>
  /// Gets or sets a value indicating whether this response is success.
  /// </summary>
  [Key(0)]
  public bool IsSuccess { get; set; }

  /// <summary>
  /// Gets or sets the routing targets.
  /// </summary>
  [Key(1)]
  public Dictionary<string, RoutingKeyTargetInfo> RoutingTargets { get; set; }

  /// <summary>
  /// Nested in the response, not in the request, so clients name it as
  /// Response.RoutingKeyTargetInfo. Keys are integer positions, so the order 0 to 3 is the wire
  /// layout; renumbering breaks compatibility with peers.
  /// </summary>
  [MessagePackObject]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public struct RoutingKeyTargetInfo
  {
    /// <summary>
    /// Gets or sets a value indicating whether this routing key has not changed its targets.
    /// </summary>
    [Key(0)]
    public bool NoModification { get; set; }

    /// <summary>
    /// Gets or sets the shared queues bindings routing info.
    /// </summary>
    [Key(1)]
    public Dictionary<string, RoutingKeyTargetQueueInfo> SharedQueues { get; set; }

    /// <summary>
    /// Gets or sets the broadcast queues bindings routing info.
    /// </summary>
    [Key(2)]
    public Dictionary<string, RoutingKeyTargetQueueInfo> BroadcastQueues { get; set; }

    /// <summary>
    /// Gets or sets the routing key hash code. Clients should use this hash code on the next request.
    /// </summary>
    [Key(3)]
    public uint HashCode { get; set; }

  }

  /// <summary>
  /// Per-queue target set, keyed by ClientUID, so each client appears at most once per queue; a
  /// MessagePack formatter for ClientUID must be resolvable for this dictionary to serialize.
  /// </summary>
  [MessagePackObject]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public struct RoutingKeyTargetQueueInfo
  {
    /// <summary>
    /// Gets or sets the clients.
    /// </summary>
    [Key(0)]
    public Dictionary<ClientUID, RoutingKeyTargetClientInfo> Clients { get; set; }

  }

  /// <summary>
  /// Integer key 0 is positional on the wire; new fields must take the next unused key rather than
  /// reuse one.
  /// </summary>
  [MessagePackObject]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public struct RoutingKeyTargetClientInfo
  {
    /// <summary>
    /// Gets or sets the Peer-To-Peer routing key code.
    /// </summary>
    [Key(0)]
    public uint P2PRoutingKeyCode { get; set; }
  }
}
