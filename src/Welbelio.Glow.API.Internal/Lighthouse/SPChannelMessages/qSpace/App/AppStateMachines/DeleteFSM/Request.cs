/*
 * Request naming one state machine to delete by bucket id and Guid. Both are uninitialized, so
 * they hold 0 and Guid.Empty unless set, and the request is sent as a MessagePack map.
 */
using MessagePack;
using System;
using System.ComponentModel;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {
        [Key("BucketId")]    public long             BucketId  { get; set; }
        [Key("FSMId")]       public Guid             FSMId     { get; set; }
    }

}
