/*
 * Routes messages from the Lighthouse entity to a handler chosen by the message's runtime type and
 * returns null on every path, so the sender gets no reply. The type checks run top to bottom and
 * the first match ends the call. Most handlers find a quantum space by id in
 * Registry.QuantumSpaces, change its fields and persist it with Save. Others start a Lighthouse
 * hail without awaiting it, change Registry.DefaultQuantumSpaceId, request a hologram reload or
 * force a compacting garbage collection.
 */
using System.Runtime;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Prism.SubSystems;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.VFSharp.Common.Types.Collections;

namespace Welbelio.Glow.Prism.AnnouncementBusHandlers;

public static class Bus
{
    /// <summary>
    /// The returned task completes only after the awaited steps of the matching branch (saves,
    /// deletion, reload, delay) finish. Exceptions from those steps surface through the task.
    /// </summary>
    public static async Task<FiberMsg?> OnRx(IFiber fiber, FiberMsg _req, CancellationToken cancellationToken, IHandlerContext ctx)
    {
        if (_req is null) return null;

        // Messages from any other entity type are dropped here, before any type check.
        if (_req.GetEntityType() != "Lighthouse")
            return null;

        // LighthouseHail.HailAsync is passed to TaskEx.DoNotAwait and not awaited here, so this
        // method returns immediately.
        if (_req is RequiresHailAnnouncement requiresHailAnnouncement)
        {
            TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            return null;
        }

        // These announcements are matched only so they end here instead of reaching the
        // unknown-message path at the end.
        if (_req is ServiceGroupChangedAnnouncement serviceGroupChangedAnnouncement)
        {
            return null;
        }

        if (_req is EntitySuspensionUpdateAnnouncement entitySuspensionUpdateAnnouncement)
        {
            // A hail happens only when this process's Registry.EntityId is listed. For example,
            // with AffectedEntities = [A, B] and EntityId = C, nothing happens, and the same goes
            // for a null list.
            if (null == entitySuspensionUpdateAnnouncement.AffectedEntities ||
                !entitySuspensionUpdateAnnouncement.AffectedEntities.Contains(Registry.EntityId))
            {
                return null;
            }

            TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            return null;
        }

        if (_req is NewDeploymentAnnouncement newDeploymentAnnouncement)
        {
            TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            return null;
        }

        if (_req is QuantumSpaceDeleteAnnouncement quantumSpaceDeleteAnnouncement)
        {
            await Program.DeleteQuantumSpace(quantumSpaceDeleteAnnouncement.QuantumSpaceId).ConfigureAwait(false);
            return null;
        }

        if (_req is DefaultQuantumSpaceChanged defaultQuantumSpaceChanged)
        {
            // The new default is set first, then every quantum space is saved in turn. If one Save
            // throws, the loop stops and the remaining spaces are not saved.
            Registry.DefaultQuantumSpaceId = defaultQuantumSpaceChanged.NewDefaultQuantumSpace;
            foreach (var qs in Registry.QuantumSpaces.Values)
                await qs.Save().ConfigureAwait(false);
            return null;
        }

        if (_req is EntityGroupUpdateAnnouncement entityGroupUpdateAnnouncement)
        {
            return null;
        }

        if (_req is QuantumSpaceIsEnabledChanged quantumSpaceIsEnabledChanged)
        {
            var qspace = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceIsEnabledChanged.QuantumSpaceId);
            // The old value prints as "[null]" when the id is unknown.
            DebugEx.TraceLog($"Received QuantumSpaceIsEnabledChanged announcement. (new:{quantumSpaceIsEnabledChanged.IsEnabled}, old:{qspace?.IsEnabled.ToString() ?? "[null]"}) ");
            if (null == qspace)
                return null;

            // An announcement that repeats the current state does nothing. Otherwise
            // IsEnabledIntent is set, not IsEnabled, and it is saved before the reload is
            // requested.
            if (qspace.IsEnabled != quantumSpaceIsEnabledChanged.IsEnabled)
            {
                qspace.IsEnabledIntent = quantumSpaceIsEnabledChanged.IsEnabled;
                await qspace.Save();
                qspace.RequestHologramReload();
                // sometimes when reloading the quantum space, hologram may return an outdated state.
                // A bandaid is that we delay 200ms in order to give it time to affect and make it a
                // non issue.
                await Task.Delay(200);
            }

            return null;
        }

