/*
 * Returns the status code and raw bytes for a file request, plus StreamInfo as an untyped object
 * that the receiver has to inspect itself.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GetFileResponse : FiberMsg
{
    [Key("StatusCode")]
    public int StatusCode { get; set; }

    [Key("FileData")]
    public byte[] FileData { get; set; }

    [Key("StreamInfo")]
    public object StreamInfo { get; set; }
}
