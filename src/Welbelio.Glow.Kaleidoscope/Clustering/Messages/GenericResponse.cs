using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

/// <summary>
/// Two-slot array: the success flag, then Message, which may be nil.
/// </summary>
public partial class GenericResponse
{
}
