/*
 * Reports a purge with the shared success, permission-denied and message fields, an int Deleted
 * count and an IsDryRun flag, as a string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        /***************************************************************/

        [Key(KEY_IS_SUCCESS)]
        public bool IsSuccess { get; set; }

        [Key(KEY_IS_PERMISSION_DENIED)]
        public bool IsPermissionDenied { get; set; }

        [Key(KEY_MESSAGE)]
        public string Message { get; set; }

        [Key(KEY_DELETED)]
        public int Deleted { get; set; }

        /// <summary>
        /// Defaults to false when not set. Deleted here is an int, unlike the long used by the
        /// orphan delete reply.
        /// </summary>
        [Key(KEY_IS_DRY_RUN)]
        public bool IsDryRun { get; set; }

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_DELETED = "Deleted";
        const string KEY_IS_DRY_RUN = "IsDryRun";
    }
}
