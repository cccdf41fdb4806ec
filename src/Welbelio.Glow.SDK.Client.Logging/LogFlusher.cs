/*
 * Posts a batch of collected log messages to the configured service as one JSON request, attaching
 * the token either as a header or as an escaped query parameter.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

using static Welbelio.Glow.SDK.Constants;

using static Welbelio.Glow.SDK.Client.Logging.GlowClientLoggerOptions;

namespace Welbelio.Glow.SDK.Client.Logging {
    internal static class LogFlusher {
        /// <summary>
        /// Omits null and default members, writes compact JSON, and leaves non-ASCII and
        /// HTML-sensitive characters unescaped.
        /// </summary>
        private readonly static JsonSerializerOptions jsonSettings = new JsonSerializerOptions() {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = null,
            DictionaryKeyPolicy = null,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            WriteIndented = false,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
            IncludeFields = false,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals | JsonNumberHandling.AllowReadingFromString,
            ReferenceHandler = null,
            MaxDepth = 200,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static async Task flushLogs(Uri target_uri, string token, TokenSendMethods tokenSendMethod, List<RayLogMessage> logs) {
            if (target_uri == null || token == null || logs == null || logs.Count == 0) return;
            // Trailing slashes and backslashes are trimmed before the submit path is appended, so
            // a base ending in /app/ becomes .../app/$glow$/logging/submit with a single
            // separator.
            var target_uri_string = target_uri?.ToString()?.Trim()?.TrimEnd('/', '\\');
            if (string.IsNullOrWhiteSpace(target_uri_string)) return;
            target_uri_string += "/$glow$/logging/submit";
            var content = new StringContent(
                JsonSerializer.Serialize(
                    new RayLogMessageSubmitRequest() {
                        Messages = logs
                    },
                    jsonSettings
                ),
                Encoding.UTF8,
                "application/json"
            );

            if (token == null) return;
            if (tokenSendMethod == TokenSendMethods.Headers) {
                content.Headers.Add(Headers.X_Ray_Logging_Token.Key, token);
            } else {
                // EscapeDataString percent-encodes the token, so a token containing a space or &
                // stays one query value; for example, a b becomes a%20b.
                target_uri_string += $"?token={Uri.EscapeDataString(token)}";
            }

            // A new client is made for each flush and disposed after the post, which is awaited.
            using (var client = new HttpClient()) {
                await client.PostAsync(target_uri_string, content);
            }
        }
    }
}
