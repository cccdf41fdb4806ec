/*
 * Runs a console tool that finds the Reactor service's JSON configuration file, loads it into
 * Configs, and writes back only the entries that differ from a freshly built Configs. Arguments
 * are split into -name:value pairs and bare words. A bare "help" or "/?" prints the syntax, and
 * -mode must name a ConfiguratorModes value. The file path comes from -file or -f, or else from
 * the first existing candidate under the application-data folder, or else from a platform default
 * whose directory is created. Each failing stage prints an error and returns -1, and success
 * returns 0.
 */
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities.Configurator;

namespace Welbelio.Glow.Reactor.Configurator;

/// <summary>
/// Implements the configurator for the service configuration file.
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
static class Program
{
    const string EntityType = "Reactor";
    /// <summary>
    /// Lowercase form used for the legacy application-data path, the Unix /etc path and the restart
    /// hint.
    /// </summary>
    static readonly string EntityTypeLower = EntityType.ToLowerInvariant();

    /// <summary>
    /// Console application main method.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    static async Task<int> Main(string[] args)
    {
        ConfiguratorModes mode = default;
        
        Helpers.Enforce_ENUS_Culture();

        // Setting the console encoding can throw on some hosts; a failure is ignored, and the
        // existing encoding stays.
        try
        {
            Console.InputEncoding = System.Text.Encoding.UTF8;
        }
        catch { }

        try
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
        }
        catch { }

        Base.MsgPack.Resolvers.RegisterResolvers();

        Console.WriteLine(@"============================================================================");
        Console.WriteLine(@"");
        Console.WriteLine($@"                {EntityType} configurator ({Registry.VersionStr})");
        Console.WriteLine(@"                   -------------------------------------");
        Console.WriteLine(@"");
        Console.WriteLine(@"");
        Console.WriteLine(@"- Leave blank (just press enter) to ignore a configuration entry.");
        Console.WriteLine(@"- Type {null} to set a null value to an entry.");
        Console.WriteLine(@"- After configuration process is completed, you need to");
        Console.WriteLine(@"   restart the service for the new configurations to apply");
        Console.WriteLine(@"");
        Console.WriteLine(@"============================================================================");
        Console.WriteLine(@"");

