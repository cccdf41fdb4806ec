/*
 * Reply to a client disconnect, carrying a success flag, a byte-backed ResultCodes value and an
 * interned message, all stored under string map keys.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.DisconnectClient;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum ResultCodes : byte
  {
    None = 0x00,
    /// <summary>
    /// Values follow implicitly from None = 0x00, so IsSuccess is 1, ClientNotFound is 2 and
    /// UnknownError is 3. MessagePack writes the underlying number, so inserting a member above
    /// changes what peers read.
    /// </summary>
    IsSuccess,
    ClientNotFound,
    UnknownError,
  }

  [Key("IsSuccess")]
  public bool IsSuccess { get; set; }

  /// <summary>
  /// A response that never sets this keeps None (0), which is distinct from IsSuccess. This value
  /// and the bool IsSuccess are assigned independently.
  /// </summary>
  [Key("ResultCode")]
  public ResultCodes ResultCode { get; set; }

  [Key("Message")]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string Message { get; set; }
}
