/*
 * Answers an orphan delete with the shared success, permission-denied and message fields plus a
 * Deleted count, all written as a string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans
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

        /// <summary>
        /// A long, so the count is not capped at int range. A reader that narrows it to int loses
        /// values above 2,147,483,647.
        /// </summary>
        [Key(KEY_DELETED)]
        public long Deleted { get; set; }

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_DELETED = "Deleted";
    }
}
