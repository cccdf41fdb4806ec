using System.Net.Http.Headers;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.WebUI.Services;

namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// Guards the REST API (/api/..., not the swagger pages): the user comes from the JWT ("uid"
    /// claim) or from HTTP Basic credentials (username and hashed password, checked by
    /// UserLoginService as a web-API login), and is put in HttpContext.Items["user"] for the
    /// controllers. Without a user the request gets 401.
    /// </summary>
    public sealed class ApiAuth
    {
        private readonly RequestDelegate next;

        public ApiAuth(RequestDelegate next)
        {
            this.next = next;
        }

        public async Task InvokeAsync(HttpContext context, UserLoginService loginService)
        {
            var path = context.Request.Path;
            if (!path.StartsWithSegments("/api") || path.StartsWithSegments("/api/swagger"))
            {
                await next(context);
                return;
            }

            User? user = null;
            var uid = context.User?.FindFirst("uid")?.Value?.ParseToInt64() ?? 0;
            if (uid != 0)
            {
                await using var db = Registry.DB_Master.GetDB();
                user = await db.Users.Include(u => u.Role).FirstOrDefaultAsync(u => u.Id == uid, context.RequestAborted);
            }
            else if (AuthenticationHeaderValue.TryParse(context.Request.Headers.Authorization.ToString(), out var auth)
                     && string.Equals(auth.Scheme, "Basic", StringComparison.OrdinalIgnoreCase)
                     && auth.Parameter != null)
            {
                string credentials;
                try
                {
                    credentials = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Parameter));
                }
                catch (FormatException)
                {
                    credentials = string.Empty;
                }
                var sep = credentials.IndexOf(':');
                if (sep > 0)
                {
                    var (errorMessage, _, loggedIn) = await loginService.TryLoginUserAsync(credentials.Substring(0, sep), credentials.Substring(sep + 1), context, true);
                    if (errorMessage != null)
                    {
                        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        await context.Response.WriteAsync(errorMessage);
                        return;
                    }
                    user = loggedIn;
                }
            }

            if (user == null)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.Headers.WWWAuthenticate = "Basic realm=\"" + Registry.ProductName + "\"";
                return;
            }

            context.Items["user"] = user;
            await next(context);
        }
    }
}
