using System.ComponentModel;

using MessagePack;

using Welbelio.Glow.SDK;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsg : ApiMessage, IFastMessage, IResetableMessage
{
  #region SERVICE FIELDS

  [IgnoreMember]
  [System.Text.Json.Serialization.JsonIgnore]
  internal TimespanEx _ArrivalTimestamp;
  [IgnoreMember]
  [System.Text.Json.Serialization.JsonIgnore]
  internal uint _PreferredConsumer;

  [IgnoreMember]
  [System.Text.Json.Serialization.JsonIgnore]
  internal bool _IsAcked;
   
  [IgnoreMember]
  [System.Text.Json.Serialization.JsonIgnore]
  internal TimespanEx _TransmittedAt;

  [IgnoreMember]
  [System.Text.Json.Serialization.JsonIgnore]
  internal object _Consumer;

  #endregion SERVICE FIELDS

  #region PROPERTIES

  [Key( 0 )]
  public uint DeliveryId { get; set; }

  [Key( 1 )]
  public QueueMsgFlags Flags { get; set; }

  [Key( 2 )]
  public ClientUID ProducerClientId { get; set; }

  [Key( 3 )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string ProducerEntityType { get; set; }

  [Key( 4 )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string ProducerEntityId { get; set; }

  [Key( 5 )]
  public long ProducerQuantumSpaceFence { get; set; }

  [Key( 6 )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string ProducerServiceName { get; set; }

  [Key( 7 )]
  public ReplyInfo ReplyTo { get; set; }

  [Key( 8 )]
  public int Timeout { get; set; }

  [Key( 9 )]
  public uint ToF { get; set; }

  [Key( 10 )]
  public uint MsgType { get; set; }

  [Key( 11 )]
  public byte Serializer { get; set; }

  [Key( 12 )]
  public byte[] Payload { get; set; }

  #endregion PROPERTIES

  #region ENUMS

  /// <summary>
  /// The flags field is a bitmask of the following flags:
  /// </summary>
  [Flags]
  [EditorBrowsable( EditorBrowsableState.Never )]
  public enum QueueMsgFlags : byte
  {
    None = 0,

    /// <summary>
    /// The IsRequest flag specifies that the payload is a RPC request, and the ProducerEntity* will be used
    /// to form the recipient of the response which is returned by the consumer.
    /// </summary>
    IsRequest = 1,

    /// <summary>
    /// The IsResponse flag specifies that the payload is a response to a RPC request, and the DeliveryId
    /// will be used to route the response to the correct request.
    /// </summary>
    IsResponse = 2,

    /// <summary>
    /// The IsLocalQueue flag specifies that the message is dedicated to a local queue.
    /// </summary>
    IsLocalQueue = 4,

    /// <summary>
    /// The EarlyExit flag specifies that the message is dedicated for the consume OnEnqueue method.
    /// </summary>
    EarlyExit = 8,

    /// <summary>
    /// The message should be delivered directly to the consumer through an on-demand P2P connection.
    /// </summary>
    IsP2P = 16,

    /// <summary>
    /// Specifies that the queue should not expect an acknowledgement for the message.
    /// </summary>
    DoNotAck = 32,

    /// <summary>
    /// Specifies that the message is cancellable, when supported by the consumer.
    /// </summary>
    IsCancellable = 64,
    /// <summary>Set by the broker on deliveries to a directly connected consumer, which acks them.</summary>
    WaitsAck = 128,
  }
  #endregion ENUMS

  #region IFastMessage Members

  [IgnoreMember]
  int IFastMessage.Length
  {
    get
    {
      return
      10 +
      ( ProducerEntityType != "Prism" && ProducerEntityType != "Firefly" && ProducerEntityType != "Lighthouse" && ProducerEntityType != "Kaleidoscope" ? ProducerEntityType.CountStringWritingUTF8Bytes() : 0 ) +
      ProducerEntityId.CountStringWritingUTF8Bytes() +
      8 +
      ProducerServiceName.CountStringWritingUTF8Bytes() +
      16 +
      4 +          // Timeout
      ( 4 ) +      // ToF
      ( 4 ) +      // MsgType
      ( 1 ) +      // Serializer
      ( 4 ) +      
      ( Payload?.Length ?? 0 );
    }
  }

  public void Pack( ref int offset, Span<byte> stream )
  {
    stream.WriteUInt32( ref offset, DeliveryId ); /* Key = 0 */
    stream.WriteByte( ref offset, (byte)Flags ); /* Key = 1 */

    // -- Control Headers -------------------------------------

    ProducerClientId.Pack( stream, ref offset );

    // try to encode EntityType compectly:
    if( ProducerEntityType == "Prism" )
      stream.WriteByte( ref offset, (byte)EntityTypes.Prism );
    else if( ProducerEntityType == "Firefly" )
      stream.WriteByte( ref offset, (byte)EntityTypes.Firefly );
    else if( ProducerEntityType == "Lighthouse" )
      stream.WriteByte( ref offset, (byte)EntityTypes.Lighthouse );
    else if( ProducerEntityType == "Kaleidoscope" )
      stream.WriteByte( ref offset, (byte)EntityTypes.Kaleidoscope );
    else
    {
      stream.WriteByte( ref offset, 0 );
      stream.WriteStringUTF8( ref offset, ProducerEntityType );
    }

    stream.WriteStringUTF8( ref offset, ProducerEntityId ); /* Key = 4 */
    stream.WriteInt64( ref offset, ProducerQuantumSpaceFence ); /* Key = 5 */
    stream.WriteStringUTF8( ref offset, ProducerServiceName ); /* Key = 6 */

    ReplyTo.Pack( stream, ref offset ); /* Key = 7 */

    stream.WriteInt32( ref offset, Timeout ); /* Key = 8 */
    stream.WriteUInt32( ref offset, ToF ); /* Key = 9 */
    stream.WriteUInt32( ref offset, MsgType ); /* Key = 10 */
    stream.WriteByte( ref offset, Serializer ); /* Key = 11 */
    stream.WriteBuffer( ref offset, Payload ); /* Key = 12 */
  }
  public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
  {
    DeliveryId = stream.ReadUInt32( ref offset );
    Flags = (QueueMsgFlags)stream.ReadByte( ref offset );
    ProducerClientId = ClientUID.UnPack( stream, ref offset );

    EntityTypes entityType = (EntityTypes)stream.ReadByte( ref offset );
    if( entityType == EntityTypes.Prism )
      ProducerEntityType = "Prism";
    else if( entityType == EntityTypes.Firefly )
      ProducerEntityType = "Firefly";
    else if( entityType == EntityTypes.Lighthouse )
      ProducerEntityType = "Lighthouse";
    else if( entityType == EntityTypes.Kaleidoscope )
      ProducerEntityType = "Kaleidoscope";
    else
      ProducerEntityType = stream.ReadStringUTF8( ref offset ); /* Key = 3 */

    ProducerEntityId = stream.ReadStringUTF8( ref offset ); /* Key = 4 */
    ProducerQuantumSpaceFence = stream.ReadInt64( ref offset ); /* Key = 5 */
    ProducerServiceName = stream.ReadStringUTF8( ref offset ); /* Key = 6 */

    ReplyTo = ReplyInfo.UnPack( stream, ref offset ); /* Key = 7 */

    Timeout = stream.ReadInt32( ref offset ); /* Key = 8 */
    ToF = stream.ReadUInt32( ref offset ); /* Key = 9 */
    MsgType = stream.ReadUInt32( ref offset ); /* Key = 10 */
    Serializer = stream.ReadByte( ref offset ); /* Key = 11 */
    Payload = stream.ReadBuffer( ref offset ); /* Key = 12 */
  }
  #endregion IFastMessage Members

  #region IResetableMessage Members
  public void Reset()
  {
    DeliveryId = 0;
    Flags = QueueMsgFlags.None;
    ProducerClientId = default( ClientUID );
    ProducerEntityType = null;
    ProducerEntityId = null;
    ProducerQuantumSpaceFence = 0;
    ProducerServiceName = null;
    ReplyTo = default( ReplyInfo );
    MsgType = 0;
    Payload = null;
    Serializer = 0;
    Timeout = 0;
    ToF = 0;
    _ArrivalTimestamp = default( TimespanEx );
    _PreferredConsumer = 0;
    _IsAcked = false;
    _TransmittedAt = default( TimespanEx );

    _Consumer = null;
  }
  #endregion IResetableMessage Members
}
