/*
 * Reports a key as OK unless its KeyId appears in BlockedEntityAuthKeys. The lookup is cached for
 * one second with absolute expiry, so a newly blocked key can still pass for up to a second. The
 * database context is disposed when the method returns.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

using Arg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class EntityAuthKeyCheck
	{
		public static async Task<Arg.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Request req, CancellationToken cancellationToken)
		{
			var entityId = req.GetEntityId();

			var db = Registry.DB_Master.GetDB();
			await using var __ = db!;

			var blocked = await db.BlockedEntityAuthKeys.Where(k => k.KeyId == req.KeyId).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(1)).AnyAsync();

			return new()
			{
				IsOK = !blocked,
			};
		}
	}
}
