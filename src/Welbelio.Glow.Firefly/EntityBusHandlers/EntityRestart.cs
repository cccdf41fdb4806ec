/*
 * Acknowledges a Lighthouse restart request at once and shuts the process down in the background.
 * After one second it stops the application host, waits two more seconds and exits with code 123.
 */
using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart.Request;
using Response = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart.Response;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class EntityRestart
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static async Task<Response?> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        if (req.GetEntityType() != "Lighthouse")
            return null;
        // The task is not awaited, so the success reply returns before shutdown starts. Any
        // exception from StopAsync is swallowed, so the exit still happens.
        Task.Run(async () => 
        {
            await Task.Delay(1000);
            try { await Program.appHost.StopAsync(); } catch { }
            await Task.Delay(2000);
            Environment.Exit(123);
        });
        return new()
        {
            IsSuccess = true,
        };
    }
}
