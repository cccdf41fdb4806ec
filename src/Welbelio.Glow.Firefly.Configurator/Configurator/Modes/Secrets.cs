/*
 * Runs the secrets mode, which fills the SecretsProvider section of the shared Configs through a
 * fixed sequence of prompts. The provider comes first; None ends the session, Azure then asks for
 * a KeyVault and AWS for a Region. After that come the prefix, the single secret name and the list
 * of secret names. Each prompt puts the current value into ReadLine history so Up recalls it. For
 * single values, blank input keeps the current value and {null} clears it.
 */
using Welbelio.Glow.API.Internal;
using System;

namespace Welbelio.Glow.Firefly.Configurator.Modes;

internal static class Secrets
{
	public static void Run(Configs configs)
	{
		// The section is created before any prompt so that every later step can write into it, so
		// a config without one gains it even if None is chosen.
		configs.SecretsProvider ??= new SecretsProviderInfo();
		Console.WriteLine();

		// Loops until the text parses as a SecretsProviders name, ignoring case, and returns the
		// canonical name. Blank input becomes an empty string, which fails to parse, so a blank
		// answer prompts again instead of keeping the current provider.
		static string PromptSecretsProvider(string prompt, SecretsProviders previousValue = SecretsProviders.None)
		{
			while (true)
			{
				ReadLine.ClearHistory();
				ReadLine.AddHistory(previousValue.ToString());
				var input = ReadLine.Read($"Provider (AWS,Azure) (current={previousValue}) : ")?.Trim('\0')?.TrimOrNull() ?? string.Empty;
				if (Enum.TryParse(input, true, out SecretsProviders provider)) return provider.ToString();

				Console.WriteLine("Invalid value. Allowed values are : " + string.Join(", ", Enum.GetValues<SecretsProviders>()));
			}
		}

		#region Provider

		// The helper returns a name, which Enum.Parse turns back into the enum value.
		configs.SecretsProvider.Provider = Enum.Parse<SecretsProviders>(PromptSecretsProvider("Provider", configs.SecretsProvider.Provider));
		// Choosing None returns before the remaining fields are asked, leaving them as they were.
		if (configs.SecretsProvider.Provider == SecretsProviders.None) return;

		if (configs.SecretsProvider.Provider == SecretsProviders.Azure)
		{
			Console.WriteLine();
			var previousKeyVault = configs.SecretsProvider.KeyVault;
			ReadLine.ClearHistory();
			if (previousKeyVault != null) ReadLine.AddHistory(previousKeyVault);
			var newKeyVault = ReadLine.Read($"KeyVault (current={previousKeyVault}) : ")?.Trim('\0')?.TrimOrNull();
			// Blank input gives null, so leaving this empty keeps the stored value.
			configs.SecretsProvider.KeyVault = newKeyVault == null ? previousKeyVault : Program.FixValue(newKeyVault);
		}

		if (configs.SecretsProvider.Provider == SecretsProviders.AWS)
		{
			Console.WriteLine();
			var previousRegion = configs.SecretsProvider.Region;
			ReadLine.ClearHistory();
			if (previousRegion != null) ReadLine.AddHistory(previousRegion);
			var newRegion = ReadLine.Read($"Region (current={previousRegion}) : ")?.Trim('\0')?.TrimOrNull();
			configs.SecretsProvider.Region = newRegion == null ? previousRegion : Program.FixValue(newRegion);
		}

		#endregion

		#region Prefix

		Console.WriteLine();
		var previousPrefix = configs.SecretsProvider.Prefix;
		ReadLine.ClearHistory();
		if (previousPrefix != null) ReadLine.AddHistory(previousPrefix);
		var newPrefix = ReadLine.Read($"Prefix (current={previousPrefix}) : ")?.Trim('\0')?.TrimOrNull();
		configs.SecretsProvider.Prefix = newPrefix == null ? previousPrefix : Program.FixValue(newPrefix);

		#endregion

		#region SecretName

		Console.WriteLine();
		var previousSecretName = configs.SecretsProvider.SecretName;
		ReadLine.ClearHistory();
		if (previousSecretName != null) ReadLine.AddHistory(previousSecretName);
		var newSecretName = ReadLine.Read($"SecretName (current={previousSecretName}) : ")?.Trim('\0')?.TrimOrNull();
		configs.SecretsProvider.SecretName = newSecretName == null ? previousSecretName : Program.FixValue(newSecretName);

		#endregion

		#region SecretNames

		Console.WriteLine();
		// An empty collection is used when none is stored yet.
		var existingSecretNames = configs.SecretsProvider.SecretNames ?? new();

		ReadLine.ClearHistory();
		foreach (var value in existingSecretNames) if (value != null) ReadLine.AddHistory(value);
		// The old names are put into history before the list is emptied, so the list is rebuilt
		// from scratch but earlier entries can still be recalled with Up. Finishing at once leaves
		// the list empty.
		existingSecretNames.Clear();

		Console.WriteLine("Add SecretName (leave blank to finish) :");
		while (true)
		{
			var newValue = ReadLine.Read(" -")?.Trim('\0')?.TrimOrNull();
			if (newValue == null) break;

			// Typing {null} adds a null entry, since FixValue maps it to null.
			existingSecretNames.Add(Program.FixValue(newValue));
		}

		configs.SecretsProvider.SecretNames = existingSecretNames;

		#endregion
	}
}
