/*
 * Bridges byte-array channels and pipes for the SignalR push hub. getPipeFromChannelReader drains
 * a channel into a new Pipe on a background task and completes the pipe writer when the channel
 * ends, faults or is cancelled. getChannelReaderFromStream turns a PhotonActionResponse into a
 * bounded channel: it queues any inline body payload first, then opens the fiber stream named by
 * BodyStreamId and copies it in on a background task. Both return their reader at once while the
 * background task keeps filling it.
 */
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.Threading.Channels;
using System.IO.Pipelines;
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    internal static class HubHelpers
    {
        public static Pipe getPipeFromChannelReader(ChannelReader<byte[]> channelReader, CancellationToken cancellationToken)
        {
            // Continuations of the copy loop are not posted back to a captured synchronization
            // context.
            var pipe = new Pipe(new PipeOptions(useSynchronizationContext: false));

            Task.Run(async () =>
            {
                try
                {
                    var pr_writer = pipe.Writer;

                    while (true)
                    {
                        // Everything already buffered is drained before waiting; WaitToReadAsync
                        // returns false only once the channel is completed and empty, which ends
                        // the loop.
                        while (channelReader.TryRead(out var data))
                        {
                            await pr_writer.WriteAsync(data, cancellationToken);
                        }

                        if (!(await channelReader.WaitToReadAsync(cancellationToken)))
                        {
                            break;
                        }
                    }
                }
                catch { /* ok, we're done, graceful exit */ }
                finally
                {
                    // Done in finally so the pipe reader always sees end of data, even after
                    // cancellation or a faulted channel, whose exceptions the catch above
                    // swallows.
                    await pipe.Writer.CompleteAsync();
                }
            }).IgnoreWarning();

            return pipe;
        }
        public static async Task<ChannelReader<byte[]>?> getChannelReaderFromStream(PushClient client, FiberMsg? fiberRsp, CancellationToken cancellationToken)
        {
            // A null response or any other message type yields null rather than an empty channel.
            if (!(fiberRsp is PhotonActionResponse photonRsp)) return null;

            Stream stream;

            // With capacity 4, writers wait while four chunks are unread, so stream reading is
            // paced by the consumer.
            var channelRet = Channel.CreateBounded<byte[]>(4);

            if (photonRsp.BodyPayload != null)
            {
                await channelRet.Writer.WriteAsync(photonRsp.BodyPayload, cancellationToken);
            }

            if (photonRsp.BodyStreamId != null)
            {
                var fiber = Helpers.GetFiberForQSpace(client.QuantumSpace);
                if (fiber == null) throw new Exception($"Could not get a fiber for qspace '{client.QuantumSpace.Name}'");

                int? streamLength = null;

                // A missing or unparsable Content-Length leaves the stream length null; a parsed
                // value is narrowed from long to int.
                if (photonRsp.Headers != null &&
                    photonRsp.Headers.TryGetValue("Content-Length", out var header) &&
                    long.TryParse(header, out var l))
                {
                    streamLength = (int)l;
                }

                if ((stream = await fiber.CreateStream(
                    photonRsp.BodyStreamId,
                    StreamingDirection.In,
                    cancellationToken,
                    Length: streamLength
                ).ConfigureAwait(false)) == null)
                {
                    throw new Exception($"Could not setup firefly->prism stream channel");
                }

                // Multi-message responses are rejected only after the stream has already been
                // created.
                if (photonRsp.ResponseFlags.HasFlag(PhotonResponse.PhotonResponseFlags.MoreMessages))
                {
                    throw new Exception("IAsyncEnumerable not supported");
                }
                else
                {
                    Task.Run(async () =>
                    {
                        var pr_writer = channelRet.Writer;
                        Exception? error = null;
                        try
                        {
                            // The 32 KB buffer is reused for every read, so each chunk is copied
                            // into its own array of exactly the bytes read, e.g. a 1000-byte read
                            // becomes a 1000-byte array, before the next read overwrites the
                            // buffer.
                            var buffer = new byte[32 * 1024];
                            await using (stream)
                            {
                                while (true)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();
                                    var read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                                    if (read <= 0) break;

                                    var data = new byte[read];
                                    buffer.AsSpan(0, read).CopyTo(data);

                                    await pr_writer.WriteAsync(data, cancellationToken);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        finally
                        {
                            // Passing the caught exception, including cancellation, faults the
                            // reader; a null error completes it normally.
                            pr_writer.Complete(error);
                        }
                    }).IgnoreWarning();
                }
            }
            else
            {
                // Without a stream the channel is completed right away, so the reader ends after
                // the optional inline payload.
                channelRet.Writer.Complete();
            }

            return channelRet.Reader;
        }

    }
}
