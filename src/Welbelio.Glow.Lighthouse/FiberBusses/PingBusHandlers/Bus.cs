/*
 * Answers ping-bus fiber messages by recording entity activity in Registry.EntityManager. A plain
 * ping updates the entity by its id and type and is always acknowledged. A service ping is
 * validated first and, only if it passes, is recorded against the Firefly's qspace fence and
 * service name. Null input returns null, and an unrecognised message type raises a debug assertion
 * and also returns null.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Lighthouse.FiberBusses.PingBusHandlers;

public static class Bus
{
	#region Msg Handlers

	public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
	{
		if (_req is null) return null;

		if (_req is API.Internal.Lighthouse.FiberMessages.Ping.Request _ping_req)
		{
			var id = _ping_req.GetEntityId();
			var type = _ping_req.GetEntityType();

			// No check is made on id or type here, so a plain ping gets a success reply whatever
			// they hold.
			Registry.EntityManager.UpdateEntity(id, type, _ping_req);


			return new API.Internal.Lighthouse.FiberMessages.Ping.Response()
			{
				IsSuccess = true
			};
		}


		if (_req is API.Internal.Lighthouse.FiberMessages.ServicePing.Request _service_ping_req)
		{
			var entityId = _service_ping_req.GetEntityId();
			var entityType = _service_ping_req.GetEntityType();
			var qSpaceFence = _service_ping_req.GetQuantumSpaceFence();
			var currentServiceName = _service_ping_req.GetServiceName();

			// Only Firefly entities may report services. Another entity type, a zero qspace fence
			// or a blank service name is refused (InvalidSource, InvalidQuantumSpace,
			// InvalidServiceName), and no entity state is updated.
			if (entityType != "Firefly") return new API.Internal.Lighthouse.FiberMessages.ServicePing.Response()
			{
				IsSuccess = false,
				ErrorCode = API.Internal.Lighthouse.FiberMessages.ServicePing.Response.ErrorCodes.InvalidSource,
			};

			if (qSpaceFence == 0) return new API.Internal.Lighthouse.FiberMessages.ServicePing.Response()
			{
				IsSuccess = false,
				ErrorCode = API.Internal.Lighthouse.FiberMessages.ServicePing.Response.ErrorCodes.InvalidQuantumSpace,
			};

			if (string.IsNullOrWhiteSpace(currentServiceName)) return new API.Internal.Lighthouse.FiberMessages.ServicePing.Response()
			{
				IsSuccess = false,
				ErrorCode = API.Internal.Lighthouse.FiberMessages.ServicePing.Response.ErrorCodes.InvalidServiceName,
			};

			// Runs only after the blank check, so Helpers.WeakInternSafe never sees an empty or
			// whitespace name, and its result is the string that gets stored.
			currentServiceName = Helpers.WeakInternSafe(currentServiceName);

			// Reached only when all three checks pass, so the fence is nonzero, the name is
			// non-blank and the sender is a Firefly.
			Registry.EntityManager.UpdateFireflyService(entityId, qSpaceFence, currentServiceName, _service_ping_req);


			return new API.Internal.Lighthouse.FiberMessages.ServicePing.Response()
			{
				IsSuccess = true
			};
		}

		DebugEx.Assert("Unknown fiber msg received");
		return null;
	}
	#endregion Msg Handlers
}
