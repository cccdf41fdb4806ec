using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Fiber;
using ConnectivityInfoMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using EntityRestartMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;
using OpenBlazeTunnelMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;
using GetDeploymentInfoMessage = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using ServiceRestartMessage = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

/// <summary>
/// Dispatcher for the entity bus (written for this project; Program registers Bus.OnRx as the personal
/// EntityBus consumer): each request type goes to its handler in this folder; other messages get no reply.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Bus
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static async Task<FiberMsg?> OnRx(IFiber _fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
    {
        switch (_req)
        {
            case ConnectivityInfoMessage.Request r:
                return await ConnectivityInfo.Handle(_fiber, r, cancellationToken).ConfigureAwait(false);
            case EntityRestartMessage.Request r:
                return await EntityRestart.Handle(_fiber, r, cancellationToken).ConfigureAwait(false);
            case GetDeploymentInfoMessage.Request r:
                return await GetDeploymentInfo.Handle(_fiber, r, cancellationToken).ConfigureAwait(false);
            case OpenBlazeTunnelMessage.Request r:
                return await OpenBlazeTunnel.Handle(_fiber, r, cancellationToken).ConfigureAwait(false);
            case ServiceRestartMessage.Request r:
                return await ServiceRestart.Handle(_fiber, r, cancellationToken).ConfigureAwait(false);
            default:
                return null;
        }
    }
}
