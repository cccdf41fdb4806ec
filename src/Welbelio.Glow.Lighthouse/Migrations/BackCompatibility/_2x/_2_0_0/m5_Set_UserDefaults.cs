/*
 * Turns on email and push notifications for every user except the one named "root", whose settings
 * stay as they are, then saves in one call.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m5_Set_UserDefaults
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			await using var db = Registry.DB_Master.GetDB();

			var users = await db.Users.ToListAsync();
			foreach(var user in users)
			{
				if (user.Username == "root") continue;

				user.EmailNotifications = true;
				user.PushNotifications = true;
			}

			await db.SaveChangesAsync();
		}
	}
}
