/*
 * Push request written as a MessagePack array, with each property at a fixed integer position
 * computed from KeyBase and KeyCount rather than under a string name. It holds the target service,
 * client and topic, plus flag bits, one payload byte array and a dictionary of payloads keyed by
 * serializer.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
  protected const int KeyBase = 0;
  protected const int KeyCount = 6; // KEEP THIS UPDATED, increment base type's KeyCount by number of members added on this type

  /// <summary>
  /// With KeyBase 0 and KeyCount 6 this is position 0, and the following properties take positions
  /// 1 through 5, ending with Messages at 5. Raising KeyCount without adjusting the offsets would
  /// shift every position up by one and leave position 0 empty.
  /// </summary>
  [Key(KeyBase + KeyCount - 6)]
  public string ServiceName { get; set; }

  [Key(KeyBase + KeyCount - 5)]
  public string ClientId { get; set; }

  [Key(KeyBase + KeyCount - 4)]
  public string Topic { get; set; }

  [Flags]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum eFlags : byte
  {
    None = 0x00,
    /// <summary>
    /// A single bit. Further flags need distinct powers of two so that they can be combined with
    /// bitwise OR and tested independently.
    /// </summary>
    IsRPC = 0x01
  }

  [Key(KeyBase + KeyCount - 3)]
  public eFlags Flags { get; set; }

  [Key(KeyBase + KeyCount - 2)]
  public byte[] Message { get; set; }

  [Key(KeyBase + KeyCount - 1)]
  public Dictionary<Glow.SDK.ClientId.Serializers, byte[]> Messages { get; set; }
}
