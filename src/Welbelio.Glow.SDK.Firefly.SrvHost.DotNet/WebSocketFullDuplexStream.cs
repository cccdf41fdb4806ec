/*
 * Passes the reader stream, writer stream and leave-open flag unchanged to FullDuplexStream and
 * adds no behavior.
 */
using Welbelio;
using System.IO;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

class WebSocketFullDuplexStream : FullDuplexStream
{
    public WebSocketFullDuplexStream(Stream ReaderStream, Stream WriterStream, bool LeaveOpen) : base(ReaderStream, WriterStream, LeaveOpen)
    {
    }
}
