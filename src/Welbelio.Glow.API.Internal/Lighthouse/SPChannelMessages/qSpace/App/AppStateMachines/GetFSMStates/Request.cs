/*
 * Request for the current state of several state machines in one bucket, given as a list of Guids.
 * FSMs defaults to null and BucketId to 0.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {
        [Key("BucketId")]    public long              BucketId  { get; set; } = 0;
        [Key("FSMs")]        public List<Guid>        FSMs      { get; set; } = null;
    }

}
