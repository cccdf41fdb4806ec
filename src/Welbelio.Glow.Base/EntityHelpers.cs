using System.IO;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base;

// Written for the servers (Firefly and Lighthouse call EntityHelpers.GetOrGenerateEntitySeed when no
// EntitySeed is configured, which nothing declared); only the member they call.
public static class EntityHelpers
{
	public const string SeedFileName = "entity.seed";

	/// <summary>
	/// The entity's seed kept in "entity.seed" under the data folder; the first start writes a new random one
	/// there, so the entity keeps its identity across restarts. An ephemeral entity gets a new seed every start
	/// and stores nothing.
	/// </summary>
	public static async Task<string> GetOrGenerateEntitySeed(string entityType, string datapath, bool isEphemeral)
	{
		if (isEphemeral || string.IsNullOrWhiteSpace(datapath))
			return newSeed(entityType);

		var path = Path.Combine(datapath, SeedFileName);
		if (File.Exists(path))
		{
			var stored = (await File.ReadAllTextAsync(path).ConfigureAwait(false)).Trim();
			if (stored.Length > 0)
				return stored;
		}

		var seed = newSeed(entityType);
		Directory.CreateDirectory(datapath);
		await File.WriteAllTextAsync(path, seed).ConfigureAwait(false);
		return seed;
	}

	static string newSeed(string entityType) => $"{entityType}-{MathTools.GenerateRandomAlphaNumericString(32)}";
}
