/*
 * Reports the connectivity of the Lighthouse system fiber as a one-element list. Regular endpoints
 * and P2P endpoints are merged into one endpoint list, and each entry is flagged with IsP2P.
 * Regular endpoints are always typed as Lighthouse, while P2P endpoints have their remote entity
 * type converted to the SDK type. The reply is null unless the request comes from a "Lighthouse"
 * entity.
 */
using Arg = Welbelio.Glow.API.Internal.Fiber.EntityBus;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class ConnectivityInfo
	{
		public static async Task<Arg.Messages.ConnectivityInfo.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Messages.ConnectivityInfo.Request req, System.Threading.CancellationToken cancellationToken)
		{
			if (req.GetEntityType() != "Lighthouse")
				return null;

			var fibers = new List<Arg.Messages.ConnectivityInfo.Response.FiberConnectivityInfo>();

			{ // system fiber
				var f = Registry.SystemFiberMQ;
				// IgnoreSelfConnections is passed straight to GetConnectionInfo.
				var ci = f.GetConnectionInfo(req.IgnoreSelfConnections);
				// Because of the ?. chain, a null ci.Endpoints makes Endpoints null even when P2P
				// endpoints exist. A null P2PEndpoints just adds nothing, because of ?? [].
				fibers.Add(new()
				{
					ClientId = ci.ClientId,
					QuantumSpace = f.QuantumSpace,
					ServiceName = "--- System Fiber ---",

					Endpoints = ci.Endpoints?.Select(e => new Arg.Messages.ConnectivityInfo.Response.FiberConnectivityInfo.EndpointInfo
					{
						RemoteEndpoint = e.RemoteEndpoint,
						RemoteEntityId = e.RemoteEntityId,
						RemoteEntityType = Welbelio.Glow.SDK.EntityTypes.Lighthouse,
						IsOpen = e.IsOpen,
						RTT = e.RTT,
						IsP2P = false,
					}).Concat(ci.P2PEndpoints?.Select(e => new Arg.Messages.ConnectivityInfo.Response.FiberConnectivityInfo.EndpointInfo
					{
						RemoteEndpoint = e.RemoteEndpoint,
						RemoteEntityId = e.RemoteEntityId,
						RemoteEntityType = Welbelio.Glow.API.Internal.EntityNames.ToSdk(e.RemoteEntityType),
						IsOpen = e.IsOpen,
						RTT = e.RTT,
						IsP2P = true,
					}) ?? []).ToList()
				});
			}

			return new Arg.Messages.ConnectivityInfo.Response()
			{
				IsSuccess = true,
				Fibers = fibers,
			};
		}

	}
}
