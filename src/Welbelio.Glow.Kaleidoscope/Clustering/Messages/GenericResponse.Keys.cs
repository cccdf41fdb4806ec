/*
 * MessagePack reply holding a success flag and optional text, at keys 0 and 1.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

[MessagePackObject]
public sealed partial class GenericResponse : SafeType
{
    [Key(0)]
    public bool IsSuccess { get; set; }
    [Key(1)]
    public string? Message { get; set; }
}
