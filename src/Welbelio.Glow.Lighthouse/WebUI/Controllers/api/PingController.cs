/*
 * Answers GET api/Ping by echoing the nonce, so callers can check the service responds.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welbelio.Glow.Lighthouse.WebUI.Controllers.api
{
    [ApiController]
    [Route("api/[controller]")]
    public sealed class PingController : ControllerBase
    {
        private readonly ILogger logger;

        public PingController(ILogger<PingController> logger)
        {
            this.logger = logger;
        }

        [HttpGet]
        public async Task<ActionResult<string>> Index(int nonce)
        {
            var user = HttpContext.User;

            // For example, ?nonce=5 gives "pong - 5", and a missing nonce binds as 0.
            return "pong - " + nonce;
        }
    }
}
