/*
 * Holds the process-wide state of the Lighthouse in one static class: product and version
 * identity, entity identity, configuration objects, the four database handles and the subsystem
 * managers that other code reaches through Registry. Many fields start as null! or default and are
 * assigned elsewhere, so members that dereference them only work after that assignment. For
 * example, the path helpers need Configs, and WriteConfig needs DB_Master. Persistent settings go
 * through ReadConfig and WriteConfig, which keep each value as a string row in the master
 * database's Configurations table. Those calls turn failures into defaults or false rather than
 * exceptions, and the typed and XORed variants only convert to and from that string form.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.SubSystems.Alerts;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex;
using Welbelio.Glow.Lighthouse.SubSystems.Jobs;
using Welbelio.SPChannel;
using System.IO.Compression;
using static Welbelio.DebugEx;

namespace Welbelio.Glow.Lighthouse
{
	internal static class Registry
	{
		public const string ProductName = "Welbelio Glow Lighthouse";
		public const int ProductID = 40;

		/// <summary>
		/// Falls back to "0.0.0" when the assembly carries no informational version attribute.
		/// VersionStr is what LeftOf returns for "+", and Version parses what LeftOf returns for
		/// "-" on that, so Version must end up as a numeric dotted string or type initialisation
		/// fails.
		/// </summary>
		public readonly static string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(System.Reflection.AssemblyInformationalVersionAttribute)) as System.Reflection.AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
		public readonly static string VersionStr = AssemblyInformationalVersion.LeftOf("+");
		public readonly static Version Version = new Version(VersionStr.LeftOf("-"));
		/// <summary>
		/// The preview flag is a plain substring test on VersionStr, so any tag containing
		/// "-preview" counts.
		/// </summary>
		public readonly static bool IsPreview = VersionStr?.Contains("-preview") ?? false;

		public readonly static string EntityType = "Lighthouse";
		public readonly static Welbelio.Glow.SDK.EntityTypes EntityTypeSdk = Welbelio.Glow.SDK.EntityTypes.Lighthouse;

		public static string? GlobalSeed;
		public static string EntitySeed = null!;
		public static string GlobalId;
		public static string EntityId = NamingHelpers.GetProperEntityId(EntityType, null, null);

		public static Welbelio.Glow.API.Internal.Lighthouse.LighthouseMode LighthouseMode;
		public readonly static RuntimeConfigs RuntimeConfigs = new();

		public static Configs Configs = null!;
		public static EntityAuthKey AuthKey = null!;
		public static string HologramPassword = null!;
		public static IServiceProvider Services = null!;

		public static SelfSupervisor SelfSupervisor = null!;
		public static Database<dbMasterSchemaContext> DB_Master;
		public static Database<LoggingDatabase.dbLoggingSchemaContext> DB_Logging;
		public static Database<MetricsDatabase.dbMetricsSchemaContext> DB_Metrics;
		public static Database<AppDataDatabase.dbAppDataSchemaContext> DB_AppData;
		/// <summary>
		/// Each handle is read with ?., and a null handle compares unequal to SQLite, so this is
		/// false until all four databases are assigned.
		/// </summary>
		public static bool AreAllUsingSQLite =>
			DB_Master?.DatabaseEngine == Database.DatabaseEngines.SQLite &&
			DB_Logging?.DatabaseEngine == Database.DatabaseEngines.SQLite &&
			DB_Metrics?.DatabaseEngine == Database.DatabaseEngines.SQLite &&
			DB_AppData?.DatabaseEngine == Database.DatabaseEngines.SQLite;
		/// <summary>
		/// Unlike AreAllUsingSQLite this is a stored field, not derived here; it stays false until
		/// something assigns it.
		/// </summary>
		public static bool IsAnyUsingSQLite;

		/// <summary>
		/// ToArray takes a copy of the protocol type list once, when the class is first
		/// initialised.
		/// </summary>
		public readonly static Type[] FiberProtocol = Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types!.ToArray();

		public static Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ = null!;

		public static ErrorReporting ErrorReporting = null!;

		public static AnomalyDetection_CPU AnomalyDetection_CPU = null!;
		public static AnomalyDetection_Memory AnomalyDetection_Memory = null!;

		/// <summary>
		/// The array has 32 slots and none are filled here; GetSharedMetricsFile returns whichever
		/// slot GetRandomItem picks, so it can only hand out trackers after the slots are
		/// populated.
		/// </summary>
		public static readonly SharedStreamBucketTracker[] SharedMetricsFiles = new SharedStreamBucketTracker[32];
		public static SharedStreamBucketTracker GetSharedMetricsFile() => SharedMetricsFiles.GetRandomItem();
		public readonly static MetricsManager MetricsManager = new MetricsManager();

		public static string MetricsCacheDirectory = null!;

		public static bool WebUI_HasHTTPS;

		public const string IncidentCategory = "Lighthouse";

		public readonly static Welbelio.Glow.Lighthouse.SubSystems.Jobs.JobRunner JobRunner = new Welbelio.Glow.Lighthouse.SubSystems.Jobs.JobRunner();
		public readonly static Welbelio.Glow.Lighthouse.SubSystems.Alerts.AlertRunner AlertRunner = new Welbelio.Glow.Lighthouse.SubSystems.Alerts.AlertRunner();

		public readonly static Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache.DistributedCacheManager AppDistributedCache = new Welbelio.Glow.Lighthouse.SubSystems.App.DistributedCache.DistributedCacheManager();
		public readonly static Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex.DistributedMutexManager AppDistributedMutex = new Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex.DistributedMutexManager();
		public readonly static Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs.DistributedJobManager AppDistributedJobs = new Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs.DistributedJobManager();
		public readonly static Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM.DistributedFSMManager AppDistributedFSM = new Welbelio.Glow.Lighthouse.SubSystems.App.DistributedFSM.DistributedFSMManager();

		public static bool IsRunningInReactor = false;
		public readonly static Welbelio.Glow.Lighthouse.SPChannelServer.Server SPChannelServer = new Welbelio.Glow.Lighthouse.SPChannelServer.Server();
		public readonly static AsyncLocker QuantumSpaceLocker = new AsyncLocker();
		public readonly static DictionaryTS<long, QuantumSpaceInfo> QuantumSpaces = new DictionaryTS<long, QuantumSpaceInfo>();
		/// <summary>
		/// The string index uses a case-insensitive comparer, so keys differing only in letter case
		/// reach the same entry.
		/// </summary>
		public readonly static DictionaryTS<string, QuantumSpaceInfo> QuantumSpaces2 = new DictionaryTS<string, QuantumSpaceInfo>(StringComparer.InvariantCultureIgnoreCase);
		public readonly static EntityManager EntityManager = new EntityManager();

		public readonly static DictionaryTS<(string, string), (string, DateTime)> LetsEncrypt_challenges = new DictionaryTS<(string, string), (string, DateTime)>();

		public static string? WelbelioCloudAccountServicesPublicKey = null;

		/// <summary>
		/// Samples metrics at three times the ping interval.
		/// </summary>
		public readonly static TimespanEx MetricsSamplingInterval = Welbelio.Glow.API.Internal.Lighthouse.Constants.PingInterval * 3;




		/// <summary>
		/// A missing or unconvertible row reads as 0, and SetDefaultQuantumSpace stores 0 for null,
		/// so "no default" and 0 are the same value.
		/// </summary>
		public static Task<long> DefaultQuantumSpace =>
			ReadConfig<long>("DefaultQuantumSpace", 0);

		public static async Task<bool> SetDefaultQuantumSpace(long? value) =>
			await WriteConfig("DefaultQuantumSpace", value ?? 0).ConfigureAwait(false);




		/// <summary>
		/// Dereferences Configs, so calling any of these path helpers before Configs is assigned
		/// throws NullReferenceException.
		/// </summary>
		public static string GetQSpacesDirectory() =>
			EnvironmentEx.PathCombineSafe(Configs.DataPath, "qSpaces"); // DataPath/qSpaces

		public static string GetDirectory_QSpace(long qSpaceId) =>
			EnvironmentEx.PathCombineSafe(GetQSpacesDirectory(), qSpaceId.ToStringInvariant()); // DataPath/qSpaces/{qSpaceId}

		public static string GetDirectory_Holograms(long qSpaceId) =>
			EnvironmentEx.PathCombineSafe(GetQSpacesDirectory(), qSpaceId.ToStringInvariant(), "holograms"); // DataPath/qSpaces/{qSpaceId}/holograms

		public static string GetDirectory_HologramFile(long qSpaceId, long hologramId) =>
			EnvironmentEx.PathCombineSafe(GetDirectory_Holograms(qSpaceId), $"{hologramId}.pghologram"); // DataPath/qSpaces/{qSpaceId}/holograms/{hologramId}.pghologram

		public static string GetDirectory_DeploymentFiles(long qSpaceId) =>
			EnvironmentEx.PathCombineSafe(GetDirectory_QSpace(qSpaceId), "files"); // DataPath/qSpaces/{qSpace}/files




		/// <summary>
		/// Returns Default both when the row is absent (null) and when ConvertEx.Convert throws on
		/// the stored string. For example, a stored "abc" read as long gives Default.
		/// </summary>
		public static async Task<T> ReadConfig<T>(string key, T? Default = default)
		{
			var item = await ReadConfig(key).ConfigureAwait(false);
			try
			{
				return item == null ? Default! : ConvertEx.Convert<T>(item);
			}
			catch
			{
				return Default!;
			}
		}
		/// <summary>
		/// Yields null for three cases alike: DB_Master not yet assigned, key absent, or any
		/// exception during the query.
		/// </summary>
		public static async Task<string?> ReadConfig(string key)
		{
			try
			{
				if (DB_Master == null)
					return null;

				await using var db = DB_Master.GetDB_NoTracking();
				// Cacheable lets the second-level cache interceptor answer repeated reads of the
				// same key for up to 50 ms, so a value written just before may not be seen by a
				// read in that window.
				return await
					db
					.Configurations
					.Where(kv => kv.Key == key)
					.Select(kv => kv.Value)
					.AsNoTracking()
					.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(50))
					.FirstOrDefaultAsync();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Each overload formats the value with ToString and funnels into the string overload; a
		/// null float stores a null Value.
		/// </summary>
		public static Task<bool> WriteConfig(string key, int value) => WriteConfig(key, value.ToString());
		public static Task<bool> WriteConfig(string key, long value) => WriteConfig(key, value.ToString());
		public static Task<bool> WriteConfig(string key, bool value) => WriteConfig(key, value.ToString());
		public static Task<bool> WriteConfig(string key, float? value) => WriteConfig(key, value?.ToString());
		public static async Task<bool> WriteConfig(string key, string? value)
		{
			try
			{
				await using var db = DB_Master.GetDB();
				// FindAsync looks up by primary key, so Key is the row identity. The branch
				// updates an existing row or inserts a new one, and a single SaveChangesAsync
				// commits either case.
				var item = await db.Configurations.FindAsync(key);
				if (item != null)
				{
					item.Value = value;
				}
				else
				{
					db.Configurations.Add(new Configuration { Key = key, Value = value });
				}
				await db.SaveChangesAsync();

				return true;
			}
			catch
			{
				// Any failure, including a null DB_Master or a save error, is reported only as
				// false.
				return false;
			}
		}




		/// <summary>
		/// XOR with the same mask twice restores the original, which is how the read helpers undo
		/// the write helpers. For example, writing 5 stores (5 ^ xorI) as text, and reading parses
		/// that int and XORs it with xorI again to get 5.
		/// </summary>
		const int xorI = -916019447;
		const long xorL = -54844003916019447L;

		public static Task<bool> WriteXOREDConfig(string key, int value) => WriteConfig(key, (value ^ xorI).ToString());
		public static Task<bool> WriteXOREDConfig(string key, long value) => WriteConfig(key, (value ^ xorL).ToString());

		public static async Task<int> ReadXOREDConfigInt(string key, int Default = 0) => (await ReadConfig(key, Default)) ^ xorI;
		public static async Task<long> ReadXOREDConfigLong(string key, long Default = 0) => (await ReadConfig(key, Default)) ^ xorL;

		/// <summary>
		/// Hands a message sent to this Lighthouse itself straight to the ping bus handler, in
		/// process, instead of over Fiber (the primary Lighthouse reports its own ping this way).
		/// </summary>
		public static Task<Welbelio.Glow.SDK.Fiber.FiberMsg?> ReceiveMessage(Welbelio.Glow.SDK.Fiber.FiberMsg msg) => FiberBusses.PingBusHandlers.Bus.OnRx(null!, msg, CancellationToken.None, null!);
	}
}
