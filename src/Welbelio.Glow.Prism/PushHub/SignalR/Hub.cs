using Microsoft.AspNetCore.SignalR;
using Welbelio.Glow.Prism.REST.Middleware;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    /// <summary>
    /// The push hub SignalR clients connect to (mapped at /Glow.SignalR). A connection becomes a
    /// push client of the space and service module the request analyzer resolved; it is
    /// announced to the service (Connecting), registered in its service group unless the module
    /// requires an explicit Register, and disposed (Disconnected) when the connection closes.
    /// Call forwards a client call to the module's action and returns the service's body; Response
    /// answers a push call the client got (its correlation id and payload).
    /// </summary>
    internal sealed class Hub : Microsoft.AspNetCore.SignalR.Hub
    {
        private const string PushClientKey = "glow.pushclient";

        public override async Task OnConnectedAsync()
        {
            var http = Context.GetHttpContext();
            var data = http?.GetRequestAnalyzerData();
            if (data?.qSpaceInfo is null || data.ServiceInfo is null || data.ModuleInfo is null)
            {
                Context.Abort();
                return;
            }

            // the hub protocol is not exposed to a hub; a client asks for MessagePack with
            // ?serializer=msgpack, else JSON variants are pushed to it
            var serializer = string.Equals(http!.Request.Query["serializer"].ToString(), "msgpack", StringComparison.OrdinalIgnoreCase) ? ClientId.Serializers.MsgPack : ClientId.Serializers.Json;

            var client = new PushClient()
            {
                HubCallerContext = Context,
                SignalRConnectionId = Context.ConnectionId,
                clientProxy = Clients.Caller,
                QuantumSpace = data.qSpaceInfo,
                ConnectionType = ClientConnectionTypes.Unknown,
                ClientId = $"{serializer}:{Context.ConnectionId}",
                Serializer = serializer,
                IP = data.IP,
                Port = http!.Connection.RemotePort,
                Domain = data.Url?.Host,
                DomainInfo = data.DomainInfo,
                ContentType = serializer == ClientId.Serializers.MsgPack ? "application/x-msgpack" : "application/json",
                ConnectionTypeStr = "SignalR",
                Registered_Service = data.ServiceInfo.Name,
                Registered_Module = data.ModuleInfo.Name,
                ConnectionQueryString = http.Request.QueryString.Value,
                RestrictToService = data.ModuleInfo.IsPushHub_RestrictToService,
            };
            Context.Items[PushClientKey] = client;
            data.qSpaceInfo.AddPushHubConnectedClient(client.ClientId, client);

            try
            {
                await HubManager.RESTHandler(client, null, true, false, false, $"{client.Registered_Service}/{client.Registered_Module}/Connecting", client.ConnectionQueryString, null, null, client.BaseHeaders, client.ContentType, Context.ConnectionAborted, client.PreferredProducerId);
            }
            catch (Exception ex)
            {
                DebugEx.TraceLog($"[PushHub] Connected notice for '{client.ClientId}' not delivered ({ex.Message})");
            }

            if (!data.ModuleInfo.IsPushHub_RequiresRegistration)
                await client.Register();
        }

        public override async Task OnDisconnectedAsync(Exception? exception)
        {
            if (Context.Items.TryGetValue(PushClientKey, out var c) && c is PushClient client)
                await client.DisposeAsync(true);
        }

        /// <summary>Registers the client in its service group (modules that require it).</summary>
        public async Task<bool> Register()
        {
            if (!(Context.Items.TryGetValue(PushClientKey, out var c) && c is PushClient client))
                return false;
            await HubManager.RESTHandler(client, null, false, true, false, $"{client.Registered_Service}/{client.Registered_Module}/Register", client.ConnectionQueryString, null, null, client.BaseHeaders, client.ContentType, Context.ConnectionAborted, client.PreferredProducerId);
            await client.Register();
            return true;
        }

        /// <summary>Calls an action of the client's module with an already-serialized payload.</summary>
        public async Task<SerializedMessage?> Call(string action, SerializedMessage? payload)
        {
            if (!(Context.Items.TryGetValue(PushClientKey, out var c) && c is PushClient client))
                return null;
            var rsp = await HubManager.RESTHandler(client, payload?.buffer, false, false, false, $"{client.Registered_Service}/{client.Registered_Module}/{action}", client.ConnectionQueryString, null, null, client.BaseHeaders, client.ContentType, Context.ConnectionAborted, client.PreferredProducerId);
            return rsp.BodyPayload is null ? null : new SerializedMessage(rsp.BodyPayload);
        }

        /// <summary>Answers a push that carried a correlation id (a service's push call) with the client's payload.</summary>
        public bool Response(int correlationId, SerializedMessage? payload)
        {
            if (!(Context.Items.TryGetValue(PushClientKey, out var c) && c is PushClient client))
                return false;
            return client.Requests.TryGetOrDefault(new SDK.Client.CorrelationUID(correlationId))?.tcs.TrySetResult(payload?.buffer ?? []) ?? false;
        }
    }
}
