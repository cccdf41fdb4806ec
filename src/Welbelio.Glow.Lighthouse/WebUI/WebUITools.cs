/*
 * Builds the login request that describes a browser or REST client as a device, and adds a helper
 * that returns 403 responses from controllers.
 */
using System.CodeDom.Compiler;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.Lighthouse.WebUI
{
    public static class WebUITools
    {
        public static API.Internal.Lighthouse.SPChannelMessages.Login.Request CreateBrowserLoginRequest(User user, HttpContext httpContext, bool isWebAPI)
        {
            var browserString = isWebAPI ? "RestAPI" : "Browser";
            // When the User-Agent header is missing or blank, the prefix "Browser" or "RestAPI"
            // stands in for the agent.
            var userAgent = httpContext.Request.Headers.TryGetOrDefault("User-Agent", StringValues.Empty).ToString().TrimOrNull() ?? browserString;
            return new API.Internal.Lighthouse.SPChannelMessages.Login.Request()
            {
                Username = user.Username,
                DeviceName = browserString + " " + userAgent.LeftOf("/")?.TrimOrNull()?.WrapWithParenthesis(),
                DevicePlatform = userAgent,
                DeviceType = isWebAPI ? API.Internal.DeviceTypes.WebAPI : API.Internal.DeviceTypes.Browser
            };
        }

        /// <summary>
        /// Returns status 403 with ErrorMessage as the response body.
        /// </summary>
        public static ObjectResult ForbidEx(this ControllerBase controller, string ErrorMessage)
            => controller.StatusCode((int)HttpStatusCode.Forbidden, ErrorMessage);
    }
}
