namespace Welbelio.Glow.Kaleidoscope.Messages.GetClients;

using System.ComponentModel;
using MessagePack;

/// <summary>
/// API Request message for GetClients.
/// 
/// If request.KnownSetHashCode == (response).ClientSetHashCode, the response has (response).NotModified = true.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : ApiMessage
{
  /// <summary>
  /// Gets or sets last response's ClientSetHashCode
  /// </summary>
  [Key(0)]
  public uint KnownSetHashCode { get; set; }
}
