/*
 * Forwards a status submitted for an entity to the distributed jobs manager for the named queue,
 * and returns whether the manager reported success. The app id, the service name (cleared for APP
 * scope) and the entity id from the request go to the manager, and the full request is passed
 * along with them.
 */
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs
{
    public static class SubmitStatus
    {
        public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Response> Handle(
            IFiber fiber,
            Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Request req,
            CancellationToken cancellationToken)
        {
            string app_entityId = req.GetEntityId();
            string app_entityType = req.GetEntityType();
            long app_appId = req.GetQuantumSpaceFence();
            string app_serviceName = req.GetServiceName();

            // This check sits outside the try block, so an unknown scope throws to the caller
            // rather than returning IsSuccess false.
            switch (req.Scope)
            {
                case GlowAppScope.APP:
                {
                    app_serviceName = null;
                    break;
                }
                case GlowAppScope.APPSERVICE:
                {
                    break;
                }
                default:
                {
                    throw new Exception("Unknown scope");
                }
            }

            try
            {
                bool success = await Registry.AppDistributedJobs.SubmitStatus(app_appId, app_serviceName, req.Queue, app_entityId, req, cancellationToken);

                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Response()
                {
                    IsSuccess = success,
                };
            }
            catch
            {
                // Exceptions from the manager call are reduced to IsSuccess false, with no
                // message.
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Response()
                {
                    IsSuccess = false,
                };
            }
        }
    }
}
