/*
 * Answers a Lighthouse connectivity query with the system fiber's connection state, as a single
 * FiberConnectivityInfo entry. Handle reads the connection info from the shared Registry.
 * AddFiberConnections turns it into a client id, quantum space, service name and one combined
 * endpoint list.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using ConnectivityInfoMsg = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServiceBusHandlers;

public static class ConnectivityInfo
{
  public static async Task<ConnectivityInfoMsg.Response?> Handle(IFiber fiber, ConnectivityInfoMsg.Request req, CancellationToken cancellationToken)
  {
    // Requests from any other entity type get null.
    if (req.GetEntityType() != "Lighthouse")
      return null;

    List<ConnectivityInfoMsg.Response.FiberConnectivityInfo> fibers = new List<ConnectivityInfoMsg.Response.FiberConnectivityInfo>();

    // SystemFiberMQ is dereferenced with the null-forgiving operator, so it must be set before
    // this handler runs. IgnoreSelfConnections is passed through unchanged.
    Welbelio.Glow.Fiber.ConnectionInfo systemFiberConInf = Registry.SystemFiberMQ!.GetConnectionInfo(req.IgnoreSelfConnections);

    AddFiberConnections(fibers, systemFiberConInf);

    return new ConnectivityInfoMsg.Response()
    {
      IsSuccess = true,
      Fibers = fibers
    };
  }

  /// <summary>
  /// Regular endpoints come first, with null entries removed, each marked Firefly and not P2P. P2P
  /// endpoints follow, each marked P2P, with their entity type mapped by EntityNames.ToSdk. For
  /// example, two regular endpoints and one P2P endpoint give three entries, with the P2P one last.
  /// A null P2P list adds nothing. A null regular list makes Endpoints null, because the Concat
  /// hangs off that chain.
  /// </summary>
  static void AddFiberConnections(List<ConnectivityInfoMsg.Response.FiberConnectivityInfo> fibers, Welbelio.Glow.Fiber.ConnectionInfo systemFiberConInf)
  {
    fibers.Add(new ConnectivityInfoMsg.Response.FiberConnectivityInfo()
    {
      ClientId = systemFiberConInf.ClientId,

      QuantumSpace = Program.QuantumSpace,

      ServiceName = Registry.ServiceName,

      Endpoints = systemFiberConInf.Endpoints?.WhereNotNull().Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
      {
        RemoteEndpoint = e.RemoteEndpoint,

        RemoteEntityId = e.RemoteEntityId,

        RemoteEntityType = EntityTypes.Firefly,

        IsOpen = e.IsOpen,

        RTT = e.RTT,

        IsP2P = false,
      }).Concat(
        systemFiberConInf.P2PEndpoints?.Select(e => new ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo
        {
          RemoteEndpoint = e.RemoteEndpoint,

          RemoteEntityId = e.RemoteEntityId,

          RemoteEntityType = EntityNames.ToSdk(e.RemoteEntityType),

          IsOpen = e.IsOpen,

          RTT = e.RTT,

          IsP2P = true,
        }) ?? Enumerable.Empty<ConnectivityInfoMsg.Response.FiberConnectivityInfo.EndpointInfo>()).ToList()
    });
  }
}
