using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;

namespace Welbelio.Glow.Prism;

/// <summary>
/// Prism's metrics ping to Lighthouse (the ping bus, as Firefly's watchdog sends its own): every
/// ping interval, each quantum space's request counters, durations, status codes and connected
/// clients, and per service of its REST router the status codes of the requests it refused and the
/// network bytes, read and reset (a call that reaches a service is counted, per service and per
/// action, by the service's SrvHost in its own ping).
/// Lighthouse files them under this entity (UpdateEntity) for the dashboards and the metrics
/// database.
/// </summary>
internal static class LighthousePing
{
    private static PeriodicWorker? worker;

    internal static void Start()
    {
        worker ??= new PeriodicWorker(ping, API.Internal.Lighthouse.Constants.PingInterval, syncstart: true, delay_first_exec: true);
    }

    private static async ValueTask ping(CancellationToken ct)
    {
        var fiber = Registry.SystemFiberMQ;
        if (fiber == null)
            return;

        var req = new Ping.Request
        {
            Timestamp = DateTime.UtcNow,
            Health = 255,
            QuantumSpaces = Registry.QuantumSpaces.Values.Where(q => q.IsEnabled).Select(q => new Ping.Request.QuantumSpaceDescriptor
            {
                Id = q.Id,
                DeploymentId = q.DeploymentId,
                Health = 255,
                RequestCount = Interlocked.Exchange(ref q.Metrics_RequestCounter, 0u),
                BlockedRequestCount = Interlocked.Exchange(ref q.Metrics_BlockedRequestCounter, 0u),
                RequestDuration = q.GetRequestDurationPercentiles(),
                ResponseStatusCodes_000 = Interlocked.Exchange(ref q.Metrics_ResponseStatusCodes_000, 0u),
                ResponseStatusCodes_2xx = Interlocked.Exchange(ref q.Metrics_ResponseStatusCodes_2xx, 0u),
                ResponseStatusCodes_4xx = Interlocked.Exchange(ref q.Metrics_ResponseStatusCodes_4xx, 0u),
                ResponseStatusCodes_5xx = Interlocked.Exchange(ref q.Metrics_ResponseStatusCodes_5xx, 0u),
                ConnectedClients = q.GetConnectedClients(),
                ConnectedPushHubClients = q.GetPushHubConnectedClients(),
                Services = q.RESTHookRouter.GetServices().Values.Select(s => new Ping.Request.QuantumSpaceDescriptor.ServiceDescriptor
                {
                    Name = s.Name,
                    Health = 255,
                    ResponseStatusCodes_000 = Interlocked.Exchange(ref s.Metrics_ResponseStatusCodes_000, 0u),
                    ResponseStatusCodes_2xx = Interlocked.Exchange(ref s.Metrics_ResponseStatusCodes_2xx, 0u),
                    ResponseStatusCodes_4xx = Interlocked.Exchange(ref s.Metrics_ResponseStatusCodes_4xx, 0u),
                    ResponseStatusCodes_5xx = Interlocked.Exchange(ref s.Metrics_ResponseStatusCodes_5xx, 0u),
                    NetworkTx = (uint)(Interlocked.Exchange(ref s.Metrics_NetworkTx, 0L) / 1024),
                    NetworkRx = (uint)(Interlocked.Exchange(ref s.Metrics_NetworkRx, 0L) / 1024),
                }).ToList(),
            }).ToList(),
        };

        try
        {
            req.HostMachine_TotalPhysicalMemory_MB = (uint)(EnvironmentEx.TotalPhysicalMemory / 1048576UL);
            req.HostMachine_MemoryUsed_MB = (uint)((EnvironmentEx.TotalPhysicalMemory - EnvironmentEx.TotalAvailableMemory) / 1048576UL);
            req.Entity_MemoryUsed_MB = (uint)(await EnvironmentEx.GetProcessMemoryUsageAsync() / 1048576L);
        }
        catch { }

        req.RequestCount = (uint)req.QuantumSpaces.Sum(q => q.RequestCount);

        try
        {
            await fiber.SendMessage(API.Internal.Fiber.PingBus.Constants.ExchangeName,
                fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.LighthousePrimary), req, TimespanEx.Seconds_15);
        }
        catch { }
    }
}
