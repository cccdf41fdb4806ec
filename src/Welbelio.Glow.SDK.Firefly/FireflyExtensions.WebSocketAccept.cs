using System.Security.Cryptography;
using System.Text;

namespace Welbelio.Glow.SDK.Firefly
{
    public static partial class FireflyExtensions
    {
        /// <summary>
        /// The WebSocket handshake GUID of RFC 6455, appended to the client's key.
        /// </summary>
        private const string WebSocketAcceptGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        /// <summary>
        /// Sec-WebSocket-Accept value for a Sec-WebSocket-Key: the base64 of the SHA-1 of the
        /// trimmed key followed by the handshake GUID.
        /// </summary>
        internal static string GenerateWebSocketAcceptString(string key)
        {
            var hash = SHA1.HashData(Encoding.ASCII.GetBytes((key ?? string.Empty).Trim() + WebSocketAcceptGuid));
            return Convert.ToBase64String(hash);
        }
    }
}
