/*
 * Implements the ASP.NET Core response body feature on top of the response wrapper, so middleware
 * that sends files or checks start and completion state can run. Writer and Stream are the
 * wrapper's own body writer and stream, and starting and completing only set flags. SendFileAsync
 * reads a known small range straight into a byte array that becomes the response body; otherwise
 * it hands an open file stream to the response, limited to the requested count when one is given.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using System;
using System.IO;
using System.IO.Pipelines;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.AspAdapter;

[HideApiDocumentation]
internal sealed class HttpResponseBodyFeatureAdapter : IHttpResponseBodyFeature {

    private readonly HttpResponseWrapper Response;

    public HttpResponseBodyFeatureAdapter(HttpResponseWrapper Response) {
        this.Response = Response;
    }

    /// <summary>
    /// Ranges whose count is below this many bytes (256 KiB) are buffered in memory; a null count
    /// or a larger one is streamed.
    /// </summary>
    public const int ZeroPayloadSize = 256 * 1024;

    private bool _HasStarted = false;
    public bool HasStarted => this._HasStarted;

    private bool _HasCompleted = false;
    public bool HasCompleted => this._HasCompleted;

    public PipeWriter Writer => this.Response.BodyWriter;
    public Stream Stream => this.Response.Body;

    public async Task StartAsync(CancellationToken cancellationToken = default) {
        this._HasStarted = true;
    }

	/// <summary>
	/// Completing a body that was never started starts it first, so HasStarted is true whenever
	/// HasCompleted is.
	/// </summary>
	public async Task CompleteAsync() {
        if(!this._HasStarted)
            await this.StartAsync();

        this._HasCompleted = true;
    }

	public async Task SendFileAsync(string path, long offset, long? count, CancellationToken cancellationToken) {
        if(!this._HasStarted)
            await this.StartAsync(cancellationToken);

        // Example: offset 100 and count 1000 read bytes 100 to 1099 of the file into a 1000-byte
        // array.
        if(count.HasValue && count.Value < ZeroPayloadSize) {
            await using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            if(offset != 0)
                fs.Seek(offset, SeekOrigin.Begin);

            var bufArr = new byte[count.Value];
            var buf = new Memory<byte>(bufArr);

            while(buf.Length > 0) {
                var r = await fs.ReadAsync(buf, cancellationToken);
                
                // A zero-byte read before the buffer is full means the file ended early, so the
                // call fails instead of sending a short body.
                if(r == 0)
                    throw new Exception("Failed to read file");

                buf = buf.Slice(r);
            }

            this.Response.Body = null!;
            this.Response.PhotonResponse.SetBody(bufArr);
        }
        else {
            // The stream is not disposed here, because the response body takes it over. A given
            // count ends the body after that many bytes.
            var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            if(offset != 0)
                fs.Seek(offset, SeekOrigin.Begin);

            this.Response.Body = count.HasValue ? new FileRangeStream(fs, count.Value) : fs;
        }
    }

    public void DisableBuffering() { }

    /// <summary>
    /// Reads at most Remaining bytes of the file, then reports the end; disposing it closes the file.
    /// </summary>
    private sealed class FileRangeStream(FileStream File, long Remaining) : Stream {
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public override int Read(byte[] buffer, int offset, int count) {
            // The request is clamped to Remaining, so with Remaining 10 and count 4096 at most 10
            // bytes are read; once Remaining reaches 0 the read asks for 0 bytes and returns 0,
            // which callers take as end of stream.
            var r = File.Read(buffer, offset, (int)Math.Min(count, Remaining));
            Remaining -= r;
            return r;
        }

        public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default) {
            // Same clamping as Read, applied by slicing the buffer to at most Remaining bytes.
            var r = await File.ReadAsync(buffer.Slice(0, (int)Math.Min(buffer.Length, Remaining)), cancellationToken);
            Remaining -= r;
            return r;
        }

        protected override void Dispose(bool disposing) {
            if(disposing)
                File.Dispose();
            base.Dispose(disposing);
        }
    }
}
