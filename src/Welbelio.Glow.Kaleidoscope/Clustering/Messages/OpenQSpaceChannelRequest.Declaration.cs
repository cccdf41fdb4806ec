using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

[MessagePackObject]
public sealed partial class OpenQSpaceChannelRequest : SafeType
{
}
