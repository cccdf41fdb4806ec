using System.Net;

namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// Lets a request through only when WebUI.AllowedIPs is empty, holds "*", or holds the
    /// client's address (an IPv4 address mapped into IPv6 counts as IPv4); others get 403. The
    /// setting is read per request.
    /// </summary>
    public sealed class AllowedIPFilter
    {
        private readonly RequestDelegate next;

        public AllowedIPFilter(RequestDelegate next)
        {
            this.next = next;
        }

        public Task InvokeAsync(HttpContext context)
        {
            var allowed = Registry.Configs?.WebUI?.AllowedIPs;
            if (allowed != null && allowed.Count > 0 && !allowed.Contains("*"))
            {
                var remote = context.Connection.RemoteIpAddress;
                if (remote != null && remote.IsIPv4MappedToIPv6)
                    remote = remote.MapToIPv4();
                if (remote == null || !allowed.Contains(remote.ToString()))
                {
                    context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                    return Task.CompletedTask;
                }
            }
            return next(context);
        }
    }
}
