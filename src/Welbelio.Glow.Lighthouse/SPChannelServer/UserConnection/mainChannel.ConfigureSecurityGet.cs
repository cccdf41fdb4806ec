/*
 * Decides whether a user may access a quantum space, looked up either by lowercase name or by id,
 * and answers the request to read the security settings. Both overloads load the space's owner id
 * and its member user ids in one projected query, cache that result for 250 ms, and pass both to
 * ___HasAccess. A space that is not found yields false. The handler reads the shared Registry
 * configuration and refuses users who are not admins.
 */
using Certes;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using static Welbelio.Glow.Lighthouse.Configs;
using static Welbelio.Glow.Lighthouse.EntityManager;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel;
using System;
using System.Data;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;


namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class mainChannel : IDisposable
    {
        /// <summary>
        /// When Id is given, it receives the matched space's id, or 0 when no space has that name,
        /// so callers can tell a missing space from a refused one.
        /// </summary>
        public async ValueTask<bool> IsMyQuantumSpace(User user, string qSpaceNameLower, AsyncRef<long>? Id = null)
        {
            await using var db = Registry.DB_Master.GetDB();

            // Name is matched by equality with the argument, so callers must pass it already
            // lowercased. The absolute 250 ms cache means owner or member changes can take that
            // long to show.
            var qs = await db.QuantumSpaces.Where(u => u.Name == qSpaceNameLower).Select(u => new { u.Id, u.OwnerId, AllowedUsers = u.Users.Select(uu => uu.UserId).ToList() })
                .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(250))
                .FirstOrDefaultAsync();

            Id?.SetValue(qs?.Id ?? 0);

            bool res = (qs == null) ? false : ___HasAccess(user, qs.OwnerId, qs.AllowedUsers);

            return res;
        }

        public async ValueTask<bool> IsMyQuantumSpace(User user, long qSpaceId)
        {
            await using var db = Registry.DB_Master.GetDB();

            var qs = await db.QuantumSpaces.Where(u => u.Id == qSpaceId).Select(u => new { u.OwnerId, AllowedUsers = u.Users.Select(uu => uu.UserId).ToList() })
                .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(250))
                .FirstOrDefaultAsync();

            bool res = (qs == null) ? false : ___HasAccess(user, qs.OwnerId, qs.AllowedUsers);

            return res;
        }

        public async Task<API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Response> handle_Configure_Security_Get(API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // A null Security section falls back to a new SecurityInfo, so the reply then
                // carries that type's default AcceptOnlyLocalhostPrism.
                Configs.SecurityInfo security = Registry.Configs.Security ?? new Configs.SecurityInfo();

                if (!user.IsAdmin)
                {
                    return new API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Response() { IsSuccess = false, Message = "Access Denied. You are not authorized to perform this operation" };
                }

                return new API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Response() { IsSuccess = true, AcceptOnlyLocalhostPrism = security.AcceptOnlyLocalhostPrism };
            }
            catch (Exception ex)
            {
                // Exceptions go to DebugEx.Assert and come back as a failed response carrying
                // their message, rather than propagating.
                DebugEx.Assert(ex, "Unhandled exception", false);
                return new API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get.Response() { IsSuccess = false, Message = ex.Message };
            }
        }
    }
}
