namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// Sends plain-http requests to the https port when WebUI.RedirectToHTTPS is set and the web
    /// UI has https (Registry.WebUI_HasHTTPS). The setting is read per request, so a change made at
    /// run time applies at once.
    /// </summary>
    public sealed class HttpsRedirection
    {
        public const int DefaultHttpsPort = 15002;

        private readonly RequestDelegate next;

        public HttpsRedirection(RequestDelegate next)
        {
            this.next = next;
        }

        public Task InvokeAsync(HttpContext context)
        {
            var webUI = Registry.Configs?.WebUI;
            if (webUI?.RedirectToHTTPS == true && Registry.WebUI_HasHTTPS && !context.Request.IsHttps)
            {
                var port = webUI.HttpsPort?.FirstOrDefault() ?? DefaultHttpsPort;
                var host = new HostString(context.Request.Host.Host, port);
                var url = "https://" + host.ToUriComponent() + context.Request.PathBase.ToUriComponent() + context.Request.Path.ToUriComponent() + context.Request.QueryString.ToUriComponent();
                context.Response.StatusCode = StatusCodes.Status307TemporaryRedirect;
                context.Response.Headers.Location = url;
                return Task.CompletedTask;
            }
            return next(context);
        }
    }
}
