using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.ForwardedMessages;

/// <summary>
/// Two-slot array: ClientId, then the wrapped request, nil if null.
/// </summary>
[MessagePackObject(false)]
public class Forwarded_ActivateStreamRequest
{
	[Key(0)] public ClientUID ClientId {get; set;}
	[Key(1)] public ActivateStreamRequest Message {get; set;}
}
