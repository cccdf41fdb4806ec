/*
 * Sets GlobalRateLimit to 90000 on every quantum space, overwriting any earlier value, and saves
 * all rows in one call.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m3_SetDefault_GlobalRateLimit
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			await using var db = Registry.DB_Master.GetDB();

			var qSpaces = await db.QuantumSpaces.ToListAsync();
			foreach(var qSpace in qSpaces)
			{
				qSpace.GlobalRateLimit = 90000;
			}

			await db.SaveChangesAsync();
		}
	}
}
