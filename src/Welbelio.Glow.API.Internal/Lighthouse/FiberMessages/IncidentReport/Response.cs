/*
 * Answers an incident report with a success flag and a message, both written under string keys.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    protected const int KeyBase = 0;
    protected const int KeyCount = 2;

    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }

    [Key("Message")]
    public string Message { get; set; }
}
