/*
 * Answers a Lighthouse restart request with success at once, while a background task waits one
 * second, stops the program (ignoring any failure), waits two more seconds and exits the process
 * with code 123.
 */
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;

using Welbelio.Glow.SDK.Fiber;
using EntityRestartMsg = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;

namespace Welbelio.Glow.Prism.EntityBusHandlers;

public static class EntityRestart
{
 public static async Task<EntityRestartMsg.Response?> Handle(
  IFiber fiber,
  EntityRestartMsg.Request req,
  CancellationToken cancellationToken
 )
 {
  if (req.GetEntityType() != "Lighthouse")
  {
   return null;
  }

  // The task is not awaited, so the response is returned before shutdown begins.
  _ = Task.Run(async () =>
  {
   await Task.Delay(1000);
   try { await Program.StopAsync(); } catch { }
   await Task.Delay(2000);

   Environment.Exit(123);
  });

  return new EntityRestartMsg.Response()
  {
   IsSuccess = true,
  };
 }
}
