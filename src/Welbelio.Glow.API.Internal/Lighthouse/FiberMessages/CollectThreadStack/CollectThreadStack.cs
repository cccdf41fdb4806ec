/*
 * Message pair for gathering thread stacks. The request carries no data. The response reports
 * success, an optional message and a list of threads, each with its name, OS and managed thread
 * ids, and its frames.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg;


[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class ThreadInfo : SafeType
{
    /// <summary>
    /// Interning lets repeated thread names share one string instance after deserialization.
    /// </summary>
    [Key(nameof(Name))] [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string? Name { get; set; }

    [Key(nameof(OSThreadId))] public uint OSThreadId { get; set; }

    [Key(nameof(ManagedThreadId))] public int ManagedThreadId { get; set; }

    /// <summary>
    /// Keys here are property names, so renaming a property changes its wire key. StackFrame
    /// instead uses positional keys 0 and 1, where the order is what counts.
    /// </summary>
    [Key(nameof(Stack))] public List<StackFrame> Stack { get; set; }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [MessagePackObject]
    public sealed class StackFrame : SafeType
    {
        [Key(0)] public string? MethodName { get; set; }
        [Key(1)] public string? MethodSignature { get; set; }
    }
}


[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    [Key(nameof(Message))] public string? Message { get; set; }
    [Key(nameof(Threads))] public List<ThreadInfo> Threads { get; set; }
}
