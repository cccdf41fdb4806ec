// The fiber stream procedures: when a response body (a stream, or an async iterator's items) is
// too large or too slow to send inline, the caller pulls it through a fiber stream, and these
// write it out; the request is finalised once the stream is done.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    /// <summary>
    /// Writes an ASP.NET Core response body: first the bytes of a read that was still pending
    /// when streaming began (readerTask into zeroPayloadBuf), then the rest of the body stream.
    /// </summary>
    private static async Task AspAdapter_OnRequestStreamProcedure(ActionContext actionCtx, Task<int>? readerTask, byte[]? zeroPayloadBuf, object source, Stream target, CancellationToken cancellationToken)
    {
        try
        {
            var body = (Stream)source;
            await using (body)
            {
                if (readerTask is not null && zeroPayloadBuf is not null)
                {
                    var n = await readerTask;
                    if (n > 0)
                        await target.WriteAsync(zeroPayloadBuf.AsMemory(0, n), cancellationToken);
                }
                await body.CopyToAsync(target, cancellationToken);
            }
        }
        finally
        {
            await finalizeStreamedRequest(actionCtx);
        }
    }

    /// <summary>
    /// Writes an interop reply's payload stream.
    /// </summary>
    private static async Task Interop_OnRequestStreamProcedure(ActionContext actionCtx, object source, Stream target, CancellationToken cancellationToken)
    {
        try
        {
            var payload = (Stream)source;
            await using (payload)
                await payload.CopyToAsync(target, cancellationToken);
        }
        finally
        {
            await finalizeStreamedRequest(actionCtx);
        }
    }

    /// <summary>
    /// Writes the items of an async iterator result in batches.
    /// </summary>
    private static async Task OnResponseByteIteratorStreamRequest(ActionContext actionCtx, object source, Stream target, CancellationToken cancellationToken)
    {
        var iterator = (AsyncIterator)source;
        try
        {
            await iterator.SerializeToStream(actionCtx, target, cancellationToken);
        }
        finally
        {
            await iterator.DisposeAsyncSafe();
            await finalizeStreamedRequest(actionCtx);
        }
    }

    /// <summary>
    /// The cleanup OnRx leaves to the stream procedure when it hands a body over to streaming.
    /// </summary>
    private static Task finalizeStreamedRequest(ActionContext actionCtx)
    {
        if (actionCtx?.Module is FireflyModule module)
            return FinalizeRequest(module);
        Interlocked.Decrement(ref PendingRequests);
        return Task.CompletedTask;
    }
}
