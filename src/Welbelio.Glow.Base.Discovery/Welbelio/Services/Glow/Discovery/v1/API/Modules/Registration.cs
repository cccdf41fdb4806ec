using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.Discovery.v1.API.Modules
{
    /// <summary>
    /// Discovery service API (called through GlowRestClient): an entity registers the port it
    /// listens on and its private addresses under its group key.
    /// </summary>
    public abstract class Registration
    {
        [Action(Methods.Post)]
        public static string Register([Required] DataModels.Registration.Register.Request req)
        {
            return null;
        }
    }
}
