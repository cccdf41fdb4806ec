using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

/// <summary>
/// Two-slot array: the success flag, then Message, which may be nil.
/// </summary>
[MessagePackObject(false)]
public class GenericResponse
{
    [Key(0)] public bool IsSuccess { get; set; }
    [Key(1)] public string Message { get; set; }
}
