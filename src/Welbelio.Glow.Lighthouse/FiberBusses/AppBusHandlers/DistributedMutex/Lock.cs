/*
 * Acquires a named distributed mutex on behalf of the requesting entity, but only on a Lighthouse
 * running in primary mode. The request's quantum space fence, service name and scope select where
 * the lock lives. The owner code and the entity id are passed to the registry as the holder.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedMutex;

public static class Lock
{
    public static async Task<Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response> Handle(IFiber fiber, Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Request req, CancellationToken cancellationToken)
    {
        var ownerEntityId = req.GetEntityId();
        var ownerEntityType = req.GetEntityType();
        var quantumSpaceFence = req.GetQuantumSpaceFence();
        var serviceName = req.GetServiceName();
        var scope = req.Scope;

        // Non-primary instances refuse before touching the registry: a debug assertion fires and
        // the caller gets a failed response with the same text.
        if (Registry.LighthouseMode != API.Internal.Lighthouse.LighthouseMode.Primary)
        {
            DebugEx.Assert("Only Lighthouse PRIMARY can process this request");
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response
            {
                IsSuccess = false,
                Message = "Only Lighthouse PRIMARY can process this request"
            };
        }


        // App scope drops the service name, so the lock is keyed per app rather than per service.
        // An unknown scope throws outside the try.
        if (scope == SDK.GlowAppScope.Service)
            // no need to do anything here, it's the default
            { }
        else
        if (scope == SDK.GlowAppScope.App)
            serviceName = null;
        else
            throw new Exception("Unknown scope");

        
        try
        {
            // IsSuccess reports whether the registry call succeeded and LockAcquired whether the
            // lock was taken, so a caller must check both. An exception yields IsSuccess false
            // with LockAcquired left at its default.
            var (isSuccess, message, lockAcquired) = await Registry.AppDistributedMutex.Lock(quantumSpaceFence, serviceName, req.Name, req.OwnerCode, ownerEntityId, cancellationToken);
            
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response
            {
                IsSuccess = isSuccess,
                Message = message,
                LockAcquired = lockAcquired
            };
        } 
        catch (Exception ex)
        {
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response
            {
                IsSuccess = false,
                Message = ex.Message
            };
        }
    }
}
