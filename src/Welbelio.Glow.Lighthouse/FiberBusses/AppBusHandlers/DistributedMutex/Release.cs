/*
 * Releases a named distributed mutex for the requesting entity on a primary Lighthouse. It passes
 * the fence, service name, lock name, owner code and entity id to the registry in the same way
 * that Lock does.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedMutex;

public static class Release
{
    public static async Task<Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response> Handle(IFiber fiber, Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Request req, CancellationToken cancellationToken)
    {
        var ownerEntityId = req.GetEntityId();
        var ownerEntityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var serviceName = req.GetServiceName();
        var scope = req.Scope;
        
        // Any other mode answers with a debug assertion and a failed response, without calling the
        // registry.
        if (Registry.LighthouseMode != API.Internal.Lighthouse.LighthouseMode.Primary)
        {
            DebugEx.Assert("Only Lighthouse PRIMARY can process this request");
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response
            {
                IsSuccess = false,
                Message = "Only Lighthouse PRIMARY can process this request"
            };
        }

        // Scope must resolve the same way as in Lock, so that the same fence, service name and
        // lock name reach the registry. An unknown scope throws outside the try.
        if (scope == SDK.GlowAppScope.Service)
            // no need to do anything here, it's the default
            { }
        else
        if (scope == SDK.GlowAppScope.App)
            serviceName = null;
        else
            throw new Exception("Unknown scope");


        // Registry exceptions become a failed response carrying the exception message. Otherwise
        // the registry's own success flag and message pass straight through.
        try
        {
            var (isSuccess, message) = await Registry.AppDistributedMutex.Release(quantumSpaceFence, serviceName, req.Name, req.OwnerCode, ownerEntityId, cancellationToken);
            
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response
            {
                IsSuccess = isSuccess,
                Message = message
            };
        } 
        catch (Exception ex)
        {
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response
            {
                IsSuccess = false,
                Message = ex.Message
            };
        }

       
    }
}
