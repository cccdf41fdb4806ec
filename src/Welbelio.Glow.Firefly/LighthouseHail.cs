/*
 * Reports this machine and its local quantum spaces to the Lighthouse, then applies the answer.
 * Manual calls (Hail, HailAsync) and a 60-second periodic worker all push requests into one queue
 * consumer, whose handler takes the queued requests as a batch and sends a single Hail request
 * over the system fiber. The handler retries until the Lighthouse answers OK. It then tunes the
 * anomaly detectors, filters the returned spaces through local filters, deletes local spaces the
 * answer no longer lists, creates or updates the rest and asks each to reload its hologram. Static
 * fields carry state across hails: whether hardware info has been accepted, and whether a periodic
 * hail has already been reported.
 */
using Welbelio.Glow.API.Internal.Fiber.EntityBus;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Firefly
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    static class LighthouseHail
    {
        /// <summary>
        /// Single queue that serialises all hails. The handler receives the queued tuples as one
        /// ArraySegment, so requests waiting together share one Lighthouse round trip. isPeriodic
        /// marks worker ticks; source, when present, is completed once the batch is handled.
        /// </summary>
        static readonly RequestQueueConsumer<(bool isPeriodic, TaskCompletionSource<bool>? source)> rqc = new(_doHailLighhouse, int.MaxValue);
        /// <summary>
        /// Starts false, so the first hails attach hardware info. It becomes true only after an OK
        /// answer with a quantum space list to a request that carried that info, and later requests
        /// then go out without hardware info.
        /// </summary>
        static bool sendHardwareInfo = false;
        /// <summary>
        /// Stops the periodic success message from repeating. It is set after the first silent hail
        /// that completes and cleared whenever a hail attempt throws, so the message shows once per
        /// recovery.
        /// </summary>
        static bool periodicHailedSuccess;

        /// <summary>
        /// Set to true on every OK answer that carries a quantum space list; this class has no code
        /// that resets it.
        /// </summary>
        public static bool IsDeployingNewVersion { get; private set; }

        /// <summary>
        /// Copies optional Lighthouse tuning values onto a detector, clamping threshold into 0..1
        /// and sensitivity into 0..100; for example a threshold of 1.5 becomes 1 and a sensitivity
        /// of -3 becomes 0.
        /// </summary>
        internal static void ConfigureAnomalyDetector(global::Welbelio.Glow.Base.Entities.IAnomalyDetector? detector, float? threshold, float? sensitivity)
        {
            // No detector registered means there is nothing to tune.
            if (detector is null)
                return;

            // A null value leaves the detector's current setting as it is.
            if (threshold is not null)
                detector.Threshold = threshold.Value.Clamp<float>(min: 0, max: 1);

            if (sensitivity is not null)
                detector.Sensitivity = sensitivity.Value.Clamp(min: 0, max: 100);
        }

        /// <summary>
        /// Start periodic lighthouse hails every 60 seconds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void StartPeriodicHail()
        {
             // Each call builds a new worker and replaces the reference held in periodic_hail.
             periodic_hail = new PeriodicWorker(periodic_hail_handler, TimespanEx.Seconds_60, syncstart: true);
        }

        /// <summary>
        /// Queues a periodic request and returns a task that completes only when the handler's
        /// finally block resolves the completion source, so a worker tick lasts as long as the
        /// whole hail, retries included.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static ValueTask periodic_hail_handler(CancellationToken ct)
        {
            // Continuations run asynchronously, so TrySetResult in the handler does not run the
            // waiting continuation inline on the consumer's thread.
            TaskCompletionSource<bool> g = new(TaskCreationOptions.RunContinuationsAsynchronously);
            rqc.EnqueueAsync((isPeriodic: true, source: g)).IgnoreWarning();
            return new(g.Task);
        }
        static PeriodicWorker? periodic_hail;

        /// <summary>
        /// Hail the Lighthouse.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Hail()
        {
            // Fire and forget: with no completion source, the caller cannot observe when this hail
            // is done.
            _ = rqc.EnqueueAsync((isPeriodic: false, source: null));
        }

        /// <summary>
        /// Returns a task for the batch that contains this request. It resolves to true whenever
        /// the handler exits, whether or not the Lighthouse accepted the hail, and it stays pending
        /// while the handler keeps retrying.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Task<bool> HailAsync()
        {
            TaskCompletionSource<bool> g = new(TaskCreationOptions.RunContinuationsAsynchronously);
            _ = rqc.EnqueueAsync((isPeriodic: false, source: g));
            return g.Task;
        }

        /// <summary>
        /// Processes one batch. It builds one request describing the configuration and the local
        /// spaces, sends it in a retry loop, applies an OK answer, then completes every completion
        /// source in the batch.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static async ValueTask _doHailLighhouse(ArraySegment<(bool isPeriodic, TaskCompletionSource<bool>? source)> requests)
        {
            var retrying = false;
            // Progress messages are shown unless every request in the batch came from the periodic
            // worker; a single manual request in the batch makes the whole hail verbose.
            var silentHail = requests.All(r => r.isPeriodic);
            if (requests == null)
                return;

            try
            {
                try
                {
                    var req = new global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request()
                    {
                        // EntityGroups prefers a single configured EntityGroup, as a one-element
                        // set, over the EntityGroups collection. ServiceGroups keeps only
                        // configured spaces with at least one service group, and it is null when
                        // no spaces are configured.
                        MachineName = Environment.MachineName,
                        UserName = Environment.UserName,
                        DataPath = Registry.Configs.DataPath,
                        SDK_Compatibility_Version = Registry.MySdkCompatibilityVersion,
                        Flags = Registry.Configs.IsEphemeral ? global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request.RequestFlags.IsEphemeral : 0,
                        EntityGroups = Registry.Configs.EntityGroup is null ? Registry.Configs.EntityGroups : new HashSet<string> { Registry.Configs.EntityGroup },
                        ServiceGroups = Registry.Configs.QuantumSpaces?
                                                .Where(kv => kv.Value.ServiceGroups is not null && kv.Value.ServiceGroups.Count > 0)
                                                .ToDictionaryEx(kv => kv.Key, kv => kv.Value.ServiceGroups),
                        ServeOnlyQuantumSpace = Registry.Configs.QuantumSpace
                    };

                    // A configured QuantumSpace overrides the map built above. A single
                    // ServiceGroup wins over the ServiceGroups list, and either one becomes the
                    // only entry, under that space.
                    if (Registry.Configs.QuantumSpace is not null && Registry.Configs.ServiceGroup is not null)
                    {
                        req.ServiceGroups = new() { [Registry.Configs.QuantumSpace] = new() { Registry.Configs.ServiceGroup } };
                    }
                    else if (Registry.Configs.QuantumSpace is not null && Registry.Configs.ServiceGroups is not null && Registry.Configs.ServiceGroups.Count > 0)
                    {
                        req.ServiceGroups = new() { [Registry.Configs.QuantumSpace] = Registry.Configs.ServiceGroups };
                    }
                    // A served space with service groups but no entity groups gets the space name
                    // as its entity group; for example QuantumSpace qs1 with ServiceGroup sg and
                    // no entity groups yields ServiceGroups {qs1: [sg]} and EntityGroups {qs1}.
                    if (Registry.Configs.QuantumSpace is not null && req.ServiceGroups is not null && req.ServiceGroups.Count > 0)
                    {
                        if (req.EntityGroups is null || req.EntityGroups.Count == 0)
                        {
                            req.EntityGroups = new() { Registry.Configs.QuantumSpace };
                        }
                    }

                    // One entry per locally registered space, carrying its Id, deployment, type
                    // and environment.
                    req.QuantumSpaces = [];
                    foreach ((var id, var qsp) in Registry.QuantumSpaces)
                    {
                        var qsreq = new global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request.QuantumSpaceInfo()
                        {
                            // ServicesHashCode hashes trimmed, lowercased service names without
                            // regard to order, so reordering the schema's services or changing
                            // their case gives the same value; it is 0 when there is no hologram,
                            // schema or service list.
                            Id = id,
                            DeploymentId = qsp.DeploymentId,
                            Type = qsp.Hologram?.QuantumSpaceType ?? global::Welbelio.Glow.SDK.QuantumSpaceTypes.Unknown,
                            EnvironmentName = qsp.Hologram?.EnvironmentName,
                            ServicesHashCode = qsp.Hologram?.FireflySchema?.Services?.Select(s => s.Name?.Trim()?.ToLowerInvariant()).ComputeUnorderedSequenceSimpleUHash() ?? 0
                        };

                        qsreq.Services = [];

                        // Services is keyed by each supervisor's lowercased service name. The
                        // feature-flag hash comes from the schema service whose name matches
                        // case-insensitively, and a supervisor with no match passes null flags to
                        // the hash helper.
                        foreach (var supervisor in qsp.Supervisors.Values)
                        {
                            var serviceInfo = qsp.Hologram?.FireflySchema?.Services?.FirstOrDefault(s => string.Equals(s.Name, supervisor.ServiceName, StringComparison.OrdinalIgnoreCase));
                            var srinfo = new global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request.QuantumSpaceInfo.ServiceInfo()
                            {
                                AppFeatureFlagsHashCode = Welbelio.Glow.API.Internal.Helpers.ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(serviceInfo?.AppFeatureFlags?.Values)
                            };

                            qsreq.Services[supervisor.ServiceName?.ToLowerInvariant()!] = srinfo;
                        }

                        req.QuantumSpaces.Add(qsreq);
                    }

                    // Hardware info goes with each request until an answer to a request carrying
                    // it is accepted (see sendHardwareInfo).
                    if (!sendHardwareInfo)
                    {
                        req.HardwareInfo = Welbelio.Glow.Base.Entities.HardwareInformation.HardwareInfoJson;
                    }

                    if (!silentHail)
                    {
                        ConsoleEx.WriteLine("Hailing the Lighthouse...");
                    }
                // Retries jump back here and resend the same request object, so the request is
                // built only once per batch. Each path below either returns to this label after a
                // delay or falls through to the completion messages, with no retry limit.
                RETRY_HAIL:;
                    global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response? rsp = null;
                    try
                    {
                        var fn = Constants.ExchangeName;
                        var fiber = Registry.SystemFiberMQ;
                        // When no system fiber is registered, nothing is sent and the handler
                        // falls through to the completion messages.
                        if (fiber is not null)
                        {
                            // Waits 3 seconds for the connection rather than calling a
                            // disconnected fiber.
                            if (!fiber.IsConnected)
                            {
                                await Task.Delay(3000).ConfigureAwait(false);
                                goto RETRY_HAIL;
                            }
                            rsp = (await fiber.CallAsync(fn, fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary), req, CancellationToken.None).ConfigureAwait(false)) as global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response;
                            // A missing response waits 1 second; through retrying, the failure
                            // message prints only for the first null in this batch.
                            if (rsp is null)
                            {
                                await Task.Delay(1000).ConfigureAwait(false);
                                if (!retrying)
                                {
                                    ConsoleEx.WriteLine("Hailing the Lighthouse failure (returned null).");
                                    retrying = true;
                                }
                                goto RETRY_HAIL;
                            }
                            else
                            {
                                // Forbidden waits 10 seconds before retrying; any other non-OK
                                // status waits 5 seconds.
                                if (rsp.StatusCode == Welbelio.Glow.SDK.HttpStatusCode.Forbidden)
                                {
                                    ConsoleEx.WriteLine("Hailing the Lighthouse rejected (returned HttpStatusCode.Forbidden).");
                                    await Task.Delay(10000).ConfigureAwait(false);
                                    goto RETRY_HAIL;
                                }
                                else if (rsp.StatusCode != Welbelio.Glow.SDK.HttpStatusCode.OK)
                                {
                                    ConsoleEx.WriteLine($"Hailing the Lighthouse rejected (returned HttpStatusCode.{rsp.StatusCode}).");
                                    await Task.Delay(5000).ConfigureAwait(false);
                                    goto RETRY_HAIL;
                                }
                                else if (rsp.QuantumSpaces is not null)
                                {
                                    // Reached only for an OK answer with a quantum space list; an
                                    // OK answer without one skips all local updates and ends the
                                    // retry loop.
                                    if (req.HardwareInfo is not null)
                                    {
                                        sendHardwareInfo = true;
                                    }
                                    rsp.QuantumSpaces ??= [];
                                    IsDeployingNewVersion = true;
                                    // The Lighthouse values may be null, which leaves the CPU and
                                    // memory detectors' current settings in place.
                                    ConfigureAnomalyDetector(Registry.AnomalyDetection_CPU, rsp.MaLi_AnomalyDetector_CPU_Threshold, rsp.MaLi_AnomalyDetector_CPU_Sensitivity);
                                    ConfigureAnomalyDetector(Registry.AnomalyDetection_Memory, rsp.MaLi_AnomalyDetector_Memory_Threshold, rsp.MaLi_AnomalyDetector_Memory_Sensitivity);

                                    // filter out disabled qspaces
                                    if (Registry.QuantumSpacesFilters is var isf && isf is not null && isf.Count > 0 && (rsp.QuantumSpaces is not null && rsp.QuantumSpaces.Count > 0))
                                    {
                                        // An exact name entry wins over the '*' entry, and a name
                                        // with neither is kept. For example, filters {'*':
                                        // disabled, 'a': enabled} keep only 'a', while filters
                                        // {'b': disabled} drop only 'b'.
                                        List<global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo> filtered = new();
                                        QuantumSpaceOptions? wildcardOptions = isf.TryGetOrDefault("*");
                                        foreach (var qs in rsp.QuantumSpaces)
                                        {
                                             QuantumSpaceOptions? opts = null;
                                             if (!isf.TryGetValue(qs.Name, out opts) && wildcardOptions is null)
                                              {
                                                  // not found, assume enabled
                                                  filtered.Add(qs);
                                             }
                                             else
                                             {
                                                  // if wildcard options exist and opts is null, use wildcard options
                                                  if (opts is null)
                                                      opts = wildcardOptions;
                                                  if (opts.IsEnabled)
                                                      filtered.Add(qs);
                                             }
                                        }
                                        // Replacing the list makes filtered-out spaces look
                                        // absent, so the deletion step below removes them locally
                                        // as well.
                                        rsp.QuantumSpaces = filtered;
                                    }

                                    try
                                    {
                                        // Local space Ids that match no returned Id are scheduled
                                        // for deletion; when filters apply, this includes spaces
                                        // the filters disabled.
                                        var spacesToDelete = Registry.QuantumSpaces.Keys.ToList()?.Where(k => rsp.QuantumSpaces?.All(qs2 => qs2 is null || qs2.Id != k) ?? true)?.ToList();

                                        if (spacesToDelete is not null && spacesToDelete.Count > 0)
                                        {
                                            // Each deletion gets 5 minutes, and the whole set of
                                            // deletions is bounded by a 40-second TimeoutAfter.
                                            // Failures are asserted and swallowed so that setup of
                                            // the returned spaces still runs.
                                            await ParallelEx.AsyncConsumption(spacesToDelete, 8, async (deletedSpace) =>
                                            {
                                                try
                                                {
                                                    await Program.DeleteQuantumSpace(deletedSpace).TimeoutAfter(TimespanEx.FromMinutes(5)).ConfigureAwait(false);
                                                }
                                                catch (Exception exc)
                                                {
                                                    DebugEx.Assert(exc, $"Unhandled exception while deleting qspace folder {deletedSpace}");
                                                }
                                            }, true).TimeoutAfter(TimespanEx.Seconds_40);
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        DebugEx.Assert(exc, "Unhandled exception while deleting old qspaces");
                                    }
                                    // Each returned space is set up on its own; an exception is
                                    // asserted and the loop moves on to the next space.
                                    foreach (var qsp in rsp.QuantumSpaces!)
                                    {
                                        if (qsp is null)
                                            continue;
                                        try
                                        {
                                            // A failed folder creation is only asserted; the
                                            // existence check after it decides whether the space
                                            // can be set up.
                                            string dirname = Registry.GetDirectory_QSpace(qsp.Id);
                                            if (!Directory.Exists(dirname))
                                            {
                                                try
                                                {
                                                    Directory.CreateDirectory(dirname);
                                                }
                                                catch (Exception exc)
                                                {
                                                    DebugEx.Assert(exc, $"Unhandled exception while creating qspace folder for '{qsp.Name}'");
                                                }
                                            }

                                            // A space that still has no folder on disk is skipped
                                            // for this hail.
                                            if (!Directory.Exists(dirname))
                                            {
                                                DebugEx.Assert($"Could not create qSpace folder for '{qsp.Name}'");
                                                continue;
                                            }

                                            // New spaces are registered by Id in QuantumSpaces and
                                            // by Name in QuantumSpaces2, then saved. For known
                                            // spaces only the enabled intent is updated here, and
                                            // it is saved only when it changed.
                                            QuantumSpaceInfo? qSpaceInfo = Registry.QuantumSpaces.TryGetOrDefault(qsp.Id);
                                            if (qSpaceInfo is null)
                                            {
                                                qSpaceInfo = new()
                                                {
                                                    Id = qsp.Id,
                                                    Name = qsp.Name,
                                                    IsEnabledIntent = qsp.IsEnabled,
                                                    LoggingHandlingMode_IP = qsp.LoggingHandlingMode_IP,
                                                    LoggingHandlingMode_Email = qsp.LoggingHandlingMode_Email,
                                                    LoggingHandlingMode_Telephone = qsp.LoggingHandlingMode_Telephone,
                                                    LoggingHandlingMode_CreditCard = qsp.LoggingHandlingMode_CreditCard,
                                                    LogLevel = qsp.LogLevel
                                                };
                                                Registry.QuantumSpaces.Add(qSpaceInfo.Id, qSpaceInfo);
                                                Registry.QuantumSpaces2.Add(qSpaceInfo.Name, qSpaceInfo);
                                                await qSpaceInfo.Save().ConfigureAwait(false);
                                            }
                                            else
                                            {
                                                if (qSpaceInfo.IsEnabledIntent != qsp.IsEnabled)
                                                {
                                                    qSpaceInfo.IsEnabledIntent = qsp.IsEnabled;
                                                    await qSpaceInfo.Save().ConfigureAwait(false);
                                                }
                                            }

                                            // The services Lighthouse marks disabled; a change makes the reload below stop or start their hosts.
                                            var disabledServices = qsp.Services?.Where(kv => !kv.Value.IsEnabled).Select(kv => kv.Key).ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [];
                                            // The new set compares names case-insensitively. When
                                            // the sets differ, the new set and the change flag are
                                            // stored together; this code sets the flag but does
                                            // not clear it.
                                            if (!disabledServices.SetEquals(qSpaceInfo.DisabledServices))
                                                (qSpaceInfo.DisabledServices, qSpaceInfo.DisabledServicesChanged) = (disabledServices, true);

                                            global::Welbelio.Glow.SDK.Hologram? hologram = null;
                                            // A new hologram is fetched from the primary
                                            // Lighthouse only when the answer flags one. An
                                            // unsuccessful result, or a payload that fails to
                                            // deserialize, leaves hologram null.
                                            if (qsp.Flags.HasFlag(global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response.QuantumSpaceInfo.qFlags.NewHologramAvailable))
                                            {
                                                var tmpRsp = (await fiber.CallAsync(fn, fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary), new global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Request() { QuantumSpaceId = qsp.Id }, CancellationToken.None).ConfigureAwait(false)) as global::Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Response;

                                                if (tmpRsp!.IsSuccess && tmpRsp.Payload is not null)
                                                {
                                                    try
                                                    {
                                                        using var payload = new MemoryStream(tmpRsp.Payload!);
                                                        hologram = await Glow.SDK.HologramDescriptors.HologramTools.DeserializeAsync(payload);
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        DebugEx.Assert(exc, "Failed to deserialize hologram");
                                                    }
                                                }
                                            }

                                            // Called for every returned space on every OK hail,
                                            // with null when no new hologram was fetched.
                                            qSpaceInfo?.RequestHologramReload(hologram);
                                        }
                                        catch (Exception exc)
                                        {
                                            DebugEx.Assert(exc, $"Unhandled exception while setting up qspace {qsp.Name}");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Kaleidoscope.Client.BindingNotFoundException)
                    {
                        // A missing binding retries after 2 seconds, without a message and without
                        // resetting the periodic flag.
                        await Task.Delay(2000).ConfigureAwait(false);
                        goto RETRY_HAIL;
                    }
                    catch (Exception exc)
                    {
                        // Any other failure, including one thrown while applying the answer
                        // outside the per-space handlers, is asserted, clears
                        // periodicHailedSuccess and retries after 5 seconds.
                        DebugEx.Assert(exc, "Could not hail the lighthouse");
                        await Task.Delay(5000).ConfigureAwait(false);
                        periodicHailedSuccess = false;
                        goto RETRY_HAIL;
                    }
                    // Manual batches always report completion; silent batches report only the
                    // first success since start or since the last failure.
                    if (!silentHail)
                    {
                        ConsoleEx.WriteLine("Lighthouse hail completed.");
                    }
                    else if (!periodicHailedSuccess)
                    {
                        ConsoleEx.WriteLine("Lighthouse (periodic) hail completed.");
                        periodicHailedSuccess = true;
                    }
                }
                catch (Exception exc)
                {
                    // Reached for failures outside the retry loop, such as while building the
                    // request, and then the batch ends without a hail being sent.
                    DebugEx.Assert(exc, "Failed while hailing lighthouse");
                    periodicHailedSuccess = false;
                }
            }
            finally
            {
                // Runs on every exit path and completes each source in the batch with true; this
                // ends a periodic tick's wait and resolves HailAsync.
                requests.ForEach(req => req.source?.TrySetResult(true));
            }
        }
    }
}
