/*
 * Names one queue by id and carries a Continue flag, false by default, that selects between
 * pausing and continuing. The request is sent as a MessagePack map keyed by the Key strings.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.PauseContinue
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {           
        [Key("QueueId")]     public  long     QueueId  { get; set; } = 0;
        [Key("Continue")]    public  bool     Continue { get; set; } = false;
    }

}