        if (_req is ServiceIsEnabledChanged serviceIsEnabledChanged)
        {
            var qspace = Registry.QuantumSpaces.TryGetOrDefault(serviceIsEnabledChanged.QuantumSpaceId);
            DebugEx.TraceLog($"Received ServiceIsEnabledChanged announcement. (qspace:{qspace?.Name}) (new:{serviceIsEnabledChanged.IsEnabled})) ");
            // An unknown id gives null, and null == true is false, so no hail starts. A known but
            // disabled space is also skipped.
            if (qspace?.IsEnabled == true)
            {
                TaskEx.DoNotAwait(LighthouseHail.HailAsync);
            }

            return null;
        }

        if (_req is QuantumSpaceMaintenanceModeChanged quantumSpaceMaintenanceModeChanged)
        {
            var qspace = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceMaintenanceModeChanged.QuantumSpaceId);
            // An unknown id is ignored without logging or saving.
            if (qspace is not null)
            {
                qspace.IsInMaintenance = quantumSpaceMaintenanceModeChanged.IsInMaintenance;
                await qspace.Save();
            }

            return null;
        }

        if (_req is QuantumSpaceInspectModeChanged quantumSpaceInspectModeChanged)
        {
            var qspace = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceInspectModeChanged.QuantumSpaceId);
            if (qspace is not null)
            {
                qspace.IsInInspect = quantumSpaceInspectModeChanged.IsInInspect;
                // The URL filter is copied along with the flag whether inspect mode is being
                // turned on or off.
                qspace.Inspect_UrlFilter = quantumSpaceInspectModeChanged.UrlFilter;
                await qspace.Save();
            }

            return null;
        }

        if (_req is MemoryCompactionRequest memoryCompactionRequest)
        {
            // Yielding first lets the rest of this branch, including the blocking collection, run
            // as a continuation after control returns to the caller.
            await Task.Yield();
            ConsoleEx.WriteLine($"Compacting memory as instructed by Lighthouse [{_req!.GetEntityId()}] ...");
            // CompactOnce makes the next blocking full collection also compact the large object
            // heap, after which the runtime resets the mode. Any exception from GC.Collect is
            // swallowed, so the completion message prints either way.
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            try
            {
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, blocking: true, compacting: true);
            }
            catch { }

            ConsoleEx.WriteLine($"Memory compaction completed.");
            return null;
        }

        if (_req is QuantumSpaceUpdateAnnouncement quantumSpaceUpdateAnnouncement)
        {
            var qs = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceUpdateAnnouncement.QuantumSpaceId);
            if (qs is not null)
            {
                bool anythingChanged = false;

                // This comparison must run before GlobalRateLimit is overwritten below, or it
                // would always be false. For example, old 100 and new 200 gives true, so the
                // counters are cleared later.
                bool ratelimitCountersShouldClear = qs.GlobalRateLimit != quantumSpaceUpdateAnnouncement.GlobalRateLimit;

                // MaLi_AnomalyDetector (MaLi: Managed Limits)
                {
                    qs.MaLi_AnomalyDetector_RequestCount_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_RequestCount_Threshold;
                    qs.MaLi_AnomalyDetector_RequestCount_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_RequestCount_Sensitivity;

                    qs.MaLi_AnomalyDetector_RequestDuration_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_RequestDuration_Threshold;
                    qs.MaLi_AnomalyDetector_RequestDuration_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_RequestDuration_Sensitivity;

                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;

                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;

                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;

                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
                    qs.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = quantumSpaceUpdateAnnouncement.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;
                }

                // These fields are copied as given. XFrameOptions alone is trimmed, with
                // TrimOrNull applied when it is not null.
                qs.LoggingHandlingMode_IP = quantumSpaceUpdateAnnouncement.LoggingHandlingMode_IP;
                qs.LoggingHandlingMode_Email = quantumSpaceUpdateAnnouncement.LoggingHandlingMode_Email;
                qs.LoggingHandlingMode_Telephone = quantumSpaceUpdateAnnouncement.LoggingHandlingMode_Telephone;
                qs.LoggingHandlingMode_CreditCard = quantumSpaceUpdateAnnouncement.LoggingHandlingMode_CreditCard;

                qs.LogLevel = quantumSpaceUpdateAnnouncement.LogLevel_Prism;
                qs.LoggingFlags = quantumSpaceUpdateAnnouncement.LoggingFlags_Prism;
                qs.XFrameOptions = quantumSpaceUpdateAnnouncement.XFrameOptions?.TrimOrNull();
                qs.ExtraCORS = quantumSpaceUpdateAnnouncement.ExtraCORS;
                qs.GlobalRateLimit = quantumSpaceUpdateAnnouncement.GlobalRateLimit;
                qs.ServerTimings = quantumSpaceUpdateAnnouncement.ServerTimings;
                qs.ResponseCompression = quantumSpaceUpdateAnnouncement.ResponseCompression;
                qs.ResponseCaching = quantumSpaceUpdateAnnouncement.ResponseCaching;

                // Only the Children list affects anythingChanged. It is compared as unindented
                // JSON taken before the exchange below. Both null counts as equal, and changes to
                // the other fields alone never trigger the reload.
                anythingChanged |= qs.Children?.ToJSON(indent: false) !=
                                   quantumSpaceUpdateAnnouncement.Children?.ToJSON(indent: false);

                // The Children reference is swapped atomically, so concurrent readers see either
                // the old list or the new one, never a partly written field.
                Interlocked.Exchange(ref qs.Children, quantumSpaceUpdateAnnouncement.Children);

                qs.UpdateDomains(quantumSpaceUpdateAnnouncement.Domains);
                qs.UpdateIPFilters(quantumSpaceUpdateAnnouncement.IPFilters);

                qs.RESTHookRouter.OnQuantumSpaceUpdated();

                // The counters are cleared after the new limit is stored, so counting restarts
                // under the new limit.
                if (ratelimitCountersShouldClear)
                {
                    qs.RateLimiterIncomingRequestCounter.Clear();
                    qs.RateLimiterIncidentsReportedForIPs.Clear();
                }

                // Every space is saved, not just the one updated, sequentially, and a throwing
                // Save stops the loop.
                foreach (var _qs in Registry.QuantumSpaces.Values)
                    await _qs.Save().ConfigureAwait(false);

                if (anythingChanged)
                {
                    // The reload is awaited with a bound from TimeoutAfter using
                    // TimespanEx.Seconds_2.
                    await qs.RequestHologramReloadAsync().TimeoutAfter(TimespanEx.Seconds_2);
                }
            }

            return null;
        }

        if (_req is QuantumSpaceDomainTransferAnnouncement quantumSpaceDomainTransferAnnouncement)
        {
            // A null or empty domain list ends here with nothing saved.
            if (quantumSpaceDomainTransferAnnouncement.Domains is null || quantumSpaceDomainTransferAnnouncement.Domains.Count == 0)
                return null;

            var from = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceDomainTransferAnnouncement.FromQuantumSpaceId);
            var to = Registry.QuantumSpaces.TryGetOrDefault(quantumSpaceDomainTransferAnnouncement.ToQuantumSpaceId);

            // An unknown source makes domains null, which is still passed to AdoptDomains. An
            // unknown target leaves whatever TakeDomains returned unadopted.
            var domains = from?.TakeDomains(quantumSpaceDomainTransferAnnouncement.Domains);
            to?.AdoptDomains(domains);

            // Source and target are saved first, then the loop below saves every space again,
            // these two included.
            if (from is not null)
                await from.Save().ConfigureAwait(false);

            if (to is not null)
                await to.Save().ConfigureAwait(false);

            foreach (var _qs in Registry.QuantumSpaces.Values)
                await _qs.Save().ConfigureAwait(false);

            return null;
        }

        if (_req is AppFeatureFlagsValueChangedAnnouncement appFeatureFlagsValueChangedAnnouncement)
        {
            var target = Registry.QuantumSpaces.TryGetOrDefault(appFeatureFlagsValueChangedAnnouncement.QuantumSpaceId);
            if (null == target)
                return null;

            var appFeatureFlags = target.AppFeatureFlagsService;
            if (null == appFeatureFlags)
                return null;

            // Changes are applied in list order with their edit dates. If a key appears twice, the
            // later entry's SetValue call comes last.
            if (appFeatureFlagsValueChangedAnnouncement.Changes is not null && appFeatureFlagsValueChangedAnnouncement.Changes.Count > 0)
            {
                foreach (var chg in appFeatureFlagsValueChangedAnnouncement.Changes)
                    appFeatureFlags.SetValue(chg.Key, chg.NewValue, chg.EditDate);
            }

            return null;
        }

        // Message types not matched above, from a Lighthouse sender, end here and also return
        // null.
        DebugEx.Assert("Unknown fiber msg received", true);
        return null;
    }
}
