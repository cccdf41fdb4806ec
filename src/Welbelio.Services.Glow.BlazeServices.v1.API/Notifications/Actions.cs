/*
 * Declares SendIncidentNotification as a static Post action taking and returning the Request and
 * Response types imported from the SendIncidentNotification messages namespace.
 */
using Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Messages.SendIncidentNotification;
using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications
{
    public abstract class Actions
    {
        [Action(Methods.Post)]
        public static Response SendIncidentNotification([Required] Request req)
        {
            return null;
        }
    }
}
