/*
 * Describes a request to subscribe to a named queue, serialized by MessagePack with integer keys 0
 * to 3, so the key numbers fix the wire layout.
 */
using System.ComponentModel;

using MessagePack;

using Welbelio.Glow.Kaleidoscope.Client;

namespace Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class SubscribeToQueueRequest : ApiMessage
{
  [Key( 0 )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string QueueName { get; set; }

  [Key( 1 )]
  public TimespanEx AutoDelete { get; set; }

  [Key( 2 )]
  public QueueTypes QueueType { get; set; }

  [Key( 3 )]
  public uint P2PRoutingKeyCode { get; set; }
  
  #region ENUMS
  [EditorBrowsable( EditorBrowsableState.Never )]
  public enum ErrorCodes
  {
    None = 0,
    InvalidQueueName = 1,
    CouldNotOpenChannel = 2,
    CouldNotDeclareQueue = 3,
    CouldNotAddQueueConsumer = 4,
  }
  #endregion ENUMS
}
