using MessagePack;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Both request slots are always written; an unset one travels as nil and reads back null.
/// </summary>
public partial class CreateTunnelOrStream
{
}
