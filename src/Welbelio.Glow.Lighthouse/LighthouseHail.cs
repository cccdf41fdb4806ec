/*
 * Sends this node's hail (machine name, user name, data path, ephemeral flag and hardware info) to
 * the primary lighthouse and applies what comes back. Every hail, whether from the 60-second
 * periodic worker, Hail or HailAsync, goes through one request queue, whose consumer handles the
 * queued requests as a batch and completes each waiter's task once the batch is done. In primary
 * mode the hail is passed to the local entity bus handler. In secondary mode it is sent over the
 * system fiber MQ and retried until an OK reply arrives. That reply updates the anomaly detector
 * settings and brings the registry's quantum spaces in line with the list it carries.
 */
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;

using EFCoreSecondLevelCacheInterceptor;

using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.API.Internal.Fiber;

using Welbelio.Glow.Fiber;

using Welbelio.Glow.Kaleidoscope.Client;

using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;
using Hail = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;
using static Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response;

using Welbelio.Glow.Base.Entities;

using Welbelio.Glow.SDK.Fiber;

using static Welbelio.Glow.API.Internal.Fiber.Common.Constants;

namespace Welbelio.Glow.Lighthouse
{
    internal static class LighthouseHail
    {
        /// <summary>
        /// All hail requests go through this queue. Its handler receives a batch as an
        /// ArraySegment, and each entry carries an optional completion source to signal when the
        /// batch is done.
        /// </summary>
        readonly static RequestQueueConsumer<(bool isPeriodic, TaskCompletionSource<bool> tcs)> rqc = new RequestQueueConsumer<(bool isPeriodic, TaskCompletionSource<bool> tcs)>(_doHailLighhouse);
        /// <summary>
        /// While false, each hail attaches the hardware info JSON. Only a secondary hail that gets
        /// an OK reply with a quantum space list sets it to true.
        /// </summary>
        static bool sendHardwareInfo = false;
        /// <summary>
        /// Lets the periodic "hail completed" message print once after a success, not on every
        /// 60-second tick. Any failure resets it so the next success prints again.
        /// </summary>
        private static bool periodicHailedSuccess;
        private static PeriodicWorker periodic_hail;

        public static bool IsDeployingNewVersion { get; private set; }

        internal static void StartPeriodicHail()
        {
            // The worker calls periodic_hail_handler every 60 seconds.
            periodic_hail = new PeriodicWorker(periodic_hail_handler, TimespanEx.Seconds_60, true);
        }

        private static ValueTask periodic_hail_handler(CancellationToken ct)
        {
            // RunContinuationsAsynchronously keeps the waiter's continuation from running inline
            // on the queue consumer when the batch completes the source.
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            rqc.EnqueueAsync((isPeriodic: true, tcs)).IgnoreWarning();
            // Returning the completion source's task makes each periodic tick last until the hail
            // batch that holds it has finished.
            return new ValueTask(tcs.Task);
        }

        public static void Hail()
        {
            // Fire-and-forget: with a null completion source there is nothing to signal, and the
            // null-conditional call at the end of the batch skips it.
            rqc.EnqueueAsync((isPeriodic: false, null));
        }

        public static Task<bool> HailAsync()
        {
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            rqc.EnqueueAsync((isPeriodic: false, tcs));
            // The task becomes true after the batch finishes, whether or not the hail reached the
            // primary, because completion happens in a finally block.
            return tcs.Task;
        }

        private static async ValueTask _doHailLighhouse(ArraySegment<(bool isPeriodic, TaskCompletionSource<bool> tcs)> requests)
        {
            // A batch counts as periodic only if every request in it is periodic. One manual
            // request in a batch turns on the console progress messages.
            var isPeriodic = requests.All(r => r.isPeriodic);

            try
            {
                if (Registry.LighthouseMode == API.Internal.Lighthouse.LighthouseMode.Primary)
                {
                    await _doHailLighhouse_Primary(isPeriodic);
                }
                else
                {
                    await _doHailLighhouse_Secondary(isPeriodic);
                }
            }
            finally
            {
                // Runs even when the hail throws, so no HailAsync caller or periodic tick waits
                // forever.
                requests.ForEach(req => req.tcs?.TrySetResult(true));
            }
        }

        private static async ValueTask _doHailLighhouse_Primary(bool isPeriodic)
        {
            var hailReq = new Hail.Request()
            {
                MachineName = Environment.MachineName,
                UserName = Environment.UserName,
                DataPath = Registry.Configs.DataPath,
                Flags = Registry.Configs.IsEphemeral ? Request.RequestFlags.IsEphemeral : Request.RequestFlags.None,
            };

            if (sendHardwareInfo == false)
            {
                hailReq.HardwareInfo = HardwareInformation.HardwareInfoJson;
            }

            // The entity type and id are set after the initializer, through setter methods.
            hailReq.SetEntityType(Registry.EntityType);

            hailReq.SetEntityId(Registry.EntityId);

            // Runs the entity bus hail handler directly against the system MQ on a thread-pool
            // thread, bounded by a 20-second TimeoutAfter.
            await Task.Run(() => FiberBusses.EntityBusHandlers.Hail.Handle(Registry.SystemFiberMQ, hailReq, CancellationToken.None)).TimeoutAfter(TimespanEx.Seconds_20);
        }

