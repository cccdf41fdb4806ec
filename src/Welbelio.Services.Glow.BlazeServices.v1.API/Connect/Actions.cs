/*
 * Declares the connection actions as static methods on an abstract class, each taking one required
 * request DTO and returning its own response DTO, and each marked by an Action attribute with Get
 * or Post.
 */
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect
{
    public abstract class Actions
    {
        

        [Action(Methods.Post)]
        public static Dtos.StartConnection.Response StartConnection([Required] Dtos.StartConnection.Request req)
        {
            return null;
        }


        /// <summary>
        /// GetStatus and FinishConnection also carry StickyOperation, unlike StartConnection and
        /// RefreshToken.
        /// </summary>
        [Action(Methods.Get)]
        [StickyOperation]
        public static Dtos.GetStatus.Response GetStatus([Required] Dtos.GetStatus.Request req)
        {
            return null;
        }
        
        [Action(Methods.Post)]
        public static Dtos.RefreshToken.Response RefreshToken([Required] Dtos.RefreshToken.Request req)
        {
            return null;
        }
        
        [Action(Methods.Post)]
        [StickyOperation]
        public static Dtos.FinishConnection.Response FinishConnection([Required] Dtos.FinishConnection.Request req)
        {
            return null;
        }
    }
}
