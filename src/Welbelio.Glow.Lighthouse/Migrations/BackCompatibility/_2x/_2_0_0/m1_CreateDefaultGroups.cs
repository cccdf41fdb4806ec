/*
 * Backfills SdkType on entities still Unspecified by mapping their Type string, then saves. For
 * each quantum space it gets or creates the "*" service group, sets its description and replaces
 * its members with every Firefly entity in the database; the query is not filtered by qspace.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m1_CreateDefaultGroups
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			await using var db = Registry.DB_Master.GetDB();

			var entities = await db.Entities.ToListAsync();
			foreach (var entity in entities)
			{
				// Entities that already have an SdkType are left unchanged, so a rerun does not
				// overwrite them.
				if (entity.SdkType != SDK.EntityTypes.Unspecified) continue;

				var entityRef = entity;
				entityRef.SdkType = entity.Type switch
				{
					"Firefly" => SDK.EntityTypes.Firefly,
					"Prism" => SDK.EntityTypes.Prism,
					"Lighthouse" => SDK.EntityTypes.Lighthouse,
					"Kaleidoscope" => SDK.EntityTypes.Kaleidoscope,
					_ => SDK.EntityTypes.Unspecified,
				};
			}

			// The save has to come first, because the Firefly query below filters on SdkType in
			// the database, not on the tracked objects.
			_ = await db.SaveChangesAsync();

			var qSpaces = await db.QuantumSpaces.Select(s => new { s.Id, Name = s.NameProper }).ToListAsync();

			foreach (var qSpace in qSpaces)
			{
				var group = await Helpers.GetOrCreateServiceGroup(db, qSpace.Id, "*");
				// Throwing aborts the migration, so Migrator does not advance the stored version
				// and the migration runs again next start.
				if (group == null) throw new Exception($"Could not create default service group for qspace '{qSpace.Name}'");

				group.Description = "Default service group. New services/entities will be automatically added to this service group. (unless specified otherwise)";

				// Existing members are dropped, so each group ends up holding exactly the current
				// set of Firefly entities.
				if (group.Entities == null)
				{
					group.Entities = new HashSet<Entity>();
				}
				else
				{
					group.Entities.Clear();
				}

				var newServices = await db.Entities.Where(e => e.SdkType == SDK.EntityTypes.Firefly).ToListAsync();
				group.Entities.AddFromSource(newServices);

				// Writes the changes to this qspace's default group.
				_ = await db.SaveChangesAsync();
			}
		}
	}
}
