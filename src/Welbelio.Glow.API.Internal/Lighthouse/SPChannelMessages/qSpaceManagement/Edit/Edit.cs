// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Edit
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit.Request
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
    public sealed class Response : Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit.Response
    {
    }
}
