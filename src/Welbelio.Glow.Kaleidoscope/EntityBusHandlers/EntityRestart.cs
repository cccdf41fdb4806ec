/*
 * Acknowledges Lighthouse restart requests at once, then restarts in the background: after one
 * second it tries a graceful stop, ignoring any exception, and two seconds later exits with code
 * 123.
 */
using System.Threading;
using System.Threading.Tasks;
using EntityRestartMessage = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;

namespace Welbelio.Glow.Kaleidoscope.EntityBusHandlers
{
    public static class EntityRestart
    {
        public static async Task<EntityRestartMessage.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, EntityRestartMessage.Request req, CancellationToken cancellationToken)
        {
            if (req.GetEntityType() != "Lighthouse")
            {
                return null;
            }

            // The task is not awaited, so the success response goes out before shutdown begins.
            Task.Run(async () =>
            {
                await Task.Delay(1000);
                try
                {
                    await Program.StopAsync(ExitCodes.Success);
                }
                catch
                {
                }

                await Task.Delay(2000);
                System.Environment.Exit(123);
            });

            return new EntityRestartMessage.Response() { IsSuccess = true };
        }
    }
}
