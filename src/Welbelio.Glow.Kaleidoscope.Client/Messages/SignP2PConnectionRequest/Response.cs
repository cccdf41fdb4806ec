/*
 * Returns whether signing succeeded, with the signature bytes, its Unix timestamp and an error
 * message, as MessagePack keys 0 to 3.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : ApiMessage
{
  [Key( 0 )]
  public bool IsSuccess { get; set; }

  [Key( 1 )]
  public byte[] Signature { get; set; }

  [Key( 2 )]
  public long SignatureUnixTimestamp { get; set; }

  [Key( 3 )]
  public string ErrorMessage { get; set; }
}
