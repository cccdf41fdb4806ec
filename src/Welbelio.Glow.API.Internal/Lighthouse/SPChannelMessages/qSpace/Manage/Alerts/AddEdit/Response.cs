/*
 * Answers an add or edit with the shared success, permission-denied and message fields plus a
 * non-nullable long Id, as a string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit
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
        /// Not nullable, unlike the request's Id, so a reply always carries a number, which is 0
        /// when not set.
        /// </summary>
        [Key(KEY_ID)]
        public long Id { get; set; }

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_ID = "Id";
    }
}
