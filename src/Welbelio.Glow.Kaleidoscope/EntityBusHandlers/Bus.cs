/*
 * Routes entity-bus fiber requests by checking the request's runtime type in a fixed order.
 * Restart, debugger and connectivity requests go to their own handler classes, and service
 * restarts are acknowledged directly. Blaze tunnel requests from a Lighthouse are accepted, and
 * each resulting connection joins a shared per-space set on Program until it closes.
 */
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using EntityRestartMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;
using ConnectivityInfoMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using DebuggerAttachDettach = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;
using OpenBlazeTunnel = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;
using GetDeploymentInfo = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using ServiceRestart = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;

namespace Welbelio.Glow.Kaleidoscope.EntityBusHandlers
{
    public static class Bus
    {
        /// <summary>
        /// Null is returned for a null request, for requests this node does not answer and for any
        /// unrecognised type, so callers must treat null as no reply.
        /// </summary>
        public static async Task<FiberMsg> OnRx(IFiber _fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            var fiber = _fiber as Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

            if (_req is null)
            {
                return null;
            }

            // Deployment info requests return null here; this node does not answer them.
            if (_req is GetDeploymentInfo.Request)
            {
                return null;
            }

            if (_req is DebuggerAttachDettach.Request)
            {
                return await BusDebuggerAttachDettach.Handle(fiber, _req as DebuggerAttachDettach.Request, cancellationToken).ConfigureAwait(false);
            }

            if (_req is EntityRestartMessage.Request)
            {
                return await EntityRestart.Handle(fiber, _req as EntityRestartMessage.Request, cancellationToken).ConfigureAwait(false);
            }

            if (_req is ConnectivityInfoMessage.Request)
            {
                return await ConnectivityInfo.Handle(fiber, _req as ConnectivityInfoMessage.Request, cancellationToken).ConfigureAwait(false);
            }

            if (_req is ServiceRestart.Request)
            {
                // Acknowledged as successful without doing any work here.
                return new ServiceRestart.Response() { IsSuccess = true };
            }

            if (_req is OpenBlazeTunnel.Request)
            {
                var isSystemSpace = false;
                QuantumSpaceInfo qspace = null;
                // Tunnels open only for requests whose entity type is Lighthouse; all others get
                // no reply.
                if (_req.GetEntityType() != "Lighthouse")
                {
                    return null;
                }
                var req = _req as OpenBlazeTunnel.Request;

                // Id 0 selects the system space, which needs no registry entry; any other id must
                // exist in Registry.QuantumSpaces or the tunnel is rejected with a message naming
                // the id.
                isSystemSpace = req.QuantumSpaceId == 0;

                if (!isSystemSpace)
                {
                    qspace = Registry.QuantumSpaces.TryGetOrDefault(req.QuantumSpaceId, null);

                    if (qspace is null)
                    {
                        return fiber.RejectTunnel($"QuantumSpace '{req.QuantumSpaceId}' does not exists in entity");
                    }
                }

                // The callback captures isSystemSpace and qspace, so both must be settled before
                // this call.
                return fiber.AcceptTunnel(null, null, (__ctx, _t) =>
                {
                    var protocol = new Welbelio.SPChannel.Protocol(API.Internal.Common.BlazeProtocol.Name, API.Internal.Common.BlazeProtocol.Version, API.Internal.Common.BlazeProtocol.Types);
                    var connection = new Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection(true, _t, protocol);
                    // The tag records the space served: the string "glow.system" for id 0,
                    // otherwise the QuantumSpaceInfo itself.
                    connection.Tag = isSystemSpace ? "glow.system" : qspace;
                    connection.MainChannel.OnMessageReceived = Program.BlazeTunnel_OnMessageReceived;
                    connection.MainChannel.OnRequestReceived = Program.BlazeTunnel_OnRequestReceived;

                    HashSetTS<Welbelio.SPChannel.IConnection> tunnels = null;

                    if (isSystemSpace)
                    {
                        tunnels = Program.BlazeSystemTunnels;
                    }
                    else
                    {
                        // Each quantum space gets its own set, created on first use; the lookup is
                        // repeated inside the lock so two tunnels opening at once for one space
                        // share a single set.
                        tunnels = Program.BlazeTunnels.TryGetOrDefault(qspace, null);
                        if (tunnels is null)
                        {
                            lock (Program.BlazeTunnels)
                            {
                                if (!Program.BlazeTunnels.TryGetValue(qspace, out tunnels))
                                {
                                    Program.BlazeTunnels.Add(qspace, tunnels = new HashSetTS<Welbelio.SPChannel.IConnection>());
                                }
                            }
                        }
                    }

                    tunnels.Add(connection);

                    // The handler closes over the set the connection was added to, so closing
                    // removes it from that same set.
                    connection.OnConnectionClose += (_c, _m) => { tunnels.Remove(_c); };

                    // Waits at most 350 ms; if Connect takes longer, the callback returns anyway
                    // and Connect keeps running.
                    Task.Run(async () => await connection.Connect()).Wait(350);

                    return TaskEx.True;
                }, TimespanEx.FromMinutes(1));
            }


            DebugEx.Assert("Unknown fiber msg received");
            return null;
        }
    }
}
