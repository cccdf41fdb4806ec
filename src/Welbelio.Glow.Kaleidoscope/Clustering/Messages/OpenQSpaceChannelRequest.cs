/*
 * Gives a MessagePack request an id based on the time it was created.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

public partial class OpenQSpaceChannelRequest
{
    /// <summary>
    /// Each new instance takes the current UTC tick count, so ids grow with creation time, and two
    /// instances made within one tick share an id.
    /// </summary>
    [Key(0)] public long Id { get; set; } = DateTime.UtcNow.Ticks;
}