        private static async ValueTask _doHailLighhouse_Secondary(bool isPeriodic)
        {
            try
            {
                var hailReq = new Hail.Request()
                {
                    MachineName = Environment.MachineName,
                    UserName = Environment.UserName,
                    DataPath = Registry.Configs.DataPath,
                    Flags = Registry.Configs.IsEphemeral ? Request.RequestFlags.IsEphemeral : Request.RequestFlags.None
                };

                if (sendHardwareInfo == false)
                {
                    hailReq.HardwareInfo = HardwareInformation.HardwareInfoJson;
                }

                if (isPeriodic == false)
                {
                    ConsoleEx.WriteLine("Hailing the primary Lighthouse...");
                }

                // Retries until a usable reply is handled or no MQ exists. Back-off: 3 s if not
                // connected, 1 s for a non-Response reply, 10 s for Forbidden, 5 s for other
                // non-OK codes, 2 s for a missing binding, 5 s for any other exception.
                while (true)
                {
                    try
                    {
                        var ep = API.Internal.Fiber.EntityBus.Constants.ExchangeName;

                        if (Registry.SystemFiberMQ is not { } mq)
                        {
                            break;
                        }

                        if (mq.IsConnected == false)
                        {
                            await Task.Delay(3000).ConfigureAwait(false);
                            continue;
                        }

                        // Routing key aimed at the primary lighthouse on the entity bus exchange.
                        var rk = mq.BuildRoutingKey(LighthousePrimary, true);

                        var _rsp = await mq.CallAsync(ep, rk, hailReq, CancellationToken.None).ConfigureAwait(false);


                        if (_rsp is not Response rsp)
                        {
                            await Task.Delay(1000).ConfigureAwait(false);
                            continue;
                        }

                        if ((HttpStatusCode)rsp.StatusCode == HttpStatusCode.Forbidden)
                        {
                            ConsoleEx.WriteLine("Hailing the primary Lighthouse rejected (returned HttpStatusCode.Forbidden).");
                            await Task.Delay(10000).ConfigureAwait(false);
                            continue;
                        }

                        if ((HttpStatusCode)rsp.StatusCode != HttpStatusCode.OK)
                        {
                            ConsoleEx.WriteLine($"Hailing the primary Lighthouse rejected (returned HttpStatusCode.{rsp.StatusCode}).");
                            await Task.Delay(5000).ConfigureAwait(false);
                            continue;
                        }

                        // An OK reply without a quantum space list ends the loop without touching
                        // hardware info, detectors or spaces.
                        if (rsp.QuantumSpaces == null)
                        {
                            break;
                        }


                        if (hailReq.HardwareInfo != null)
                        {
                            sendHardwareInfo = true;
                        }

                        if (rsp.QuantumSpaces == null)
                        {
                            rsp.QuantumSpaces = new List<Response.QuantumSpaceInfo>();
                        }

                        IsDeployingNewVersion = true;

                        // Reply values that are null leave the current detector settings
                        // unchanged. See ApplyAnomalyThresholds.
                        ApplyAnomalyThresholds(Registry.AnomalyDetection_CPU, rsp.MaLi_AnomalyDetector_CPU_Threshold, rsp.MaLi_AnomalyDetector_CPU_Sensitivity);
                        ApplyAnomalyThresholds(Registry.AnomalyDetection_Memory, rsp.MaLi_AnomalyDetector_Memory_Threshold, rsp.MaLi_AnomalyDetector_Memory_Sensitivity);

                        // Deleting old qspaces

                        try
                        {
                            // Finds registered ids that the reply no longer lists. For example,
                            // registry {A, B, C} and reply {A, C} give [B]. Copying the keys first
                            // means the query doesn't enumerate the live collection while
                            // deletions run.
                            var deletedSpaces = Registry.QuantumSpaces.Keys.ToList()?.Where(qs => rsp.QuantumSpaces?.All(qs2 => qs2?.Id != qs) != false)?.ToList();
                            if (deletedSpaces != null && deletedSpaces.Count > 0)
                            {
                                foreach (var deletedSpace in deletedSpaces)
                                {
                                    // Each deletion has its own try block, so one failed folder
                                    // removal doesn't stop the remaining spaces from being
                                    // deleted.
                                    try
                                    {
                                        await Program.DeleteSecondaryQuantumSpace(deletedSpace).ConfigureAwait(false);
                                    }
                                    catch (Exception exc)
                                    {
                                        DebugEx.Assert(exc, $"Unhandled exception while deleting qspace folder {deletedSpace}");
                                    };
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            DebugEx.Assert(exc, $"Unhandled exception while deleting old qspaces");
                        };

                        foreach (var spaceInfo in rsp.QuantumSpaces)
                        {
                            // Entries that are null or have a blank name are ignored entirely:
                            // they get no folder and are not registered or updated.
                            if (spaceInfo != null && string.IsNullOrWhiteSpace(spaceInfo.Name) == false)
                            {
                                try
                                {
                                    var qSpaceDir = Registry.GetDirectory_QSpace(spaceInfo.Id);
                                    if (Directory.Exists(qSpaceDir) == false)
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(qSpaceDir);
                                        }
                                        catch (Exception exc)
                                        {
                                            DebugEx.Assert(exc, $"Unhandled exception while creating qspace folder for '{spaceInfo.Name}'");
                                        }
                                    }

                                    // Checked again because a failed create is only logged above.
                                    // A space without its folder is skipped and never registered.
                                    if (Directory.Exists(qSpaceDir) == false)
                                    {
                                        DebugEx.Assert($"Could not create qSpace folder  for '{spaceInfo.Name}'");
                                        continue;
                                    }

                                    var qSpace = Registry.QuantumSpaces.TryGetOrDefault(spaceInfo.Id);
                                    if (qSpace == null)
                                    {
                                        // Name and IsVirtual are taken only when the space is
                                        // first created.
                                        qSpace = new QuantumSpaceInfo(spaceInfo.Id)
                                        {
                                            Name = spaceInfo.Name,
                                            IsVirtual = spaceInfo.IsVirtual,
                                            DeploymentId = spaceInfo.DeploymentId,
                                        };

                                        lock (qSpace.Children)
                                        {
                                            // Reinitializing
                                            qSpace.Children.Clear();
                                            // Children are resolved against spaces already
                                            // registered, and ids that aren't found are dropped. A
                                            // child that appears later in the reply than its
                                            // parent is therefore left out until a following hail.
                                            qSpace.Children.AddFromSource(spaceInfo.Children?.Select(id => Registry.QuantumSpaces.TryGetOrDefault(id)).WhereNotNull());
                                        }
                                        // Registered under its lower-cased name in QuantumSpaces2
                                        // and under its id in QuantumSpaces.
                                        Registry.QuantumSpaces2.Add(spaceInfo?.Name?.ToLowerInvariant(), qSpace);
                                        Registry.QuantumSpaces.Add(qSpace.Id, qSpace);
                                        continue;
                                    }
                                    else
                                    {
                                        // Only the deployment id and the children are refreshed
                                        // for a known space. Its name and IsVirtual stay as first
                                        // registered.
                                        qSpace.DeploymentId = spaceInfo.DeploymentId;
                                        // Clearing and refilling happen under a lock on the
                                        // children collection, so the swap is done as one step
                                        // with respect to other code that locks it.
                                        lock (qSpace.Children)
                                        {
                                            // Reinitializing
                                            qSpace.Children.Clear();
                                            qSpace.Children.AddFromSource(spaceInfo.Children?.Select(id => Registry.QuantumSpaces.TryGetOrDefault(id)).WhereNotNull());
                                        }
                                        continue;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    DebugEx.Assert(exc, $"Unhandled exception while setting up qspace {spaceInfo.Name}");
                                }
                            }
                        }
                        // Reached after the reply has been fully applied, which ends the retry
                        // loop.
                        break;
                    }
                    catch (BindingNotFoundException) { await Task.Delay(2000).ConfigureAwait(false); continue; }
                    catch (Exception exc)
                    {
                        if (Registry.LighthouseMode != LighthouseMode.Primary)
                        {
                            DebugEx.Assert(exc, "Could not hail the primary lighthouse");
                        }

                        await Task.Delay(5000).ConfigureAwait(false);
                        // Marks the periodic state as failed so the next successful periodic hail
                        // prints its completion message again.
                        periodicHailedSuccess = false;
                    }
                }
                // Manual hails always report completion. Periodic hails report it only on the
                // first success after a failure or at startup.
                if (isPeriodic == false)
                {
                    ConsoleEx.WriteLine("Primary Lighthouse hail completed.");
                }
                else if (periodicHailedSuccess == false)
                {
                    ConsoleEx.WriteLine("Primary Lighthouse (periodic) hail completed.");
                    periodicHailedSuccess = true;
                }
            }
            catch (Exception exc)
            {
                DebugEx.Assert(exc, "Failed while hailing primary lighthouse");
                // The outer catch covers failures outside the retry loop, such as building the
                // request, and also resets the periodic success flag.
                periodicHailedSuccess = false;
            }
        }
        /// <summary>
        /// Copies reply settings onto a detector, with bounds: threshold is clamped to 0–1 and
        /// sensitivity to 0–100. For example, a threshold of 1.5 becomes 1 and a sensitivity of -3
        /// becomes 0.
        /// </summary>
        internal static void ApplyAnomalyThresholds(IAnomalyDetector detector, float? threshold, float? sensitivity)
        {
            // A missing detector is silently skipped, so a reply can carry values for detectors
            // this node doesn't have.
            if (detector == null)
                return;

            if (threshold != null)
            {
                detector.Threshold = threshold.Value.Clamp(0, 1);
            }
            if (sensitivity != null)
            {
                detector.Sensitivity = sensitivity.Value.Clamp(0, 100);
            }
        }
    }
}
