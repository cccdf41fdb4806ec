/*
 * Returns monitoring metrics for one quantum space. It asks the main channel for a health report
 * limited to that space, then flattens the per-space result into a single Metrics value.
 */
using Microsoft.AspNetCore.Mvc;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHealth;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

namespace Welbelio.Glow.Lighthouse.WebUI.Controllers.api.qs
{
    [ApiController]
    [Route("api/qs:{qspaceId:int}/[controller]")]
    public sealed class MetricsController : ControllerBase
    {
        private readonly ILogger logger;

        public MetricsController(ILogger<MetricsController> logger)
        {
            this.logger = logger;
        }

        [HttpGet, HttpPost]
        public async Task<ActionResult> GetQuantumSpaceHealthReport([FromRoute] int qspaceId)
        {
            var user = HttpContext.Items["user"] as User ?? throw new ArgumentNullException("user");

            if (!Registry.QuantumSpaces.TryGetValue(qspaceId, out var sinfo))
            {
                return NotFound();
            }

            // The request lists only this space's id, so the reply should hold at most one entry.
            var req = new Request()
            {
                QuantumSpaces = [sinfo.Id],
            };

            // Unlike the other qs controllers, this call goes through mainChannel without the
            // space info, so the space is named only inside the request.
            var res = await mainChannel.RunImpesonated(user, req, HttpContext.RequestAborted) as Response;

            // With one id requested, the first entry is the only one. A null QuantumSpaces gives
            // null Metrics.
            res.Metrics = res.QuantumSpaces?.FirstOrDefault().Value;
            // Cleared so the reply carries the data once, under Metrics.
            res.QuantumSpaces = null;

            return Ok(res);
        }
    }
}
