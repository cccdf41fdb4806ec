using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Prism.PushHub
{
    /// <summary>
    /// Sends a push client's events and calls to its service as photons: path is
    /// "service/module/action"; the event kind picks the method (PUSH_EVENT_CONNECT,
    /// PUSH_EVENT_REGISTER, PUSH_EVENT_DISCONNECT, else PUSH_CALL). Throws when the service cannot
    /// be resolved, does not answer, or answers with an error status ("404 NotFound"), so callers
    /// may retry.
    /// </summary>
    internal static class HubManager
    {
        internal static async Task<PhotonActionResponse> RESTHandler(
            PushClient client,
            byte[]? body,
            bool isConnect,
            bool isRegister,
            bool isDisconnect,
            string path,
            string? queryString,
            string? operationId,
            Dictionary<string, Cookie>? cookies,
            Dictionary<string, StringValues>? headers,
            string? contentType,
            CancellationToken cancellationToken,
            AsyncRef<uint>? preferredProducerId)
        {
            var qSpace = client.QuantumSpace ?? throw new InvalidOperationException("Push client has no quantum space");
            var parts = path.Split('/', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (parts.Length < 3)
                throw new ArgumentException($"Invalid push path '{path}'", nameof(path));

            var router = qSpace.RESTHookRouter;
            var srvInfo = router?.GetServiceInfo(parts[0].ToLowerInvariant())
                ?? throw new InvalidOperationException($"Service '{parts[0]}' not found");

            var method = isConnect ? Methods.PUSH_EVENT_CONNECT
                : isRegister ? Methods.PUSH_EVENT_REGISTER
                : isDisconnect ? Methods.PUSH_EVENT_DISCONNECT
                : Methods.PUSH_CALL;

            var photonRequest = new PhotonActionRequest()
            {
                PhotonId = PhotonId.Generate(),
                RoutingKey = srvInfo.TopicSharedRoutingKey,
                ServiceName = srvInfo.Name,
                ModuleName = parts[1],
                ActionName = parts[2],
                OperationID = operationId,
                Method = method,
                ContentType = contentType,
                ContentLength = body?.Length,
                Path = path,
                Headers = headers is null ? null : new Dictionary<string, StringValues>(headers, StringComparer.OrdinalIgnoreCase),
                Cookies = cookies,
                Query = string.IsNullOrEmpty(queryString)
                    ? null
                    : Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(queryString).ToDictionary(q => q.Key, q => q.Value, StringComparer.OrdinalIgnoreCase),
                ConnectionType = client.ConnectionType,
            };
            photonRequest.AddHeader("X-Glow-ClientId", client.ClientId);
            if (body is not null)
                photonRequest.BodyZeroPayload = new ArraySegment<byte>(body);

            var fiber = Helpers.GetFiberForQSpace(qSpace);
            var rsp = await Helpers.go(fiber, preferredProducerId, photonRequest, preferredProducerId?.Value ?? 0, srvInfo.TopicSharedRoutingKey!, srvInfo.ExchangeName, TimespanEx.Seconds_30, 0, false, cancellationToken).ConfigureAwait(false);
            if (rsp is API.Internal.Photon.PhotonExceptionPacked errRsp)
                throw new InvalidOperationException($"{errRsp.StatusCode} {(System.Net.HttpStatusCode)errRsp.StatusCode} {errRsp.ErrorMessage}");
            var photonRsp = rsp as PhotonActionResponse ?? throw new InvalidOperationException($"Service '{srvInfo.Name}' did not answer");
            if ((int)photonRsp.StatusCode >= 400)
                throw new InvalidOperationException($"{(int)photonRsp.StatusCode} {photonRsp.StatusCode}");
            return photonRsp;
        }
    }
}
