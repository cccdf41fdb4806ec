/*
 * Reply listing state machine states: status flags and a message, then States, null by default,
 * holding Id and State pairs. It is serialized as a MessagePack map keyed by the Key strings.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSMStates
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]                  public bool                        IsSuccess            { get; set; } = false;
        [Key("IsPermissionDenied")]         public bool                        IsPermissionDenied   { get; set; } = false;
        [Key("Message")]                    public string                      Message              { get; set; } = null;

        [Key("States")]                     public List<AppFSMEntryDescriptor> States               { get; set; } = null;

        /// <summary>
        /// Because this struct has integer keys, each entry serializes as a two-element MessagePack
        /// array, Id then State. A default entry has Guid.Empty for Id.
        /// </summary>
        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public struct AppFSMEntryDescriptor
        {
            [Key(0)]    public Guid                            Id      { get; set; }            
            [Key(1)]    public AppStateMachineStates           State   { get; set; }
        }
    }
}
