/*
 * Applies one-off data migrations in list order. Each migration whose version is above the stored
 * "MigrationVersion" config runs, and that config is saved after each one succeeds. If a migration
 * throws, the loop stops and the last saved version stays in place, so the next run retries from
 * the failed step.
 */
using Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility
{
	internal static class Migrator
	{


		public sealed class MigrationContext
		{

		}


		/// <summary>
		/// Entries must stay in ascending version order, because curVersion moves forward as the
		/// loop runs and any later entry at or below it is skipped.
		/// </summary>
		private static readonly List<(long Version, Func<MigrationContext, Task> Action)> migrations = new List<(long, Func<MigrationContext, Task>)>()
		{
			 // Standalone Migrations
			 (vtl(2, 0, 0, 1), m1_CreateDefaultGroups.Migrate),
			 (vtl(2, 0, 0, 2), m2_Reset_LogRequestBodies.Migrate),
			 (vtl(2, 0, 0, 3), m3_SetDefault_GlobalRateLimit.Migrate),
			 (vtl(2, 0, 0, 4), m4_Generate_DataSeeds.Migrate),
			 (vtl(2, 0, 0, 5), m5_Set_UserDefaults.Migrate),
			 (vtl(2, 0, 0, 6), m6_FixEncryptedHologram.Migrate),
		};

		/// <summary>
		/// For example, vtl(2, 0, 0, 1) gives 2000001. Parts above 99 (below 100 for major) would
		/// overlap the next field.
		/// </summary>
		private static long vtl(int major, int minor, int patch, int migration) => major * 1000000 + minor * 10000 + patch * 100 + migration;

		public static async Task MigrateAsync()
		{
			long curVersion = await Registry.ReadConfig<long>("MigrationVersion", 0);

			var ctx = new MigrationContext();
			foreach (var m in migrations)
			{
				if (m.Version <= curVersion) continue;
				ConsoleEx.WriteLine($"Applying migration {m.Version} ...");
				await m.Action(ctx);
				ConsoleEx.WriteLine($"Migration {m.Version} applied successfully!");

				curVersion = m.Version;

				await Registry.WriteConfig("MigrationVersion", curVersion);
			}
		}
	}
}
