/*
 * Request and response pair for generating a maintenance cookie token. The request has no members,
 * and the response returns the token and a full URL string alongside the usual outcome flags and
 * message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public Request()
        {
        }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string Message { get; set; }
        [Key("Token")]
        public string Token { get; set; }
        [Key("FullUrl")]
        public string FullUrl { get; set; }
    }
}
