using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

[MessagePackObject]
public sealed class OpenQSpaceChannelRequest : SafeType
{
    [Key(0)]
    public long Id { get; set; }
}
