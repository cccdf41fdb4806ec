/*
 * Requests deletion of log data selected by a service name and an entity id, serialized as a
 * MessagePack map keyed by the constants below.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_SERVICE_NAME)]
        public string ServiceName { get; set; }

        [Key(KEY_ENTITY_ID)]
        public string EntityId { get; set; }

        /// <summary>
        /// Defaults to false when not set. Its key is IncludeNonOrphan, without the trailing s used
        /// by the list request, and string keys must match exactly.
        /// </summary>
        [Key(KEY_INCLUDE_NON_ORPHAN)]
        public bool IncludeNonOrphan { get; set; }

        /***************************************************************/

        const string KEY_SERVICE_NAME = "ServiceName";
        const string KEY_ENTITY_ID = "EntityId";
        const string KEY_INCLUDE_NON_ORPHAN = "IncludeNonOrphan";
    }
}
