/*
 * Runs the default interactive mode, which prompts for two settings in turn and writes accepted
 * answers into the shared Configs instance that Program saves afterwards. The Kaleidoscope host is
 * edited inside the existing connection string. The entity auth key is asked for repeatedly until
 * it deserializes, validates and matches this entity type, or until the read gives null.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using System;
using System.Linq;

namespace Welbelio.Glow.Firefly.Configurator.Modes;

internal static class Normal
{
	public static void Run(Configs configs)
	{
		#region Kaleidoscope host

		Console.WriteLine();

		var kaleidoscopeConnectionString = configs.KaleidoscopeConnectionString
			?.BreakToSimpleKeyValuePairDictionary(';', '=');

		// Falls back to auto when there is no connection string or it has no host entry.
		var csHost = kaleidoscopeConnectionString?.TryGetOrDefault("host") ?? "auto";

		ReadLine.ClearHistory();
		if (csHost != null) ReadLine.AddHistory(csHost);
		var newkaleidoscopeHost = ReadLine.Read($"Kaleidoscope host (current={csHost}) : ")?.Trim('\0')?.TrimOrNull();

		if (newkaleidoscopeHost != null)
		{
			if (kaleidoscopeConnectionString == null) configs.KaleidoscopeConnectionString = "Host=" + Program.FixValue(newkaleidoscopeHost);
			else
			{
				kaleidoscopeConnectionString["host"] = Program.FixValue(newkaleidoscopeHost);
				// All pairs are rejoined, so entries other than the host are kept in the rebuilt
				// string.
				configs.KaleidoscopeConnectionString = string.Join(";", kaleidoscopeConnectionString.Select(kv => kv.Key + "=" + kv.Value));
			}
		}

		#endregion

		#region EntityAuthKey

		string newAuthKey;
		while (true)
		{
			Console.WriteLine();
			var authKey = configs.EntityAuthKey;

			// Shows at most 24 characters and always drops at least the last one; a 10-character
			// key shows its first 9 followed by "...".
			var authKeyUI = string.IsNullOrWhiteSpace(authKey) ? "none" : authKey[..Math.Min(24, authKey.Length - 1)] + "...";
			Console.Write($"Paste AuthKey (current={authKeyUI}) : ");
			newAuthKey = AuthKeyHelpers.ReadAuthKeyFromConsole();
			Console.WriteLine();
			// A null read leaves Run at once, so the stored key stays unchanged.
			if (newAuthKey == null) return;

			newAuthKey = Program.FixValue(newAuthKey);
			// Typing {null} becomes null here and skips validation, so the stored key is cleared.
			if (newAuthKey == null) break;

			EntityAuthKey ak = null;

			try
			{
				ak = EntityAuthKey.Deserialize(newAuthKey);
				if (ak == null || ak.IsValid() == false) { Console.WriteLine("*** ERROR : Invalid entity auth key (corrupted key or missing parts)"); continue; }
			}
			catch (Exception ex) { Console.WriteLine("*** ERROR : Unhandled exception caught while verifying key (" + ex.Message); continue; }
			// The key's entity type must equal Firefly, ignoring case.
			if (string.Equals(Registry.EntityType, ak.EntityType, StringComparison.OrdinalIgnoreCase) == false) { Console.WriteLine("*** ERROR : Invalid entity auth key (key must be for " + Registry.EntityType + ")"); continue; }
			break;
		}
		configs.EntityAuthKey = newAuthKey;

		#endregion
	}
}
