/*
 * Requests handling of a Let's Encrypt challenge for a domain. It carries the challenge token, an
 * auth key and a timeout, all under string keys.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.LetsEncryptChallenge;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("Domain")]
    public string Domain { get; set; }

    [Key("Token")]
    public string Token { get; set; }

    [Key("AuthKey")]
    public string AuthKey { get; set; }



    /// <summary>
    /// Timeout measured in seconds, as an int.
    /// </summary>
    [Key("TimeoutSeconds")]
    public int TimeoutSeconds { get; set; }
}
