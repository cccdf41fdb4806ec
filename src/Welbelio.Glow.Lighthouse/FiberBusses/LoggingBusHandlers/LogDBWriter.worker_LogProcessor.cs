using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

internal sealed partial class LogDBWriter
{
    /// <summary>
    /// Consumer of one rqc_LogProcessor bucket: each batch of entries it takes is processed as one
    /// ProcessLogBatch run (entity id, entity type and service name go along with each entry).
    /// </summary>
    private ValueTask worker_LogProcessor(ArraySegment<(string EntityId, string EntityType, string ServiceName, LogMsgBatch.LogMsg Request)> items)
        => new ValueTask(ProcessLogBatch(items.ToList()));
}
