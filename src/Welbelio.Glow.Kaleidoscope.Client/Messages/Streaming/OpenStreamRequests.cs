/*
 * Defines the messages for opening and activating a stream: an open request and its answer, then
 * an activate request and its response, all MessagePack objects with integer keys. Each request is
 * tied to a client id and a stream token. StreamLength is nullable, so an absent length is encoded
 * as nil.
 */
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages.Streaming;
[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class OpenStreamChannelRequest : ApiMessage
{
  [Key( 0 )]
  public ClientUID ClientId { get; set; }

  [Key( 1 )]
  public string StreamToken { get; set; }

  [Key( 2 )]
  public SPChannel.StreamingDirection RequesterDirection { get; set; }

  [Key( 3 )]
  public long? StreamLength { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class OpenStreamChannelAnswer : ApiMessage
{
  [Key( 0 )]
  public bool IsAccepted { get; set; }

  /// <summary>
  /// Typed as object, so how it is encoded depends on the runtime value and the resolver in use.
  /// </summary>
  [Key( 1 )]
  public object UserResponse { get; set; }

  [Key( 2 )]
  public ClientUID ClientId { get; set; }

  [Key( 3 )]
  public string StreamToken { get; set; }

  [Key( 4 )]
  public long? StreamLength { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ActivateStreamRequest : ApiMessage
{
  [Key( 0 )]
  public ClientUID ClientId { get; set; }

  [Key( 1 )]
  public string StreamToken { get; set; }

  [Key( 2 )]
  public long? StreamLength { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ActivateStreamResponse : ApiMessage
{
  [Key( 0 )]
  public bool IsAccepted { get; set; }
}
