/*
 * Request for one state machine by its Guid, with an IncludeData flag defaulting to false. The
 * matching reply carries optional RequestData and ResultData byte arrays.
 */
using MessagePack;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {
        [Key("JobId")]         public Guid   JobId       { get; set; } = Guid.Empty;
        [Key("IncludeData")]   public bool   IncludeData { get; set; } = false;
    }

}
