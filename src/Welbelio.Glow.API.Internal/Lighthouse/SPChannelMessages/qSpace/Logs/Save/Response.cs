/*
 * Carries only the shared success, permission-denied and message fields, as a string-keyed
 * MessagePack map; no other result comes back.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save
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

        /***************************************************************/

        const string KEY_IS_SUCCESS                      = "IsSuccess";
        /// <summary>
        /// The padded spacing is cosmetic, and each key is still the plain string shown. These keys
        /// match those of the other responses, so one reader can parse the three shared fields from
        /// any of them.
        /// </summary>
        const string KEY_IS_PERMISSION_DENIED            = "IsPermissionDenied";
        const string KEY_MESSAGE                         = "Message";
    }
}
