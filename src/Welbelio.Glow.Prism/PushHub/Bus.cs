using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using PushMessage = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;
using ProbeClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.ProbeClient;
using DisconnectClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.DisconnectClient;

namespace Welbelio.Glow.Prism.PushHub
{
    /// <summary>
    /// A space's push bus (consumed on its fiber, for this entity and for broadcasts): a service's
    /// PushMessage goes to the named connected client, or, without a client id, to every
    /// registered client of the service. A call that waits for the client's answer (IsRPC) is pushed
    /// with a correlation id and answered with what the client sends back to the hub (Response), or
    /// with a FiberErrorMsg when the client is not here, the push fails or the request is cancelled
    /// (client gone). ProbeClient and DisconnectClient are answered for the named client
    /// (ClientNotFound when it is not connected here); DisconnectClient disposes it, which drops the
    /// connection.
    /// </summary>
    internal static class Bus
    {
        internal static void Register(Fiber.Kaleidoscope.Fiber fiber, long qSpaceId)
        {
            string[] routingKeys =
            [
                fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
            ];
            if (fiber.RegisterConsumer(API.Internal.Fiber.PushBus.Constants.ExchangeName, $"{API.Internal.Fiber.PushBus.Constants.ExchangeName} => {Registry.EntityId}", routingKeys,
                    false, QueueTypes.AsyncBroadcastQueue, (_, msg, cancellationToken, _) => OnRx(qSpaceId, msg, cancellationToken)) is null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register push bus consumer");
        }

        private static async Task<FiberMsg?> OnRx(long qSpaceId, FiberMsg? msg, CancellationToken cancellationToken)
        {
            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace is null)
                return null;

            if (msg is ProbeClient.Request probe)
                return FindClient(qSpace, probe.ServiceName, probe.ClientId) is { } probed
                    ? new ProbeClient.Response { ResultCode = ProbeClient.Response.ResultCodes.IsSuccess, IsClientConnected = probed.IsConnected }
                    : new ProbeClient.Response { ResultCode = ProbeClient.Response.ResultCodes.ClientNotFound, Message = "Client not found" };

            if (msg is DisconnectClient.Request disconnect)
            {
                if (FindClient(qSpace, disconnect.ServiceName, disconnect.ClientId) is not { } dropped)
                    return new DisconnectClient.Response { ResultCode = DisconnectClient.Response.ResultCodes.ClientNotFound, Message = "Client not found" };
                await dropped.DisposeAsync();
                return new DisconnectClient.Response { IsSuccess = true, ResultCode = DisconnectClient.Response.ResultCodes.IsSuccess };
            }

            if (msg is not PushMessage.Request push)
                return null;

            if (push.ClientId is not null)
            {
                var client = FindClient(qSpace, push.ServiceName, push.ClientId);
                if (!push.Flags.HasFlag(PushMessage.Request.eFlags.IsRPC))
                {
                    if (client is not null)
                        await client.Push(push.Topic, push.Message, push.Messages, default, cancellationToken);
                    return null;
                }

                if (client is null)
                    return new FiberErrorMsg { Message = "Client not found" };
                var req = client.CreateRequest();
                try
                {
                    if (!await client.Push(push.Topic, push.Message, push.Messages, req.CorrelationId, cancellationToken))
                        return new FiberErrorMsg { Message = "Could not push to client" };
                    return new PushMessage.Response { ClientId = client.ClientId, Message = await req.tcs.Task.WaitAsync(cancellationToken), Serializer = client.Serializer };
                }
                catch (OperationCanceledException)
                {
                    return new FiberErrorMsg { Message = "Client did not answer" };
                }
                finally
                {
                    client.RemoveRequest(req);
                }
            }

            HashSetTS<PushClient>? group;
            lock (qSpace.PushClientGroups)
                group = qSpace.PushClientGroups.TryGetOrDefault(new PushClientGroupKey(push.ServiceName, null));
            foreach (var client in group?.ToArray() ?? [])
                await client.Push(push.Topic, push.Message, push.Messages, default, cancellationToken);
            return null;
        }

        private static PushClient? FindClient(QuantumSpaceInfo qSpace, string serviceName, string clientId)
            => qSpace.ConnectedClients.TryGetValue(clientId, out var client) && (!client.RestrictToService || client.Registered_Service == serviceName) ? client : null;
    }
}
