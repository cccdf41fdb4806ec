/*
 * Builds a connectivity report that lists the system fiber first, then each non-null quantum-space
 * fiber from Registry.FibersMQ, with each fiber's client id, quantum space and endpoints. Regular
 * endpoints are reported as Prism entities with IsP2P false, followed by P2P endpoints whose
 * remote entity type is converted with EntityNames.ToSdk. IgnoreSelfConnections is passed straight
 * to GetConnectionInfo.
 */
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;

using Welbelio.Glow.SDK.Fiber;
using ConnectivityInfoMsg = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;

namespace Welbelio.Glow.Prism.EntityBusHandlers;

public static class ConnectivityInfo
{
 public static async Task<ConnectivityInfoMsg.Response?> Handle(
  IFiber fiber,
  ConnectivityInfoMsg.Request req,
  CancellationToken cancellationToken
 )
 {
  // Only Lighthouse requests get a report; requests from any other entity type get null.
  if (req.GetEntityType() != "Lighthouse")
  {
   return null;
  }

  var fibers = new List<ConnectivityInfoMsg.Response.FiberConnectivityInfo>();

  // System Fiber
  {
   var sysFiber = Registry.SystemFiberMQ;
   var connectionInfo = sysFiber.GetConnectionInfo(req.IgnoreSelfConnections);
   // If Endpoints is null, the whole Endpoints list is null even when P2P endpoints exist; if only
   // P2PEndpoints is null, an empty sequence is concatenated so the regular endpoints still
   // appear.
   fibers.Add(new ConnectivityInfoMsg.Response.FiberConnectivityInfo
   {
    ClientId = connectionInfo.ClientId,
    QuantumSpace = sysFiber.QuantumSpace,
    ServiceName = "--- System Fiber ---",
    Endpoints = connectionInfo.Endpoints?.Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
    {
     RemoteEndpoint = e.RemoteEndpoint,
     RemoteEntityId = e.RemoteEntityId,
     RemoteEntityType = Welbelio.Glow.SDK.EntityTypes.Prism,
     IsOpen = e.IsOpen,
     RTT = e.RTT,
     IsP2P = false,
    })?.Concat(connectionInfo.P2PEndpoints?.Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
    {
     RemoteEndpoint = e.RemoteEndpoint,
     RemoteEntityId = e.RemoteEntityId,
     RemoteEntityType = API.Internal.EntityNames.ToSdk(e.RemoteEntityType),
     IsOpen = e.IsOpen,
     RTT = e.RTT,
     IsP2P = true,
    }) ?? Enumerable.Empty<ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo>())?.ToList(),
   });
  }

  foreach (var (qsId, qsFiber) in Registry.FibersMQ)
  {
   // Null entries in the registry are skipped and add no row.
   if (qsFiber != null!)
   {
    var connectionInfo = qsFiber.GetConnectionInfo(req.IgnoreSelfConnections);
    // ServiceName holds a marker label rather than a real service name, which sets these rows
    // apart from the system fiber's row.
    fibers.Add(new ConnectivityInfoMsg.Response.FiberConnectivityInfo
    {
     ClientId = connectionInfo.ClientId,
     QuantumSpace = qsFiber.QuantumSpace,
     ServiceName = "--- QS Fiber ---",
     Endpoints = connectionInfo.Endpoints?.Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
     {
      RemoteEndpoint = e.RemoteEndpoint,
      RemoteEntityId = e.RemoteEntityId,
      RemoteEntityType = Welbelio.Glow.SDK.EntityTypes.Prism,
      IsOpen = e.IsOpen,
      RTT = e.RTT,
      IsP2P = false,
     })?.Concat(connectionInfo.P2PEndpoints?.Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
     {
      RemoteEndpoint = e.RemoteEndpoint,
      RemoteEntityId = e.RemoteEntityId,
      RemoteEntityType = API.Internal.EntityNames.ToSdk(e.RemoteEntityType),
      IsOpen = e.IsOpen,
      RTT = e.RTT,
      IsP2P = true,
     }) ?? Enumerable.Empty<ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo>())?.ToList(),
    });
   }
  }

  var res = new ConnectivityInfoMsg.Response()
  {
   IsSuccess = true,
   Fibers = fibers,
  };

  return res;
 }
}
