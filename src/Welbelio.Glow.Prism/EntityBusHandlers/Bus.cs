/*
 * Dispatches each incoming fiber request by testing its concrete request type in a fixed order and
 * returning the response of the first branch that matches. Deployment info, Let's Encrypt
 * challenge storage, service-restart acknowledgement and Blaze tunnel opening are handled inline,
 * while debugger attach/detach, entity restart and connectivity reports go to their static Handle
 * methods. Several branches answer only when the request's entity type is "Lighthouse" and return
 * null otherwise, as does any request that matches no branch.
 */
using Welbelio.Glow.API.Internal.Common;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.TunnelChannel;
using GetDeploymentInfo = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using LetsEncryptChallenge = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.LetsEncryptChallenge;
using OpenBlazeTunnel = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;

namespace Welbelio.Glow.Prism.EntityBusHandlers;

public static class Bus
{
 public static async Task<FiberMsg?> OnRx(
  IFiber _fiber,
  FiberMsg? _req,
  CancellationToken cancellationToken,
  IHandlerContext ctx
 )
 {
  var fiber = _fiber as Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
  if (_req is null)
  {
   return null;
  }

  #region GetDeploymentInfo
  if (_req is GetDeploymentInfo.Request getDeploymentInfoReq)
  {
   if (_req.GetEntityType() != "Lighthouse")
   {
    return null;
   }

   var qSpace = Registry.QuantumSpaces.TryGetOrDefault(getDeploymentInfoReq.qSpaceId);
   if (qSpace is null)
   {
    return new GetDeploymentInfo.Response
    {
     IsSuccess = false,
    };
   }

   // A quantum space that exists but has no Hologram still reports success, with DeploymentId 0.
   var res = new GetDeploymentInfo.Response()
   {
    IsSuccess = true,
    DeploymentId = qSpace.Hologram?.DeploymentId ?? 0,
   };

   return res;
  }
  #endregion

  #region LetsEncryptChallenge
  if (_req is LetsEncryptChallenge.Request letsEncryptChallenge)
  {
   if (_req.GetEntityType() != "Lighthouse")
   {
    return null;
   }
   //remove expired
   REST.Server.letsencrypt_challenges.RemoveWhere(a => DateTime.UtcNow > a.Value.Item2);
   // Challenges are keyed by (Domain, Token) and hold (AuthKey, expiry), and every challenge
   // request first drops entries whose expiry has passed. A blank domain or key skips storing, yet
   // success is still returned.
   if (!string.IsNullOrWhiteSpace(letsEncryptChallenge?.Domain) && !string.IsNullOrWhiteSpace(letsEncryptChallenge?.AuthKey))
   {
    // Example: TimeoutSeconds 300 keeps the entry until now plus five minutes, and a later request
    // with the same domain and token overwrites it.
    var validUntil = DateTime.UtcNow + TimeSpan.FromSeconds(letsEncryptChallenge.TimeoutSeconds);
    REST.Server.letsencrypt_challenges[(letsEncryptChallenge.Domain, letsEncryptChallenge.Token)] = (letsEncryptChallenge.AuthKey, validUntil);
   }
   var response = new LetsEncryptChallenge.Response();
   response.IsSuccess = true;
   return response;
  }
  #endregion

  #region DebuggerAttachDettach
  if (_req is Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request debuggerAttachDettachReq)
  {
   return await BusDebuggerAttachDettach.Handle(fiber!, debuggerAttachDettachReq, cancellationToken).ConfigureAwait(false);
  }
  #endregion

  #region EntityRestart
  if (_req is Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart.Request entityRestartReq)
  {
   return await Welbelio.Glow.Prism.EntityBusHandlers.EntityRestart.Handle(fiber!, entityRestartReq, cancellationToken).ConfigureAwait(false);
  }
  #endregion

  #region ConnectivityInfo
  if (_req is Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo.Request connectivityInfoReq)
  {
   return await Welbelio.Glow.Prism.EntityBusHandlers.ConnectivityInfo.Handle(fiber!, connectivityInfoReq, cancellationToken).ConfigureAwait(false);
  }
  #endregion

  #region Service restart
  // Answered with success for any sender; this branch has no entity-type check and triggers no
  // restart.
  if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Request)
  {
   var res = new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Response();
   res.IsSuccess = true;
   return res;
  }
  #endregion Service restart

  #region Open Tunnel

  {
   if (_req is OpenBlazeTunnel.Request openBlazeTunnelReq)
   {
    if (_req.GetEntityType() != "Lighthouse")
    {
     return null;
    }

    // Id 0 selects the system space, which needs no registry entry; any other id must name a
    // registered quantum space or the tunnel is rejected.
    long qsId = openBlazeTunnelReq.QuantumSpaceId;
    var isSystemSpace = qsId == 0;
    QuantumSpaceInfo? qspace = null;

    if (!isSystemSpace)
    {
     qspace = Registry.QuantumSpaces.TryGetOrDefault(qsId);
     if (qspace is null)
     {
      return fiber!.RejectTunnel($"QuantumSpace id:{qsId} does not exists in entity");
     }
    }

    // The callback runs for each accepted tunnel: it wraps the transport in a Blaze-protocol
    // connection, tags it with "glow.system" or the quantum space, routes its messages and
    // requests to Program's handlers and registers it in the matching tunnel set.
    return fiber!.AcceptTunnel(null, null,
    (__ctx, _t) =>
    {
     var tp = new Protocol(Welbelio.Glow.API.Internal.Common.BlazeProtocol.Name, Welbelio.Glow.API.Internal.Common.BlazeProtocol.Version, Welbelio.Glow.API.Internal.Common.BlazeProtocol.Types);
     var tunnel = new TunnelConnection(true, _t, tp);
     tunnel.Tag = isSystemSpace ? "glow.system" : qspace;
     tunnel.MainChannel.OnMessageReceived = Program.BlazeTunnel_OnMessageReceived;
     tunnel.MainChannel.OnRequestReceived = Program.BlazeTunnel_OnRequestReceived;
     HashSetTS<IConnection> tunnels = null!;
     if (isSystemSpace)
     {
      tunnels = Program.BlazeSystemTunnels;
     }
     else
     {
      // Per-space sets are created lazily: the lookup without a lock covers the usual case, and
      // the second check under the dictionary lock stops two concurrent tunnels for a new space
      // from each adding a set.
      tunnels = Program.BlazeTunnels.TryGetOrDefault(qspace!);
      if (tunnels is null)
      {
       lock (Program.BlazeTunnels)
       {
        if (!Program.BlazeTunnels.TryGetValue(qspace!, out tunnels))
        {
         Program.BlazeTunnels.Add(qspace!, tunnels = new HashSetTS<IConnection>());
        }
       }
      }
     }
     tunnels.Add(tunnel);
     // The handler removes the connection from the same set captured here, so closed tunnels leave
     // the set they were added to.
     tunnel.OnConnectionClose += (_c, _m) =>
     {
      tunnels.Remove(_c);
     };
     // Connect runs on the thread pool and is waited on for at most 350 ms; the callback reports
     // true whether or not it has finished by then.
     Task.Run(() => tunnel.Connect()).Wait(350);
     return TaskEx.True;
    },
    TimespanEx.FromMinutes(1));
   }
  }
  #endregion Open Tunnel

  // Any request type not matched by a branch above ends here and gets no response.
  DebugEx.Assert($"Unknown fiber msg received", true);
  return null;
 }
}
