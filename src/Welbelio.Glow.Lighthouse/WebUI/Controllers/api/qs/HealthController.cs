/*
 * Forwards a health-report request for one quantum space, chosen by the numeric id in the route,
 * through qSpaceChannel under the calling user's identity. The reply is returned as 200 OK.
 */
using Microsoft.AspNetCore.Mvc;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

namespace Welbelio.Glow.Lighthouse.WebUI.Controllers.api.qs
{
    [ApiController]
    [Route("api/qs:{qspaceId:int}/[controller]")]
    public sealed class HealthController : ControllerBase
    {
        private readonly ILogger logger;

        public HealthController(ILogger<HealthController> logger)
        {
            this.logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> GetQuantumSpaceHealthReport([FromRoute] int qspaceId, [FromBody] Request req)
        {
            // Relies on an earlier pipeline stage storing the User under "user". Without it the
            // action throws instead of returning a status.
            var user = HttpContext.Items["user"] as User ?? throw new ArgumentNullException("user");
            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var qSpaceInfo))
            {
                return NotFound();
            }

            // The request's abort token is passed along so the forwarded call can observe a client
            // disconnect.
            var res = await qSpaceChannel.RunImpesonated(qSpaceInfo, user, req, HttpContext.RequestAborted);

            return Ok(res);
        }
    }
}
