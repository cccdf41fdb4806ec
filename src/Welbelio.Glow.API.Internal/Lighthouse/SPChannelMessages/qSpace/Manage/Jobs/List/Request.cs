/*
 * Empty MessagePack request with no fields; its type alone carries the message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.List
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
    }
}
