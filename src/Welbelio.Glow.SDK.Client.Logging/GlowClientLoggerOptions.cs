/*
 * Holds the base address logs are posted to and how the token is sent, by default in the query
 * string.
 */
using System;

namespace Welbelio.Glow.SDK.Client.Logging {
    public sealed class GlowClientLoggerOptions {
        public Uri Uri { get; set; }
        public TokenSendMethods TokenSendMethod { get; set; } = TokenSendMethods.QueryString;

        public enum TokenSendMethods {
            QueryString,
            Headers
        }
    }
}
