/*
 * Requests one file for a deployment in a quantum space, naming it by service, build, filename and
 * hash. The keys are the property names, so the identifiers it shares with GetFileSimpleRequest
 * use the same wire keys. ServiceName is nullable and can be sent as nil.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GetFileRequest : FiberMsg
{
    [Key(nameof(QuantumSpaceId))] public long QuantumSpaceId { get; set; }

    [Key(nameof(DeploymentId))] public long DeploymentId { get; set; }

    [Key(nameof(ServiceName))]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? ServiceName { get; set; }
    
    /// <summary>
    /// Build uses the ServiceBuilds type from the Firefly hologram descriptors.
    /// </summary>
    [Key(nameof(Build))] public ServiceBuilds Build { get; set; }

    [Key(nameof(Filename))]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string Filename { get; set; }

    [Key(nameof(FileHash))]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string FileHash { get; set; }
}
