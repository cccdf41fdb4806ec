/*
 * Reports the highest memory use recorded for one named service in a quantum space, taken across
 * all entities the entity manager knows. The space comes from the request's fence, or from
 * req.QuantumSpace when the fence is 0. The reply has IsSuccess false when LighthouseMode is not
 * its default value or when there is no entity manager.
 */
using Welbelio.Glow.API.Internal.Lighthouse;

using Arg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class GetFireflyResourceMetrics
	{
		public static async Task<Arg.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Request req, CancellationToken cancellationToken)
		{
			req.GetEntityId();

			var qspaceId = req.GetQuantumSpaceFence();
			if (qspaceId == 0)
				qspaceId = req.QuantumSpace;

			if (Registry.LighthouseMode != default(LighthouseMode))
				return new()
				{
					IsSuccess = false,
				};

			if (Registry.EntityManager == null)
				return new()
				{
					IsSuccess = false,
				};

			uint maxMemoryMB = 0;
			foreach (var entity in Registry.EntityManager.Entities.Values)
			{
				if (entity.QuantumSpaces.TryGetValue(qspaceId, out var qspace) && qspace.Services.TryGetValue(req.ServiceName, out var service))
				{
					// The peak is taken over the first 300 log entries in the log's own order.
					// DefaultIfEmpty makes an empty log count as 0 instead of throwing.
					var serviceMaxMemoryMB = service.MetricsLog.Select(x => x.Memory_Used_MB).Take(300).DefaultIfEmpty().Max();
					// For example, entities whose peaks are 512 and 768 give 768. If no entity
					// hosts the service, the result is 0 with IsSuccess true.
					maxMemoryMB = Math.Max(maxMemoryMB, serviceMaxMemoryMB);
				}
			}

			return new()
			{
				IsSuccess = true,
				MaxMemoryMB = maxMemoryMB,
			};
		}
	}
}
