/*
 * Upgrades an authenticated GET request to a WebSocket and hands it to Registry.SPChannelServer as
 * a session for the user named by the "uid" claim. The user and its Role are loaded from the
 * master database and turned into a browser login request before the socket is accepted. The
 * action then holds the HTTP request open until the session completes loginTsc; after that the
 * session, socket and database context are disposed in that order.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using System.Net.WebSockets;
using System.Security.Claims;

namespace Welbelio.Glow.Lighthouse.WebUI.Controllers
{
    [ApiController]
    [Route("[controller]")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public sealed class WebSocketController : ControllerBase
    {
        private readonly ILogger _logger;

        public WebSocketController(ILogger<WebSocketController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Authorize]
        [ApiExplorerSettings(IgnoreApi = true)]
        public async Task<ActionResult> Get()
        {
            await using var db = Registry.DB_Master.GetDB();

            var remoteIp = HttpContext.Connection.RemoteIpAddress.ToStringEx();

            if (!HttpContext.WebSockets.IsWebSocketRequest)
            {
                HttpContext.Response.StatusCode = StatusCodes.Status400BadRequest;
                return new EmptyResult();
            }

            // Passed into the session, and awaiting its Task is what keeps this action alive.
            // RunContinuationsAsynchronously stops the rest of this method from running inline on
            // the thread that completes it.
            var loginTsc = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously) ;

            long userId;
            // A missing claim or value becomes 0 through ??, and so ends in Forbid, as does an id
            // of 0.
            if ((userId = HttpContext.User.FindFirst("uid")?.Value?.ParseToInt64() ?? 0) == 0)
                return Forbid();

            var user = await db.Users
                    .Include(u => u.Role)
                    .FirstOrDefaultAsync(u => u.Id == userId);

            var loginReq = WebUITools.CreateBrowserLoginRequest(user, HttpContext, false);


            using var client = await HttpContext.WebSockets.AcceptWebSocketAsync();
            using var session = Registry.SPChannelServer.StartOnWebSocketAsync(client, user, loginReq, remoteIp, loginTsc);

            await loginTsc.Task;

            return Ok();
        }
    }
}
