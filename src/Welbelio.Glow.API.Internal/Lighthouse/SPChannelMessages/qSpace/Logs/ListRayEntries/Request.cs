/*
 * Requests the entries of one ray, naming it both by its RayId string and by its RayDBId number,
 * as a string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_RAY_ID)]
        public string RayId { get; set; }

        /// <summary>
        /// A long that defaults to 0 when not set.
        /// </summary>
        [Key(KEY_RAY_DB_ID)]
        public long RayDBId { get; set; }

        /***************************************************************/

        const string KEY_RAY_ID = "RayId";
        const string KEY_RAY_DB_ID = "RayDBId";
    }
}
