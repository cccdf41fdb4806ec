/*
 * Result of a client probe. It holds a ResultCodes value numbered as in the disconnect reply (None
 * 0 through UnknownError 3), an interned message, and whether the client is connected.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.ProbeClient;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum ResultCodes : byte
  {
    None = 0x00,
    IsSuccess,
    ClientNotFound,
    UnknownError,
  }

  [Key("ResultCode")]
  public ResultCodes ResultCode { get; set; }

  [Key("Message")]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string Message { get; set; }

  /// <summary>
  /// Defaults to false, so a reply that leaves this unset reads as not connected.
  /// </summary>
  [Key("IsClientConnected")]
  public bool IsClientConnected { get; set; }
}
