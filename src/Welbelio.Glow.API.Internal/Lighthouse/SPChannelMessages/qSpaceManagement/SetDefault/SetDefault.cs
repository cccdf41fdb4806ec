// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetDefault
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("qSpaceId")] 
        public long qSpaceId
        {
            get;
            set;
        }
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
    }
}
