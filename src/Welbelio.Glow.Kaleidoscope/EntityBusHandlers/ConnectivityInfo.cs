/*
 * Builds a connectivity report for Lighthouse requesters from the cluster mesh, with one entry per
 * socket-client channel of each node. Each entry holds the channel's open state, remote endpoint,
 * node entity id and round-trip time. Other requesters get null, and a missing mesh yields success
 * with an empty list.
 */
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.Kaleidoscope.Clustering;
using ConnectivityInfoMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;

namespace Welbelio.Glow.Kaleidoscope.EntityBusHandlers
{
    public static class ConnectivityInfo
    {
        public static async Task<ConnectivityInfoMessage.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, ConnectivityInfoMessage.Request req, CancellationToken cancellationToken)
        {
            if (req.GetEntityType() != "Lighthouse")
            {
                return null;
            }

            var infos = new System.Collections.Generic.List<ConnectivityInfoMessage.Response.FiberConnectivityInfo>();

            if (Cluster.Mesh is not null)
            {
                foreach (var clusterNode in Cluster.Mesh.Nodes.Values)
                {
                    if (clusterNode is not null)
                    {
                        foreach (var channel in clusterNode.Channels)
                        {
                            // The null-conditional skips null channels and channels without a
                            // connection; other transport types are ignored.
                            if (channel?.Connection is SPChannel.Transport.Sockets.Client)
                            {
                                // A node with several client channels yields several entries with
                                // one endpoint each; the remote type is always Kaleidoscope fiber,
                                // and RTT is whole milliseconds.
                                infos.Add(new ConnectivityInfoMessage.Response.FiberConnectivityInfo() { ClientId = clusterNode.NodeId.ToString(), Endpoints = new System.Collections.Generic.List<ConnectivityInfoMessage.Response.FiberConnectivityInfo.EndpointInfo>() { new ConnectivityInfoMessage.Response.FiberConnectivityInfo.EndpointInfo() { IsOpen = channel.IsOpen, RemoteEndpoint = channel.Connection.RemoteEndpoint, RemoteEntityId = clusterNode.EntityId, RemoteEntityType = SDK.EntityTypes.KaleidoscopeFiber, RTT = channel.Connection.RTT.MillisecondsI } }, ServiceName = null });
                            }
                        }
                    }
                }
            }

            return new ConnectivityInfoMessage.Response() { IsSuccess = true, Fibers = infos };
        }
    }
}
