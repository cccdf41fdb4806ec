/*
 * Produces a fixed sample ValidationContext and then links its parts together. Build fills two
 * Quantum Spaces and two entities. Space 1 and FF-1 show low CPU and memory with healthy readings.
 * Space 2 and FF-2 show usage near saturation, almost no free disk and zero health values. Build
 * sets Quantum Space ids but leaves service names, service back-pointers, ServiceMetricsLog and
 * entity ids unset, so Wire must run on the result before use. Wire does the same job for a
 * context read from JSON, because those fields are JSON-ignored.
 */
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation
{
    internal static class MockExtensions
	{
		/// <summary>
		/// Same as LINQ FirstOrDefault, so an empty list yields default(T).
		/// </summary>
		public static T FrontOrDefault<T>(this IList<T> source) => source.FirstOrDefault();
	}

	public static class ValidationContextBuilder
	{
		/// <summary>
		/// Mock QM/service/alert data so libs know how to validate / test alerts.
		/// </summary>
		public static ValidationContext Build()
		{
			// The nested initializer syntax adds entries to the dictionaries already created by
			// the property initializers rather than replacing them.
			var Context = new ValidationContext()
			{
				QuantumSpaces =
				{
					{ 1, new QuantumSpaceInfo{
						Id = 1,
						MetricsLog = new()
						{
							new() {
								// Only health, CPU, memory and disk are set. Timestamp stays at
								// default DateTime and all request, status, network and client
								// counters stay 0.
								Health = new MetricsPercentiles1<float>(1.0f),
								CPU_Usage = new MetricsPercentiles1<float>(0.1f),
								Memory_Usage = new MetricsPercentiles1<float>(0.20f),
								Memory_Used_MB = new MetricsPercentiles1<UInt32>(200),
								Disk_Free = new MetricsPercentiles1<float>(0.95f)
							},
							new() {
								Health = new MetricsPercentiles1<float>(1f),
								CPU_Usage = new MetricsPercentiles1<float>(0.05f),
								Memory_Usage = new MetricsPercentiles1<float>(0.17f),
								Memory_Used_MB = new MetricsPercentiles1<UInt32>(180),
								Disk_Free = new MetricsPercentiles1<float>(0.92f)
							}
						},
						Services = new()
						{
							{ "srv1", new QuantumSpaceInfo.ServiceInfo { MetricsLog =	new()
							{
								new () {
									Health = new MetricsPercentiles1<float>(1.0f),
									CPU_Usage = new MetricsPercentiles1<float>(0.05f) ,
									Memory_Usage = new MetricsPercentiles1<float>(0.20f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(200),
									Disk_Free = new MetricsPercentiles1<float>(0.9f)
								},
								new() {
									Health = new MetricsPercentiles1<float>(1f),
									CPU_Usage = new MetricsPercentiles1<float>(0.025f),
									Memory_Usage = new MetricsPercentiles1<float>(0.17f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(180),
									Disk_Free = new MetricsPercentiles1<float>(0.91f)
								}
							} } },
							{ "srv2", new QuantumSpaceInfo.ServiceInfo { MetricsLog =	new()
							{
								new() {
									Health = new MetricsPercentiles1<float>(1.0f),
									CPU_Usage = new MetricsPercentiles1<float>(0.05f) ,
									Memory_Usage = new MetricsPercentiles1<float>(0.20f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(250),
									Disk_Free = new MetricsPercentiles1<float>(0.95f)
								},
								new() {
									Health = new MetricsPercentiles1<float>(1f),
									CPU_Usage = new MetricsPercentiles1<float>(0.025f),
									Memory_Usage = new MetricsPercentiles1<float>(0.17f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(210),
									Disk_Free = new MetricsPercentiles1<float>(0.92f)
								}
							} } }
						}

					} },
					{ 2, new QuantumSpaceInfo(){ Id = 2, MetricsLog = new()
						{
							new () {
								// The initializer runs after the constructor, so P0 becomes 0
								// while the value passed in is 1.0.
								Health = new MetricsPercentiles1<float>(1.0f) { P0 = 0 },
								CPU_Usage = new MetricsPercentiles1<float>(0.97f),
								Memory_Usage = new MetricsPercentiles1<float>(0.95f),
								Memory_Used_MB = new MetricsPercentiles1<UInt32>(20500),
								Disk_Free = new MetricsPercentiles1<float>(0.01f)
							},
							new () {
								Health = new MetricsPercentiles1<float>(1.0f) { P0 = 0 },
								CPU_Usage = new MetricsPercentiles1<float>(0.95f),
								Memory_Usage = new MetricsPercentiles1<float>(0.93f),
								Memory_Used_MB = new MetricsPercentiles1<UInt32>(20000),
								Disk_Free = new MetricsPercentiles1<float>(0.011f)
							}
						},
						Services = new()
						{
							{ "srv3", new QuantumSpaceInfo.ServiceInfo { MetricsLog =	new()
							{
								new() {
									// This sample gives srv3 a health of 0, unlike the 1.0 used by
									// every srv1 and srv2 sample.
									Health = new MetricsPercentiles1<float>(0.0f),
									CPU_Usage = new MetricsPercentiles1<float>(0.97f) ,
									Memory_Usage = new MetricsPercentiles1<float>(0.95f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(20500),
									Disk_Free = new MetricsPercentiles1<float>(0.01f)
								},
								new() {
									Health = new MetricsPercentiles1<float>(1.0f) { P0 = 0 },
									CPU_Usage = new MetricsPercentiles1<float>(0.95f),
									Memory_Usage = new MetricsPercentiles1<float>(0.93f),
									Memory_Used_MB = new MetricsPercentiles1<UInt32>(20000),
									Disk_Free = new MetricsPercentiles1<float>(0.011f)
								}
							} } } }
					} }
				}
			};

			// Added after the initializer with Add, which throws if the key already exists. The
			// entity Id is left for Wire.
			Context.Entities.Add("FF-1", new EntityManager.EntityRuntimeInfo()
			{
				MetricsLog =
				[
					new () {
						Health = 1.0f,
						CPU_Usage = 0.10f,
						Memory_Usage = 0.20f,
						Memory_Used_MB = 120,
						Disk_Free = 0.90f
					},
					new () {
						Health = 1.0f,
						CPU_Usage = 0.08f,
						Memory_Usage = 0.21f,
						Memory_Used_MB = 125,
						Disk_Free = 0.91f
					}
				]
			});

			Context.Entities.Add("FF-2", new EntityManager.EntityRuntimeInfo()
			{
				MetricsLog =
				[
					new () {
						Health = 0f,
						CPU_Usage = 0.97f,
						Memory_Usage = 0.98f,
						Memory_Used_MB = 120100,
						Disk_Free = 0.01f
					},
					new () {
						Health = 0.0f,
						CPU_Usage = 0.95f,
						Memory_Usage = 0.95f,
						Memory_Used_MB = 120000,
						Disk_Free = 0.011f
					}
				]
			});

			return Context;
		}

		/// <summary>
		/// Safe to call again on the same context. ServiceMetricsLog is cleared and refilled, and
		/// every id and name is overwritten from its key. A null context or null collections are
		/// skipped.
		/// </summary>
		public static void Wire(ValidationContext ctx)
		{
			if (ctx == null) return;

			// QuantumSpaces (+ services)
			if (ctx.QuantumSpaces != null)
			{
				foreach (var (qsId, qs) in ctx.QuantumSpaces)
				{
					// For example key 2 sets qs.Id to 2, replacing any stale or deserialized
					// default value.
					qs.Id = qsId;
					// Clearing first drops entries for services no longer present in Services.
					qs.ServiceMetricsLog.Clear();

					if (qs.Services != null)
					{
						foreach (var (svcName, svc) in qs.Services)
						{
							svc.QuantumSpace = qs;
							svc.Name = svcName;
							// The indexer assignment replaces rather than throwing on a repeated
							// name. For key srv3, ServiceMetricsLog["srv3"].MetricsLog is the very
							// list holding srv3's two samples, so later additions appear in both
							// places.
							qs.ServiceMetricsLog[svcName] = new ()
							{
								MetricsLog = svc.MetricsLog
							};
						}
					}
				}
			}

			// entities
			if (ctx.Entities != null)
			{
				// Only top-level entities get their Id. Their nested QuantumSpaces are not wired
				// here.
				foreach (var (entityID, entity) in ctx.Entities)
				{
					entity.Id = entityID;
				}
			}
		}
	}
}
