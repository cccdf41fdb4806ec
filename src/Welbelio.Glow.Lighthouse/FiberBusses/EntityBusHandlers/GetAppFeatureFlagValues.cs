/*
 * Returns the app feature flags of one quantum space, fetched with a 25 ms absolute cache. A
 * non-zero quantum-space fence on the request takes precedence over req.QuantumSpace. The change
 * hash of the Key, CurrentValue and EditDate rows is compared with req.HashCode. If they are
 * equal, the reply carries IsSuccess only and AppFeatureFlags is left unset; otherwise every flag
 * is sent. An empty result still produces a hash that is compared the same way.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Helpers;

using Arg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class GetAppFeatureFlagValues
	{
		public static async Task<Arg.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Request req, CancellationToken cancellationToken)
		{
			req.GetEntityId();

			var qspaceId = req.GetQuantumSpaceFence();
			if (qspaceId == 0)
				qspaceId = req.QuantumSpace;

			var db = Registry.DB_Master.GetDB();
			await using var __ = db!;

			var flags = await db.AppFeatureFlags
				.Where(f => f.QuantumSpaceId == qspaceId)
				.Select(f => new ServiceAppFeatureFlagsHelpers.HashComputeData()
				{
					Key = f.Key,
					CurrentValue = f.CurrentValue,
					EditDate = f.EditDate,
				})
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
				.ToListAsync();

			// nothing changed since the requester's last fetch
			if (ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(flags) == req.HashCode)
				return new()
				{
					IsSuccess = true,
				};

			// The list is the same rows that were hashed, so the requester can keep their hash for
			// its next request.
			return new()
			{
				IsSuccess = true,
				AppFeatureFlags = flags.Select(f => new Arg.Response.FeatureFlagDesc()
				{
					Key = f.Key,
					CurrentValue = f.CurrentValue,
					EditDate = f.EditDate,
				}).ToList(),
			};
		}
	}
}
