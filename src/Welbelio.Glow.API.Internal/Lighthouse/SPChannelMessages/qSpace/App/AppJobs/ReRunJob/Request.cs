/*
 * Request naming one job to run again by queue id and job Guid. Both default to empty values, 0
 * and Guid.Empty, and the request is sent as a MessagePack map.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ReRunJob
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {           
        [Key("QueueId")]       public  long     QueueId   { get; set; } = 0;
        [Key("JobId")]         public  Guid     JobId     { get; set; } = Guid.Empty;
    }

}
