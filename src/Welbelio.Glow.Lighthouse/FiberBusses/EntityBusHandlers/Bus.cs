/*
 * Routes each incoming fiber message to the handler for its runtime type and returns that
 * handler's reply. The fiber is passed on cast to the Kaleidoscope Fiber type. A few request types
 * get a null reply, and ServiceRestart is answered with success directly. OpenBlazeTunnel is
 * handled in place: it accepts the tunnel, wraps it in a Blaze-protocol connection and records it
 * in Program's tunnel collections until it closes. A type that matches none of these raises a
 * debug assertion and also gets null.
 */
using Welbelio.Glow.API.Internal.Common;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.TunnelChannel;

using Arg = Welbelio.Glow.API.Internal.Fiber.EntityBus;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class Bus
	{
		public static async Task<Welbelio.Glow.SDK.Fiber.FiberMsg?> OnRx(Welbelio.Glow.SDK.Fiber.IFiber _fiber, Welbelio.Glow.SDK.Fiber.FiberMsg? _req, CancellationToken cancellationToken, Welbelio.Glow.SDK.Fiber.IHandlerContext ctx)
		{
			var fiber = _fiber as Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
			if (_req == null)
				return null;

			// These three request types get a null reply from this handler.
			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo.Request ||
				_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.NewDeploymentAnnouncement ||
				_req is Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request)
				return null;

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.FetchDevCertificate.Request)
				return await FetchDevCertificate.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.FetchDevCertificate.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request)
				return await Hail.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Request)
				return await GetHologram.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request)
				return await IncidentReport.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request, cancellationToken);

			if (_req is Arg.Messages.EntityRestart.Request)
				return await EntityRestart.Handle(fiber, _req as Arg.Messages.EntityRestart.Request, cancellationToken);

			if (_req is Arg.Messages.ConnectivityInfo.Request)
				return await ConnectivityInfo.Handle(fiber, _req as Arg.Messages.ConnectivityInfo.Request, cancellationToken).ConfigureAwait(false);

			// ServiceRestart is acknowledged as successful without any other action in this
			// method.
			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Request)
				return new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Response()
				{
					IsSuccess = true,
				};

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck.Request)
				return await EntityAuthKeyCheck.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Request)
				return await ServiceAuthKeyLogin.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues.Request)
				return await GetAppFeatureFlagValues.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues.Request, cancellationToken);

			if (_req is Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics.Request)
				return await GetFireflyResourceMetrics.Handle(fiber, _req as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics.Request, cancellationToken);

			#region BlazeTunnel
			// Only a request whose entity type is "Lighthouse" may open a tunnel; any other caller
			// gets null.
			if (_req is Arg.Messages.OpenBlazeTunnel.Request)
			{
				if (_req.GetEntityType() != "Lighthouse")
					return null;

				var r = _req as Arg.Messages.OpenBlazeTunnel.Request;

				// QuantumSpaceId 0 selects the system space. Any other id must be found in
				// Registry.QuantumSpaces, or the tunnel is rejected with a message naming the id.
				bool isSystemSpace = (r.QuantumSpaceId == 0);

				var qspace = (QuantumSpaceInfo?)null;
				if (!isSystemSpace) // quantum space
				{
					qspace = Registry.QuantumSpaces.TryGetOrDefault(r.QuantumSpaceId, null);
					if (qspace == null)
						return fiber.RejectTunnel($"QuantumSpace '{r.QuantumSpaceId}' does not exists in entity");
				}

				// The callback receives the tunnel _t and turns it into a TunnelConnection. It
				// returns TaskEx.True, and the result of AcceptTunnel is the reply to this
				// request.
				var ret = fiber.AcceptTunnel(null, null, (_ctx, _t) =>
				{
					var p = new SPChannel.Protocol(BlazeProtocol.Name, BlazeProtocol.Version, BlazeProtocol.Types);
					// The tag marks which space the connection belongs to: the string
					// "glow.system" for the system space, otherwise the QuantumSpaceInfo object.
					var c = new TunnelConnection(true, _t, p, null)
					{
						Tag = isSystemSpace ? "glow.system" : qspace!,
					};

					c.MainChannel.OnMessageReceived = Program.BlazeTunnel_OnMessageReceived;
					c.MainChannel.OnRequestReceived = Program.BlazeTunnel_OnRequestReceived;

					// All system-space tunnels share one collection. A quantum space gets its
					// collection the first time a tunnel opens for it. The check is repeated
					// inside the lock so that two tunnels opening for the same space at once end
					// up in one collection and do not add the same key twice.
					var tunnels = isSystemSpace ? Program.BlazeSystemTunnels : Program.BlazeTunnels.TryGetOrDefault(qspace!, null);
					if (tunnels == null)
						lock (Program.BlazeTunnels)
						{
							if (!Program.BlazeTunnels.TryGetValue(qspace!, out tunnels)) Program.BlazeTunnels.Add(qspace!, tunnels = new());
						}

					tunnels!.Add(c);

					// Taking the connection out of its collection on close means the collection
					// holds only connections that have not reported closing.
					c.OnConnectionClose += delegate (SPChannel.IConnection _c, string _m)
					{
						tunnels.Remove(_c);
					};

					// Wait returns after at most 350 ms whether or not Connect has finished, and
					// its result is ignored.
					Task.Run(() => c.Connect()).Wait(350); // await won't work, because otherwise, we would be blocked until the connection is closed which might actually never happen!

					return TaskEx.True;

				}, TimespanEx.FromMinutes(1));

				return ret;
			}
			#endregion BlazeTunnel

			// Reached only when no branch above matched the request type.
			DebugEx.Assert("Unknown fiber msg received");

			return null;
		}
	}
}
