/*
 * Base for streaming the results of an async enumeration. Subclasses supply the enumeration and
 * Pack, which turns each item into headers, a payload type and bytes. SerializeToStream collects
 * up to ten packed items per batch and writes each non-empty batch as a MessagePack message
 * preceded by a 4-byte length. A batch closes early when enumeration ends, or when a MoveNextAsync
 * is still pending after the 10 ms wait; that pending task is awaited first in the next batch. The
 * finally block disposes the enumerator.
 */
#nullable enable

using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    abstract class AsyncIterator : IAsyncDisposable
    {
        public abstract IAsyncEnumerable<object> Iterate(CancellationToken cancellationToken);

        public abstract ValueTask DisposeAsync();

        public async Task SerializeToStream(ActionContext ctx, Stream stream, CancellationToken cancellationToken)
        {
            List<AsyncIteratorItemBatchMsg.Item> items = new();
            var msg = new AsyncIteratorItemBatchMsg()
            {
                Items = items
            };

            using MemoryStream memStream = new();

            // The disposed state is checked only between batches, so a closed stream stops the
            // loop before the next batch starts.
            IHasIsDisposed isDisposableStream = stream as IHasIsDisposed ?? IHasIsDisposed.False;

            var enumerator = Iterate(cancellationToken).GetAsyncEnumerator();
            try
            {
                IPhotonActionRequest request = ctx.Request;
                IPhotonActionResponse response = ctx.Response;

                // The accept set is built once from the request and passed to Pack for every item.
                var acceptSet = global::Welbelio.Glow.SDK.FireflyAbstractionsExtensions.BuildAcceptSetFromRequest(request);

                bool finished = false;
                Task<bool>? awaiter = null;

                while (!finished && !isDisposableStream.IsDisposed)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    items.Clear();

                    for (int i = 0; i < 10; i++)
                    {
                        bool hasNext = false;

                        if (awaiter != null)
                        {
                            hasNext = await awaiter;
                            awaiter = null; // There is no need to hold reference for the task anymore since it is completed
                        }
                        else
                        {
                            // A move that completed synchronously is read directly, with no timed
                            // wait.
                            var task = enumerator.MoveNextAsync().AsTask();
                            if (task.IsCompleted)
                                hasNext = task.Result;
                            else
                            {
                                // The move gets up to 10 ms. If it is still running, the task is
                                // kept in awaiter and the batch is flushed, so a slow producer
                                // does not hold back the items already packed. The next batch
                                // awaits the task with no timeout.
                                hasNext = await task.TimeoutAfter(TimespanEx.MilliSeconds_10, false);
                                if (task.IsCompleted) // Until current iteration of async enumeration is complete...
                                    hasNext = task.Result;
                                else
                                {
                                    awaiter = task;
                                    break; // End this batch, write out what we have and start a new batch!
                                }
                            }
                        }

                        if (!hasNext) // The iterator is completed...
                        {
                            finished = true;
                            break; // End this batch, write out what we have and exit...
                        }

                        var (headers, type, payload) = await Pack(ctx, enumerator.Current, acceptSet, cancellationToken);
                        // An item whose Pack returns a null payload is dropped and not counted.
                        if (payload != null)
                        {
                            items.Add(new()
                            {
                                Headers = headers,
                                PayloadType = type,
                                Payload = payload
                            });
                        }
                    }

                    // A batch can be empty, for example when the first move is still pending.
                    // Nothing is written for it; the loop then awaits the pending move, or exits
                    // if enumeration has ended.
                    if(items.Count == 0)
                        continue;

                    // The memory stream is reused for every batch, so it is emptied before each
                    // write.
                    memStream.Position = 0;
                    memStream.SetLength(0);
                    // Four placeholder bytes come first. After ToArray, the length minus those
                    // four bytes is written over them: a 120-byte message gives a 124-byte array
                    // with 120 in its prefix.
                    memStream.WriteInt32(0);
                    msg.ToMsgPack(memStream);
                    var data = memStream.ToArray();
                    data.WriteInt32(0, data.Length - 4);

                    await stream.WriteAsync(data, cancellationToken);

                    // So, one response now contains 10, so there is no need for wasted responses, where we used to e.g call 3 times the MoveNextAsync, see HasNext=false and the finish...
                }
            }
            finally
            {
                await enumerator.DisposeAsync();
            }
        }

        protected abstract ValueTask<(Dictionary<string, string>, string, byte[])> Pack(ActionContext ctx, object model, List<string> acceptSet, CancellationToken cancellationToken);
    }
}
