/*
 * Returns the requested hologram as raw bytes, which MessagePack writes as a binary blob, along
 * with a success flag and a message.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    
    [Key(nameof(Message))] public string Message { get; set; }
    
    [Key(nameof(Hologram))] public byte[] Hologram { get; set; }
}
