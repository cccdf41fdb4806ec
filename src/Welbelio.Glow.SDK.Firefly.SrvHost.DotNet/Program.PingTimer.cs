/*
 * Gathers process and host metrics, optional health-check results and request counters, and sends
 * them as one ping message over the system fiber message bus. The outer ValueTask method starts an
 * async void worker without waiting for it, and a static flag stops a new tick from running while
 * an earlier one is still busy. Each metric sits in its own try/catch, so a failing probe leaves
 * that value at zero and the ping is still sent. Counters that are read and reset on each tick are
 * carried in accumulator fields when a send fails, added into the next ping, and cleared after a
 * successful send. Health checks run only on alternate ticks; the other ticks reuse the cached
 * list.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;
using Lighthouse = Welbelio.Glow.API.Internal.Lighthouse;
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
	/// <summary>
	/// The timer state argument is ignored.
	/// </summary>
	static async ValueTask __HandlePingTimer(object _) {
		// Runs as async void so the caller never waits for it; every exception is caught inside
		// the body.
		static async void _HandlePingTimer() {
			// Skips this tick while an earlier run is still in progress; the outer finally clears
			// the flag again.
			if (__pingTimerHandlerRunning) return;
			else __pingTimerHandlerRunning = true;

			// Yielding here makes the rest of the work run asynchronously, so the call below
			// returns to the timer right after the flag is set.
			await Task.Yield();

			try {
				// Flipping this on every tick makes the health-check block below alternate between
				// running checks and reusing the cached result.
				__pingTimerTick = !__pingTimerTick;

				// Nothing is measured or sent unless the system bus is a Fiber instance.
				if (Registry.SystemFiberMQ is Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiberMQ) {
					try {
						const byte MEASURE_AGE_MAX_SECONDS = 2;

						byte cpuUsage = 0;
						try {
							TimespanEx now = TimespanEx.GetTimeStamp();
							// Elapsed time since the previous measurement, floored at zero.
							int millisecondsToNow = (now - _cpuMeasureLastTimestamp).MillisecondsI;
							if (millisecondsToNow < 0) millisecondsToNow = 0;

							double cpuTotalTimeMs = myProcess?.TotalProcessorTime.TotalMilliseconds ?? 0;

							// Process CPU time used since the last tick, divided by the wall time
							// across all cores; for example, 2000 ms used over 1000 ms on 4 cores
							// gives 0.5, which is stored below as 127.
							float cpuUsageNormalized = (float)((cpuTotalTimeMs - _cpuLastCpuTotalTimeMs).ClampFloor(0) / ((double)Environment.ProcessorCount * millisecondsToNow)).Saturate();
							cpuUsage = (byte)(cpuUsageNormalized * 255f);

							// The baselines advance only when the measurement succeeds, so the
							// next tick measures from this point.
							_cpuMeasureLastTimestamp = now;
							_cpuLastCpuTotalTimeMs = cpuTotalTimeMs;
							Registry.LastMetric_CPUUsage = cpuUsageNormalized;
						}
						catch { }

						uint totalPhysicalMem_MB = 0, hostMachineMemoryUsed_MB = 0;
						try {
							// Divides by 1048576 (2^20) to turn bytes into MB; for example, 16 GiB
							// becomes 16384.
							totalPhysicalMem_MB = (uint)(EnvironmentEx.TotalPhysicalMemory / 1048576f).Clamp(0f, 4294967295f);
							// Used host memory is total minus available, floored at zero.
							ulong hostMachineMemUsage = (EnvironmentEx.TotalPhysicalMemory - EnvironmentEx.TotalAvailableMemory).ClampFloor(0uL);
							hostMachineMemoryUsed_MB = (uint)(hostMachineMemUsage / 1048576uL).Clamp(0ul, uint.MaxValue);
							float hostMachineMemoryUsageNormalized = ((float)hostMachineMemUsage / EnvironmentEx.TotalPhysicalMemory).Saturate();
						}
						catch { }

						uint serviceMemoryUsed_MB = 0;
						try {
							// Resident memory of this service process, converted to MB the same
							// way.
							ulong serviceMemUsage = (ulong)await EnvironmentEx.GetProcessMemoryUsageAsync() ;
							serviceMemoryUsed_MB = (uint)(serviceMemUsage / 1048576uL).Clamp(0ul, uint.MaxValue);
							float serviceMemoryUsageNormalized = ((float)serviceMemUsage / EnvironmentEx.TotalPhysicalMemory).Saturate();
						}
						catch { }

						byte diskSpaceAvailable = 0;
						try {
							// Uses the lower free-space ratio of the data directory's drive and
							// the temp drive; for example, 0.40 and 0.10 give 0.10, which is sent
							// as 25.
							DriveInfo dataDir = new(Registry.Configs.ServicePersistentDataDir);
							double serviceDataDirectoryFreeSpaceNormalized = (double)dataDir.TotalFreeSpace / dataDir.TotalSize;

							DriveInfo tempDir = new(Path.GetTempPath());
							double tempDirFreeSpaceRatio = (double)tempDir.TotalFreeSpace / tempDir.TotalSize;

							double diskFreeSpaceNormalized = Math.Min(serviceDataDirectoryFreeSpaceNormalized, tempDirFreeSpaceRatio).Saturate();
							diskSpaceAvailable = (byte)(diskFreeSpaceNormalized * 255.0);
						}
						catch { }

						uint networkTx = 0, networkRx = 0;
						try {
							ulong servicebusTx = 0, servicebusRx = 0;
							// Traffic from both buses is added together, and a missing bus counts
							// as zero.
							var mqMetrics = Registry.SystemFiberMQ?.GetMetrics(true) ?? (0ul, 0ul);
							var appmqMetrics = Registry.FiberMQ?.GetMetrics(true) ?? (0ul, 0ul);
							servicebusTx = mqMetrics.Item1 + appmqMetrics.Item1;
							servicebusRx = mqMetrics.Item2 + appmqMetrics.Item2;

							// Byte totals are converted to KiB, with truncating division.
							networkTx = (uint)(servicebusTx / 1024uL);
							networkRx = (uint)(servicebusRx / 1024uL);
						}
						catch { }


						List<AppHealthCheckReportEntry>? healthReports = null;
						try {
							// On toggle ticks, or when running under the reactor debugger, the
							// last cached reports are sent without running the checks.
							if (__pingTimerTick || Registry.IsRunningInReactorDebugger) healthReports = _cached_appHealthCheckReports;
							else if (serviceInfo.HealthCheckService is not null) {
								const int HC_MAX_SECONDS = 2;
								try {
									// A check that timed out on an earlier tick is still running,
									// so no new one is started; after 60 seconds it is abandoned
									// so a later tick can start a fresh one.
									if (_ping_OngoingHealthReportTask is not null && !_ping_OngoingHealthReportTask.IsCompleted) {
										if ((TimespanEx.GetTimeStamp() - _ping_OngoingHealthReportTaskStartTimestamp).SecondsI > 60) _ping_OngoingHealthReportTask = null;
									}
									else {
										HealthReport? healthReport = null;
										if (_ping_OngoingHealthReportTask is not null) {
											// The finished task is taken out of the shared field
											// before its report is read.
											var task = System.Threading.Interlocked.Exchange(ref _ping_OngoingHealthReportTask, null);
											healthReport = await task;
										}
										else {
											var healthService = serviceInfo.HealthCheckService;
											Task<HealthReport> healthCheckTask = healthService.CheckHealthAsync();
											// A null result is treated as a timeout: the task is
											// kept together with its start time so that a later
											// tick can collect its report.
											healthReport = await healthCheckTask.TimeoutAfter(TimespanEx.FromSeconds(HC_MAX_SECONDS), null);
											if (healthReport is null) {
												_ping_OngoingHealthReportTask = healthCheckTask;
												_ping_OngoingHealthReportTaskStartTimestamp = TimespanEx.GetTimeStamp();
											}
										}

										if (healthReport is not null && healthReport.Entries.Count > 0) {
											healthReports ??= new();
											foreach ((var name, var report) in healthReport.Entries) {
												// Maps status to a number: Healthy gives 1.0,
												// Degraded gives 0.5, and anything else gives 0.0.
												healthReports.Add(new() {
													Name = name,
													Description = report.Description,
													Health = report.Status switch {
														HealthStatus.Degraded => 0.5f,
														HealthStatus.Healthy => 1.0f,
														_ => 0.0f
													},
													Tags = report.Tags?.ToHashSetOrNull(),
													Duration = report.Duration,
													Exception = report.Exception?.ToJSON(false, false, true, false),
													Data = ((report.Data is null || report.Data.Count == 0) ? null : report.Data.ToJSON(false, false, true, false)),
												});
											}
										}
									}
								}
								catch { }
								finally {
									// The cache takes whatever was built, including null when no
									// report was obtained, and the next toggle tick sends that
									// value.
									_cached_appHealthCheckReports = healthReports;
								}
							}
						}
						catch { }

						// Values carried from failed sends are merged into this ping: CPU and
						// memory keep the peak, and counters are added. Interlocked.Exchange reads
						// and zeroes each shared counter in one step, so requests counted while
						// the message is being built go into the next ping.
						Lighthouse.FiberMessages.ServicePing.Request request = new() {
							DeploymentId = DeploymentId,
							DeploymentVersion = DeploymentVersion,
							Timestamp = DateTime.UtcNow,
							Flags = 0,
							Health = 255,
							CPU_Usage = Math.Max(accMetrics_CPU_Usage, cpuUsage),
							MemoryUsed_MB = Math.Max(accMetrics_Memory_Used_MB, serviceMemoryUsed_MB),
							Disk_Free = diskSpaceAvailable,
							Disk_Usage = 0,
							HostMachine_CPU_Usage = 0,
							HostMachine_MemoryUsed_MB = hostMachineMemoryUsed_MB,
							HostMachine_TotalPhysicalMemory_MB = totalPhysicalMem_MB,
							RequestCount = accMetrics_RequestCount + Interlocked.Exchange(ref Metrics_RequestCounter, 0u).Clamp(0u, uint.MaxValue),
							RequestDuration = Metrics_RequestDuration.GetPercentiles1().GetValueOrDefault(),
							ResponseStatusCodes_000 = accMetrics_ResponseStatusCodes_000 + Interlocked.Exchange(ref Metrics_ResponseStatusCodes_000, 0u).Clamp(0u, uint.MaxValue),
							ResponseStatusCodes_2xx = accMetrics_ResponseStatusCodes_2xx + Interlocked.Exchange(ref Metrics_ResponseStatusCodes_2xx, 0u).Clamp(0u, uint.MaxValue),
							ResponseStatusCodes_4xx = accMetrics_ResponseStatusCodes_4xx + Interlocked.Exchange(ref Metrics_ResponseStatusCodes_4xx, 0u).Clamp(0u, uint.MaxValue),
							ResponseStatusCodes_5xx = accMetrics_ResponseStatusCodes_5xx + Interlocked.Exchange(ref Metrics_ResponseStatusCodes_5xx, 0u).Clamp(0u, uint.MaxValue),
							DBQueryDuration = Metrics_DBQueryDuration.GetPercentiles1().GetValueOrDefault(),
							NetworkTx = accMetrics_NetworkTx + networkTx,
							NetworkRx = accMetrics_NetworkRx + networkRx,
							AppHealthCheckReports = healthReports,
							Modules = serviceInfo.Modules.Values.Select(m => new Lighthouse.FiberMessages.ServicePing.Request.ModuleDescriptor {
								Name = m.Name,
								Actions = m.Endpoints.Values
									.Where(a => a.HasMetricsData)
									.Select(a => new Lighthouse.FiberMessages.ServicePing.Request.ModuleDescriptor.ActionDescriptor() {
										Name = a.Name,
										RequestCount = Interlocked.Exchange(ref a.Metrics_RequestCounter, 0),
										RequestDuration = a.Metrics_RequestDuration.GetPercentiles1().GetValueOrDefault(),
										ResponseStatusCodes_000 = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_000, 0),
										ResponseStatusCodes_2xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_2xx, 0),
										ResponseStatusCodes_4xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_4xx, 0),
										ResponseStatusCodes_5xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_5xx, 0),
										DBQueryDuration = a.Metrics_DBQueryDuration.GetPercentiles1().GetValueOrDefault(),
									}).ToListOrNull(),
							}).WhereNotNull().ToListOrNull(),
						};

						string CHANNEL_EXCHANGE = Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName;
						string CHANNEL_ROUTINGKEY = fiberMQ.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary);
						float PING_INTERVAL_SECONDS = Lighthouse.Constants.PingInterval.SecondsF * 2.25f;
						bool pingSent = false;
						try {
							// Waits up to 15 seconds; if the send throws, pingSent stays false.
							pingSent = await fiberMQ.SendMessage(CHANNEL_EXCHANGE, CHANNEL_ROUTINGKEY, request, TimespanEx.Seconds_15);
						}
						catch { }

						// After a successful send, the carried values have been delivered and
						// start again from zero.
						if (pingSent) {
							accMetrics_CPU_Usage = 0;
							accMetrics_Memory_Used_MB = 0;
							accMetrics_RequestCount = 0;
							accMetrics_ResponseStatusCodes_000 = 0;
							accMetrics_ResponseStatusCodes_2xx = 0;
							accMetrics_ResponseStatusCodes_4xx = 0;
							accMetrics_ResponseStatusCodes_5xx = 0;
							accMetrics_NetworkTx = 0;
							accMetrics_NetworkRx = 0;
						}
						else {
							accMetrics_CPU_Usage = Math.Max(accMetrics_CPU_Usage, cpuUsage);
							accMetrics_Memory_Used_MB = Math.Max(accMetrics_Memory_Used_MB, serviceMemoryUsed_MB);
							// Assigned rather than added, because the request totals already
							// include the earlier carried values; for example, 10 carried plus 5
							// new gives 15 in the request, and 15 is carried forward.
							accMetrics_RequestCount = request.RequestCount;
							accMetrics_ResponseStatusCodes_000 = request.ResponseStatusCodes_000;
							accMetrics_ResponseStatusCodes_2xx = request.ResponseStatusCodes_2xx;
							accMetrics_ResponseStatusCodes_4xx = request.ResponseStatusCodes_4xx;
							accMetrics_ResponseStatusCodes_5xx = request.ResponseStatusCodes_5xx;
							// The network totals are added here, which gives the same sums that
							// were put into the request.
							accMetrics_NetworkTx += networkTx;
							accMetrics_NetworkRx += networkRx;
						}
					}
					catch { }
				}
			}
			catch { }
			finally {
				// Runs even after an exception, so a failed tick never blocks the ticks that
				// follow.
				__pingTimerHandlerRunning = false;
			}
		}
		// The call is not awaited; control returns here at the worker's first await.
		_HandlePingTimer();
		await Task.CompletedTask;
	}
}
