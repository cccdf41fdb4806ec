/*
 * Turns off Prism logging on every quantum space by setting LoggingFlags_Prism to None, then saves
 * all rows in one call.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m2_Reset_LogRequestBodies
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			await using var db = Registry.DB_Master.GetDB();

			var qSpaces = await db.QuantumSpaces.ToListAsync();
			foreach (var qSpace in qSpaces)
			{
				qSpace.LoggingFlags_Prism = API.Internal.Prism.LoggingFlags.None;
			}

			await db.SaveChangesAsync();
		}
	}
}
