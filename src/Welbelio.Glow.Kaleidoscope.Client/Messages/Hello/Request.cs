/*
 * Carries the fields a client sends in a hello message, as a MessagePack object. Every property is
 * keyed by its own name, so the encoded map carries property names rather than integer positions,
 * and renaming a property changes its wire key.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages.Hello;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : ApiMessage
{
  #region PROPERTIES

  [Key( nameof( Version ) )]
  public string Version { get; set; }

  [Key( nameof( QuantumSpaceId ) )]
  public long QuantumSpaceId { get; set; }

  [Key( nameof( ClientId ) )]
  public ClientUID ClientId { get; set; }

  /// <summary>
  /// EntityId, EntityType and ServiceName are decoded through the string interning formatter, so
  /// repeated equal values share one string instance.
  /// </summary>
  [Key( nameof( EntityId ) )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string EntityId { get; set; }

  [Key( nameof( EntityType ) )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string EntityType { get; set; }

  [Key( nameof( AuthKeyId ) )]
  public string AuthKeyId { get; set; }

  [Key( nameof( AuthSignature ) )]
  public string AuthSignature { get; set; }

  [Key( nameof( P2PPublicKey ) )]
  public byte[] P2PPublicKey { get; set; }

  [Key( nameof( P2PPort ) )]
  public int P2PPort { get; set; }

  [Key( nameof( QuantumSpaceFence ) )]
  public long QuantumSpaceFence { get; set; }

  [Key( nameof( ServiceName ) )]
  [MessagePackFormatter( typeof( MessagePack.Formatters.StringInterningFormatter ) )]
  public string ServiceName { get; set; }

  #endregion PROPERTIES
}
