// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.SetEnabled
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetEnabled.Request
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
