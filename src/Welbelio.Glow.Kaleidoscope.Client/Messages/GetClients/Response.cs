namespace Welbelio.Glow.Kaleidoscope.Messages.GetClients;

using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

/// <summary>
/// API Response message for GetClients.
/// The <see cref="ClientInfo.IP"/> may be null for a Client if <see cref="ClientInfo.IsP2PEnabled"/> is <see langword="false"/>, as this Client's IP is not shared with the rest. When set it is shared only with Clients having <see cref="ClientInfo.IsP2PEnabled"/> set to <see langword="true"/>.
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
  /// Gets or sets a value indicating whether the client had an up-to-date list and it wasn't re-sent.
  /// </summary>
  [Key(1)]
  public bool NotModified { get; set; }

  /// <summary>
  /// Gets or sets the clients.
  /// </summary>
  [Key(2)]
  public List<ClientInfo> Clients { get; set; }

  /// <summary>
  /// Gets or sets the client set hash code.
  /// </summary>
  [Key(3)]
  public uint ClientSetHashCode { get; set; }

  /// <summary>
  /// Client's information.
  /// </summary>
  [MessagePackObject]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public struct ClientInfo
  {
    /// <summary>
    /// Gets or sets the client identifier.
    /// </summary>
    [Key(0)]
    public ClientUID ClientId { get; set; }

    /// <summary>
    /// Gets the client's public IP Address, if <see cref="IsP2PEnabled"/> is <see langword="true"/>, as seen from the Kaleidoscope server. Null otherwise.
    /// </summary>
    [Key(1)]
    public string IP { get; set; }

    /// <summary>
    /// Gets a value indicating whether this client is configured to perform P2P connections.
    /// </summary>
    [Key(2)]
    public bool IsP2PEnabled { get; set; }

    /// <summary>
    /// Gets the client's P2P port, if <see cref="IsP2PEnabled"/> is <see langword="true"/>. -1 otherwise.
    /// </summary>
    [Key(3)]
    public int P2PPort { get; set; }
  }
}
