/*
 * Returns per-log-level counters alongside the usual success, permission-denied and message
 * fields, as a MessagePack map keyed by the string constants at the end of the class. There is one
 * long counter for each of the six LogLevel values from Trace to Critical, and LogLevel.None has
 * no counter.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.GetStatistics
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
        /// The level is part of the property and key name, not a value. Adding a level therefore
        /// means adding a new property and a new key constant.
        /// </summary>
        [Key(KEY_RAYS_LOGLEVEL_TRACE)]
        public long Rays_LogLevel_Trace { get; set; }

        [Key(KEY_RAYS_LOGLEVEL_DEBUG)]
        public long Rays_LogLevel_Debug { get; set; }

        [Key(KEY_RAYS_LOGLEVEL_INFORMATION)]
        public long Rays_LogLevel_Information { get; set; }

        [Key(KEY_RAYS_LOGLEVEL_WARNING)]
        public long Rays_LogLevel_Warning { get; set; }

        [Key(KEY_RAYS_LOGLEVEL_ERROR)]
        public long Rays_LogLevel_Error { get; set; }

        [Key(KEY_RAYS_LOGLEVEL_CRITICAL)]
        public long Rays_LogLevel_Critical { get; set; }

        /***************************************************************/

        const string KEY_IS_SUCCESS                            = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED                  = "IsPermissionDenied";
        const string KEY_MESSAGE                               = "Message";
        /// <summary>
        /// Each key string equals its property name. A property can be renamed without changing the
        /// wire format only if its key string stays the same.
        /// </summary>
        const string KEY_RAYS_LOGLEVEL_TRACE                   = "Rays_LogLevel_Trace";
        const string KEY_RAYS_LOGLEVEL_DEBUG                   = "Rays_LogLevel_Debug";
        const string KEY_RAYS_LOGLEVEL_INFORMATION             = "Rays_LogLevel_Information";
        const string KEY_RAYS_LOGLEVEL_WARNING                 = "Rays_LogLevel_Warning";
        const string KEY_RAYS_LOGLEVEL_ERROR                   = "Rays_LogLevel_Error";
        const string KEY_RAYS_LOGLEVEL_CRITICAL                = "Rays_LogLevel_Critical";
    }
}
