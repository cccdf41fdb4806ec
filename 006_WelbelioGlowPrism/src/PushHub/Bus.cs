using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using PushMessage = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;

namespace Welbelio.Glow.Prism.PushHub
{
    /// <summary>
    /// A space's push bus (consumed on its fiber, for this entity and for broadcasts): a service's
    /// PushMessage goes to the named connected client, or, without a client id, to every
    /// registered client of the service. Calls that wait for a client's answer (IsRPC) get none.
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
            if (msg is not PushMessage.Request push || push.Flags.HasFlag(PushMessage.Request.eFlags.IsRPC))
                return null;
            var qSpace = Registry.QuantumSpaces.TryGetOrDefault(qSpaceId);
            if (qSpace is null)
                return null;

            if (push.ClientId is not null)
            {
                if (qSpace.ConnectedClients.TryGetValue(push.ClientId, out var client) && (!client.RestrictToService || client.Registered_Service == push.ServiceName))
                    await client.Push(push.Topic, push.Message, push.Messages, default, cancellationToken);
                return null;
            }

            HashSetTS<PushClient>? group;
            lock (qSpace.PushClientGroups)
                group = qSpace.PushClientGroups.TryGetOrDefault(new PushClientGroupKey(push.ServiceName, null));
            foreach (var client in group?.ToArray() ?? [])
                await client.Push(push.Topic, push.Message, push.Messages, default, cancellationToken);
            return null;
        }
    }
}
