/*
 * Answers whether a service auth key with a given nonce exists for a quantum space, by querying
 * the ServiceAuthKeys table of the master database. Only Kaleidoscope entities may ask.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers;

public static class ServiceAuthKeyLogin
{
    public static async Task<Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Response> Handle(IFiber fiber, Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Request req, CancellationToken cancellationToken)
    {
        // Any other entity type throws instead of receiving a response.
        if (req.GetEntityType() != "Kaleidoscope") throw new Exception("Only Kaleidoscopes can perform this query");

        // The space id and nonce form the cache key; for example, space 7 with nonce abc gives
        // "7/abc". A five-second lifetime is passed with the query, so repeated checks of one pair
        // within that window may reuse an earlier answer.
        var cacheKey = $"{req.QuantumSpaceId}/{req.Nonce}";
        var keyValid = await Registry.DB_Master.ExecuteQueryCachedAsync(cacheKey, TimespanEx.FromSeconds(5), (db) => db.ServiceAuthKeys.AnyAsync(k => k.QuantumSpaceId == req.QuantumSpaceId && k.KeyNonce == req.Nonce));

        // IsSuccess is true whenever a reply is built, and only IsKeyValid carries the answer.
        return new Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Response
        {
            IsSuccess = true,
            IsKeyValid = keyValid
        };
    }
}
