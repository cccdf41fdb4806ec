/*
 * Routes a received fiber message to a handler by its runtime type. Connectivity, deployment-info
 * and thread-stack requests each go to that type's static Handle method, and the awaited response
 * is returned. Null input, service-restart requests and unknown types yield null, and unknown
 * types also raise a debug assertion.
 */
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using ConnectivityInfoMsg = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using ServiceRestart = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;
using GetDeploymentInfoMsg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using CollectThreadStackMsg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServiceBusHandlers;

public static class Bus
{
  public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
  {
    if (_req is null)
      return null;

    // A restart request is answered with no response here.
    if (_req is ServiceRestart.Request)
      return null;

    if (_req is ConnectivityInfoMsg.Request connectivityInfoReq)
      return await ConnectivityInfo.Handle(fiber, connectivityInfoReq, cancellationToken).ConfigureAwait(false);

    if (_req is GetDeploymentInfoMsg.Request getDeploymentInfoReq)
      return await GetDeploymentInfo.Handle(fiber, getDeploymentInfoReq, cancellationToken).ConfigureAwait(false);

    if (_req is CollectThreadStackMsg.Request collectThreadsReq)
      return await CollectThreadStack.Handle(fiber, collectThreadsReq, cancellationToken).ConfigureAwait(false);

    DebugEx.Assert("Unknown fiber msg received");
    return null;
  }
}
