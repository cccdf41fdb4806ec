/*
 * Empty MessagePack request with no fields; its type alone carries the message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
    }
}
