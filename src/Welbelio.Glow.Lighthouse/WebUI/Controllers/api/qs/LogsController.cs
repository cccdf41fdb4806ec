/*
 * Exposes a quantum space's logs over two routes under api/qs:{id}/Logs. POST rays lists rays from
 * the posted body, and ray:{rayId} lists the entries of a single ray. Both routes look up the
 * space in Registry.QuantumSpaces and return 404 if it is unknown. They then send the request
 * through qSpaceChannel as the calling user and return its reply as 200 OK.
 */
using Microsoft.AspNetCore.Mvc;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using ListRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List.Request;
using ListRayEntriesRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries.Request;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

namespace Welbelio.Glow.Lighthouse.WebUI.Controllers.api.qs
{
    [ApiController]
    [Route("api/qs:{qspaceId:int}/[controller]")]
    public sealed class LogsController : ControllerBase
    {
        private readonly ILogger logger;

        public LogsController(ILogger<LogsController> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Both actions are named ListRays. Routing tells them apart by their route templates, not
        /// by name.
        /// </summary>
        [HttpPost]
        [Route("rays")]
        public async Task<ActionResult> ListRays([FromRoute] int qspaceId, [FromBody] ListRequest req)
        {
            var user = HttpContext.Items["user"] as User ?? throw new ArgumentNullException("user");

            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var qSpaceInfo))
            {
                return NotFound();
            }

            // The abort token lets the forwarded call observe a client disconnect.
            var res = await qSpaceChannel.RunImpesonated(qSpaceInfo, user, req, HttpContext.RequestAborted);

            return Ok(res);
        }

        /// <summary>
        /// The ray id comes only from the route, so GET works without a body.
        /// </summary>
        [HttpGet, HttpPost]
        [Route("ray:{rayId}")]
        public async Task<ActionResult> ListRays([FromRoute] int qspaceId, [FromRoute] string rayId)
        {
            var user = HttpContext.Items["user"] as User ?? throw new ArgumentNullException("user");

            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var qSpaceInfo))
            {
                return NotFound();
            }

            var req = new ListRayEntriesRequest()
            {
                RayId = rayId,
            };

            var res = await qSpaceChannel.RunImpesonated(qSpaceInfo, user, req, HttpContext.RequestAborted);

            return Ok(res);
        }
    }
}
