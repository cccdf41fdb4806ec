/*
 * Answers success right away and restarts the process from a background task that is not awaited.
 * That task waits 1 s so the reply can go out, tries Program.StopAsync and ignores any error,
 * waits 2 s, then exits with code 123.
 */
using Arg = Welbelio.Glow.API.Internal.Fiber.EntityBus;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
	public static class EntityRestart
	{
		public static async Task<Arg.Messages.EntityRestart.Response?> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Arg.Messages.EntityRestart.Request req, System.Threading.CancellationToken cancellationToken)
		{
			if (req.GetEntityType() != "Lighthouse")
				return null;

			Task.Run(async () =>
			{
				await Task.Delay(1000);
				try { await Program.StopAsync(); } catch { }
				await Task.Delay(2000);
				Environment.Exit(123);
			});

			return new Arg.Messages.EntityRestart.Response()
			{
				IsSuccess = true,
			};
		}
	}
}
