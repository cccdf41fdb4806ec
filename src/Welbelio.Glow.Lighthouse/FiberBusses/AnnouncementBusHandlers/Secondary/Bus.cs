/*
 * Handles announcement messages on the secondary bus, acting locally on each type after dropping
 * null messages and those whose entity type isn't "Lighthouse". Deployment, hail, suspension and
 * service-enable announcements start LighthouseHail.HailAsync without awaiting it. A quantum-space
 * delete is awaited through Program.DeleteSecondaryQuantumSpace, and an enable change is written
 * into the matching Registry.QuantumSpaces entry. That stored IsEnabled flag is later read when a
 * ServiceIsEnabledChanged arrives, so the order in which these two announcements are handled
 * decides whether a hail starts. Memory compaction matches the primary handler, unknown types
 * raise a debug assertion, and every path returns null.
 */
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AnnouncementBusHandlers.Secondary
{
    public static class Bus
    {
        public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (_req == null)
                return null;

            if (_req.GetEntityType() != "Lighthouse")
                return null;

            // A hail request passes HailAsync to TaskEx.DoNotAwait instead of awaiting it, so OnRx
            // returns without waiting for the hail.
            if (_req is RequiresHailAnnouncement reqHailAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            }
            else if (_req is ServiceGroupChangedAnnouncement serviceGroupChAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;
            }
            else if (_req is EntitySuspensionUpdateAnnouncement entSuspUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                // Only suspension changes naming this entity start a hail. A null list, or one
                // without Registry.EntityId, returns early; e.g. AffectedEntities [A, B] with
                // Registry.EntityId C hails nothing.
                if (entSuspUpdateAnnouncement.AffectedEntities == null || !entSuspUpdateAnnouncement.AffectedEntities.Contains(Registry.EntityId))
                    return null;

                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            }
            else if (_req is NewDeploymentAnnouncement newDepAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            }
            else if (_req is QuantumSpaceDeleteAnnouncement qspaceDelAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                // Unlike the hail branches, this call is awaited, so OnRx completes only after
                // DeleteSecondaryQuantumSpace finishes; ConfigureAwait(false) lets the
                // continuation run off the captured context.
                await Program.DeleteSecondaryQuantumSpace(qspaceDelAnnouncement.QuantumSpaceId).ConfigureAwait(false);
            }
            else if (_req is DefaultQuantumSpaceChanged defQSpaceChAnnouncement)
            {
                // Default quantum space and entity group changes pass the entity check and then
                // return null with no further work.
                if (_req.GetEntityType() != "Lighthouse")
                    return null;
            }
            else if (_req is EntityGroupUpdateAnnouncement entityGroupUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;
            }
            else if (_req is QuantumSpaceIsEnabledChanged qspaceIsEnabledAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                // The lookup may give null for a quantum space not in Registry; the log then shows
                // [null] for the old value and no flag is updated.
                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(qspaceIsEnabledAnnouncement.QuantumSpaceId);

                DebugEx.TraceLog($"Received {nameof(QuantumSpaceIsEnabledChanged)} announcement. (new:{qspaceIsEnabledAnnouncement.IsEnabled}, old:{QuantumSpace?.IsEnabled.ToString() ?? "[null]"}) ");

                if (QuantumSpace != null)
                    QuantumSpace.IsEnabled = qspaceIsEnabledAnnouncement.IsEnabled;
            }
            else if (_req is ServiceIsEnabledChanged svcIsEnabledAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(svcIsEnabledAnnouncement.QuantumSpaceId);

                DebugEx.TraceLog($"Received {nameof(ServiceIsEnabledChanged)} announcement. (qspace:{QuantumSpace?.Name}) (new:{svcIsEnabledAnnouncement.IsEnabled})) ");

                // The hail starts only when the quantum space is known locally and its stored
                // IsEnabled, kept by the branch above, is true; the announcement's own IsEnabled
                // value is only logged.
                if (QuantumSpace != null && QuantumSpace.IsEnabled)
                {
                    TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                }
            }
            else if (_req is QuantumSpaceMaintenanceModeChanged qspaceMaintenanceModeAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(qspaceMaintenanceModeAnnouncement.QuantumSpaceId);
            }
            else if (_req is QuantumSpaceInspectModeChanged qspaceInspectModeAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(qspaceInspectModeAnnouncement.QuantumSpaceId);
            }
            else if (_req is MemoryCompactionRequest memoryCompactionAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                // Same compaction steps as the primary bus: yield first, compact the large object
                // heap once, then run a blocking aggressive full collection whose exceptions are
                // swallowed.
                await Task.Yield();

                ConsoleEx.WriteLine("Compacting memory as instructed by Lighthouse [" + _req.GetEntityId() + "] ...");
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;

                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                }
                catch { }

                ConsoleEx.WriteLine("Memory compaction completed.");
            }
            else if (_req is QuantumSpaceUpdateAnnouncement quantumSpaceUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceUpdateAnnouncement.QuantumSpaceId);
            }
            else if (_req is QuantumSpaceDomainTransferAnnouncement quantumSpaceDomainTransferAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;
            }
            else if (_req is AppFeatureFlagsValueChangedAnnouncement appFeatureFlagsValueChangedAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse")
                    return null;

                var QuantumSpace = Registry.QuantumSpaces.TryGetOrDefault(appFeatureFlagsValueChangedAnnouncement.QuantumSpaceId);
            }
            else
            {
                // Message types with no branch in this chain end at this debug assertion and still
                // return null.
                DebugEx.Assert("Unknown fiber msg received");
            }

            return null;
        }
    }
}
