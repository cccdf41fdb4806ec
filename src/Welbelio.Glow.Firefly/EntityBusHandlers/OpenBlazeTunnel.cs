/*
 * Accepts a Blaze tunnel request from a Lighthouse and registers the new tunnel in Program's
 * shared collections. Quantum space id 0 selects the system space. Any other id must name a
 * registered quantum space, or the tunnel is rejected. The accept callback builds a
 * TunnelConnection over the Blaze protocol and routes its main channel to Program's handlers. It
 * adds the connection to the system list or to the per-space list, and removes it when the
 * connection closes.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Common;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.SPChannel.Transport.TunnelChannel;
using Welbelio.VFSharp;
using Welbelio.VFSharp.Common.Types.Collections;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.SPChannel.Transport.TunnelChannel.TunnelConnection;
using Request = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel.Request;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class OpenBlazeTunnel
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static async Task<FiberMsg?> Handle(IFiber _fiber, Request req, CancellationToken cancellationToken)
    {
        if (req.GetEntityType() != "Lighthouse")
            return null;

        // AcceptTunnel and RejectTunnel are reached only through this concrete Fiber type.
        var fiber = _fiber as Fiber.Kaleidoscope.Fiber;

        var quantumSpaceId = req.QuantumSpaceId;
        var isSystemSpace = (quantumSpaceId == 0);
        QuantumSpaceInfo? qspace = null;
        if (!isSystemSpace)
        {
            qspace = Registry.QuantumSpaces!.TryGetOrDefault(quantumSpaceId);
            if (qspace == null)
                return fiber!.RejectTunnel($"QuantumSpace id:{quantumSpaceId} does not exists in entity");
        }

        return fiber!.AcceptTunnel(Response: null, Context: null, NewTunnelHandler: (__ctx, _t) =>
        {
            var protocol = new SPChannel.Protocol(BlazeProtocol.Name, BlazeProtocol.Version, BlazeProtocol.Types);
            var controller = new TunnelConnection(true, _t, protocol);

            // Tag is the string "glow.system" for the system space and the QuantumSpaceInfo object
            // otherwise.
            controller.Tag = isSystemSpace ? "glow.system" : qspace!;

            controller.MainChannel.OnMessageReceived = Program.BlazeTunnel_OnMessageReceived;
            controller.MainChannel.OnRequestReceived = Program.BlazeTunnel_OnRequestReceived;

            var tunnels = isSystemSpace ? Program.BlazeSystemTunnels : Program.BlazeTunnels!.TryGetOrDefault(qspace!);
            if (!isSystemSpace && tunnels == null)
            {
                // The lookup is repeated under the lock, so two tunnels opening at once for the
                // same space share one list instead of each creating its own.
                lock (Program.BlazeTunnels!)
                    if (!Program.BlazeTunnels!.TryGetValue(qspace!, out tunnels))
                        Program.BlazeTunnels[qspace!] = tunnels = new();
            }
            tunnels.Add(controller);
            controller.OnConnectionClose += (_c, _m) => tunnels.Remove(_c);

            // The Connect task is waited on for at most 350 ms. The callback then returns true
            // whether or not the connection has finished.
            TaskEx.RunSafe(() => controller.Connect(), true, false).Wait(350);
            return TaskEx.True;
        }, TimespanEx.FromMinutes(1));
    }
}
