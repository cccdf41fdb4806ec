/*
 * Asks for several logs to be deleted at once, sending numeric ids and ray id strings as two
 * string-keyed MessagePack collections.
 */
using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_IDS)]
        public HashSet<long> Ids { get; set; }

        /// <summary>
        /// Because both are HashSets, a repeated id is held once, whether filled here or read from
        /// the wire. Neither set is initialized, so either may be null.
        /// </summary>
        [Key(KEY_RAY_IDS)]
        public HashSet<string> RayIds { get; set; }

        /***************************************************************/

        const string KEY_IDS = "Ids";
        const string KEY_RAY_IDS = "RayIds";
    }
}
