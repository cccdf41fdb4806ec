// The host's dispatch glue: the delegates the middleware and action filter chains end in, the
// interop send used by the resilience wrapper, in-process interop calls, per-request cleanup and
// parameter type normalisation.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    /// <summary>
    /// Runs the routed action; the tail of the REST middleware chain.
    /// </summary>
    private static Task handleAction(ActionContext actionCtx) => _runAction(actionCtx);

    private static readonly Func<IActionContext, ValueTask> del_handleAction = ctx => new ValueTask(handleAction((ActionContext)ctx));

    private static readonly Func<IActionContext, ValueTask> del_handleInterop = handleInterop;

    /// <summary>
    /// The tail of the action filter chain: invokes the action method.
    /// </summary>
    private static readonly Func<ModuleInfo, ActionInfo, IActionContext, Dictionary<string, object>, ValueTask<object>> __cached_ActionInvoker = (m, a, c, p) => _actionInvoker(m, a, c, p)!;

    /// <summary>
    /// One interop send or call, as __interop_do runs it (once, or per retry of its policy).
    /// </summary>
    private static Task<object> __interop_doAction(
        MethodInfo ActionInfo,
        string? targetEntityId, string? opID,
        object Request, bool isRPC, Type? retType,
        TimeSpan? Timeout, CancellationToken cancellationToken,
        TimeSpan? ResponseCacheTimeout, string? RequestCacheKey, bool IncludeRemoteExceptions, Action<IPhotonException>? OnError,
        bool IsBroadcast,
        Dictionary<string, StringValues>? Headers,
        Dictionary<Type, string>? ServiceTags,
        InteropProgressReportCallbackDelegate? progressReport,
        ISet<Type>? AllowedReturnTypes)
        => SendInteropRPC(ActionInfo, Request, isRPC, retType!, opID, Headers, ServiceTags, targetEntityId, IsBroadcast, RequestCacheKey,
                          Timeout, ResponseCacheTimeout, IncludeRemoteExceptions, OnError, AllowedReturnTypes, progressReport, cancellationToken);

    /// <summary>
    /// Carries the Server-Timing entries of an interop reply into the calling request's response.
    /// </summary>
    private static void _addTraceInfoBasedOnResponseMeta(ActionContext? ctx, FiberMsg? rsp)
    {
        if (ctx is not null && rsp is not null)
            mergeServerTimingHeader(ctx, rsp);
    }

    /// <summary>
    /// Releases what a request with a module instance held: the cached request stream, the
    /// module and its service scope, and its count in PendingRequests.
    /// </summary>
    private static async Task FinalizeRequest(FireflyModule moduleInstance)
    {
        try
        {
            if ((moduleInstance.Context?.Request as PhotonActionRequest)?._cached_Stream is { } stream)
                await stream.DisposeAsyncSafe();

            var scope = moduleInstance._ServiceScope;
            await moduleInstance.DisposeAsyncSafe();
            if (scope is IAsyncDisposable asyncScope)
                await asyncScope.DisposeAsync();
            else
                scope?.Dispose();
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Failed to properly dispose service scope");
        }
        finally
        {
            Interlocked.Decrement(ref PendingRequests);
        }
    }

    /// <summary>
    /// Action parameters declared as a collection interface are bound to the matching concrete
    /// type: IEnumerable/ICollection/IList/IReadOnly* of T to List of T, ISet of T to HashSet of T,
    /// IDictionary/IReadOnlyDictionary to Dictionary.
    /// </summary>
    internal static Type replaceCommonInterfacesWithImplementations(Type type)
    {
        if (!type.IsInterface || !type.IsGenericType)
            return type;

        var def = type.GetGenericTypeDefinition();
        var args = type.GenericTypeArguments;
        if (def == typeof(IEnumerable<>) || def == typeof(ICollection<>) || def == typeof(IList<>) || def == typeof(IReadOnlyCollection<>) || def == typeof(IReadOnlyList<>))
            return typeof(List<>).MakeGenericType(args);
        if (def == typeof(ISet<>) || def == typeof(IReadOnlySet<>))
            return typeof(HashSet<>).MakeGenericType(args);
        if (def == typeof(IDictionary<,>) || def == typeof(IReadOnlyDictionary<,>))
            return typeof(Dictionary<,>).MakeGenericType(args);
        return type;
    }

    /// <summary>
    /// Interop calls to an API this process serves itself: handled by OnRx directly, without the
    /// bus.
    /// </summary>
    private static class FireflyLocalCalls
    {
        public static Task<FiberMsg> InteropCall_Return(PhotonInteropRequest req, InlineFiberHandlerContext? inlineHandlerCtx)
        {
            var rx = new RxClosure { fiberReq = req, cancellationToken = CancellationToken.None };
            if (inlineHandlerCtx is null)
                return rx.InvokeOnRx();
            return new InlineRxClosure { inlineHandlerCtx = inlineHandlerCtx, outer = rx }.InvokeOnRx();
        }

        public static Task<FiberMsg> InteropCall_Discard(PhotonInteropRequest req) => InteropCall_Return(req, null);
    }
}

/// <summary>
/// The connection of an action request: upgrading it gives the request's body stream, which the
/// caller keeps open as the incoming side of the upgraded connection.
/// </summary>
internal sealed class PhotonSocket(PhotonActionRequest request) : IPhotonSocket
{
    public async Task<System.IO.Stream?> UpgradeSocket() => await request.GetBodyStreamAsync();
}
