/*
 * Reply to the purge request: status flags and a message, plus Deleted, an int count defaulting to
 * 0, and IsDryRun, defaulting to false. It is serialized as a MessagePack map keyed by the Key
 * strings.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]             public bool             IsSuccess            { get; set; } = false;
        [Key("IsPermissionDenied")]    public bool             IsPermissionDenied   { get; set; } = false;
        [Key("Message")]               public string           Message              { get; set; } = null;

        [Key("Deleted")]               public int              Deleted              { get; set; } = 0;
        [Key("IsDryRun")]              public bool             IsDryRun             { get; set; } = false;
    }
}
