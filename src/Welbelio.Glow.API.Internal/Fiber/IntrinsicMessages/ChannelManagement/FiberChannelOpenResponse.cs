/*
 * Answers a channel open request with a success flag, the channel number as an unsigned int, a
 * reason text and code, and untyped user data that MessagePack decodes into generic values.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages.ChannelManagement;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FiberChannelOpenResponse : FiberMsg
{
    [Key("IsSuccess")] public bool IsSuccess { get; set; }
    
    [Key("ChannelID")] public uint ChannelID { get; set; }
    
    [Key("Reason")] public string Reason { get; set; }
    
    [Key("ReasonCode")] public int ReasonCode { get; set; }
    
    [Key("UserData")] public object UserData { get; set; }
}
