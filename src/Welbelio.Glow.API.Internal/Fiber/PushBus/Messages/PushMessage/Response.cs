using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;

/// <summary>
/// Integer-keyed like its request: with KeyCount 3, ClientId is 0, Message 1, Serializer 2.
/// </summary>
[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
  protected const int KeyBase = 0;
  /// <summary>
  /// Must match the number of keyed members below, or the derived keys shift and break
  /// compatibility.
  /// </summary>
  protected const int KeyCount = 3; // KEEP THIS UPDATED, increment base type's KeyCount by number of members added on this type

  [Key(KeyBase + KeyCount - 3)]
  public string ClientId { get; set; }

  [Key(KeyBase + KeyCount - 2)]
  public byte[] Message { get; set; }

  [Key(KeyBase + KeyCount - 1)]
  public Glow.SDK.ClientId.Serializers Serializer { get; set; }
}
