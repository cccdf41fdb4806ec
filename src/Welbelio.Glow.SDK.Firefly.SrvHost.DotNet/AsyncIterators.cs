// The concrete async iterators: actions and interop calls that return IAsyncEnumerable<T> stream
// their items in batches (AsyncIterator.SerializeToStream); REST clients get JSON items, interop
// callers MessagePack items that AsyncIteratorInteropStreamReader turns back into an
// IAsyncEnumerable<T>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// An action's IAsyncEnumerable&lt;T&gt; result sent to a REST client: each item as JSON.
/// </summary>
sealed class AsyncIteratorREST<T> : AsyncIterator
{
    private readonly IAsyncEnumerable<T> source;
    private readonly IServiceProvider services;

    public AsyncIteratorREST(IAsyncEnumerable<T> source, string url, string contentType, List<string> acceptSet, IServiceProvider services)
    {
        this.source = source;
        this.services = services;
    }

    public override async IAsyncEnumerable<object> Iterate([EnumeratorCancellation] CancellationToken cancellationToken)
    {
        await foreach (var item in source.WithCancellation(cancellationToken))
            yield return item!;
    }

    protected override ValueTask<(Dictionary<string, string>, string, byte[])> Pack(ActionContext ctx, object model, List<string> acceptSet, CancellationToken cancellationToken)
        => ValueTask.FromResult<(Dictionary<string, string>, string, byte[])>((null!, "application/json", Encoding.UTF8.GetBytes(model.ToJSON())));

    public override async ValueTask DisposeAsync()
    {
        if (source is IAsyncDisposable d)
            await d.DisposeAsync();
    }
}

/// <summary>
/// An interop action's IAsyncEnumerable&lt;T&gt; result sent to the calling service: each item in
/// MessagePack, typed with its assembly-qualified type name.
/// </summary>
sealed class AsyncIteratorInterop<T> : AsyncIterator
{
    private readonly IAsyncEnumerable<T> source;

    public AsyncIteratorInterop(IAsyncEnumerable<T> source, IServiceProvider services)
    {
        this.source = source;
    }

    public override async IAsyncEnumerable<object> Iterate([EnumeratorCancellation] CancellationToken cancellationToken)
    {
        await foreach (var item in source.WithCancellation(cancellationToken))
            yield return item!;
    }

    protected override ValueTask<(Dictionary<string, string>, string, byte[])> Pack(ActionContext ctx, object model, List<string> acceptSet, CancellationToken cancellationToken)
        => ValueTask.FromResult<(Dictionary<string, string>, string, byte[])>((null!, model?.GetType().AssemblyQualifiedName!, model.ToMsgPackUnsafe()));

    public override async ValueTask DisposeAsync()
    {
        if (source is IAsyncDisposable d)
            await d.DisposeAsync();
    }
}

/// <summary>
/// The calling side of AsyncIteratorInterop: reads the batches from the reply stream.
/// </summary>
abstract class AsyncIteratorInteropStreamReader
{
    /// <summary>
    /// The IAsyncEnumerable&lt;T&gt; over the stream's items.
    /// </summary>
    public abstract object GetIterator();
}

sealed class AsyncIteratorInteropStreamReader<T> : AsyncIteratorInteropStreamReader
{
    private readonly Stream stream;

    public AsyncIteratorInteropStreamReader(Stream stream, IServiceProvider services)
    {
        this.stream = stream;
    }

    public override object GetIterator() => read(CancellationToken.None);

    private async IAsyncEnumerable<T> read([EnumeratorCancellation] CancellationToken cancellationToken)
    {
        await using var _ = stream;
        var lengthBuffer = new byte[4];
        while (true)
        {
            if (!await readExactly(lengthBuffer, cancellationToken))
                yield break;
            var length = System.Buffers.Binary.BinaryPrimitives.ReadInt32LittleEndian(lengthBuffer);
            var data = new byte[length];
            if (!await readExactly(data, cancellationToken))
                yield break;

            var batch = data.FromMsgPack<AsyncIteratorItemBatchMsg>();
            if (batch?.Items is null)
                continue;
            foreach (var item in batch.Items)
            {
                var type = (item.PayloadType is null ? null : Type.GetType(item.PayloadType)) ?? typeof(T);
                yield return (T)item.Payload.FromMsgPackUnsafe(typeof(T).IsAssignableFrom(type) ? type : typeof(T))!;
            }
        }
    }

    private async Task<bool> readExactly(byte[] buffer, CancellationToken cancellationToken)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            var n = await stream.ReadAsync(buffer.AsMemory(read), cancellationToken);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }
}
