/*
 * Asks to change the saved state of one ray identified by its RayId, as a string-keyed MessagePack
 * map. Unsave defaults to false when not set.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_RAY_ID)]
        public string RayId { get; set; }

        [Key(KEY_UNSAVE)]
        public bool Unsave { get; set; }

        /***************************************************************/

        const string KEY_RAY_ID = "RayId";
        const string KEY_UNSAVE = "Unsave";
    }
}
