/*
 * Asks to log a named service into a quantum space by id, with a nonce; all fields use string
 * keys.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("QuantumSpaceId")]
    public long QuantumSpaceId { get; set; }

    [Key("ServiceName")]
    public string ServiceName { get; set; }

    [Key("Nonce")]
    public string Nonce { get; set; }
}
