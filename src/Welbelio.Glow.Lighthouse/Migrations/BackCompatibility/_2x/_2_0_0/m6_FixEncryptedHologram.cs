/*
 * Moves hologram files from a password derived from entity type, seed and auth key to
 * Registry.HologramPassword. Each top-level *.pghologram file in a qspace's hologram directory is
 * first opened with the current password and skipped if that works. Files that open only with the
 * derived password are rewritten in place. Errors on a single file are swallowed, and any other
 * failure goes to DebugEx.Assert instead of being thrown, so Migrator still records this version.
 */
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.Migrations.BackCompatibility._2x._2_0_0
{
	internal static class m6_FixEncryptedHologram
	{


		public static async Task Migrate(Migrator.MigrationContext context)
		{
			try
			{
				await using var db = Registry.DB_Master.GetDB();

				var correctPassword = Registry.HologramPassword;
				var oldPassword = API.Internal.Helpers.HologramHelpers.GeneratePassword(Registry.EntityType, Registry.EntitySeed, Registry.Configs.EntityAuthKey);

				var qSpaces = await db.QuantumSpaces.Select(s => s.Id).ToListAsync();
				if (qSpaces == null || qSpaces.Count == 0) return;

				_ = EnvironmentEx.PathCombineSafe([Registry.Configs.DataPath, "qSpaces"]);

				foreach (var qSpace in qSpaces)
				{
					var directory = Registry.GetDirectory_Holograms(qSpace);

					if (!Directory.Exists(directory)) continue; // Directory does not exist - cannot proceed

					var hologramFiles = Directory.GetFiles(directory, "*.pghologram", SearchOption.TopDirectoryOnly);

					foreach (var holoPath in hologramFiles)
					{
						try
						{
							SDK.Hologram? holoTestCorrectPassword = null;
							try
							{
								holoTestCorrectPassword = await SDK.HologramDescriptors.HologramTools.DeserializeAsync(holoPath, correctPassword, null, null, false);

							}
							catch { }

							if (holoTestCorrectPassword != null) continue;

							SDK.Hologram? holoTestOldPassword = null;
							try
							{
								holoTestOldPassword = await SDK.HologramDescriptors.HologramTools.DeserializeAsync(holoPath, oldPassword, null, null, false);

							}
							catch { }

							// A file that opens with neither password is left as it is.
							if (holoTestOldPassword != null)
							{
								var serialized = SDK.HologramDescriptors.HologramTools.Serialize(holoTestOldPassword, true, correctPassword);
								await File.WriteAllBytesAsync(holoPath, serialized);
							}

							holoTestOldPassword = null;
							holoTestCorrectPassword = null;
						}
						catch { }
					}
				}
			}
			catch (Exception e)
			{
				DebugEx.Assert(e);
			}
		}
	}
}
