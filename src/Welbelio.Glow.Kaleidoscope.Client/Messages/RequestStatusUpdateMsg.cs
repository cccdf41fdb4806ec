/*
 * Carries a list of status updates from a producer client to a consumer component. Each update is
 * identified by component id and correlation id and carries a sequence number, progress, state and
 * status text.
 */
using System.Collections.Generic;
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class RequestStatusUpdateMsg : ApiMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public ClientUID ConsumerClientId { get; set; }

  [Key( 1 )]
  public uint ConsumerComponentId { get; set; }

  [Key( 2 )]
  public ClientUID ProducerClientId { get; set; }

  [Key( 3 )]
  public List<RequestStatusUpdate> Updates { get; set; }

  #endregion PROPERTIES

  [MessagePackObject]
  [EditorBrowsable( EditorBrowsableState.Never )]
  public sealed class RequestStatusUpdate
  {
    [Key( 0 )]
    public uint ComponentId { get; set; }

    [Key( 1 )]
    public ulong CorrelationId { get; set; }

    /// <summary>
    /// The keys skip 2 and run 0, 1, 3 to 6; the key numbers, not the declaration order, fix the
    /// wire layout.
    /// </summary>
    [Key( 3 )]
    public byte SeqNo { get; set; }

    [Key( 4 )]
    public byte Progress { get; set; }

    [Key( 5 )]
    public byte State { get; set; }

    [Key( 6 )]
    public string Status { get; set; }
  }
}
