/*
 * Restarts one named service, or every supervisor in the quantum space when no name is given. It
 * logs who asked, and the reply says whether all restarts succeeded.
 */
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart.Response;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class ServiceRestart
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static async Task<Response?> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        if (req.GetEntityType() != "Lighthouse")
            return null;
        var qspace = Registry.QuantumSpaces!.TryGetOrDefault(req.QuantumSpaceId);
        // A missing or disabled space still counts as success; nothing is restarted.
        if (qspace == null || !qspace.IsEnabled)
            return new()
            {
                IsSuccess = true,
            };
        var logger = qspace.Logger;
        // A null ServiceName is shown as "*" in the log line, matching the restart-all case.
        await logger.WriteLogAsync(Microsoft.Extensions.Logging.LogLevel.None, null, $"---- RESTARTING '{req.ServiceName ?? "*"}' AS INSTRUCTED BY '{req.GetEntityId()}' ({req.GetEntityType()}) ----");
        var services = new List<ServiceSupervisor>();
        if (req.ServiceName == null)
            services.AddFromSource(qspace.Supervisors?.Values);
        else 
        {
            // Supervisor keys are looked up in lower case, so "Api" matches an entry stored as
            // "api". An unknown name leaves the list empty, which still ends in a success reply.
            var service = qspace.Supervisors?.TryGetOrDefault(req.ServiceName?.ToLowerInvariant() ?? string.Empty);
            if (service != null)
                services.Add(service);
        }

        var hadErrors = false;
        // Restarts run through ParallelEx.AsyncConsumption, each bounded by a ten-minute AwaitEx
        // limit. Any restart whose awaited result is false sets hadErrors. That turns the reply
        // into IsSuccess false with a message.
        await ParallelEx.AsyncConsumption(services, async supervisor => 
        {
            if (!await supervisor.Restart(isManual: true).AwaitEx(TimespanEx.FromMinutes(10), false))
                hadErrors = true;
        }, true);

        return (!hadErrors) ? new() 
        {
            IsSuccess = true,
        } : new() 
        {
            IsSuccess = false,
            Message = "Failed to restart service",
        };
    }
}
