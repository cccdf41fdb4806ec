namespace Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo;

using System.ComponentModel;
using System.Linq;
using MessagePack;
using MessagePack.Formatters;

/// <summary>
/// API - GetClientP2PInfo Response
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
  /// Gets or sets the requested client's entity identifier.
  /// </summary>
  [Key(1)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string EntityId { get; set; }

  /// <summary>
  /// Gets or sets the requested client's entity type.
  /// </summary>
  [Key(2)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string EntityType { get; set; }

  /// <summary>
  /// Gets or sets the requested client's quantum space fence.
  /// </summary>
  [Key(3)]
  public long QuantumSpaceFence { get; set; }

  /// <summary>
  /// Gets or sets the requested client's service's name.
  /// </summary>
  [Key(4)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string ServiceName { get; set; }

  /// <summary>
  /// Gets or sets the requested client's public key of the p2p communication key pair.
  /// </summary>
  [Key(5)]
  public byte[] PublicKey { get; set; }

  /// <summary>
  /// Gets the requested client's public IP Address, seen from Kaleidoscope.
  /// </summary>
  [Key(6)]
  public string IP { get; set; }

  /// <summary>
  /// Gets the requested client's operating P2P port number for its ListenAddress.
  /// </summary>
  [Key(7)]
  public int Port { get; set; }

  /// <summary>
  /// Gets or sets a signature of the <see cref="PublicKey"/>, <see cref="IP"/> and <see cref="Port"/> values, for validation.
  /// </summary>
  [Key(8)]
  public byte[] ConnectionRequestSignature { get; set; }

  /// <summary>
  /// Gets or sets Unix timestamp of the <see cref="ConnectionRequestSignature"/>.
  /// </summary>
  [Key(9)]
  public long ConnectionRequestSignatureUnixTimestamp { get; set; }
}
