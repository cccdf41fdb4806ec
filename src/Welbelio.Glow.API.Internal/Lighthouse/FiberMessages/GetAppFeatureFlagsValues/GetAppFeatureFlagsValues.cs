/*
 * Message pair for feature flag values of one quantum space. The request sends the space id and an
 * int HashCode. The response returns a success flag and flag entries, each with a key, its current
 * value as text and an edit date.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg
{
    [Key(nameof(QuantumSpace))] public long QuantumSpace { get; set; }
    [Key(nameof(HashCode))] public int HashCode { get; set; }
}


[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null unless the sender sets it.
    /// </summary>
    [Key(nameof(AppFeatureFlags))] public List<FeatureFlagDesc> AppFeatureFlags { get; set; }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [MessagePackObject]
    public sealed class FeatureFlagDesc
    {
        [Key(nameof(Key))] public string? Key { get; set; }
        [Key(nameof(CurrentValue))] public string? CurrentValue { get; set; }
        [Key(nameof(EditDate))] public DateTime EditDate { get; set; }
    }
}
