/*
 * Handles announcement messages on the primary bus. A message that is null, or whose entity type
 * isn't "Lighthouse", is dropped. A fixed set of announcement types is acknowledged with no
 * action, a MemoryCompactionRequest triggers a full compacting garbage collection, and any other
 * type raises a debug assertion. Every path returns null, so callers never get a reply message.
 */
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AnnouncementBusHandlers.Primary
{
    public static class Bus
    {
        public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (_req == null)
                return null;

            if (_req.GetEntityType() != "Lighthouse")
                return null;

            // These announcement types reach this bus but need no work here; matching them here
            // keeps them away from the unknown-message assertion below.
            if (_req is NewDeploymentAnnouncement
                || _req is EntityGroupUpdateAnnouncement
                || _req is EntitySuspensionUpdateAnnouncement
                || _req is QuantumSpaceDeleteAnnouncement
                || _req is DefaultQuantumSpaceChanged
                || _req is QuantumSpaceUpdateAnnouncement
                || _req is QuantumSpaceIsEnabledChanged
                || _req is ServiceIsEnabledChanged
                || _req is QuantumSpaceMaintenanceModeChanged
                || _req is QuantumSpaceInspectModeChanged

                || _req is RequiresHailAnnouncement
                || _req is ServiceGroupChangedAnnouncement
                || _req is QuantumSpaceDomainTransferAnnouncement
                || _req is AppFeatureFlagsValueChangedAnnouncement)
            {
                return null;
            }
            else if (_req is MemoryCompactionRequest memoryCompactionAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                // Yielding first lets OnRx return to its caller before the blocking collection
                // runs, with the rest continuing asynchronously.
                await Task.Yield();

                ConsoleEx.WriteLine("Compacting memory as instructed by Lighthouse [" + _req.GetEntityId() + "] ...");
                // CompactOnce makes the next blocking full collection also compact the large
                // object heap, after which the runtime resets the setting to its default.
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;

                try
                {
                    // A blocking, compacting, aggressive collection of all generations; any
                    // exception it throws is swallowed, so the completion message is still
                    // written.
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                }
                catch { }

                ConsoleEx.WriteLine("Memory compaction completed.");
            }
            else
            {
                DebugEx.Assert("Unknown fiber msg received");
            }

            return null;
        }
    }
}
