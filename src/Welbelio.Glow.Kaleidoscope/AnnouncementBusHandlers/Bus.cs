/*
 * Routes each incoming fiber message by its runtime type and returns default on every path, so
 * callers never receive a reply message. Null messages and messages whose entity type is not
 * "Lighthouse" are dropped first. A fixed set of announcement types is recognized and acknowledged
 * with no action. Only MemoryCompactionRequest does work: it logs, arms a one-time large object
 * heap compaction, forces a full blocking collection, and logs again. Any other Lighthouse message
 * reaches a debug assertion.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Kaleidoscope.AnnouncementBusHandlers
{
    // Internal API for all announcements sent through Fiber
    public static class Bus
    {
        public static async Task<FiberMsg> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (_req is null) return default;
            // Non-Lighthouse messages leave here, before type matching, so the assertion at the
            // end only sees Lighthouse messages.
            if (_req.GetEntityType() != "Lighthouse") return default;

            // Each as-cast below tests one announcement type; a match returns at once, and nothing
            // is done with the message.
            var req = _req as RequiresHailAnnouncement;
            if (req is not null) return default;

            var req2 = _req as ServiceGroupChangedAnnouncement;
            if (req2 is not null) return default;

            var req3 = _req as NewDeploymentAnnouncement;
            if (req3 is not null) return default;

            var req4 = _req as EntityGroupUpdateAnnouncement;
            if (req4 is not null) return default;

            var req5 = _req as EntitySuspensionUpdateAnnouncement;
            if (req5 is not null) return default;

            var req6 = _req as QuantumSpaceDeleteAnnouncement;
            if (req6 is not null) return default;

            var req7 = _req as DefaultQuantumSpaceChanged;
            if (req7 is not null) return default;

            var req8 = _req as QuantumSpaceUpdateAnnouncement;
            if (req8 is not null) return default;

            var req9 = _req as QuantumSpaceIsEnabledChanged;
            if (req9 is not null) return default;

            var req10 = _req as QuantumSpaceMaintenanceModeChanged;
            if (req10 is not null) return default;

            var req11 = _req as ServiceIsEnabledChanged;
            if (req11 is not null) return default;

            var req12 = _req as QuantumSpaceInspectModeChanged;
            if (req12 is not null) return default;

            var req13 = _req as QuantumSpaceDomainTransferAnnouncement;
            if (req13 is not null) return default;

            var req14 = _req as AppFeatureFlagsValueChangedAnnouncement;
            if (req14 is not null) return default;

            var req15 = _req as MemoryCompactionRequest;
            if (req15 is not null)
            {
                if (_req.GetEntityType() != "Lighthouse") return default;
                // Yields so that OnRx hands an incomplete task back to its caller before the
                // collection starts, instead of running it synchronously inside the dispatch call.
                await Task.Yield();

                ConsoleEx.WriteLine($"Compacting memory as instructed by Lighthouse [{_req.GetEntityId()}] ...");
                // CompactOnce makes the next blocking full collection also compact the large
                // object heap, after which the runtime resets the setting to Default.
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
                try {
                    // Collects every generation aggressively, blocking and compacting; any
                    // exception is swallowed so the completion line is still logged and the method
                    // still returns.
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                } catch {}
                ConsoleEx.WriteLine($"Memory compaction completed.");
                return default;
            }


            // Reached by a Lighthouse message whose type matches none of the casts above.
            DebugEx.Assert("Unknown fiber msg received");
            return default;
        }
    }
}
