/*
 * Detects and accepts WebSocket upgrades on an action context, and supplies a filter that disables
 * response caching. IsUpgradeableConnectionAsync is the check to run first. UpgradeWebSocketAsync
 * then writes the handshake headers and builds the connection, through the shared
 * WebSocketConnectionFactory hook when one is set. NoResponseCacheAttribute adds no-cache headers
 * before passing control down the filter chain.
 */
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly.Abstractions;

namespace Welbelio.Glow.SDK.Firefly
{
    public static partial class FireflyExtensions
    {
        #region Property "WebSocketConnectionFactory"

        /// <summary>
        /// Optional hook for building connections; when it is null or returns null, the upgrade
        /// falls back to WebSocketConnection.
        /// </summary>
        internal static Func<IActionContext, Func<Task<Stream?>>, WebSocketConnectionOptions, IWebSocketConnection?> WebSocketConnectionFactory;

        #endregion

        /// <summary>
        /// Despite the name, runs synchronously and returns false instead of throwing when the
        /// request or response is missing.
        /// </summary>
        public static bool IsUpgradeableConnectionAsync(this IActionContext ctx, string upgrade = "websocket")
        {
            if (ctx.Request == null || ctx.Response == null)
            {
                return false;
            }

            var headers = ctx.Request.Headers;

            // Connection may list several tokens, so "keep-alive, Upgrade" matches; tokens are
            // trimmed and compared case-insensitively, and null entries count as no match.
            if (!headers.TryGetValue("Connection", out var tokens) || !tokens.Any(p => p?.Split(",", StringSplitOptions.None).Any(sp => string.Equals(sp?.Trim(), "Upgrade", StringComparison.OrdinalIgnoreCase)) == true))
            {
                return false;
            }

            // Unlike Connection, the Upgrade value is compared whole rather than split into
            // tokens.
            if (!headers.TryGetValue("Upgrade", out var up) || !string.Equals(up, upgrade, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        public static Task<IWebSocketConnection> UpgradeWebSocketAsync(this IActionContext ctx)
            => UpgradeWebSocketAsync(ctx, new WebSocketConnectionOptions());

        public static Task<IWebSocketConnection> UpgradeWebSocketAsync(this IActionContext ctx, string subprotocol)
            => UpgradeWebSocketAsync(ctx, new WebSocketConnectionOptions { SubProtocol = subprotocol });

        public static Task<IWebSocketConnection> UpgradeWebSocketAsync(this IActionContext ctx, string subprotocol, TimeSpan keepAliveInterval)
            => UpgradeWebSocketAsync(ctx, new WebSocketConnectionOptions { SubProtocol = subprotocol, KeepAliveInterval = keepAliveInterval });

        public static async Task<IWebSocketConnection> UpgradeWebSocketAsync(this IActionContext ctx, WebSocketConnectionOptions options)
        {
            // The accept value comes from the client's Sec-WebSocket-Key, so the client can verify
            // the handshake.
            var acceptKey = (GenerateWebSocketAcceptString(ctx.Request.Headers["Sec-WebSocket-Key"].ToString()));

            ctx.Response.Headers["Connection"] = "Upgrade";
            ctx.Response.Headers["Upgrade"] = "websocket";
            ctx.Response.Headers["Sec-WebSocket-Accept"] = acceptKey;

            // A requested subprotocol must appear in the client's comma-separated
            // Sec-WebSocket-Protocol offer; otherwise the upgrade throws.
            if (!string.IsNullOrWhiteSpace(options.SubProtocol))
            {
                if (ctx.Request.Headers["Sec-WebSocket-Protocol"].Any(p => p?.Split(",", StringSplitOptions.None).Any(sp => string.Equals(sp?.Trim(), options.SubProtocol, StringComparison.OrdinalIgnoreCase)) == true))
                {
                    ctx.Response.Headers["Sec-WebSocket-Protocol"] = options.SubProtocol;
                }
                else
                {
                    throw new InvalidOperationException($"Subprotocol: '{options.SubProtocol}' is not supported by the service.");
                }
            }

            // UpgradeSocket is passed as a method group, so the connection obtains the stream
            // later, when it invokes it.
            var conn = WebSocketConnectionFactory?.Invoke(ctx, ctx.Response.Socket.UpgradeSocket, options) ?? new WebSocketConnection(ctx, ctx.Response.Socket.UpgradeSocket, options);

            return conn;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class NoResponseCacheAttribute : Attribute, IActionFilter
    {
        #region Implementation of IActionFilter

        public ValueTask<object?> InvokeAsync(IActionFilterChain chain, IActionFilterContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Interop requests skip the header changes but still continue the chain.
            if (context.ActionContext.InteropRequest != null)
            {
                return chain.InvokeNextAsync();
            }

            var headers = context.ActionContext.Response.Headers;

            headers["Cache-Control"] = "no-store,no-cache";
            headers["Pragma"] = "no-cache";

            return chain.InvokeNextAsync();
        }

        #endregion
    }
}
