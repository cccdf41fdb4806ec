/*
 * Entry point of the configurator. It parses -mode and -file (or -f), then finds or chooses the
 * JSON config path and loads any existing Configs. That single instance goes to the Normal or
 * Secrets mode, which edits it in place, and is then saved. Saving keeps only the top-level
 * entries whose JSON differs from a freshly constructed Configs, and removes the file when nothing
 * differs. FixValue is the shared rule both modes use to turn a typed {null} into null.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities.Configurator;
using Welbelio.Glow.Base.MsgPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Welbelio.Glow.Firefly.Configurator;

internal static class Program
{
	private static async Task<int> Main(string[] args)
	{
		ConfiguratorModes mode = ConfiguratorModes.Normal;

		Helpers.Enforce_ENUS_Culture();

		// Setting the console encoding may throw; each failure is ignored so the tool still starts
		// with the default encoding.
		try { Console.InputEncoding = Encoding.UTF8; } catch { }
		try { Console.OutputEncoding = Encoding.UTF8; } catch { }

		Resolvers.RegisterResolvers();

		Console.WriteLine("============================================================================");
		Console.WriteLine("");
		Console.WriteLine($"                {Registry.EntityType} configurator ({Registry.VersionStr})");
		Console.WriteLine("                   -------------------------------------");
		Console.WriteLine("");
		Console.WriteLine("");
		Console.WriteLine("- Leave blank (just press enter) to ignore a configuration entry.");
		Console.WriteLine("- Type {null} to set a null value to an entry.");
		Console.WriteLine("- After configuration process is completed, you need to");
		Console.WriteLine("   restart the service for the new configurations to apply");
		Console.WriteLine("- Use Up/Down arrow keys to switch between options.");
		Console.WriteLine("- Use argument \"-mode:secrets\" to configure secret provider.");
		Console.WriteLine("");
		Console.WriteLine("============================================================================");
		Console.WriteLine("");

		// A newline inside an argument is replaced by the two characters backslash and n before
		// parsing.
		if (args != null) for (int i = 0; i < args.Length; i++) args[i] = args[i]?.Replace("\n", "\\n");
		var (parameters, values) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);

		void PrintHelp()
		{
			Console.WriteLine("Version : " + Registry.VersionStr);
			Console.WriteLine("Syntax : Welbelio.Glow.Firefly.Configurator.exe [-mode:<string>] [-file:<string>]");
			Console.WriteLine("");
			Console.WriteLine("Optional parameters :");
			Console.WriteLine("    mode : select configurator mode. Available values are : normal, secrets");
			Console.WriteLine("    file : optional input/output json file. When not specified it will be auto-detected.");
		}

		// A first positional value of help or /? prints usage, waits two seconds so it can be
		// read, and exits with 0.
		if (values.TryGetOrDefault(0)?.ToLower() == "help" || values.TryGetOrDefault(0)?.ToLower() == "/?")
		{
			PrintHelp();
			await Task.Delay(2000);
			return 0;
		}

		//Parse mode
		if (parameters.TryGetValue("mode", out var _tmp_parse_mode) && _tmp_parse_mode != null && !Enum.TryParse(_tmp_parse_mode, true, out mode))
		{
			Console.WriteLine("*** ERROR : Invalid mode. Available modes are : " + string.Join(", ", Enum.GetValues<ConfiguratorModes>()));
			PrintHelp();
			await Task.Delay(2000);
			return -1;
		}

		// -file takes precedence over -f; blank values count as missing.
		string configPath = parameters.TryGetOrDefault("file")?.TrimOrNull() ?? parameters.TryGetOrDefault("f")?.TrimOrNull();

		// Without an explicit path, the first existing of two per-user files under the
		// application-data folder is used. Otherwise Unix gets the /etc path and other systems the
		// first per-user path. The parent directory is created so that the later write can
		// succeed.
		if (configPath == null) try
			{
				//Look for config file at user path
				var appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				var userWelbelioPath = EnvironmentEx.PathCombineSafe(appdata, "Welbelio", "Glow", "Firefly", "configs.json");
				var userWelbelioPath2 = EnvironmentEx.PathCombineSafe(appdata, "welbelio", "glow", Registry.EntityTypeLower, "configs.json");
				var globalWelbelioPath = EnvironmentEx.PathCombineSafe("/etc/welbelio/glow/" + Registry.EntityTypeLower + "/configs.json");

				//Check if user path exists
				if (File.Exists(userWelbelioPath))
				{
					configPath = userWelbelioPath;
				}
				else if (File.Exists(userWelbelioPath2))
				{
					configPath = userWelbelioPath2;
				}

				//If no user path was found, pick one
				if (string.IsNullOrWhiteSpace(configPath))
				{
					if (EnvironmentEx.IsRunningOnUnix)
						configPath = globalWelbelioPath;
					else
						configPath = userWelbelioPath;
				}

				//Create directory if not exists
				if (!Directory.Exists(Path.GetDirectoryName(configPath)))
					Directory.CreateDirectory(Path.GetDirectoryName(configPath));
			}
			catch (Exception ex)
			{
				Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
				Console.WriteLine("            (" + ex.Message + ")");
				return -1;
			}

		Configs configs = null;

		try
		{
			Console.WriteLine("Using config file : " + configPath);

			// A missing file leaves configs null, which is replaced by a default instance below.
			if (File.Exists(configPath)) configs = (await File.ReadAllTextAsync(configPath))?.FromJSON<Configs>();
		}
		catch (Exception ex)
		{
			Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
			Console.WriteLine("            (" + ex.Message + ")");
			return -1;
		}

		if (configs == null) configs = new();

		Console.WriteLine();
		Console.WriteLine();

		ReadLine.HistoryEnabled = true;
		// The mode edits configs in place and returns nothing.
		if (mode == ConfiguratorModes.Normal) Modes.Normal.Run(configs);
		else if (mode == ConfiguratorModes.Secrets) Modes.Secrets.Run(configs);
		else throw new Exception("Unknown mode");

		try
		{
			Console.WriteLine();
			// Both instances are serialized with the same options, so identical text means nothing
			// differs from the defaults.
			var t0 = new Configs()?.ToJSON(false, false, true)?.Trim();
			var t1 = configs?.ToJSON(false, false, true)?.Trim();
			if (t1 == null || t1 == "{}" || t1 == t0)
			{
				Console.WriteLine("Using default configurations.");
				await File.WriteAllTextAsync(configPath, configs.ToJSON(false, true, true));
				// The write still happens first, so an unwritable path reaches the catch below. A
				// failed delete is ignored and leaves the full config on disk.
				try { File.Delete(configPath); } catch { }
			}
			else
			{
				var defaultConfigs = t0.FromJSON<Dictionary<string, JsonNode>>();
				var currentConfigs = t1.FromJSON<Dictionary<string, JsonNode>>();

				//Keep within currentsConfig only differences
				foreach (var kv in currentConfigs.ToArray())
				{
					// Each top-level value is compared by its JSON text, so a nested object is
					// dropped only if it matches the default as a whole. For example, LogFiles 10
					// is dropped and LogFiles 5 is kept.
					if (defaultConfigs.TryGetOrDefault(kv.Key)?.ToString() == kv.Value?.ToString()) currentConfigs.Remove(kv.Key);
				}

				Console.WriteLine("Writing configs at " + configPath);
				await File.WriteAllTextAsync(configPath, currentConfigs.ToJSON(false, true, true));
			}
			Console.WriteLine(Registry.EntityType + " configs updated.!");
			Console.WriteLine();
			Console.WriteLine("*** Restart service for changes to take effect! ***");
			Console.WriteLine("To restart the service use : sudo systemctl restart welbelio.glow." + Registry.EntityTypeLower);
			Console.WriteLine();

			Console.WriteLine("Press any key to continue...");
			Console.ReadKey();

			return 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine("*** ERROR : Unhandled exception while updating config file.");
			Console.WriteLine("            (" + ex.Message + ")");
			Console.WriteLine("Press any key to continue...");
			Console.ReadKey();

			return -1;
		}
	}

	/// <summary>
	/// Maps only the exact text {null} to null; any other text, including an empty string, passes
	/// through unchanged.
	/// </summary>
	public static string FixValue(string value) => value == "{null}" ? null : value;
}
