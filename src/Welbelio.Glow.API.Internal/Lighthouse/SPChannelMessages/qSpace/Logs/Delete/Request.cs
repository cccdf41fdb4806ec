/*
 * Identifies one log to delete by a numeric Id and a RayId string. MessagePackObject(false) needs
 * an explicit Key on each member, and string keys make the object a MessagePack map whose entries
 * are named by the constants below.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_ID)]
        public long Id { get; set; }

        [Key(KEY_RAY_ID)]
        public string RayId { get; set; }

        /***************************************************************/

        const string KEY_ID = "Id";
        const string KEY_RAY_ID = "RayId";
    }
}
