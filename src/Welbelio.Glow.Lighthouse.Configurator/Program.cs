using System.Text;

namespace Welbelio.Glow.Lighthouse.Configurator;

/// <summary>
/// Console configurator for Lighthouse's configs.json (the pattern of the Firefly and Reactor configurators).
/// </summary>
internal static class Program
{
    /// <summary>
    /// Returns 0 on success or help, -1 on a bad mode or a read/write failure.
    /// </summary>
    private static async Task<int> Main(string[] args)
    {
        ConfiguratorModes mode = ConfiguratorModes.Normal;

        Helpers.Enforce_ENUS_Culture();

        try { Console.InputEncoding = Encoding.UTF8; } catch { }
        try { Console.OutputEncoding = Encoding.UTF8; } catch { }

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

        if (args != null) for (int i = 0; i < args.Length; i++) args[i] = args[i]?.Replace("\n", "\\n");
        var (parameters, values) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);

        void PrintHelp()
        {
            Console.WriteLine("Version : " + Registry.VersionStr);
            Console.WriteLine("Syntax : Welbelio.Glow.Lighthouse.Configurator.exe [-mode:<string>] [-file:<string>]");
            Console.WriteLine("");
            Console.WriteLine("Optional parameters :");
            Console.WriteLine("    mode : select configurator mode. Available values are : normal, secrets");
            Console.WriteLine("    file : optional input/output json file. When not specified it will be auto-detected.");
        }

        if (values.TryGetOrDefault(0)?.ToLower() == "help" || values.TryGetOrDefault(0)?.ToLower() == "/?")
        {
            PrintHelp();
            await Task.Delay(2000);
            return 0;
        }

        if (parameters.TryGetValue("mode", out var modeStr) && modeStr != null && !Enum.TryParse(modeStr, true, out mode))
        {
            Console.WriteLine("*** ERROR : Invalid mode. Available modes are : " + string.Join(", ", Enum.GetValues<ConfiguratorModes>()));
            PrintHelp();
            await Task.Delay(2000);
            return -1;
        }

        string? configPath = parameters.TryGetOrDefault("file")?.TrimOrNull() ?? parameters.TryGetOrDefault("f")?.TrimOrNull();

        if (configPath == null) try
            {
                var appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var userWelbelioPath = EnvironmentEx.PathCombineSafe(appdata, "Welbelio", "Glow", Registry.EntityType, "configs.json");
                var userWelbelioPathLowerCase = EnvironmentEx.PathCombineSafe(appdata, "welbelio", "glow", Registry.EntityTypeLower, "configs.json");
                var globalWelbelioPath = EnvironmentEx.PathCombineSafe("/etc/welbelio/glow/" + Registry.EntityTypeLower + "/configs.json");

                if (File.Exists(userWelbelioPath))
                    configPath = userWelbelioPath;
                else if (File.Exists(userWelbelioPathLowerCase))
                    configPath = userWelbelioPathLowerCase;

                if (string.IsNullOrWhiteSpace(configPath))
                {
                    if (EnvironmentEx.IsRunningOnUnix)
                        configPath = globalWelbelioPath;
                    else
                        configPath = userWelbelioPath;
                }

                if (!Directory.Exists(Path.GetDirectoryName(configPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(configPath)!);
            }
            catch (Exception ex)
            {
                Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
                Console.WriteLine("            (" + ex.Message + ")");
                return -1;
            }

        Configs? configs = null;

        try
        {
            Console.WriteLine("Using config file : " + configPath);

            if (File.Exists(configPath))
            {
                var text = await File.ReadAllTextAsync(configPath);
                if (!string.IsNullOrWhiteSpace(text)) configs = Configs.Parse(text);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
            Console.WriteLine("            (" + ex.Message + ")");
            return -1;
        }

        configs ??= new();

        Console.WriteLine();
        Console.WriteLine();

        ReadLine.HistoryEnabled = true;
        if (mode == ConfiguratorModes.Normal) Modes.Normal.Run(configs);
        else if (mode == ConfiguratorModes.Secrets) Modes.Secrets.Run(configs);
        else throw new Exception("Unknown mode");

        try
        {
            Console.WriteLine();
            var defaultConfigs = new Configs().ToJsonObject();
            var currentConfigs = configs.ToJsonObject();

            // Keys holding their default value are left out, so the file keeps only overrides; keys this
            // configurator does not know are kept as read.
            foreach (var kv in currentConfigs.ToArray())
            {
                if (defaultConfigs.ContainsKey(kv.Key) && defaultConfigs[kv.Key]?.ToJsonString() == kv.Value?.ToJsonString())
                    currentConfigs.Remove(kv.Key);
            }

            if (currentConfigs.Count == 0)
            {
                Console.WriteLine("Using default configurations.");
                // An all-default configuration leaves no file, and the service falls back to its defaults.
                try { File.Delete(configPath); } catch { }
            }
            else
            {
                Console.WriteLine("Writing configs at " + configPath);
                await File.WriteAllTextAsync(configPath, currentConfigs.ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = true }));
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
    /// The literal "{null}" is the console token for clearing an entry; every other value passes through unchanged.
    /// </summary>
    public static string? FixValue(string? value) => value == "{null}" ? null : value;
}
