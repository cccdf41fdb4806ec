/*
 * Rolls the metrics samples gathered during the last period into stored history and raises
 * incidents from the result. For each quantum space it turns the log counters into a HUD sample.
 * For each enabled service it takes the pending samples, computes percentiles and sums, pushes a
 * record onto the service's MetricsLog, and does the same for each module's endpoints. The service
 * figures also feed space-wide totals, which are merged with the space's own pending samples into
 * one record on the space's MetricsLog. A busy flag stops overlapping runs, and a final step
 * checks free space on the data-path drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;

using static Welbelio.Glow.Lighthouse.Registry;

namespace Welbelio.Glow.Lighthouse
{
	public static partial class Program
	{
		/// <summary>
		/// Runs as async void, so the caller can neither await it nor see its failures. Every
		/// exception is therefore caught below, and the busy flag is cleared in finally so the next
		/// call can run.
		/// </summary>
		private static async void qSpaceMetricsSnapshotHandler()
		{
			// The check and the set happen under one lock, so two overlapping calls cannot both
			// start; the second returns at once. A flag is used instead of holding the lock
			// because the run awaits incident reports, and a lock cannot be held across an await.
			lock (qSpaceMetricsSnapshotHandlerLocker)
				if (qSpaceMetricsSnapshotHandlerBusy)
					return;
				else
					qSpaceMetricsSnapshotHandlerBusy = true;
			// Any error in the run is swallowed by the catch at the end, so a failure partway
			// leaves the remaining spaces unprocessed until the next call.
			try
			{
				// These calculators are created once per run, before the space loop, so they
				// gather samples from every space and service processed in this run.
				MetricsPercentileCalculator<float> healthCalculator = new(false);
				MetricsPercentileCalculator<float> cpuCalculator = new(false);
				MetricsPercentileCalculator<float> memoryUsageCalculator = new(false);
				MetricsPercentileCalculator<uint> memoryUsedCalculator = new(false);
				MetricsPercentileCalculator<float> diskFreeCalculator = new(false);
				MetricsPercentileCalculator<float> diskUsageCalculator = new(false);
				MetricsPercentileCalculator<uint> serviceRequestDurationCalculator = new(false);
				MetricsPercentileCalculator<uint> endpointRequestDurationCalculator = new(false);
				MetricsPercentileCalculator<uint> endpointDbDurationCalculator = new(false);
				MetricsPercentileCalculator<uint> dbQueryDurationCalculator = new(false);

				// The window for unhealthy-service incidents is fixed at 300 seconds.
				int sampleWindowSeconds = 300;
				// Converts the window into a count of sampling intervals, with a floor of five. A
				// 30-second interval gives 300 / 30 = 10 checks and a 60-second interval gives 5.
				// A 120-second interval gives 2 by integer division, which the floor raises to 5.
				int unhealthyCheckThreshold = Math.Max(5, sampleWindowSeconds / Registry.MetricsSamplingInterval.SecondsI);

				foreach (var (quantumSpaceId, quantumSpace) in QuantumSpaces)
				{
					// Becomes false once any enabled service lacks its expected samples, and that
					// forces the space's health P0 to zero.
					bool allServicesHealthy = true;

					// These per-space calculators and totals are filled from every enabled service
					// and from the space-level samples. They feed the single space record pushed
					// at the end of the loop body.
					MetricsPercentileCalculator<float> serviceHealthCalculator = new(false);
					MetricsPercentileCalculator<float> serviceCpuCalculator = new(false);
					MetricsPercentileCalculator<float> serviceMemoryUsageCalculator = new(false);
					MetricsPercentileCalculator<uint> serviceMemoryUsedCalculator = new(false);
					MetricsPercentileCalculator<float> serviceDiskFreeCalculator = new(false);
					MetricsPercentileCalculator<float> serviceDiskUsageCalculator = new(false);
					ulong requestCountTotal = 0;
					ulong incomingRequestCountTotal = 0;
					ulong blockedRequestCountTotal = 0;
					MetricsPercentileCalculator<uint> serviceRequestDurationTotalCalculator = new(false);
					ulong responseCodes000Total = 0;
					ulong responseCodes2xxTotal = 0;
					ulong responseCodes4xxTotal = 0;
					ulong responseCodes5xxTotal = 0;
					MetricsPercentileCalculator<uint> serviceDbDurationCalculator = new(false);
					ulong networkTxTotal = 0;
					ulong networkRxTotal = 0;
					ulong connectedClientsTotal = 0;
					ulong connectedPushHubClientsTotal = 0;
					// Union of the entity types seen across the enabled services; while it stays
					// zero, no space record is written.
					EntityTypes entityTypesSeen = 0;
					// One timestamp is shared by the HUD sample and by every service, endpoint,
					// module and space record of this space, so they line up in time.
					DateTime snapshotTimestamp = DateTime.UtcNow;
					bool anyServiceEnabled = false;

					// In this space no unhealthy-service incidents are raised, and its service
					// list is extended with the active services below.
					bool isReactorDefaultSpace = IsRunningInReactor && string.Equals(quantumSpace.Name, "default", StringComparison.OrdinalIgnoreCase);

					// Interlocked.Exchange reads each log counter and resets it to zero in one
					// atomic step. An increment made by another thread therefore lands either in
					// this sample or in the next one, and is never lost.
					QuantumSpaceInfo.HUDSampleInfo hudSample = new QuantumSpaceInfo.HUDSampleInfo
					{
						Timestamp = snapshotTimestamp,
						Log_Info = Interlocked.Exchange(ref quantumSpace.HudSample_Info, 0),
						Log_Warnings = Interlocked.Exchange(ref quantumSpace.HudSample_Warnings, 0),
						Log_Errors = Interlocked.Exchange(ref quantumSpace.HudSample_Errors, 0)
					};

					// The HUD sample is added even when the space is disabled, because the enabled
					// check only happens per service.
					quantumSpace.HUDSamples.Add(hudSample);

					Dictionary<string, QuantumSpaceInfo.ServiceInfo> spaceServices = quantumSpace.Services;

					// Active services are added as enabled with no descriptor, so their flags fall
					// back to default. A service the space already lists keeps its own entry (its
					// key is lower case there, so it would otherwise be counted twice).
					if (isReactorDefaultSpace)
						spaceServices = Registry.EntityManager.GetActiveServices(quantumSpace.Id)
							.Where(a => !spaceServices.ContainsKey(a))
							.Select(a =>
							{
								return new KeyValuePair<string, QuantumSpaceInfo.ServiceInfo>(
									a,
									new QuantumSpaceInfo.ServiceInfo
									{
										Name = a,
										IsEnabled = true
									});
							})
							.Concat(spaceServices)
							.ToDictionaryEx();


					// Each service is taken through the same steps: take its pending samples,
					// judge its health, push its record, then process its modules' endpoints.
					foreach (var (serviceName, serviceInfo) in spaceServices)
					{
						var serviceMetricsLog = quantumSpace.ServiceMetricsLog;

						// A service without a descriptor gets default flags, so both the
						// encrypted-metrics rule and the maintenance-schedule rule below read as
						// unset.
						HologramServiceDescriptor.eFlags eFlags = serviceInfo.Descriptor?.Flags ?? default;
						bool descFlag_hasMaintenanceSchedule = eFlags.HasFlag(HologramServiceDescriptor.eFlags.HasMaintenanceSchedule);

						// The lock-free lookup handles the common case. Only a missing entry takes
						// the lock, and the lookup is repeated inside it so two threads cannot
						// each create and store their own ServiceMetricsInfo.
						QuantumSpaceInfo.ServiceMetricsInfo? serviceMetrics = serviceMetricsLog.TryGetOrDefault(serviceName);
						if (serviceMetrics == null)
							lock (serviceMetricsLog)
								if (!serviceMetricsLog.TryGetValue(serviceName, out serviceMetrics))
									serviceMetricsLog[serviceName] = serviceMetrics = new QuantumSpaceInfo.ServiceMetricsInfo();

						// The rented sample list belongs to this loop iteration. The using
						// declaration disposes the tracker when the iteration ends, including
						// through the continue for disabled services.
						using var accumulatedSamplesTracker = serviceMetrics.AccumulatedPeriodSamples.RentAndClear(out var tmpInstance);

						// hasSamples records whether real samples arrived before the zero-valued
						// substitute replaces an empty list; it later decides whether the space
						// record is written.
						bool hasSamples = tmpInstance.Count > 0;
						if (!hasSamples)
							tmpInstance = nonSample; // metrics should not be NULL, ever. fake a sample with 0 values

						// A disabled space or service adds nothing this period. No record is
						// pushed, nothing is counted in the space totals, and it cannot make
						// allServicesHealthy false.
						if (!quantumSpace.IsEnabled || !serviceInfo.IsEnabled)
						{
							// Starting from -100 means that after re-enabling, a run of unhealthy
							// samples must first climb back to zero. With a threshold of 10, the
							// incident fires on the 110th consecutive unhealthy sample; any
							// healthy sample resets the count to 0 instead.
							serviceMetrics.ConsecutiveUnhealthySamples = -100;
							continue;
						}

						// Entity Types seen accross checks in this sample period
						EntityTypes entityTypes = 0;
						foreach (var log in tmpInstance)
							entityTypes |= log.EntityType;


						// the service is only healthy when the expected entity samples were reported
						bool logExists = true;
						// With HasEncryptedMetrics, only an IsEncrypted sample is required.
						// Otherwise an Endpoint sample is required, plus an IsEncrypted one unless
						// the service has a maintenance schedule. A service that reported only
						// Endpoint samples and has no schedule flag is therefore treated as
						// missing its log.
						if (eFlags.HasFlag(HologramServiceDescriptor.eFlags.HasEncryptedMetrics))
							logExists = entityTypes.HasFlag(EntityTypes.IsEncrypted);
						else
							logExists = (descFlag_hasMaintenanceSchedule || entityTypes.HasFlag(EntityTypes.IsEncrypted)) && entityTypes.HasFlag(EntityTypes.Endpoint);
						// One service without its expected samples is enough to mark the whole
						// space unhealthy.
						allServicesHealthy &= logExists;

						// General Quantum Space
						healthCalculator.AddSamples(tmpInstance.Select(a => a.Health).Where(a => a >= 0));
						cpuCalculator.AddSamples(tmpInstance.Select(a => a.CPU_Usage).Where(a => a >= 0));
						memoryUsageCalculator.AddSamples(tmpInstance.Select(a => a.Memory_Usage).Where(a => a >= 0));
						memoryUsedCalculator.AddSamples(tmpInstance.Select(a => a.Memory_Used_MB).Where(a => a > 0));
						diskFreeCalculator.AddSamples(tmpInstance.Select(a => a.Disk_Free).Where(a => a >= 0));
						diskUsageCalculator.AddSamples(tmpInstance.Select(a => a.Disk_Usage).Where(a => a >= 0));
						// Request durations come only from IsEncrypted samples, and DB query
						// durations only from Endpoint samples.
						serviceRequestDurationCalculator.AddSamples(tmpInstance.Where(a => a.EntityType.HasFlag(EntityTypes.IsEncrypted)).Select(a => a.RequestDuration));
						endpointDbDurationCalculator.AddSamples(tmpInstance.Where(a => a.EntityType.HasFlag(EntityTypes.Endpoint)).Select(a => a.DBQueryDuration));


						// Compute percentiles

						var healthPercentiles = healthCalculator.GetPercentiles1() ?? default;
						var cpuPercentiles = cpuCalculator.GetPercentiles1() ?? default;
						var memoryUsagePercentiles = memoryUsageCalculator.GetPercentiles1() ?? default;
						var memoryUsedPercentiles = memoryUsedCalculator.GetPercentiles1() ?? default;
						var diskFreePercentiles = diskFreeCalculator.GetPercentiles1() ?? default;
						var diskUsagePercentiles = diskUsageCalculator.GetPercentiles1() ?? default;
						// The duration percentiles ignore zero values, and a null result from a
						// calculator becomes a default percentile set.
						var requestDurationPercentiles = serviceRequestDurationCalculator.GetPercentiles1(a => a > 0) ?? default;
						var dbQueryDurationPercentiles = endpointDbDurationCalculator.GetPercentiles1(a => a > 0) ?? default;

						// if expected samples are missing, keep track in database but its health is 0
						if (!logExists)
							healthPercentiles.P0 = 0;

						// Compute Health Prepare Data

						var currentSample = serviceMetrics.MetricsLog.FrontOrDefault();

						#region General monitoring "Health Smooth" computation
						// The front of MetricsLog is still the previous period's record here,
						// because the new one is pushed only further down. Smoothing therefore
						// combines the last stored health with the new percentiles and updates
						// them by reference.
						Helpers.HealthSmoothFunc(currentSample.Health, ref healthPercentiles);
						#endregion Monitoring "Health Smooth" computation

						// Counters are summed across all samples. Connected clients instead take
						// each entity's highest report and sum those: if entity A reports 3 and
						// then 5 clients and entity B reports 2, the result is 5 + 2 = 7, not 10.
						QuantumSpaceInfo.MetricsSample accumulatedData = new QuantumSpaceInfo.MetricsSample
						{
							Timestamp = snapshotTimestamp,
							Health = healthPercentiles,
							CPU_Usage = cpuPercentiles,
							Memory_Usage = memoryUsagePercentiles,
							Memory_Used_MB = memoryUsedPercentiles,
							Disk_Free = diskFreePercentiles,
							Disk_Usage = diskUsagePercentiles,
							RequestCount = tmpInstance.SumEx(a => a.RequestCount),
							IncomingRequestCount = tmpInstance.SumEx(a => a.IncomingRequestCount),
							BlockedRequestCount = tmpInstance.SumEx(a => a.BlockedRequestCount),
							RequestDuration = requestDurationPercentiles,
							ResponseStatusCodes_000 = tmpInstance.SumEx(a => a.ResponseStatusCodes_000),
							ResponseStatusCodes_2xx = tmpInstance.SumEx(a => a.ResponseStatusCodes_2xx),
							ResponseStatusCodes_4xx = tmpInstance.SumEx(a => a.ResponseStatusCodes_4xx),
							ResponseStatusCodes_5xx = tmpInstance.SumEx(a => a.ResponseStatusCodes_5xx),
							DBQueryDuration = dbQueryDurationPercentiles,
							NetworkTx = tmpInstance.SumEx(a => a.NetworkTx),
							NetworkRx = tmpInstance.SumEx(a => a.NetworkRx),
							ConnectedClients = tmpInstance.GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.ConnectedClients), 0u),
							ConnectedPushHubClients = tmpInstance.GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.ConnectedPushHubClients), 0u),
							EntityTypes = entityTypes
						};

						// The new record is pushed only after smoothing has read the old front, so
						// the next run smooths against this record.
						serviceMetrics.MetricsLog.PushFront(accumulatedData);

						// accumulate quantum space wide statistics
						serviceHealthCalculator.AddSamples(tmpInstance.Select(a => a.Health).Where(a => a >= 0));
						// The space-wide percentiles reuse the raw samples, while the space totals
						// add the counters already summed in the service record.
						serviceCpuCalculator.AddSamples(tmpInstance.Select(a => a.CPU_Usage).Where(a => a >= 0));
						serviceMemoryUsageCalculator.AddSamples(tmpInstance.Select(a => a.Memory_Usage).Where(a => a >= 0));
						serviceMemoryUsedCalculator.AddSamples(tmpInstance.Select(a => a.Memory_Used_MB).Where(a => a > 0));
						serviceDiskFreeCalculator.AddSamples(tmpInstance.Select(a => a.Disk_Free).Where(a => a >= 0));
						serviceDiskUsageCalculator.AddSamples(tmpInstance.Select(a => a.Disk_Usage).Where(a => a >= 0));
						requestCountTotal += accumulatedData.RequestCount;
						incomingRequestCountTotal += accumulatedData.IncomingRequestCount;
						blockedRequestCountTotal += accumulatedData.BlockedRequestCount;
						serviceRequestDurationTotalCalculator.AddSamples(tmpInstance.Where(a => a.EntityType.HasFlag(EntityTypes.IsEncrypted)).Select(a => a.RequestDuration));
						responseCodes000Total += accumulatedData.ResponseStatusCodes_000;
						responseCodes2xxTotal += accumulatedData.ResponseStatusCodes_2xx;
						responseCodes4xxTotal += accumulatedData.ResponseStatusCodes_4xx;
						responseCodes5xxTotal += accumulatedData.ResponseStatusCodes_5xx;
						serviceDbDurationCalculator.AddSamples(tmpInstance.Where(a => a.EntityType.HasFlag(EntityTypes.Endpoint)).Select(a => a.DBQueryDuration));
						networkTxTotal += accumulatedData.NetworkTx;
						networkRxTotal += accumulatedData.NetworkRx;
						connectedClientsTotal += accumulatedData.ConnectedClients;
						connectedPushHubClientsTotal += accumulatedData.ConnectedPushHubClients;
						entityTypesSeen |= entityTypes;


						/* Unhealthy service check + Incident for webUI (when N consecutive unhealthy samples have passed) */
						if (accumulatedData.Health.P0 <= 0.0001f)
							serviceMetrics.ConsecutiveUnhealthySamples += 1;
						else
							serviceMetrics.ConsecutiveUnhealthySamples = 0;

						// Health counts as unhealthy when the smoothed P0 is at or below 0.0001.
						// The count is compared for equality, so only one incident is reported per
						// unhealthy streak: later unhealthy samples push the count past the
						// threshold and nothing more is reported until a healthy sample resets it.
						if (serviceMetrics.ConsecutiveUnhealthySamples == unhealthyCheckThreshold && !isReactorDefaultSpace)
							await Helpers.ReportIncident(
								 Welbelio.Glow.SDK.IncidentTypes.CRITICAL | Welbelio.Glow.SDK.IncidentTypes.USER_IMPACT,
								quantumSpace,
								$"[{serviceInfo.Name}] Unhealthy service detected!",
								$"Service '{serviceInfo.Name}' has been unhealthy for {unhealthyCheckThreshold} consecutive checks (~{sampleWindowSeconds}sec).",
								"Lighthouse.HealthChecks:UnhealthyService",
								TargetService: serviceInfo.Name
							);


						// Any new services need to be reflected on quantumspace wide statistics when they exist
						anyServiceEnabled |= hasSamples;

						/* Check Service Module info */
						foreach (var (moduleName, moduleInfo) in serviceMetrics.Modules)
						{
							// Modules with no endpoints get no record this period.
							if (moduleInfo.Endpoints.Count > 0)
							{

								// Module-wide record. The endpoint loop sums request and status
								// counts into it, and its durations are set after that loop.
								QuantumSpaceInfo.EndpointMetricsSample endpointAccumulatedData = new()
								{
									Timestamp = snapshotTimestamp
								};

								// Aggregate Endpoint Action info
								foreach (var (endpointName, endpointInfo) in moduleInfo.Endpoints)
								{
									// Each endpoint's pending samples are rented the same way as
									// the service's. An empty list is replaced with a zero-valued
									// substitute, so each endpoint still gets a record.
									using var _job = endpointInfo.AccumulatedPeriodSamples.RentAndClear(out var sample);

									if (!(sample.Count > 0))
										sample = nonActionSample; // metrics should not be NULL, ever. fake a sample with 0 values

									// Durations go both to the calculators read for this
									// endpoint's record and to the two read for the module record
									// after the loop.
									serviceRequestDurationCalculator.AddSamples(sample.Where(a => a.EntityType.HasFlag(EntityTypes.IsEncrypted)).Select(a => a.RequestDuration));
									endpointRequestDurationCalculator.AddSamples(sample.Where(a => a.EntityType.HasFlag(EntityTypes.IsEncrypted)).Select(a => a.RequestDuration));
									endpointDbDurationCalculator.AddSamples(sample.Where(a => a.EntityType.HasFlag(EntityTypes.Endpoint)).Select(a => a.DBQueryDuration));
									dbQueryDurationCalculator.AddSamples(sample.Where(a => a.EntityType.HasFlag(EntityTypes.Endpoint)).Select(a => a.DBQueryDuration));

									var durationPercentiles = serviceRequestDurationCalculator.GetPercentiles1(a => a > 0) ?? default;
									var dbDurationPercentiles = endpointDbDurationCalculator.GetPercentiles1(a => a > 0) ?? default;

									QuantumSpaceInfo.EndpointMetricsSample endpointRecord = new()
									{
										Timestamp = snapshotTimestamp,
										RequestCount = sample.SumEx(a => a.RequestCount),
										IncomingRequestCount = sample.SumEx(a => a.IncomingRequestCount),
										RequestDuration = durationPercentiles,
										ResponseStatusCodes_000 = sample.SumEx(a => a.ResponseStatusCodes_000),
										ResponseStatusCodes_2xx = sample.SumEx(a => a.ResponseStatusCodes_2xx),
										ResponseStatusCodes_4xx = sample.SumEx(a => a.ResponseStatusCodes_4xx),
										ResponseStatusCodes_5xx = sample.SumEx(a => a.ResponseStatusCodes_5xx),
										DBQueryDuration = dbDurationPercentiles
									};

									// The endpoint record goes to the front of the endpoint's log,
									// in the same order as the service and space logs.
									endpointInfo.MetricsLog.PushFront(endpointRecord);

									// and serviceModule wide counters
									endpointAccumulatedData.RequestCount += endpointRecord.RequestCount;
									// Blocked request counts and network traffic are not carried
									// into the module record; only request and status counts are
									// summed.
									endpointAccumulatedData.IncomingRequestCount += endpointRecord.IncomingRequestCount;
									endpointAccumulatedData.ResponseStatusCodes_000 += endpointRecord.ResponseStatusCodes_000;
									endpointAccumulatedData.ResponseStatusCodes_2xx += endpointRecord.ResponseStatusCodes_2xx;
									endpointAccumulatedData.ResponseStatusCodes_4xx += endpointRecord.ResponseStatusCodes_4xx;
									endpointAccumulatedData.ResponseStatusCodes_5xx += endpointRecord.ResponseStatusCodes_5xx;
								}

								// and module wide stats
								endpointAccumulatedData.RequestDuration = endpointRequestDurationCalculator.GetPercentiles1(a => a > 0) ?? default;
								// Module durations are read from these calculators after every
								// endpoint of the module has been added.
								endpointAccumulatedData.DBQueryDuration = dbQueryDurationCalculator.GetPercentiles1(a => a > 0) ?? default;

								moduleInfo.MetricsLog.PushFront(endpointAccumulatedData);
							}
						}
					}


					// quantum space wide samples
					using (var msgr = quantumSpace.AccumulatedPeriodSamples.RentAndClear(out var msg))
					{
						// Space-level samples are rented the same way, and the substitute keeps
						// the sums below defined when none arrived.
						if (!(msg.Count > 0))
							msg = nonSample;

						requestCountTotal += msg.SumEx(a => a.RequestCount);
						// Request count sums every space-level sample. Incoming, blocked and
						// client counts take each Prism's maximum instead.
						incomingRequestCountTotal += msg.Where(a => a.EntityType == EntityTypes.Prism).GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.IncomingRequestCount));
						blockedRequestCountTotal += msg.Where(a => a.EntityType == EntityTypes.Prism).GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.BlockedRequestCount));
						// Space-level request and DB durations join the same space calculators
						// that the service samples fed.
						serviceRequestDurationTotalCalculator.AddSamples(msg.Where(a => a.EntityType.HasFlag(EntityTypes.IsEncrypted)).Select(a => a.RequestDuration));
						responseCodes000Total += msg.SumEx(a => a.ResponseStatusCodes_000);
						responseCodes2xxTotal += msg.SumEx(a => a.ResponseStatusCodes_2xx);
						responseCodes4xxTotal += msg.SumEx(a => a.ResponseStatusCodes_4xx);
						responseCodes5xxTotal += msg.SumEx(a => a.ResponseStatusCodes_5xx);
						serviceDbDurationCalculator.AddSamples(msg.Where(a => a.EntityType.HasFlag(EntityTypes.Endpoint)).Select(a => a.DBQueryDuration));
						networkTxTotal += msg.SumEx(a => a.NetworkTx);
						networkRxTotal += msg.SumEx(a => a.NetworkRx);
						connectedClientsTotal += msg.Where(a => a.EntityType == EntityTypes.Prism).GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.ConnectedClients), 0u);
						connectedPushHubClientsTotal += msg.Where(a => a.EntityType == EntityTypes.Prism).GroupBy(a => a.EntityId).SumEx(g => g.Max(a => a.ConnectedPushHubClients), 0u);
					}


					// The space record is written only when some entity type was seen and at least
					// one enabled service had real samples. Otherwise the totals gathered above,
					// including the space-level ones, are discarded for this period.
					if (entityTypesSeen != 0 && anyServiceEnabled)
					{
						var quantumSpace_healthPercentiles = serviceHealthCalculator.GetPercentiles1() ?? default;
						// Space health comes from the enabled services' health samples. P0 is
						// forced to zero when any service lacked its expected logs, the same rule
						// used for each service.
						if (!allServicesHealthy)
							quantumSpace_healthPercentiles.P0 = 0;

						#region Monitoring "Health Smooth"
						// Smoothing reads the space's previous front record, so it has to happen
						// before the push below.
						Helpers.HealthSmoothFunc(quantumSpace.MetricsLog.FrontOrDefault().Health, ref quantumSpace_healthPercentiles);
						#endregion Monitoring "Health Smooth"

						QuantumSpaceInfo.MetricsSample quantumSpace_accumulatedData = new QuantumSpaceInfo.MetricsSample
						{
							Timestamp = snapshotTimestamp,
							Health = quantumSpace_healthPercentiles,
							CPU_Usage = serviceCpuCalculator.GetPercentiles1() ?? default,
							Memory_Usage = serviceMemoryUsageCalculator.GetPercentiles1() ?? default,
							Memory_Used_MB = serviceMemoryUsedCalculator.GetPercentiles1() ?? default,
							Disk_Free = serviceDiskFreeCalculator.GetPercentiles1() ?? default,
							Disk_Usage = serviceDiskUsageCalculator.GetPercentiles1() ?? default,
							RequestCount = requestCountTotal,
							IncomingRequestCount = incomingRequestCountTotal,
							BlockedRequestCount = blockedRequestCountTotal,
							RequestDuration = serviceRequestDurationTotalCalculator.GetPercentiles1() ?? default,
							ResponseStatusCodes_000 = responseCodes000Total,
							ResponseStatusCodes_2xx = responseCodes2xxTotal,
							ResponseStatusCodes_4xx = responseCodes4xxTotal,
							ResponseStatusCodes_5xx = responseCodes5xxTotal,
							DBQueryDuration = serviceDbDurationCalculator.GetPercentiles1() ?? default,
							NetworkTx = networkTxTotal,
							NetworkRx = networkRxTotal,
							ConnectedClients = connectedClientsTotal,
							ConnectedPushHubClients = connectedPushHubClientsTotal,
							EntityTypes = entityTypesSeen
						};

						quantumSpace.MetricsLog.PushFront(quantumSpace_accumulatedData);
					}
				}


				// Free Space at this server Monitoring Service
				try
				{
					// Checks the drive that holds the configured data path. Errors here are caught
					// and ignored separately.
					var driveInfo = new DriveInfo(Registry.Configs.DataPath);
					// A fraction between 0 and 1; for example, 20 GB free of 500 GB gives 0.04.
					var freeSpacePercentage = ((double)driveInfo.TotalFreeSpace / driveInfo.TotalSize);

					// The flag latches after one report and is cleared only above 10%. Free space
					// drifting between 5% and 10% therefore neither reports again nor re-arms the
					// check: 4% reports, 7% stays quiet, 11% re-arms, and a later 4% reports
					// again.
					if (freeSpacePercentage < 0.05 && !__raised_DiskIncident)
					{
						__raised_DiskIncident = true;

						// The incident is server-wide, with no quantum space. Sizes are given in
						// whole megabytes through integer division by 1024 * 1024, and the
						// percentage is truncated, so 0.049 is shown as 4%.
						await Helpers.ReportIncident(
							 Welbelio.Glow.SDK.IncidentTypes.WARNING,
							null,
							$"Available disk space is less than 5%",
							$"Available disk space for Lighthouse data-path drive, is less than 5%",
							 "Lighthouse.DiskSpace",
							DataType: "json", Data: new { availableMB = driveInfo.AvailableFreeSpace / (1024 * 1024), freeMB = driveInfo.TotalFreeSpace / (1024 * 1024), totalMB = driveInfo.TotalSize / (1024 * 1024), freePercentage = ((int)(freeSpacePercentage * 100)).ToStringInvariant() + "%" }.ToJSON(false, false, true, false)
						);
					}
					else if (freeSpacePercentage > 0.1)
					{
						__raised_DiskIncident = false;
					}

				}
				catch
				{
					// one time problem, may not even raise it
				}
			}
			catch
			{
				// ignore, it will be fixed next loop execution
			}
			finally
			{
				// This runs only for a call that set the flag, because the early return sits
				// before the try.
				qSpaceMetricsSnapshotHandlerBusy = false;
			}
		}
	}
}
