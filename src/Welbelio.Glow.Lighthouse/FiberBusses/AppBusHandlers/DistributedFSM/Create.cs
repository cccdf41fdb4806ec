/*
 * Handles a request to create a distributed state machine. It resolves the service name from the
 * scope and passes the app id, service name, bucket and the whole request to the FSM manager's
 * CreateAsync. The manager's success flag, message and new machine id are then copied into the
 * response. Any exception, including one from the scope check, becomes IsSuccess false carrying
 * the exception's message.
 */
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM
{
    public static class Create
    {
        public static async Task<Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Response> Handle(
            IFiber fiber,
            Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Request req,
            CancellationToken cancellationToken)
        {
            string app_entityId = req.GetEntityId();
            string app_entityType = req.GetEntityType();
            long app_appId = req.GetQuantumSpaceFence();
            string app_serviceName = req.GetServiceName();

            try
            {
                // APP scope creates the machine without a service name. An unknown scope comes back
                // to the caller as a failed response.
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

                // The full request goes along with the bucket, so CreateAsync receives every field
                // of it; a false success from the manager is returned as is, together with its
                // message.
                var (success, message, fsmId) = await Registry.AppDistributedFSM.CreateAsync(app_appId, app_serviceName, req.Bucket, req, cancellationToken);

                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Response()
                {
                    IsSuccess = success,
                    Message = message,
                    FSMId = fsmId,
                };
            }
            catch (Exception exc)
            {
                // FSMId stays at its default on this path, so callers must check IsSuccess before
                // using it.
                return new Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Response()
                {
                    IsSuccess = false,
                    Message = exc.Message,
                };
            }
        }
    }
}
