namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// A browser can't set headers on a WebSocket request, so the JWT comes in the query string
    /// ("access_token"); it is moved into the Authorization header before authentication runs.
    /// This runs before UseWebSockets, so the request is told by its Upgrade header.
    /// </summary>
    public sealed class WebSocketAuthTokenToHeaders
    {
        private readonly RequestDelegate next;

        public WebSocketAuthTokenToHeaders(RequestDelegate next)
        {
            this.next = next;
        }

        public Task InvokeAsync(HttpContext context)
        {
            if (string.Equals(context.Request.Headers.Upgrade, "websocket", StringComparison.OrdinalIgnoreCase)
                && !context.Request.Headers.ContainsKey("Authorization")
                && context.Request.Query.TryGetValue("access_token", out var token)
                && !string.IsNullOrWhiteSpace(token))
            {
                context.Request.Headers.Authorization = "Bearer " + token.ToString();
            }
            return next(context);
        }
    }
}
