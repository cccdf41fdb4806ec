/*
 * Replies to a batch delete as a string-keyed MessagePack map holding success and
 * permission-denied flags, a message, and Deleted as an int count.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch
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
        /// This is an int, while the single-delete reply uses bool and the orphan reply uses long.
        /// Code shared between these replies cannot treat Deleted as one type.
        /// </summary>
        [Key(KEY_DELETED)]
        public int Deleted { get; set; }

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_DELETED = "Deleted";
    }
}
