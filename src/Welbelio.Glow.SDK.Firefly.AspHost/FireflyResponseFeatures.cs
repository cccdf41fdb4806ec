using System.IO.Pipelines;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace Welbelio.Glow.SDK.Firefly.AspHost
{
    /// <summary>
    /// Response body of one request. What the application writes goes into a pipe and is counted
    /// in ContentLength. The reply stays buffered until the application writes more than
    /// StreamingThreshold bytes or disables buffering; SwitchToStreamingSignal then completes and
    /// the reply is read from Reader while the application keeps writing. Files sent with
    /// SendFileAsync are queued and written by FlushQueuedRequests (or before the next write),
    /// unless the reply is already streaming.
    /// </summary>
    internal sealed class FireflyStreamResponseBodyFeature : IHttpResponseBodyFeature
    {
        /// <summary>
        /// 1 MiB.
        /// </summary>
        public const long StreamingThreshold = 1024 * 1024;

        private readonly Pipe pipe = new(new PipeOptions(pauseWriterThreshold: 0, resumeWriterThreshold: 0, useSynchronizationContext: false));
        private readonly List<(string Path, long Offset, long? Count)> queuedFileSendRequests = new();
        private PipeWriter? writer;
        private long contentLength;
        private bool completed;

        public TaskCompletionSource SwitchToStreamingSignal { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>
        /// Set once status, headers and cookies have been copied to the photon response.
        /// </summary>
        public bool isResponseHeadConfigured;

        public FireflyResponseBodyReader Reader { get; }

        public Stream Stream { get; }

        public PipeWriter Writer => writer ??= PipeWriter.Create(Stream, new StreamPipeWriterOptions(leaveOpen: true));

        /// <summary>
        /// Bytes written so far plus the bytes of the queued files.
        /// </summary>
        public long ContentLength => Interlocked.Read(ref contentLength);

        public bool HasQueuedFileSendRequests
        {
            get { lock (queuedFileSendRequests) return queuedFileSendRequests.Count > 0; }
        }

        public FireflyStreamResponseBodyFeature()
        {
            Reader = new FireflyResponseBodyReader(pipe.Reader);
            Stream = new BodyStream(this);
        }

        private bool IsStreaming => SwitchToStreamingSignal.Task.IsCompletedSuccessfully;

        private void written(long count)
        {
            if (Interlocked.Add(ref contentLength, count) > StreamingThreshold)
                SwitchToStreamingSignal.TrySetResult();
        }

        public void DisableBuffering()
        {
            SwitchToStreamingSignal.TrySetResult();
        }

        public async Task StartAsync(CancellationToken cancellationToken = default)
        {
            if (writer is not null)
                await writer.FlushAsync(cancellationToken);
        }

        public async Task SendFileAsync(string path, long offset, long? count, CancellationToken cancellationToken = default)
        {
            if (IsStreaming)
            {
                await FlushQueuedRequests();
                await copyFileAsync(path, offset, count, cancellationToken);
                return;
            }

            long length = count ?? (new FileInfo(path).Length - offset);
            lock (queuedFileSendRequests)
                queuedFileSendRequests.Add((path, offset, count));
            Interlocked.Add(ref contentLength, length);
        }

        /// <summary>
        /// Writes the queued files into the body, in the order they were sent.
        /// </summary>
        public async Task FlushQueuedRequests()
        {
            (string Path, long Offset, long? Count)[] requests;
            lock (queuedFileSendRequests)
            {
                requests = queuedFileSendRequests.ToArray();
                queuedFileSendRequests.Clear();
            }

            foreach (var request in requests)
            {
                await using var fs = new FileStream(request.Path, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (request.Offset != 0)
                    fs.Seek(request.Offset, SeekOrigin.Begin);
                await copyAsync(fs, request.Count, CancellationToken.None);
            }
        }

        private async Task copyFileAsync(string path, long offset, long? count, CancellationToken cancellationToken)
        {
            await using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (offset != 0)
                fs.Seek(offset, SeekOrigin.Begin);
            await copyAsync(fs, count, cancellationToken);
        }

        private async Task copyAsync(Stream source, long? count, CancellationToken cancellationToken)
        {
            var buffer = new byte[81920];
            long left = count ?? long.MaxValue;
            while (left > 0)
            {
                int read = await source.ReadAsync(buffer.AsMemory(0, (int)Math.Min(buffer.Length, left)), cancellationToken);
                if (read <= 0)
                    break;
                await pipe.Writer.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
                left -= read;
            }
        }

        /// <summary>
        /// Ends the body: the reader sees the end once everything written has been read.
        /// </summary>
        public async Task CompleteAsync()
        {
            lock (this)
            {
                if (completed)
                    return;
                completed = true;
            }

            if (writer is not null)
            {
                try { await writer.CompleteAsync(); } catch { }
            }
            await pipe.Writer.CompleteAsync();
        }

        /// <summary>
        /// Write-only view of the body handed to the application.
        /// </summary>
        private sealed class BodyStream : Stream
        {
            private readonly FireflyStreamResponseBodyFeature owner;

            public BodyStream(FireflyStreamResponseBodyFeature owner)
            {
                this.owner = owner;
            }

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override void Flush()
            {
            }

            public override Task FlushAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();

            public override void Write(byte[] buffer, int offset, int count)
            {
                WriteAsync(buffer.AsMemory(offset, count)).AsTask().GetAwaiter().GetResult();
            }

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
                => WriteAsync(buffer.AsMemory(offset, count), cancellationToken).AsTask();

            public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
            {
                // Files sent before this write go first, so the body keeps the order of the calls.
                if (owner.HasQueuedFileSendRequests)
                    await owner.FlushQueuedRequests();
                await owner.pipe.Writer.WriteAsync(buffer, cancellationToken);
                owner.written(buffer.Length);
            }
        }
    }

    /// <summary>
    /// Read side of the response body.
    /// </summary>
    internal sealed class FireflyResponseBodyReader
    {
        private readonly PipeReader reader;

        public FireflyResponseBodyReader(PipeReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// With advanceOnDispose, disposing the stream also completes the reader; without it the
        /// reader stays open.
        /// </summary>
        public Stream AsStream(bool advanceOnDispose = true)
        {
            return reader.AsStream(leaveOpen: !advanceOnDispose);
        }
    }

    /// <summary>
    /// Cookies the application sets on the response, by name.
    /// </summary>
    internal sealed class FireflyResponseCookiesFeature : IResponseCookiesFeature
    {
        public FireflyResponseCookies Cookies { get; } = new();

        IResponseCookies IResponseCookiesFeature.Cookies => Cookies;
    }

    internal sealed class FireflyResponseCookies : IResponseCookies
    {
        public Dictionary<string, Cookie> Cookies { get; } = new();

        public void Append(string key, string value) => Append(key, value, new CookieOptions());

        public void Append(string key, string value, CookieOptions options)
        {
            lock (Cookies)
            {
                Cookies[key] = new Cookie
                {
                    Value = value,
                    Domain = options.Domain,
                    Path = options.Path,
                    Expires = options.Expires,
                    HttpOnly = options.HttpOnly,
                    Secure = options.Secure,
                    MaxAge = options.MaxAge,
                    IsEssential = options.IsEssential,
                    SameSite = options.SameSite == SameSiteMode.Unspecified ? null : options.SameSite.ToString().ToLowerInvariant()
                };
            }
        }

        public void Delete(string key) => Delete(key, new CookieOptions());

        /// <summary>
        /// The cookie is sent again, empty and already expired, so the client drops it.
        /// </summary>
        public void Delete(string key, CookieOptions options)
        {
            Append(key, string.Empty, new CookieOptions(options) { Expires = DateTimeOffset.UnixEpoch, MaxAge = null });
        }
    }

    /// <summary>
    /// Request cookies by name.
    /// </summary>
    internal sealed class DefaultRequestCookieCollection : IRequestCookieCollection
    {
        private readonly Dictionary<string, string> cookies;

        public DefaultRequestCookieCollection(Dictionary<string, string>? cookies)
        {
            this.cookies = cookies ?? new Dictionary<string, string>();
        }

        public string? this[string key] => cookies.TryGetValue(key, out var value) ? value : null;
        public int Count => cookies.Count;
        public ICollection<string> Keys => cookies.Keys;
        public bool ContainsKey(string key) => cookies.ContainsKey(key);
        public bool TryGetValue(string key, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? value) => cookies.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => cookies.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Upgrade (for example to WebSocket) of the request's connection through the host.
    /// </summary>
    internal sealed class GlowAspHttpUpgradeFeature : IHttpUpgradeFeature
    {
        private readonly IActionContext actionCtx;

        public GlowAspHttpUpgradeFeature(IActionContext actionCtx)
        {
            this.actionCtx = actionCtx;
        }

        public bool IsUpgradableRequest => actionCtx.IsUpgradeableConnectionAsync();

        /// <summary>
        /// Answers 101 Switching Protocols and returns the upgraded two-way stream.
        /// </summary>
        public async Task<Stream> UpgradeAsync()
        {
            actionCtx.Response.StatusCode = (HttpStatusCode)101;
            return await actionCtx.Response.Socket.UpgradeSocket() ?? throw new InvalidOperationException("The connection could not be upgraded");
        }
    }
}
