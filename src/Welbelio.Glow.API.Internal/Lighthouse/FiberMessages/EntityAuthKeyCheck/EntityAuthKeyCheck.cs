/*
 * Message pair whose request carries a key identifier string and whose response carries a single
 * boolean, IsOK, which is false unless set.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg
{
    [Key(nameof(KeyId))] public string? KeyId { get; set; }
}


[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsOK))] public bool IsOK { get; set; }
}