        Dictionary<string,string?> parsedArgs;
        List<string> unparsedArgs;

        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Turns each embedded newline into the two characters backslash and n before
                // parsing; null entries stay null.
                args[i] = args[i]?.Replace("\n", "\\n");
            }
        }

        (parsedArgs, unparsedArgs) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args, "-", ":"); 

        Action syntax = () =>
        {
            Console.WriteLine("Version : " + Registry.VersionStr);
            Console.WriteLine("Syntax : Welbelio.Glow.Reactor.Configurator.exe [-mode:<string>] [-file:<string>]");
            Console.WriteLine("");
            Console.WriteLine("Optional parameters :");
            Console.WriteLine("    mode : select configurator mode. Available values are : normal, secrets");
            Console.WriteLine("    file : optional input/output json file. When not specified it will be auto-detected.");
        };

        // Only the first bare word is checked, case-insensitively via ToLower, so "HELP" also
        // shows the syntax and exits with 0 after a short pause.
        if (unparsedArgs.TryGetOrDefault(0)?.ToLower() == "help" || unparsedArgs.TryGetOrDefault(0)?.ToLower() == "/?")
        {
            syntax();
            await Task.Delay(2000);
            return 0;
        }

        // When -mode is absent or has no value, mode keeps its default enum value; an unrecognised
        // name prints the valid names and exits with -1.
        if (parsedArgs.TryGetValue("mode", out var modeStr) && modeStr != null)
        {
            if (!Enum.TryParse<ConfiguratorModes>(modeStr, ignoreCase: true, out mode))
            {
                Console.WriteLine("*** ERROR : Invalid mode. Available modes are : " + string.Join(", ", Enum.GetValues<ConfiguratorModes>()));
                syntax();
                await Task.Delay(2000);
                return -1;
            }
        }

        // The -file value takes precedence; -f is consulted only when -file yields null.
        var configPath = parsedArgs.TryGetOrDefault("file")?.TrimOrNull() ?? parsedArgs.TryGetOrDefault("f")?.TrimOrNull();

        if (configPath == null)
        {
            try
            {
                var foldPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Candidates are checked in order: the cased path, then the lowercase path, and
                // the /etc path is never tested for existence.
                var resPath = EnvironmentEx.PathCombineSafe(foldPath, "Welbelio", "Glow", EntityType, "configs.json");
                var resLegPath = EnvironmentEx.PathCombineSafe(foldPath, "welbelio", "glow", EntityTypeLower, "configs.json");
                var resUnixPath = EnvironmentEx.PathCombineSafe("/etc/welbelio/glow/" + EntityTypeLower + "/configs.json");

                if (File.Exists(resPath))
                    configPath = resPath;
                else if (File.Exists(resLegPath))
                    configPath = resLegPath;

                // Reached when neither application-data file exists: Unix hosts get
                // /etc/welbelio/glow/reactor/configs.json, and other hosts get the cased
                // application-data path.
                if (string.IsNullOrWhiteSpace(configPath))
                {
                    if (EnvironmentEx.IsRunningOnUnix)
                        configPath = resUnixPath;
                    else
                        configPath = resPath;
                }

                // Makes sure the later write can succeed; this runs only for auto-detected paths,
                // not for one given with -file or -f.
                if (!Directory.Exists(Path.GetDirectoryName(configPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(configPath));
            }
            catch (Exception ex)
            {
                Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
                Console.WriteLine("            (" + ex.Message + ")");
                return -1;
            }
        }

        // Stays null when the file does not exist, and is then replaced by a new Configs below.
        var config = default(Configs);

        try
        {
            Console.WriteLine("Using config file : " + configPath);

            if (File.Exists(configPath))
            {
                var cStr = await File.ReadAllTextAsync(configPath);
                config = cStr?.FromJSON<Configs>();
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("*** ERROR : Unhandled exception while reading config file.");
            Console.WriteLine("            (" + ex.Message + ")");
            return -1;
        }

        if (config == null)
            config = new Configs();

        Console.WriteLine();
        Console.WriteLine();

        ReadLine.HistoryEnabled = true;

        try
        {
            Console.WriteLine();
            // Both sides are serialized with the same options (nulls kept, indented), so equal
            // text means the loaded config matches the defaults.
            var defaultConfigsJson = new Configs().ToJSON(removeNulls: false, indent: true)?.Trim();
            var configsJson = config?.ToJSON(removeNulls: false, indent: true)?.Trim();
            if (configsJson == null || configsJson == "{}" || configsJson == defaultConfigsJson)
            {
                Console.WriteLine("Using default configurations.");
                await File.WriteAllTextAsync(configPath, config!.ToJSON(indent: true));
                try { File.Delete(configPath); } catch { }
            }
            else
            {
                // Parses both JSON texts into top-level name-to-node maps so that each entry can
                // be compared with its default.
                var defaultCfgDic = defaultConfigsJson?.FromJSON<Dictionary<string,System.Text.Json.Nodes.JsonNode>>();
                var cfgDic = configsJson?.FromJSON<Dictionary<string, System.Text.Json.Nodes.JsonNode>>();

                // Iterates a snapshot array, so removing keys from cfgDic does not alter the
                // sequence being walked.
                foreach (var kvp in cfgDic!.ToArray())
                {
                    // Entries are compared by their node text; for example, loaded {"A":1,"B":2}
                    // against default {"A":1,"B":3} drops A and keeps B, so only {"B":2} is
                    // written.
                    if (defaultCfgDic!.TryGetOrDefault(kvp.Key)?.ToString() == kvp.Value?.ToString())
                    {
                        cfgDic.Remove(kvp.Key);
                    }
                }

                Console.WriteLine("Writing configs at " + configPath);
                await File.WriteAllTextAsync(configPath, cfgDic!.ToJSON(indent: true));
            }

            Console.WriteLine($"{EntityType} configs updated.!");

            Console.WriteLine();
            Console.WriteLine("*** Restart service for changes to take effect! ***");
            // Builds the unit name from the lowercase entity type, giving welbelio.glow.reactor.
            Console.WriteLine("To restart the service use : sudo systemctl restart welbelio.glow." + EntityType.ToLowerInvariant());
            Console.WriteLine();
            Console.WriteLine("Press any key to continue...");
            // Waits for a key so the messages stay visible before the process ends.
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
    /// Maps the literal "{null}" typed by the user to a null value, as the banner describes; any
    /// other text is returned unchanged.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    static string? FixValue(string value) => value == "{null}" ? null : value;
}
