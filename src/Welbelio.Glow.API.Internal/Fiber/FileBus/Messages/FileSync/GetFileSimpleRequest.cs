/*
 * Asks for a file by quantum space, deployment and hash only. It leaves out the service, build and
 * filename fields of GetFileRequest and keeps the same key names for the fields it shares.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GetFileSimpleRequest : FiberMsg
{
    [Key(nameof(QuantumSpaceId))] public long QuantumSpaceId { get; set; }

    [Key(nameof(DeploymentId))] public long DeploymentId { get; set; }

    [Key(nameof(FileHash))]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string FileHash { get; set; }
}
