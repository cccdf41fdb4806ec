/*
 * MessagePack reply to the service-key list request: outcome flags, an optional message and a
 * nullable list of AuthKey records, each serialized as its own string-keyed map.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string? Message { get; set; }
        [Key("AuthKeys")]
        public List<AuthKey>? AuthKeys { get; set; }

        /// <summary>
        /// The add response names the id KeyId, but each record here uses the key "Id", so code
        /// that maps one to the other has to translate the name; the key text itself is also
        /// returned in Key.
        /// </summary>
        [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
        public class AuthKey
        {
            [Key("Id")]
            public long Id { get; set; }
            [Key("KeyName")]
            public string? KeyName { get; set; }
            [Key("Comment")]
            public string? Comment { get; set; }
            [Key("Key")]
            public string? Key { get; set; }
            [Key("ServiceName")]
            public string? ServiceName { get; set; }
            [Key("CreatedAt")]
            public DateTime CreatedAt { get; set; }
        }
    }
}
