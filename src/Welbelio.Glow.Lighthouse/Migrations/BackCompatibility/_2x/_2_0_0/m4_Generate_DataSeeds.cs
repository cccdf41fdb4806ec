/*
 * Assigns each qspace and each service a new random data seed, loading both full tables into one
 * context and persisting everything with a single save.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Cryptography;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m4_Generate_DataSeeds
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			await using var db = Registry.DB_Master.GetDB();
			var qSpaces = await db.QuantumSpaces.ToListAsync();

			var services = await db.Services.ToListAsync();

			foreach(var qspace in qSpaces)
			{
				// 16 * 4096 = 65536 random bytes per seed. Any seed already stored on a qspace or
				// service is replaced.
				qspace.DataSeed = Welbelio.Cryptography.Tools.GenerateRandomBuffer(16 * 4096);
			}

			foreach(var service in services)
			{
				service.DataSeed = Welbelio.Cryptography.Tools.GenerateRandomBuffer(16 * 4096);
			}

			// No seed is written before this save, so a failure earlier leaves all stored seeds
			// unchanged.
			await db.SaveChangesAsync();
		}
	}
}
