// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
    }
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")] 
        public bool IsSuccess
        {
            get;
            set;
        }
        [Key("Message")] 
        public string? Message
        {
            get;
            set;
        }
        [Key("DefaultQuantumSpace")] 
        public long? DefaultQuantumSpace
        {
            get;
            set;
        }
        [Key("ShowWarning_SQLite")] 
        public bool ShowWarning_SQLite
        {
            get;
            set;
        }
        [Key("qSpaces")] 
        public List<qSpaceInfo>? qSpaces
        {
            get;
            set;
        }
        [Key("AdminIncidents")] 
        public int AdminIncidents
        {
            get;
            set;
        }
        [Key("UserIncidents")] 
        public int UserIncidents
        {
            get;
            set;
        }
    }
}
