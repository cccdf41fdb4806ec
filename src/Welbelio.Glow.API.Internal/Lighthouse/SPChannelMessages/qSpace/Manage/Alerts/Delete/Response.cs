/*
 * Answers an alert delete with only success, permission-denied and message fields, as a
 * string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete
{

    /// <summary>
    /// Unlike the log delete replies, there is no Deleted field, so the outcome lies in IsSuccess
    /// and Message alone.
    /// </summary>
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

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
    }
}
