/*
 * Status-only reply to the re-run request: the success and permission-denied flags default to
 * false and Message to null. It is serialized as a MessagePack map keyed by the Key strings.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]             public bool             IsSuccess            { get; set; } = false;
        [Key("IsPermissionDenied")]    public bool             IsPermissionDenied   { get; set; } = false;
        [Key("Message")]               public string           Message              { get; set; } = null;
    }
}
