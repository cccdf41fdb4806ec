/*
 * Declares SignChallenge as a static Post action on an abstract class; its Request and Response
 * resolve to the SignChallenge DTOs through this using directive.
 */
using Welbelio.Services.Glow.BlazeServices.v1.API.Modules.LighthouseAuth.v1.Dtos.SignChallenge;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.LighthouseAuth.v1
{
    public abstract class Actions
    {
        [Action(Methods.Post)]
        public static Response SignChallenge([Required] Request req)
        {
            return null;
        }
    }
}
