/*
 * Routes each incoming fiber message by its runtime type. Null messages and those whose entity
 * type is not "Lighthouse" are dropped. Most announcements that concern this node start a
 * background re-hail through LighthouseHail.HailAsync instead of applying the change here. A few
 * act directly: they update and save entries in Registry.QuantumSpaces, delete a quantum space, or
 * force a full garbage collection. Relevance is judged against the shared Registry state, which
 * holds quantum spaces keyed by id and this node's Registry.EntityId, and every path returns null.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK.Fiber;
using P = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;


namespace Welbelio.Glow.Firefly.AnnouncementBusHandlers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Bus
    {
        /// <summary>
        /// Will be called when receiving a message from another fiber in the lighthouse fiber network.
        /// </summary>
        /// <param name="_fiber"> The fiber that was used to receive the request. </param>
        /// <param name="_req"> The request that was received </param>
        /// <param name="cancellationToken"> The token to cancel the operation. </param>
        /// <param name="ctx"> Handler context. </param>
        /// <returns> Always returns null. </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task<FiberMsg?> OnRx(IFiber _fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            // dispatcher
            if (_req == null) return null;

            if (_req.GetEntityType() != "Lighthouse") return null;

            // These three announcements need no action here. Returning early also keeps them away
            // from the unknown-message assertion at the end.
            if (_req is P.QuantumSpaceMaintenanceModeChanged ||
                _req is P.QuantumSpaceInspectModeChanged ||
                _req is P.QuantumSpaceDomainTransferAnnouncement)
                return null;   

            if (_req is P.RequiresHailAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                // HailAsync is started without being awaited, so the handler returns at once while
                // the lighthouse is contacted in the background.
                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                return null;
            }

            if (_req is P.ServiceGroupChangedAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;
                P.ServiceGroupChangedAnnouncement sgca = (_req as P.ServiceGroupChangedAnnouncement)!;
                // A change for a quantum space that is not in Registry.QuantumSpaces is dropped
                // without a hail.
                if (!Registry.QuantumSpaces.ContainsKey(sgca.QuantumSpaceId)) return null;
                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                return null;
            }

            if (_req is P.EntitySuspensionUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.EntitySuspensionUpdateAnnouncement esua = (_req as P.EntitySuspensionUpdateAnnouncement)!;
                // A null AffectedEntities list counts as not affecting this node, so only an
                // explicit listing of Registry.EntityId triggers a hail.
                if (esua.AffectedEntities == null || !esua.AffectedEntities.Contains(Registry.EntityId))
                    return null;
                
                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                return null;
            }

            if (_req is P.QuantumSpaceUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.QuantumSpaceUpdateAnnouncement qsua = (_req as P.QuantumSpaceUpdateAnnouncement)!;
                QuantumSpaceInfo? qsi = Registry.QuantumSpaces.TryGetOrDefault(qsua.QuantumSpaceId);
                if (qsi != null)
                {
                    // Only the Firefly log level is copied. After that, every registered quantum
                    // space is saved one after another, not just the changed one.
                    qsi.LogLevel = qsua.LogLevel_Firefly;
                    foreach (QuantumSpaceInfo qsic in Registry.QuantumSpaces.Values)
                        await qsic.Save().ConfigureAwait(false);
                }
                return null;
            }

            if (_req is P.NewDeploymentAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.NewDeploymentAnnouncement nda = (_req as P.NewDeploymentAnnouncement)!;
                ConsoleEx.WriteLine($"Received NewDeployment announcement for qspace id:{nda.QuantumSpaceId} ({Registry.QuantumSpaces.TryGetOrDefault(nda.QuantumSpaceId)?.Name})");
                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                return null;
            }
            if (_req is P.QuantumSpaceDeleteAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                // Unlike the hail paths, deletion is awaited, so the handler finishes only after
                // Program.DeleteQuantumSpace completes.
                await Program.DeleteQuantumSpace(((P.QuantumSpaceDeleteAnnouncement)_req).QuantumSpaceId).ConfigureAwait(false);
                return null;
            }
            if (_req is P.DefaultQuantumSpaceChanged)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                return null;
            }
            if (_req is P.QuantumSpaceIsEnabledChanged)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.QuantumSpaceIsEnabledChanged qs = (_req as P.QuantumSpaceIsEnabledChanged)!;
                QuantumSpaceInfo? oldqs = Registry.QuantumSpaces.TryGetOrDefault(qs.QuantumSpaceId);
                DebugEx.TraceLog($"Received QuantumSpaceIsEnabledChanged announcement. (new:{qs.IsEnabled}, old:{oldqs?.IsEnabled.ToString() ?? "[null]"}) ");
                // Nothing changes if the space is unknown or its state already matches. For
                // example, a stored true and an announced true leave it untouched.
                if (oldqs != null && oldqs.IsEnabled != qs.IsEnabled)
                {
                    // The announced state goes into IsEnabledIntent, not IsEnabled. It is saved
                    // before the hologram reload is requested, and the handler then waits 200 ms
                    // before returning.
                    oldqs.IsEnabledIntent = qs.IsEnabled;
                    await oldqs.Save();
                    oldqs.RequestHologramReload();
                    await Task.Delay(200);
                }
                return null;
            }

            if (_req is P.ServiceIsEnabledChanged)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.ServiceIsEnabledChanged qs = (_req as P.ServiceIsEnabledChanged)!;
                QuantumSpaceInfo? oldqs = Registry.QuantumSpaces.TryGetOrDefault(qs.QuantumSpaceId);
                DebugEx.TraceLog($"Received ServiceIsEnabledChanged announcement. (qspace:{oldqs?.Name}, service:{qs.Service}) (new:{qs.IsEnabled})) ");
                // Ignored for unknown or currently disabled spaces. A hail follows when the
                // service was enabled, or when it was disabled but a supervisor is registered
                // under its name. A null Service is looked up as an empty string.
                if (oldqs != null && oldqs.IsEnabled)
                {
                    if (qs.IsEnabled || oldqs.Supervisors.ContainsKey(qs.Service ?? string.Empty))
                    {
                        TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                    }
                }
                return null;
            }

            if (_req is P.EntityGroupUpdateAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.EntityGroupUpdateAnnouncement qs = (_req as P.EntityGroupUpdateAnnouncement)!;
                // The announcement is relevant if spaces were added, if this entity is listed, or
                // if any removed id is hosted here. For example, RemovedQuantumSpaces {5, 9} with
                // only 9 registered becomes relevant through the loop.
                bool relevant = qs.QuantumSpacesAdded || (qs.AffectedEntities?.Contains(Registry.EntityId) ?? false);
                if (qs.RemovedQuantumSpaces != null)
                {
                    foreach (long l in qs.RemovedQuantumSpaces)
                        relevant |= Registry.QuantumSpaces.ContainsKey(l);
                }

                if (relevant)
                    TaskEx.DoNotAwait(LighthouseHail.HailAsync);

                return null;
            }

            if (_req is P.AppFeatureFlagsValueChangedAnnouncement)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                P.AppFeatureFlagsValueChangedAnnouncement qs = (_req as P.AppFeatureFlagsValueChangedAnnouncement)!;
                QuantumSpaceInfo? oldqs = Registry.QuantumSpaces.TryGetOrDefault(qs.QuantumSpaceId);
                SDK.Hologram? ologram = oldqs?.Hologram;

                // Flag changes are acted on only for a registered quantum space that has a
                // hologram loaded.
                if (oldqs == null || ologram == null)
                    return null;

                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
                return null;
            }
            if (_req is P.MemoryCompactionRequest)
            {
                if (_req.GetEntityType() != "Lighthouse") return null;

                // Task.Yield lets the caller continue before the blocking collection runs on the
                // continuation.
                await Task.Yield();
                ConsoleEx.WriteLine($"Compacting memory as instructed by Lighthouse [{_req.GetEntityId()}] ...");
                // CompactOnce makes the next full blocking collection also compact the large
                // object heap. The collection below is forced, blocking and compacting across
                // every generation, and its exceptions are swallowed so completion is still
                // logged.
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                }
                catch { }
                ConsoleEx.WriteLine($"Memory compaction completed.");
                return null;
            }

            // Any message type not matched above ends here, trips a debug assertion and still gets
            // null.
            DebugEx.Assert("Unknown fiber msg received");
            return null;
        }
    }
}
