/*
 * Renews a batch of distributed mutexes for the requesting entity in one call, again only on a
 * primary Lighthouse. Each entry in RefreshRequests is refreshed on its own and yields one
 * RefreshResponse in the same order, so callers match results by position.
 */
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedMutex;

public static class Refresh
{
    public static async Task<Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response> Handle(IFiber fiber, Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Request req, CancellationToken cancellationToken)
    {
        var ownerEntityId = req.GetEntityId();
        var ownerEntityType = req.GetEntityType();
        
        if (Registry.LighthouseMode != API.Internal.Lighthouse.LighthouseMode.Primary)
        {
            DebugEx.Assert("Only Lighthouse PRIMARY can process this request");
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response
            {
                IsSuccess = false,
                Message = "Only Lighthouse PRIMARY can process this request"
            };
        }

        var refreshRequestLists = req.RefreshRequests;

        // A null list is answered as success with RefreshResponses left unset. An empty list
        // yields success with an empty list.
        if (refreshRequestLists == null)
            return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response
            {
                IsSuccess = true
            };
    
        var refreshResponses = new List<Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response.RefreshResponse>();
        foreach (var refreshReq in refreshRequestLists)
        {
            var scope = refreshReq.Scope;
            // Scope comes from each entry, but the fence and service name come from the enclosing
            // request, so all entries share one service. App scope clears the name for that entry
            // only. An unknown scope throws out of the whole handler, and the responses already
            // built are lost.
            var quantumSpaceFence = req.GetQuantumSpaceFence();
            var serviceName = req.GetServiceName();

            if (scope == SDK.GlowAppScope.Service)
                // no need to do anything here, it's the default
            { }
            else
            if (scope == SDK.GlowAppScope.App)
                serviceName = null;
            else
                throw new Exception("Unknown scope");

            var res = false;
            // Registry errors are swallowed and reported as IsValid false, so one failing lock
            // does not stop the rest. For entries [A, B] where B's refresh throws, the reply holds
            // [A's result, false].
            try
            {
                res = await Registry.AppDistributedMutex.Refresh(quantumSpaceFence, serviceName, refreshReq.Name, refreshReq.OwnerCode, ownerEntityId, cancellationToken);
            }
            catch { }
            
            refreshResponses.Add(
                new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response.RefreshResponse
                {
                    IsValid = res
                }
            );
        }

        // IsSuccess is true whenever the loop finishes. The outcome for each lock lives only in
        // its IsValid.
        return new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response
        {
            IsSuccess = true,
            RefreshResponses = refreshResponses
        };
    }
}
