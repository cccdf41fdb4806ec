/*
 * Hands the development certificate to Firefly or ReactorDebugger entities, and only when running
 * in Reactor; in every other case the reply is null. The certificate is the first one added by
 * "_system_" and modified by "_devcert_". Its file and password are sent only when its fingerprint
 * differs from the requester's LastKnownFingerprint. If no certificate exists and
 * LastKnownFingerprint is null, both sides are null, so the reply has IsSuccess true and nothing
 * else.
 */
using Microsoft.EntityFrameworkCore;

using Arg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.FetchDevCertificate;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class FetchDevCertificate
	{
		public static async Task<Arg.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Request req, CancellationToken cancellationToken)
		{
			if (req.GetEntityType() != "Firefly" && req.GetEntityType() != "ReactorDebugger")
				return null;

			if (!Registry.IsRunningInReactor)
				return null;

			var cert = await Registry.DB_Master.ExecuteQueryAsync<Certificate>(db => db.Certificates.FirstOrDefaultAsync(s => s.AddedBy == "_system_" && s.ModifiedBy == "_devcert_"));

			// the requester already holds the current certificate
			bool isUpToDate = cert?.Fingerprint == req.LastKnownFingerprint;

			return new()
			{
				IsSuccess = true,
				Fingerprint = cert?.Fingerprint,
				Certificate = !isUpToDate ? cert?.FileData : null,
				Password = !isUpToDate ? cert?.Password : null,
			};
		}
	}
}
