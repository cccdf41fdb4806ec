/*
 * Startup sequence for the process. It first merges configuration from JSON files, LIGHTHOUSE_
 * environment variables, the command line and runtime overrides into Registry.Configs. From that
 * it derives the entity seed, id and hologram password, opens the main, logging, metrics and
 * AppData databases, and in Primary mode migrates them, seeds and repairs the master data. Quantum
 * spaces are then loaded from the master database into Registry lookups and their directories.
 * Next come the web UI and SPChannel (Primary), the system fiber and its bus consumers, the
 * distributed services, timers and monitors. Registry is the shared state each step writes and
 * later steps read, so the order matters: DataPath before database paths, master data before slot
 * repairs, published qspaces before virtual-space linking.
 */
using System.Diagnostics;
using System.Net.Security;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Certes;
using MessagePack;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Console;
using Welbelio.SPChannel;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.FiberBusses;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Welbelio.Glow.Lighthouse.Migrations;
using Welbelio.Glow.Lighthouse.WebUI;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Microsoft.Extensions.Hosting;
using QueueTypes = Welbelio.Glow.SDK.Fiber.QueueTypes;

#pragma warning disable IDE0059

namespace Welbelio.Glow.Lighthouse
{
    public static partial class Program
    {
        private sealed partial class Bootstrapper
        {
        }

        /// <summary>
        /// Runs the whole startup in one pass and returns an exit code. It returns StartupCancelled
        /// at each checkpoint where IsRunning is false, and specific codes for rejected mode/engine
        /// combinations. It throws on invalid configuration, on database setup failures and when
        /// the fiber cannot be created. A non-null configs argument is used as given, with only the
        /// runtime configs bound over it. A null argument is built here from layered sources. After
        /// a Normal result the databases, qspaces and system fiber are reachable through Registry.
        /// </summary>
        public static async Task<LighthouseExitCodes> StartAsync(IServiceProvider services, bool IsRunningInReactor, Configs configs, string[] args)
        {
            // Published before anything else, so code reached from later steps can read the
            // reactor flag and the service provider from the registry.
            Registry.IsRunningInReactor = IsRunningInReactor;
            Registry.Services = services;

            ConsoleEx.WriteLine($"----------------------------------------------");
            ConsoleEx.WriteLine($"          Welbelio Glow Lighthouse");
            ConsoleEx.WriteLine($"----------------------------------------------");
            ConsoleEx.WriteLine($"Version : " + Registry.VersionStr);
            ConsoleEx.WriteLine($"Running in " + (EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix") + " mode");
            ConsoleEx.WriteLine($"NET version : {Environment.Version}");
            ConsoleEx.WriteLine($"Is Server GC : {GCSettings.IsServerGC}");

            // First cancellation checkpoint: a stop requested this early ends startup before any
            // file or database is touched.
            if (IsRunning == false)
                return LighthouseExitCodes.StartupCancelled;

            var configBuilder = new ConfigurationBuilder();
            // Records whether configs are built here. The rebind after the runtime configs uses a
            // fresh Get for built configs and a Bind into caller-supplied ones.
            var configsFromBuilder = configs == null;
            if (configs == null)
            {
                // The empty in-memory dictionary is the lowest-priority source. It is also handed
                // to LoadSecrets together with the builder.
                var dict = new Dictionary<string, string>();
                configBuilder.AddInMemoryCollection(dict);

                // Sources are layered in ascending priority, since a later source in a
                // ConfigurationBuilder overrides the same key from an earlier one. The order is:
                // configs.json next to the binaries, the system-wide file (Unix only), one
                // per-user file, LIGHTHOUSE_ environment variables, command-line arguments, and
                // last AddDockerSecret. For example, a WebUI port set in the application-directory
                // file is replaced by the same key in the per-user file or on the command line.
                var configFilePath = EnvironmentEx.PathCombineSafe(AppContext.BaseDirectory, "configs.json");
                if (File.Exists(configFilePath))
                {
                    try
                    {
                        ConsoleEx.WriteLine($"Loading config from '{configFilePath}'");
                        // AddJsonFile only registers the file as a source; its contents are read
                        // when Build is called further down, so malformed JSON surfaces at that
                        // point.
                        configBuilder.AddJsonFile(configFilePath, optional: true);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Could not load base configs");
                        ConsoleEx.WriteLine($"Loading config from '{configFilePath}' failed ({ex.Message})");
                    }
                }

                // The system-wide path uses the lowercased EntityType and is only consulted on
                // Unix; on Windows the check stops before File.Exists.
                var systemConfigFilePath = EnvironmentEx.PathCombineSafe($"/etc/welbelio/glow/{Registry.EntityType.ToLowerInvariant()}/configs.json");
                if (EnvironmentEx.IsRunningOnUnix && File.Exists(systemConfigFilePath))
                {
                    try
                    {
                        ConsoleEx.WriteLine($"Loading config from '{systemConfigFilePath}'");
                        configBuilder.AddJsonFile(systemConfigFilePath, optional: true);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Could not load system configs");
                        ConsoleEx.WriteLine($"Loading config from '{systemConfigFilePath}' failed ({ex.Message})");
                    }
                }

                var applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Two spellings of the per-user path are tried. The exact-case path wins, and the
                // lowercase path is used only when the first does not exist, so at most one
                // per-user file is layered.
                var userConfigFilePath = EnvironmentEx.PathCombineSafe(applicationDataPath, "Welbelio", "Glow", Registry.EntityType, "configs.json");
                var userConfigFilePathLowerCase = EnvironmentEx.PathCombineSafe(applicationDataPath, "welbelio", "glow", Registry.EntityType?.ToLowerInvariant(), "configs.json");
                if (File.Exists(userConfigFilePath))
                {
                    try
                    {
                        ConsoleEx.WriteLine($"Loading config from '{userConfigFilePath}'");
                        configBuilder.AddJsonFile(userConfigFilePath, optional: true);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Could not load user configs (invalid json?)");
                        ConsoleEx.WriteLine($"Loading config from '{userConfigFilePath}' failed ({ex.Message})");
                    }
                }
                else if (File.Exists(userConfigFilePathLowerCase))
                {
                    try
                    {
                        ConsoleEx.WriteLine($"Loading config from '{userConfigFilePathLowerCase}'");
                        configBuilder.AddJsonFile(userConfigFilePathLowerCase, optional: true);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Could not load user configs (invalid json?)");
                        ConsoleEx.WriteLine($"Loading config from '{userConfigFilePathLowerCase}' failed ({ex.Message})");
                    }
                }

                // The LIGHTHOUSE_ prefix is stripped from variable names when binding, so
                // LIGHTHOUSE_DataPath sets DataPath; nested keys use the double-underscore
                // separator.
                configBuilder.AddEnvironmentVariables("LIGHTHOUSE_");

                if (args != null)
                {
                    // The command line is layered above the environment variables, so an argument
                    // overrides a variable with the same key.
                    configBuilder.AddCommandLine(args.ToArray());
                }

                configBuilder.AddDockerSecret("LIGHTHOUSE_");

                // Get returns null when no source supplied any key, so the fallback to a default
                // Configs keeps later property access valid. LoadSecrets then receives these
                // configs, the builder, the SecretsProvider setting and the base dictionary, and
                // its result is used from here on.
                var result_configs = configBuilder.Build().Get<Configs>();
                configs = result_configs ?? new Configs();
                configs = await EntityConfigurationSecretsBuilder.LoadSecrets(configs, configBuilder, configs?.SecretsProvider, dict);
            }

            // DataPath is normalized once and reused afterwards: it holds runtime_configs.json and
            // the qSpaces directory, and it is substituted into SQLite data sources. A failure to
            // create the directory is swallowed, so a missing directory only shows up when a later
            // step writes into it.
            configs.DataPath = NamingHelpers.FixFilePath(configs.DataPath, true);
            ConsoleEx.WriteLine("Configs.DataPath = " + configs.DataPath);
            if (!Directory.Exists(configs.DataPath))
            {
                try
                {
                    Directory.CreateDirectory(configs.DataPath);
                }
                catch { }
            }

            // Runtime configs live under DataPath, so they can only be read once DataPath is
            // known. They are added last, so they override every source added to the builder
            // before them.
            Registry.RuntimeConfigs.SetFile(Path.Combine(configs.DataPath, "runtime_configs.json"));
            await Registry.RuntimeConfigs.LoadFromFile();
            configBuilder.AddInMemoryCollection(Registry.RuntimeConfigs.GetConfigs());
            var dataPath = configs.DataPath;
            // Binding into the configs already bound from the same sources would append each list (ports) again.
            if (configsFromBuilder)
                configs = configBuilder.Build().Get<Configs>() ?? new Configs();
            else
                configBuilder.Build().Bind(configs);
            // Rebinding reads DataPath from the raw sources again, which would undo the
            // normalization above; restoring the saved value keeps the normalized path.
            // Registry.Configs is assigned only after this, so the registry receives the finished
            // object.
            configs.DataPath = dataPath;
            Registry.Configs = configs;

            // A configured EntitySeed is used when GetProperEntitySeed accepts it; otherwise a
            // seed is read from, or generated into, DataPath for this entity type. The seed must
            // have at least 16 characters. EntityId and HologramPassword are both computed from
            // it, and hologram files are later read with that password.
            var entitySeed = NamingHelpers.GetProperEntitySeed(configs.EntitySeed) ?? await EntityHelpers.GetOrGenerateEntitySeed(Registry.EntityType, configs.DataPath, false);
            Registry.EntitySeed = entitySeed;
            if (string.IsNullOrWhiteSpace(Registry.EntitySeed) || Registry.EntitySeed.Length < 16)
                throw new Exception("EntitySeed must be at least 16 characters long");
            Registry.EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, Registry.EntitySeed, configs.EntityId, null);
            Registry.HologramPassword = HologramHelpers.GeneratePassword(Registry.EntityType, Registry.EntitySeed, null);

            // A configured private key must prove usable before startup continues. A fixed test
            // string is encrypted with the public key derived from the private key and decrypted
            // with the private key, and the round trip must return identical bytes. Every failure,
            // including bad Base64 and the mismatch thrown inside the try, ends up as the single
            // "Failed to validate" exception, because the catch replaces it. A key left null here
            // is filled later from stored config.
            configs.PrivateKey = configs.PrivateKey?.TrimOrNull();
            if (!string.IsNullOrWhiteSpace(configs.PrivateKey))
            {
                try
                {
                    var privateKeyBytes = Convert.FromBase64String(configs.PrivateKey);
                    var publicKeyBytes = Welbelio.Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(privateKeyBytes);
                    var testData = Encoding.UTF8.GetBytes("key test string");
                    var decrypted = Welbelio.Cryptography.Asymmetric.Common.Decrypt(privateKeyBytes, Welbelio.Cryptography.Asymmetric.Common.Encrypt(publicKeyBytes, testData));
                    if (decrypted == null || !testData.ArraysEqual(decrypted))
                        throw new Exception("Invalid private key detected in configuration");
                }
                catch
                {
                    throw new Exception("Failed to validate private key detected in configuration");
                }
            }

            // EntityAuthKey.Deserialize receives the raw config value. Later uses handle a null
            // AuthKey through null-conditional access, as in the log line below and the fiber
            // arguments.
            Registry.AuthKey = EntityAuthKey.Deserialize(configs.EntityAuthKey);
            Registry.LighthouseMode = configs.LighthouseMode;
            configBuilder = null;
            // Awaiting a one-millisecond delay with ConfigureAwait(false) resumes the rest of the
            // method as a continuation without the captured synchronization context.
            await Task.Delay(1).ConfigureAwait(false);

            ConsoleEx.WriteLine("EntityID : " + Registry.EntityId);
            ConsoleEx.WriteLine($"Mode : {Registry.LighthouseMode}");
            ConsoleEx.WriteLine("AuthKey = " + (Registry.AuthKey != null ? Registry.AuthKey.KeyId + " (authority:" + Registry.AuthKey.AuthorityPublicKey?.Clamp(64, null) + "...)" : "None"));
            ConsoleEx.WriteLine();

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // A non-empty DefaultDatabaseProvider overrides the provider of all four databases,
            // while each keeps its own connection string. For example, DefaultDatabaseProvider
            // "PostgreSQL" over per-database "Sqlite" settings makes all four PostgreSQL, so every
            // connection string must then suit that engine.
            if (!string.IsNullOrWhiteSpace(configs.DefaultDatabaseProvider))
            {
                configs.MainDatabase.Provider = configs.DefaultDatabaseProvider;
                configs.LoggingDatabase.Provider = configs.DefaultDatabaseProvider;
                configs.MetricsDatabase.Provider = configs.DefaultDatabaseProvider;
                configs.AppDataDatabase.Provider = configs.DefaultDatabaseProvider;
            }

            // A Secondary instance may not use SQLite for the main, logging or AppData database;
            // the metrics provider is not part of this check. The banner is printed and a
            // ten-second pause runs before the exit code is returned.
            if (Registry.LighthouseMode == LighthouseMode.Secondary &&
                (IsSqliteProvider(configs.MainDatabase.Provider) || IsSqliteProvider(configs.LoggingDatabase.Provider) || IsSqliteProvider(configs.AppDataDatabase.Provider)))
            {
                ConsoleEx.WriteLine("\r\n------------------------------------------------------------\r\n        SECONDARY LIGHTHOUSE NOT ALLOWED!  (db-engine)\r\n------------------------------------------------------------\r\nSecondary mode is not allowed with SQLite db engine.\r\nLighthouse is shutting down...\r\n");
                await Task.Delay(10000);
                return LighthouseExitCodes.SecondaryModeInvalidDBEngine;
            }

            // Primary with IsEphemeral is refused in the same way. The check runs before any
            // database is opened, so nothing is written when it fails.
            if (Registry.LighthouseMode == LighthouseMode.Primary && configs.IsEphemeral)
            {
                ConsoleEx.WriteLine("\r\n------------------------------------------------------------\r\n              PRIMARY LIGHTHOUSE FAILURE!\r\n------------------------------------------------------------\r\nPrimary (mode) Lighthouse cannot be Ephemeral (config.IsEphemeral)\r\nLighthouse is shutting down...\r\n");
                await Task.Delay(10000);
                return LighthouseExitCodes.PrimaryCannotBeEphemeral;
            }

            // StartDelay is in seconds: for example, 15 waits fifteen seconds, and zero or a
            // negative value skips the wait. The next cancellation check comes after
            // error-reporting setup.
            if (configs.StartDelay > 0)
            {
                ConsoleEx.WriteLine("Start delay... ");
                await Task.Delay(TimeSpan.FromSeconds(configs.StartDelay));
                ConsoleEx.WriteLine("Start delay done!");
            }

            // Process priority and error reporting are configured only when not running in the
            // reactor. A failure to set the priority, for example from missing rights, is ignored.
            if (!IsRunningInReactor)
            {
                try
                {
                    myProcess.PriorityClass = configs.ProcessPriority;
                }
                catch { }
            }

            if (!IsRunningInReactor)
            {
                try
                {
                    // ErrorReporting is put in the registry before the version query, so it stays
                    // set even when GetVersionAsync fails or hits its ten-second timeout. Those
                    // failures are only asserted and startup continues. ReportErrors follows the
                    // Telemetry setting.
                    var errorReporting = new ErrorReporting(Registry.EntityType, Registry.VersionStr, 40, 0, 0, DebugEx.eTraceType.Error);
                    errorReporting.ReportErrors = configs.Telemetry;
                    Registry.ErrorReporting = errorReporting;
                    await errorReporting.GetVersionAsync(null).TimeoutAfter(TimespanEx.FromSeconds(10), null);
                }
                catch (Exception ex)
                {
                    DebugEx.Assert(ex);
                }
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // initInfo is captured here but applied only during Primary master setup, and only
            // when the FirstTimeInit row is absent.
            var initInfo = Registry.Configs?.Init;
            var isFirstTimeInit = false;
            Database<dbMasterSchemaContext> masterDatabase = null;
            // All three main database settings are required, and these checks throw before any
            // provider-specific work starts.
            if (configs.MainDatabase == null)
                throw new Exception("No valid database configuration found");
            if (string.IsNullOrWhiteSpace(configs.MainDatabase.Provider))
                throw new Exception("No valid database provider found");
            if (string.IsNullOrWhiteSpace(configs.MainDatabase.ConnectionString))
                throw new Exception("No valid database ConnectionString found");

            // Provider names are matched case-insensitively by lowercasing both sides, so
            // "sqlite", "SQLite" and "Sqlite" select the same branch. Each branch picks the schema
            // context subtype for its engine and records the engine on the Database wrapper. An
            // unknown name throws.
            var mainProvider = configs.MainDatabase.Provider?.ToLowerInvariant();
            if (mainProvider == "Sqlite".ToLowerInvariant())
            {
                // The SQLite connection string is split into key/value pairs so that %DataPath% in
                // the data source can be replaced and the path normalized; the pairs are then
                // joined back with ';'. For example, a data source of "%DataPath%/main.db" with
                // DataPath "/srv/lh" becomes "/srv/lh/main.db" before FixFilePath. A string with
                // no data source entry throws.
                var connStrParts = configs.MainDatabase.ConnectionString?.BreakToSimpleKeyValuePairDictionary(';', '=', true, true);
                if (!connStrParts.ContainsKey("data source"))
                    throw new Exception("Invalid SQLite connection string for `Main Database`. Does not contain 'data source' property");
                var dataSource = connStrParts["data source"];
                if (!string.IsNullOrWhiteSpace(dataSource))
                {
                    dataSource = dataSource.Replace("%DataPath%", configs.DataPath, StringComparison.Ordinal);
                    dataSource = NamingHelpers.FixFilePath(dataSource, false);
                    connStrParts["data source"] = dataSource;
                }
                var connectionString = string.Join(";", connStrParts.Select(kv => kv.Key + "=" + kv.Value));
                // InitSqliteDB receives the resolved file path and a label before the Database
                // wrapper is created. IsAnyUsingSQLite records that at least one store is
                // file-based.
                Helpers.InitSqliteDB(dataSource, "main");
                Registry.DB_Master = masterDatabase = new Database<dbMasterSchemaContext>(connectionString, typeof(dbMasterSchemaContext_Sqlite));
                masterDatabase.DatabaseEngine = Database.DatabaseEngines.SQLite;
                Registry.IsAnyUsingSQLite = true;
            }
            else if (mainProvider == "MySql".ToLowerInvariant())
            {
                // MySQL and PostgreSQL connection strings pass through their fix helpers first;
                // MSSQL strings are used unchanged.
                Registry.DB_Master = masterDatabase = new Database<dbMasterSchemaContext>(Helpers.fixMySqlConnectionString(configs.MainDatabase.ConnectionString), typeof(dbMasterSchemaContext_MySql));
                masterDatabase.DatabaseEngine = Database.DatabaseEngines.MySql;
            }
            else if (mainProvider == "MSSQL".ToLowerInvariant())
            {
                Registry.DB_Master = masterDatabase = new Database<dbMasterSchemaContext>(configs.MainDatabase.ConnectionString, typeof(dbMasterSchemaContext_MSSQL));
                masterDatabase.DatabaseEngine = Database.DatabaseEngines.MSSQL;
            }
            else if (mainProvider == "PostgreSQL".ToLowerInvariant())
            {
                Registry.DB_Master = masterDatabase = new Database<dbMasterSchemaContext>(Helpers.fixPostgreConnectionString(configs.MainDatabase.ConnectionString), typeof(dbMasterSchemaContext_PostgreSQL));
                masterDatabase.DatabaseEngine = Database.DatabaseEngines.PostgreSQL;
            }
            else
                throw new Exception("Could not find database provider");

            // Only a Primary instance migrates the schema; a Secondary instance only constructs
            // the wrapper. On failure the error is printed, SQLite additionally waits five
            // seconds, and the rethrow aborts startup.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                ConsoleEx.WriteLine("Setting-up/migrating main database (" + mainProvider + ")...");
                try
                {
                    await masterDatabase.Migrate();
                }
                catch (Exception ex)
                {
                    ConsoleEx.WriteLine($"ERROR: Setting-up/migrating main database ({mainProvider}) failed! ({ex.Message})");
                    if (mainProvider == "Sqlite".ToLowerInvariant())
                        await Task.Delay(5000);
                    throw;
                }
            }

            // All master seeding below runs only on Primary and inside one try whose catch rewraps
            // any failure with the provider name, so a seeding error aborts startup.
            // isFirstTimeInit is true when the FirstTimeInit row is missing or its value is null.
            // The row is written as "completed" only near the end of startup, so a run that fails
            // before then repeats the first-time steps.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                try
                {
                    var firstTimeInit = await masterDatabase.ExecuteQueryAsync<Configuration>(db => db.Configurations.FirstOrDefaultAsync(c => c.Key == "FirstTimeInit"));
                    isFirstTimeInit = firstTimeInit?.Value == null;

                    // The global seed is loaded, or generated as 128 random alphanumeric
                    // characters and stored when blank. GlobalId hashes the 95 characters starting
                    // at index 5, that is indices 5 to 99, so the seed must be at least 100
                    // characters long; a generated seed meets this.
                    Registry.GlobalSeed = (await masterDatabase.ExecuteQueryAsync<Configuration>(db => db.Configurations.FirstOrDefaultAsync(c => c.Key == "GlobalSeed")))?.Value;
                    if (string.IsNullOrWhiteSpace(Registry.GlobalSeed))
                    {
                        try
                        {
                            ConsoleEx.WriteLine("Generating global seed...");
                            Registry.GlobalSeed = Welbelio.Cryptography.Tools.GenerateRandomAlphaNumericString(128, true, true);
                            await masterDatabase.InsertOrUpdateAsync(new Configuration { Key = "GlobalSeed", Value = Registry.GlobalSeed });
                        }
                        catch (Exception ex)
                        {
                            DebugEx.Assert(ex, "Unhandled exception while trying to generate global seed");
                        }
                    }
                    Registry.GlobalId = Welbelio.Cryptography.Hashing.ComputeSha256(Registry.GlobalSeed.Substring(5, 95), 13);

                    // defaultUserId is set only when a DefaultUser is configured, and it then owns
                    // newly created qspaces. Otherwise the root user's id is queried at each use.
                    long? defaultUserId = null;

                    // Each system role is found by name or created. An existing role is read with
                    // a count followed by a separate id query; a new one gets its id from
                    // InsertAndReturnIdAsync. The ids land in SystemRoles and are used below, for
                    // example as the RoleId of root and of the default user.
                    if (await masterDatabase.ExecuteQueryAsync<int>(db => db.Roles.Where(_u => _u.Name == "Administrator").CountAsync()).ConfigureAwait(false) != 0)
                        SystemRoles.Administrator = (int)await masterDatabase.ExecuteQueryAsync<long>(db => db.Roles.Where(_u => _u.Name == "Administrator").Select(_r => _r.Id).FirstOrDefaultAsync()).ConfigureAwait(false);
                    else
                    {
                        ConsoleEx.WriteLine("No system role 'Administrator' found. Creating...");
                        // Administrator receives UserPrivileges.ALL; the User and Guest roles
                        // below receive User and None.
                        var role = new Role
                        {
                            Name = "Administrator",
                            Description = "Administrator Role",
                            Privileges = UserPrivileges.ALL,
                            IsSystemRole = true,
                        };
                        SystemRoles.Administrator = await masterDatabase.ExecuteQueryAsync<long>(db => db.InsertAndReturnIdAsync(role, m => m.Id)).ConfigureAwait(false);
                    }

                    if (await masterDatabase.ExecuteQueryAsync<int>(db => db.Roles.Where(_u => _u.Name == "User").CountAsync()).ConfigureAwait(false) != 0)
                        SystemRoles.User = (int)await masterDatabase.ExecuteQueryAsync<long>(db => db.Roles.Where(_u => _u.Name == "User").Select(_r => _r.Id).FirstOrDefaultAsync()).ConfigureAwait(false);
                    else
                    {
                        ConsoleEx.WriteLine("No system role 'User' found. Creating...");
                        var role = new Role
                        {
                            Name = "User",
                            Description = "User Role",
                            Privileges = UserPrivileges.User,
                            IsSystemRole = true,
                        };
                        SystemRoles.User = await masterDatabase.ExecuteQueryAsync<long>(db => db.InsertAndReturnIdAsync(role, m => m.Id)).ConfigureAwait(false);
                    }

                    if (await masterDatabase.ExecuteQueryAsync<int>(db => db.Roles.Where(_u => _u.Name == "Guest").CountAsync()).ConfigureAwait(false) != 0)
                        SystemRoles.Guest = (int)await masterDatabase.ExecuteQueryAsync<long>(db => db.Roles.Where(_u => _u.Name == "Guest").Select(_r => _r.Id).FirstOrDefaultAsync()).ConfigureAwait(false);
                    else
                    {
                        ConsoleEx.WriteLine("No system role 'Guest' found. Creating...");
                        var role = new Role
                        {
                            Name = "Guest",
                            Description = "Guest Role",
                            Privileges = UserPrivileges.None,
                            IsSystemRole = true,
                        };
                        SystemRoles.Guest = await masterDatabase.ExecuteQueryAsync<long>(db => db.InsertAndReturnIdAsync(role, m => m.Id)).ConfigureAwait(false);
                    }

                    // A root user is created only when none exists, assigned to the Administrator
                    // role. Its stored PasswordHash is SHA-512 applied over the client-style
                    // PasswordHash of its initial password, the same two-step form used for the
                    // default user. AllowedIp is "*" only under the reactor with ExposeRootUser
                    // set, and null otherwise.
                    if (await masterDatabase.ExecuteQueryAsync<int>(db => db.Users.Where(_u => _u.Username == "root").CountAsync()).ConfigureAwait(false) == 0)
                    {
                        ConsoleEx.WriteLine("No root user found. Creating root user...");
                        var rootUser = new User
                        {
                            IsEnabled = true,
                            Username = "root",
                            Name = "Root",
                            Email = "root@localhost",
                            PasswordHash = Welbelio.Cryptography.Hashing.ComputeSha512(Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash("root"), 0),
                            AllowedIp = IsRunningInReactor && configs.ExposeRootUser ? "*" : null,
                            Description = "Root user",
                            RoleId = SystemRoles.Administrator,
                            PushNotifications = false,
                            EmailNotifications = false,
                        };
                        await masterDatabase.ExecuteQueryAsync(db => db.InsertAsync(rootUser)).ConfigureAwait(false);
                    }

                    var needsPasswordRehash = false;
                    // A disabled root is enabled again on every Primary start. The same read
                    // checks whether root's stored hash equals the fixed value in the comparison.
                    // Any failure here, including a missing root row, is only asserted and leaves
                    // needsPasswordRehash false.
                    try
                    {
                        await using (var masterContext = masterDatabase.GetDB())
                        {
                            var currentUser = await masterContext.Users.FirstOrDefaultAsync(_u => _u.Username == "root");
                            currentUser.IsEnabled = true;
                            await masterContext.SaveChangesAsync();
                            needsPasswordRehash = currentUser.PasswordHash == "DB43DC292A15534502DA6D9D7F9558EBC01A09ECFB37E2DDC793786208533467";
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Was unable to enable root...");
                    }

                    // On a match, every user's stored PasswordHash gets one more SHA-512 round,
                    // all in one save. Afterwards root's hash no longer equals the fixed value, so
                    // the rehash does not run again on later starts.
                    if (needsPasswordRehash)
                    {
                        await using (var masterContext = masterDatabase.GetDB())
                        {
                            foreach (var user in await masterContext.Users.ToListAsync())
                                user.PasswordHash = Welbelio.Cryptography.Hashing.ComputeSha512(user.PasswordHash, 0);
                            await masterContext.SaveChangesAsync();
                        }
                    }

                    // A DefaultUser with a username is created or refreshed on every Primary
                    // start, always as an enabled Administrator. Its name, email, password,
                    // allowed IP and description are overwritten from configuration each time. An
                    // existing user with that name who is not an admin causes an exception rather
                    // than a role change.
                    var defaultUser = configs.DefaultUser;
                    if (defaultUser != null && !string.IsNullOrWhiteSpace(defaultUser.Username))
                    {
                        ConsoleEx.WriteLine("Creating Default user...");
                        var createUserRequest = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create.Request
                        {
                            UserName = defaultUser.Username?.TrimOrNull(),
                            PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(defaultUser.Password?.TrimOrNull()),
                            AllowedIP = defaultUser.AllowedIP?.TrimOrNull(),
                            SSHKey = defaultUser.SshKey?.TrimOrNull(),
                            Email = defaultUser.Email?.TrimOrNull(),
                            Description = defaultUser.Description?.TrimOrNull(),
                            RoleId = SystemRoles.Administrator,
                            Name = defaultUser.Name?.TrimOrNull(),
                        };
                        var reqUserName = createUserRequest.UserName;
                        // CheckUserCreateRequest returns an error text or null. A non-null result
                        // throws, and the outer catch turns that into a startup failure.
                        var requestError = await Helpers.CheckUserCreateRequest(createUserRequest, true);
                        if (requestError != null)
                            throw new Exception("**** ERROR While creating default user! (" + requestError);

                        string publicKey = null;
                        string sshKeyComment = null;
                        // An SSH key, when given, must decode to a public key, otherwise startup
                        // fails. The comment part of the key line is kept for the stored auth key.
                        if (!string.IsNullOrWhiteSpace(createUserRequest.SSHKey))
                        {
                            publicKey = Welbelio.Cryptography.SshKey.DecodeSshPublicKey(createUserRequest.SSHKey, out sshKeyComment);
                            if (string.IsNullOrWhiteSpace(publicKey))
                                throw new Exception("*** ERROR : Could not parse ssh key.");
                        }

                        await using (var masterContext = masterDatabase.GetDB())
                        {
                            var userCreated = false;
                            var currentUser = await masterContext.Users
                                                                 .Include(u => u.UserAuthKeys)
                                                                 .Include(u => u.Role)
                                                                 .FirstOrDefaultAsync(_u => _u.Username == reqUserName);
                            // UserAuthKeys and Role are loaded with the user, so the existing keys
                            // can be compared below without further queries.
                            if (currentUser != null && !currentUser.IsAdmin)
                                throw new Exception("*** Error cannot escalate a non-Admin user using configs");
                            if (currentUser == null)
                            {
                                ConsoleEx.WriteLine("No DefaultUser (" + reqUserName + ") found. Creating new user...");
                                userCreated = true;
                                currentUser = new User { Username = reqUserName };
                            }
                            currentUser.IsEnabled = true;
                            currentUser.Username = reqUserName;
                            currentUser.Name = createUserRequest.Name;
                            currentUser.Email = createUserRequest.Email;
                            // The stored hash is SHA-512 over the request's PasswordHash, the same
                            // form as the root user's.
                            currentUser.PasswordHash = Welbelio.Cryptography.Hashing.ComputeSha512(createUserRequest.PasswordHash, 0);
                            currentUser.AllowedIp = createUserRequest.AllowedIP;
                            currentUser.Description = createUserRequest.Description;
                            currentUser.RoleId = SystemRoles.Administrator;
                            // The key is added only when none of this user's auth keys has the
                            // same public key, so restarts with unchanged configuration add
                            // nothing. Configuring a different key adds a second entry and keeps
                            // the old one.
                            if (!string.IsNullOrWhiteSpace(publicKey))
                            {
                                if (currentUser.UserAuthKeys == null)
                                    currentUser.UserAuthKeys = new List<UserAuthKey>();
                                if (!currentUser.UserAuthKeys.Any(k => k.PublicKey == publicKey))
                                {
                                    currentUser.UserAuthKeys.Add(new UserAuthKey
                                    {
                                        User = currentUser,
                                        Name = "Default",
                                        PublicKey = publicKey,
                                        Fingerprint = Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(publicKey, ":"),
                                        Comment = sshKeyComment,
                                    });
                                }
                            }
                            // A new user must be added to the context explicitly; an existing one
                            // is already tracked, so SaveChangesAsync writes its updates. The
                            // saved user's id becomes defaultUserId.
                            if (userCreated)
                                await masterContext.Users.AddAsync(currentUser);
                            await masterContext.SaveChangesAsync();
                            defaultUserId = currentUser.Id;
                        }
                    }

                    await using (var masterContext = masterDatabase.GetDB())
                    {
                        // The catch-all group '*' is created once and holds every qspace and
                        // entity present at that moment. Qspaces or entities created afterwards
                        // are not added by this step.
                        if (!await masterContext.EntityGroups.AnyAsync(g => g.Name == "*"))
                        {
                            ConsoleEx.WriteLine("No default EntityGroup '*' found. Creating...");
                            var defaultGroup = new EntityGroup
                            {
                                Name = "*",
                                NameLower = "*",
                                Description = "Default Entity Group",
                            };
                            defaultGroup.QuantumSpaces = await masterContext.QuantumSpaces.ToListAsync();
                            defaultGroup.Entities = await masterContext.Entities.ToListAsync();
                            masterContext.Add(defaultGroup);
                            await masterContext.SaveChangesAsync();
                        }
                    }

                    await using (var masterContext = masterDatabase.GetDB())
                    {
                        // Every ephemeral entity row is deleted on each Primary start.
                        // ExecuteDeleteAsync issues the delete directly in the database without
                        // loading the rows.
                        await masterContext.Entities.Where(e => e.IsEphemeral).ExecuteDeleteAsync();
                        await masterContext.SaveChangesAsync();
                    }

                    await using (var masterContext = masterDatabase.GetDB())
                    {
                        // The 'Default' certificate is generated only under the reactor, for
                        // localhost, and a generation failure is logged while startup continues.
                        // Outside the reactor the lookup result may stay null, and the Default
                        // qspace's domain then has no certificate.
                        var certificate = await masterContext.Certificates.FirstOrDefaultAsync(c => c.Name == "Default");
                        var noQuantumSpaces = await masterContext.QuantumSpaces.CountAsync() == 0;
                        if (IsRunningInReactor && certificate == null)
                        {
                            ConsoleEx.WriteLine("No 'Default' certificate found. Creating...");
                            try
                            {
                                certificate = Helpers.GenerateNewDevCertificateForQspace("Default", "localhost");
                                await masterContext.AddAsync(certificate);
                                await masterContext.SaveChangesAsync();
                            }
                            catch (Exception ex)
                            {
                                ConsoleEx.WriteLine("Failed to setup 'Default' certificate! (" + ex.Message + ")");
                            }
                        }

                        // The 'Default' qspace is created only when no qspace exists at all. Its
                        // owner is the default user, or else root. Under the reactor it gets a
                        // debugger description and deployments disabled. Its id is stored under
                        // DefaultQuantumSpace through Registry.WriteConfig.
                        if (noQuantumSpaces)
                        {
                            ConsoleEx.WriteLine("No quantum spaces found. Creating 'Default'...");
                            var ownerId = defaultUserId ?? await masterDatabase.ExecuteQueryAsync<long>(db => db.Users.Where(_u => _u.Username == "root").Select(_u => _u.Id).FirstOrDefaultAsync());
                            var quantumSpace = await Helpers.CreateNewQuantumSpaceWithDefaults(masterContext, "Default", ownerId, QuantumSpaceTypes.Standard);
                            if (IsRunningInReactor)
                                quantumSpace.Description = "The default Quantum-Space used for development. Debugger will attach services to this Quantum-Space.";
                            quantumSpace.DisableDeployments = IsRunningInReactor;
                            quantumSpace.QuantumSpaceDomains = new List<QuantumSpaceDomain>
                            {
                                new QuantumSpaceDomain
                                {
                                    Domain = "localhost",
                                    StrictTransportSecurity = false,
                                    Certificate = certificate,
                                },
                            };
                            await masterContext.AddAsync(quantumSpace);
                            await masterContext.SaveChangesAsync();
                            await Registry.WriteConfig("DefaultQuantumSpace", quantumSpace.Id);
                        }
                    }

                    // Init data from configuration is applied only during first-time
                    // initialization. Groups are saved before any qspace is processed, so the
                    // FindAsync lookups below can see them.
                    if (isFirstTimeInit && initInfo != null)
                    {
                        if (initInfo.EntityGroups != null && initInfo.EntityGroups.Count > 0)
                        {
                            await using (var masterContext = masterDatabase.GetDB())
                            {
                                foreach (var groupInfo in initInfo.EntityGroups)
                                {
                                    // A blank group name throws, and the outer catch turns that
                                    // into a startup failure.
                                    if (string.IsNullOrWhiteSpace(groupInfo.Name))
                                        throw new Exception("Invalid name specified for entity group");
                                    var group = new EntityGroup
                                    {
                                        Name = groupInfo.Name,
                                        NameLower = groupInfo.Name.ToLowerInvariant(),
                                        Description = groupInfo.Description,
                                    };
                                    await masterContext.AddAsync(group);
                                }
                                await masterContext.SaveChangesAsync();
                            }
                        }

                        if (initInfo.QuantumSpaces != null && initInfo.QuantumSpaces.Count > 0)
                        {
                            await using (var masterContext = masterDatabase.GetDB())
                            {
                                foreach (var spaceInitInfo in initInfo.QuantumSpaces)
                                {
                                    if (spaceInitInfo == null || string.IsNullOrWhiteSpace(spaceInitInfo.Name))
                                        continue;

                                    var spaceName = spaceInitInfo.Name?.TrimOrNull();
                                    if (string.IsNullOrWhiteSpace(spaceName))
                                        throw new Exception("Invalid name specified for qspace");

                                    var ownerId = defaultUserId ?? await masterDatabase.ExecuteQueryAsync<long>(db => db.Users.Where(_u => _u.Username == "root").Select(_u => _u.Id).FirstOrDefaultAsync());
                                    // Each qspace starts from CreateNewQuantumSpaceWithDefaults
                                    // with its configured Type and the same owner rule as the
                                    // Default qspace.
                                    var quantumSpace = await Helpers.CreateNewQuantumSpaceWithDefaults(masterContext, spaceName, ownerId, spaceInitInfo.Type);

                                    if (spaceInitInfo.EntityGroups != null && spaceInitInfo.EntityGroups.Count > 0)
                                    {
                                        quantumSpace.EntityGroups = new List<EntityGroup>();
                                        foreach (var currentName in spaceInitInfo.EntityGroups)
                                        {
                                            if (string.IsNullOrWhiteSpace(currentName))
                                                throw new Exception($"Invalid name specified for entity group for qspace '{spaceInitInfo.Name}'");
                                            // Groups are looked up by primary key using the
                                            // lowercased name. An unknown name throws, so qspace
                                            // init data may only reference groups that already
                                            // exist, such as those created from the EntityGroups
                                            // list above.
                                            var group = await masterContext.EntityGroups.FindAsync(currentName.ToLowerInvariant());
                                            if (group == null)
                                                throw new Exception($"Could not find entity group '{currentName}' for qspace '{spaceInitInfo.Name}'");
                                            quantumSpace.EntityGroups.Add(group);
                                        }
                                    }

                                    if (spaceInitInfo.Domains != null && spaceInitInfo.Domains.Count > 0)
                                    {
                                        quantumSpace.QuantumSpaceDomains = new List<QuantumSpaceDomain>();
                                        foreach (var domainInfo in spaceInitInfo.Domains)
                                        {
                                            var domain = new QuantumSpaceDomain
                                            {
                                                Domain = domainInfo.Domain,
                                                StrictTransportSecurity = false,
                                            };
                                            // A requested dev certificate that fails to generate
                                            // is logged, and the domain is still added without
                                            // one. Every domain starts with
                                            // StrictTransportSecurity off.
                                            if (domainInfo.GenerateDevCertificate)
                                            {
                                                try
                                                {
                                                    domain.Certificate = Helpers.GenerateNewDevCertificateForQspace(quantumSpace.NameProper, domainInfo.Domain);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ConsoleEx.WriteLine($"Failed to setup '{quantumSpace.NameProper}' certificate! ({ex.Message})");
                                                }
                                            }
                                            quantumSpace.QuantumSpaceDomains.Add(domain);
                                        }
                                    }

                                    if (spaceInitInfo.ServiceGroups != null && spaceInitInfo.ServiceGroups.Count > 0)
                                    {
                                        quantumSpace.ServiceGroups = new List<ServiceGroup>();
                                        foreach (var serviceGroupInfo in spaceInitInfo.ServiceGroups)
                                        {
                                            // NameLower is the lowercased service group name, so
                                            // each entry needs a Name.
                                            var serviceGroup = new ServiceGroup
                                            {
                                                Name = serviceGroupInfo.Name,
                                                NameLower = serviceGroupInfo.Name.ToLowerInvariant(),
                                                Description = serviceGroupInfo.Description,
                                            };
                                            quantumSpace.ServiceGroups.Add(serviceGroup);
                                        }
                                    }

                                    // Each qspace is saved on its own, so when a later entry
                                    // throws, the earlier ones are already in the database.
                                    await masterContext.AddAsync(quantumSpace);
                                    await masterContext.SaveChangesAsync();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The assert receives the original exception; the rethrown one carries only
                    // its message, prefixed with the provider.
                    DebugEx.Assert(ex, $"Could not setup/initialize master DB ({configs.MainDatabase.Provider})");
                    throw new Exception($"Could not setup/initialize master DB ({configs.MainDatabase.Provider}) : {ex.Message}");
                }
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // The logging, metrics and AppData databases follow the same validation and provider
            // switch as the main one. Each requires a provider and a connection string even on a
            // Secondary instance.
            Database<dbLoggingSchemaContext> loggingDatabase = null;
            if (configs.LoggingDatabase == null)
                throw new Exception("No valid logging database configuration found");
            if (string.IsNullOrWhiteSpace(configs.LoggingDatabase.Provider))
                throw new Exception("No valid logging database provider found");
            if (string.IsNullOrWhiteSpace(configs.LoggingDatabase.ConnectionString))
                throw new Exception("No valid logging database ConnectionString found");

            var loggingProvider = configs.LoggingDatabase.Provider?.ToLowerInvariant();
            if (loggingProvider == "Sqlite".ToLowerInvariant())
            {
                // CleanOldDB("Logging") runs before the connection string is parsed and the path
                // resolved.
                Helpers.CleanOldDB("Logging");
                var connStrParts = configs.LoggingDatabase.ConnectionString?.BreakToSimpleKeyValuePairDictionary(';', '=', true, true);
                if (!connStrParts.ContainsKey("data source"))
                    throw new Exception("Invalid SQLite connection string for `Logging Database`. Does not contain 'data source' property");
                var dataSource = connStrParts["data source"];
                if (!string.IsNullOrWhiteSpace(dataSource))
                {
                    dataSource = dataSource.Replace("%DataPath%", configs.DataPath, StringComparison.Ordinal);
                    dataSource = NamingHelpers.FixFilePath(dataSource, false);
                    connStrParts["data source"] = dataSource;
                }
                // A threshold above zero deletes an existing file larger than that many gigabytes
                // before it is opened. For example, a threshold of 2 is compared against 2 ×
                // 1073741824 = 2147483648 bytes, so a 2.5 GB file is removed. Deletion errors are
                // only asserted.
                if (configs.LoggingDatabase.AutoDeleteFileSizeThresholdGB > 0)
                {
                    try
                    {
                        if (File.Exists(dataSource) && new FileInfo(dataSource).Length > configs.LoggingDatabase.AutoDeleteFileSizeThresholdGB * 1073741824L)
                        {
                            ConsoleEx.WriteLine($"Auto-deleting logging database, since it surpassed the configured limit of {configs.LoggingDatabase.AutoDeleteFileSizeThresholdGB}gb ...");
                            File.Delete(dataSource);
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Auto-delete logging database failed");
                    }
                }
                var connectionString = string.Join(";", connStrParts.Select(kv => kv.Key + "=" + kv.Value));
                Helpers.InitSqliteDB(dataSource, "logging");
                // The resolved path is kept in loggingDbSqliteFilePath. DBCheckPeriodicWorker
                // starts for any threshold of zero or more, while the deletion above needs a
                // threshold greater than zero.
                loggingDbSqliteFilePath = dataSource;
                Registry.DB_Logging = loggingDatabase = new Database<dbLoggingSchemaContext>(connectionString, typeof(dbLoggingSchemaContext_Sqlite));
                loggingDatabase.DatabaseEngine = Database.DatabaseEngines.SQLite;
                if (configs.LoggingDatabase.AutoDeleteFileSizeThresholdGB >= 0)
                    DBCheckPeriodicWorker.Start();
                Registry.IsAnyUsingSQLite = true;
            }
            else if (loggingProvider == "MySql".ToLowerInvariant())
            {
                Registry.DB_Logging = loggingDatabase = new Database<dbLoggingSchemaContext>(Helpers.fixMySqlConnectionString(configs.LoggingDatabase.ConnectionString), typeof(dbLoggingSchemaContext_MySql));
                loggingDatabase.DatabaseEngine = Database.DatabaseEngines.MySql;
            }
            else if (loggingProvider == "MSSQL".ToLowerInvariant())
            {
                Registry.DB_Logging = loggingDatabase = new Database<dbLoggingSchemaContext>(configs.LoggingDatabase.ConnectionString, typeof(dbLoggingSchemaContext_MSSQL));
                loggingDatabase.DatabaseEngine = Database.DatabaseEngines.MSSQL;
            }
            else if (loggingProvider == "PostgreSQL".ToLowerInvariant())
            {
                Registry.DB_Logging = loggingDatabase = new Database<dbLoggingSchemaContext>(Helpers.fixPostgreConnectionString(configs.LoggingDatabase.ConnectionString), typeof(dbLoggingSchemaContext_PostgreSQL));
                loggingDatabase.DatabaseEngine = Database.DatabaseEngines.PostgreSQL;
            }
            else
                throw new Exception("Could not find database provider");

            // Migration runs on Primary only, with no local catch, so a failure aborts startup
            // directly.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                ConsoleEx.WriteLine("Setting-up/migrating logging database (" + loggingProvider + ")...");
                await loggingDatabase.Migrate();
            }

            Database<dbMetricsSchemaContext> metricsDatabase = null;
            if (configs.MetricsDatabase == null)
                throw new Exception("No valid metrics database configuration found");
            if (string.IsNullOrWhiteSpace(configs.MetricsDatabase.Provider))
                throw new Exception("No valid metrics database provider found");
            if (string.IsNullOrWhiteSpace(configs.MetricsDatabase.ConnectionString))
                throw new Exception("No valid metrics database ConnectionString found");

            var metricsProvider = configs.MetricsDatabase.Provider?.ToLowerInvariant();
            if (metricsProvider == "Sqlite".ToLowerInvariant())
            {
                // Metrics mirrors the logging setup, including CleanOldDB and the size-based
                // deletion, but starts no periodic worker. Its path is kept in
                // metricsDbSqliteFilePath.
                Helpers.CleanOldDB("Metrics");
                var connStrParts = configs.MetricsDatabase.ConnectionString?.BreakToSimpleKeyValuePairDictionary(';', '=', true, true);
                if (!connStrParts.ContainsKey("data source"))
                    throw new Exception("Invalid SQLite connection string for `Metrics Database`. Does not contain 'data source' property");
                var dataSource = connStrParts["data source"];
                if (!string.IsNullOrWhiteSpace(dataSource))
                {
                    dataSource = dataSource.Replace("%DataPath%", configs.DataPath, StringComparison.Ordinal);
                    dataSource = NamingHelpers.FixFilePath(dataSource, false);
                    connStrParts["data source"] = dataSource;
                }
                if (configs.MetricsDatabase.AutoDeleteFileSizeThresholdGB > 0)
                {
                    try
                    {
                        if (File.Exists(dataSource) && new FileInfo(dataSource).Length > configs.MetricsDatabase.AutoDeleteFileSizeThresholdGB * 1073741824L)
                        {
                            ConsoleEx.WriteLine($"Auto-deleting metrics database, since it surpassed the configured limit of {configs.MetricsDatabase.AutoDeleteFileSizeThresholdGB}gb ...");
                            File.Delete(dataSource);
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Auto-delete metrics database failed");
                    }
                }
                var connectionString = string.Join(";", connStrParts.Select(kv => kv.Key + "=" + kv.Value));
                Helpers.InitSqliteDB(dataSource, "metrics");
                metricsDbSqliteFilePath = dataSource;
                Registry.DB_Metrics = metricsDatabase = new Database<dbMetricsSchemaContext>(connectionString, typeof(dbMetricsSchemaContext_Sqlite));
                metricsDatabase.DatabaseEngine = Database.DatabaseEngines.SQLite;
                Registry.IsAnyUsingSQLite = true;
            }
            else if (metricsProvider == "MySql".ToLowerInvariant())
            {
                Registry.DB_Metrics = metricsDatabase = new Database<dbMetricsSchemaContext>(Helpers.fixMySqlConnectionString(configs.MetricsDatabase.ConnectionString), typeof(dbMetricsSchemaContext_MySql));
                metricsDatabase.DatabaseEngine = Database.DatabaseEngines.MySql;
            }
            else if (metricsProvider == "MSSQL".ToLowerInvariant())
            {
                Registry.DB_Metrics = metricsDatabase = new Database<dbMetricsSchemaContext>(configs.MetricsDatabase.ConnectionString, typeof(dbMetricsSchemaContext_MSSQL));
                metricsDatabase.DatabaseEngine = Database.DatabaseEngines.MSSQL;
            }
            else if (metricsProvider == "PostgreSQL".ToLowerInvariant())
            {
                Registry.DB_Metrics = metricsDatabase = new Database<dbMetricsSchemaContext>(Helpers.fixPostgreConnectionString(configs.MetricsDatabase.ConnectionString), typeof(dbMetricsSchemaContext_PostgreSQL));
                metricsDatabase.DatabaseEngine = Database.DatabaseEngines.PostgreSQL;
            }
            else
                throw new Exception("Could not find database provider");

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                ConsoleEx.WriteLine("Setting-up/migrating metrics database (" + metricsProvider + ")...");
                await metricsDatabase.Migrate();
            }

            Database<dbAppDataSchemaContext> appDataDatabase = null;
            if (configs.AppDataDatabase == null)
                throw new Exception("No valid AppData database configuration found");
            if (string.IsNullOrWhiteSpace(configs.AppDataDatabase.Provider))
                throw new Exception("No valid AppData database provider found");
            if (string.IsNullOrWhiteSpace(configs.AppDataDatabase.ConnectionString))
                throw new Exception("No valid AppData database ConnectionString found");

            var appDataProvider = configs.AppDataDatabase.Provider?.ToLowerInvariant();
            if (appDataProvider == "Sqlite".ToLowerInvariant())
            {
                // AppData gets neither CleanOldDB nor size-based deletion; only the data source is
                // resolved.
                var connStrParts = configs.AppDataDatabase.ConnectionString?.BreakToSimpleKeyValuePairDictionary(';', '=', true, true);
                if (!connStrParts.ContainsKey("data source"))
                    throw new Exception("Invalid SQLite connection string for `PppData Database`. Does not contain 'data source' property");
                var dataSource = connStrParts["data source"];
                if (!string.IsNullOrWhiteSpace(dataSource))
                {
                    dataSource = dataSource.Replace("%DataPath%", configs.DataPath, StringComparison.Ordinal);
                    dataSource = NamingHelpers.FixFilePath(dataSource, false);
                    connStrParts["data source"] = dataSource;
                }
                var connectionString = string.Join(";", connStrParts.Select(kv => kv.Key + "=" + kv.Value));
                Helpers.InitSqliteDB(dataSource, "appdata");
                Registry.DB_AppData = appDataDatabase = new Database<dbAppDataSchemaContext>(connectionString, typeof(dbAppDataSchemaContext_Sqlite));
                appDataDatabase.DatabaseEngine = Database.DatabaseEngines.SQLite;
                Registry.IsAnyUsingSQLite = true;
            }
            else if (appDataProvider == "MySql".ToLowerInvariant())
            {
                Registry.DB_AppData = appDataDatabase = new Database<dbAppDataSchemaContext>(Helpers.fixMySqlConnectionString(configs.AppDataDatabase.ConnectionString), typeof(dbAppDataSchemaContext_MySql));
                appDataDatabase.DatabaseEngine = Database.DatabaseEngines.MySql;
            }
            else if (appDataProvider == "MSSQL".ToLowerInvariant())
            {
                Registry.DB_AppData = appDataDatabase = new Database<dbAppDataSchemaContext>(configs.AppDataDatabase.ConnectionString, typeof(dbAppDataSchemaContext_MSSQL));
                appDataDatabase.DatabaseEngine = Database.DatabaseEngines.MSSQL;
            }
            else if (appDataProvider == "PostgreSQL".ToLowerInvariant())
            {
                Registry.DB_AppData = appDataDatabase = new Database<dbAppDataSchemaContext>(Helpers.fixPostgreConnectionString(configs.AppDataDatabase.ConnectionString), typeof(dbAppDataSchemaContext_PostgreSQL));
                appDataDatabase.DatabaseEngine = Database.DatabaseEngines.PostgreSQL;
            }
            else
                throw new Exception("Could not find database provider");

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                ConsoleEx.WriteLine("Setting-up/migrating AppData database (" + appDataProvider + ")...");
                await appDataDatabase.Migrate();
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // Slot repairs run on Primary after all databases exist. This first pass finds each
            // qspace that has a SlotId but no SlotReservation row for that slot. It builds the
            // missing reservations from SlotId and Id in one query with a subquery and saves them
            // together.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                await using (var masterContext = masterDatabase.GetDB())
                {
                    var missingReservations = await masterContext.QuantumSpaces
                                                                 .Where(q => q.SlotId != null && !masterContext.SlotReservations.Any(s => s.SlotId == q.SlotId))
                                                                 .Select(q => new SlotReservation { SlotId = q.SlotId.Value, QuantumSpaceId = q.Id })
                                                                 .ToListAsync();
                    if (missingReservations.Count > 0)
                    {
                        ConsoleEx.WriteLine("Fixing missing slot reservations...");
                        masterContext.AddRange(missingReservations);
                        await masterContext.SaveChangesAsync();
                    }
                }
            }

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                await using (var masterContext = masterDatabase.GetDB())
                {
                    // Reservations with a SlotId of 25 or more are treated as invalid. For each
                    // one, the qspace loses its SlotId, the reservation row is removed and saved,
                    // and only then is ReserveSlotForQuantumSpace called with the qspace id.
                    var invalidReservations = await masterContext.SlotReservations
                                                                 .Include(s => s.QuantumSpace)
                                                                 .Where(q => q.SlotId >= 25)
                                                                 .ToListAsync();
                    if (invalidReservations.Count > 0)
                    {
                        foreach (var reservation in invalidReservations)
                        {
                            ConsoleEx.WriteLine("Fixing invalid slot reservations for qspace '" + reservation.QuantumSpace.NameProper + "'...");
                            reservation.QuantumSpace.SlotId = null;
                            masterContext.Remove(reservation);
                            await masterContext.SaveChangesAsync();
                            await Helpers.ReserveSlotForQuantumSpace(reservation.QuantumSpace.Id);
                        }
                    }
                }
            }

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                List<QuantumSpace> orphanedSpaces = null;
                await using (var masterContext = masterDatabase.GetDB())
                {
                    // Non-virtual qspaces without a slot are collected here. Their slot
                    // reservations are requested after this context is disposed, one qspace at a
                    // time. Virtual qspaces get no slot from this step.
                    orphanedSpaces = await masterContext.QuantumSpaces.Where(q => q.SlotId == null && !q.IsVirtual).ToListAsync();
                    if (orphanedSpaces.Count > 0)
                    {
                        foreach (var orphanedSpace in orphanedSpaces)
                            orphanedSpace.SlotId = null;
                        await masterContext.SaveChangesAsync();
                    }
                }

                if (orphanedSpaces != null && orphanedSpaces.Count > 0)
                {
                    ConsoleEx.WriteLine("Reserving slot reservations for orphaned qspaces...");
                    foreach (var orphanedSpace in orphanedSpaces)
                        await Helpers.ReserveSlotForQuantumSpace(orphanedSpace.Id);
                }
            }

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                ConsoleEx.WriteLine("Cleaning up log strings...");
                // Log string cleanup is awaited through TimeoutAfter with a five-second limit.
                await dbLoggingSchemaContext.CleanupLogStrings().TimeoutAfter(TimespanEx.FromSeconds(5));
            }

            // The back-compatibility migrator runs on Primary after the schema migrations and slot
            // repairs.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
                await Migrations.BackCompatibility.Migrator.MigrateAsync();

            // Without a configured key, the value stored under ServerKey is used. When that is
            // missing or not a valid private key, a new NIST P-521 ECDSA pair is generated, and
            // the private half is written back under ServerKey for later reads. The same key is
            // later passed to SPChannelServer.
            if (configs.PrivateKey == null)
            {
                configs.PrivateKey = await Registry.ReadConfig("ServerKey").ConfigureAwait(false);
                if (!Welbelio.Cryptography.Asymmetric.Common.IsValidPrivateKey(configs.PrivateKey))
                {
                    ConsoleEx.WriteLine("No private key for server found.. generating new one...");
                    Welbelio.Cryptography.Asymmetric.ECDSA.GenerateKeyPair(Welbelio.Cryptography.Asymmetric.ECDSA.CurveType.NIST_P521, out string? newPublicKey, out string? newPrivateKey);
                    configs.PrivateKey = newPrivateKey;
                    await Registry.WriteConfig("ServerKey", configs.PrivateKey).ConfigureAwait(false);
                }
            }

            ConsoleEx.WriteLine();
            ConsoleEx.WriteLine("===============================================================================================");
            ConsoleEx.WriteLine("===============================================================================================");
            ConsoleEx.WriteLine();
            // GetFingerprint receives the private key string with ':' as separator, and the result
            // is printed between banner lines on every start.
            ConsoleEx.WriteLine("     Servers public key fingerprint is " + Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(configs.PrivateKey, ":"));
            ConsoleEx.WriteLine();
            ConsoleEx.WriteLine("===============================================================================================");
            ConsoleEx.WriteLine("===============================================================================================");
            ConsoleEx.WriteLine();

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // The metrics cache under the temp directory is wiped and recreated on each start;
            // both steps swallow errors. MetricsCacheDirectory is set only if the directory exists
            // afterwards.
            var metricsCachePath = Path.Combine(Path.GetTempPath(), "lighthouse.metricsCache");
            if (Directory.Exists(metricsCachePath))
            {
                try
                {
                    Directory.Delete(metricsCachePath, true);
                }
                catch { }
            }
            try
            {
                Directory.CreateDirectory(metricsCachePath);
            }
            catch { }
            if (Directory.Exists(metricsCachePath))
                Registry.MetricsCacheDirectory = metricsCachePath;

            // Each entry of SharedMetricsFiles gets a new file from CreateMetricsCachePath, opened
            // with FileMode.Create (which truncates an existing file), no sharing, a one-byte
            // buffer and the random-access hint.
            for (int fileIndex = 0; fileIndex < Registry.SharedMetricsFiles.Length; fileIndex++)
                Registry.SharedMetricsFiles[fileIndex] = new SharedStreamBucketTracker(new FileStream(CreateMetricsCachePath(), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.RandomAccess));

            // EntityManager initialization is Primary-only and comes after all databases, repairs
            // and the server key are in place.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
                await Registry.EntityManager.Initialize();

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            try
            {
                // Two local lookups over the same QuantumSpaceInfo objects are filled, one by Name
                // and one by Id. They are handed to the registry only after every qspace has been
                // processed.
                var spaceInfoByName = new DictionaryTS<string, QuantumSpaceInfo>();
                var spaceInfoById = new DictionaryTS<long, QuantumSpaceInfo>();
                var qSpacesDirectory = EnvironmentEx.PathCombineSafe(Registry.Configs.DataPath, "qSpaces");
                if (!Directory.Exists(qSpacesDirectory))
                {
                    try
                    {
                        Directory.CreateDirectory(qSpacesDirectory);
                    }
                    catch { }
                }
                // The qSpaces root directory is required: unlike a per-qspace directory, its
                // absence stops startup.
                if (!Directory.Exists(qSpacesDirectory))
                    throw new Exception("Could not create QuantumSpaces data directory at " + qSpacesDirectory);

                // Qspaces are read without tracking and with their Deployment included, so the
                // hologram lookup below needs no further query.
                var quantumSpaces = await masterDatabase.ExecuteQueryAsync<List<QuantumSpace>>(_db => _db.QuantumSpaces.AsNoTracking().Include(q => q.Deployment).ToListAsync()).ConfigureAwait(false);
                if (quantumSpaces == null)
                    throw new Exception("Could not get QuantumSpaces from db");

                try
                {
                    // Subdirectories are keyed by folder name, and every name equal to a qspace Id
                    // is removed from the map; whatever remains is deleted recursively. For
                    // example, folders "3", "7" and "tmp" with qspaces 3 and 7 delete only "tmp".
                    // Errors here are asserted and loading continues.
                    var existingDirectories = Directory.GetDirectories(qSpacesDirectory, "*", SearchOption.TopDirectoryOnly)
                                                       .ToDictionaryEx(k => Path.GetFileName(k));
                    foreach (var space in quantumSpaces)
                        existingDirectories.Remove(space.Id.ToString());
                    foreach (var (_, directory) in existingDirectories)
                    {
                        try
                        {
                            Directory.Delete(directory, true);
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    DebugEx.Assert(ex, "Caught exception while cleaning up qspace directory");
                }

                foreach (var quantumSpace in quantumSpaces)
                {
                    // Null qspaces and qspaces with blank names are skipped. A per-qspace
                    // directory that cannot be created is logged, but the qspace still loads.
                    if (quantumSpace == null || string.IsNullOrWhiteSpace(quantumSpace.Name))
                        continue;

                    try
                    {
                        var spaceName = quantumSpace.Name;
                        var spaceDirectory = Registry.GetDirectory_QSpace(quantumSpace.Id);
                        if (!Directory.Exists(spaceDirectory))
                        {
                            try
                            {
                                Directory.CreateDirectory(spaceDirectory);
                            }
                            catch { }
                        }
                        if (!Directory.Exists(spaceDirectory))
                            ConsoleEx.WriteLine("*** ERROR : Could not create data directory for " + quantumSpace.NameProper + " at " + spaceDirectory);

                        // OwnerId becomes 0 when the qspace has no owner, and DeploymentId is null
                        // without a deployment.
                        var spaceInfo = new QuantumSpaceInfo(quantumSpace.Id)
                        {
                            Name = quantumSpace.NameProper,
                            IsEnabled = quantumSpace.IsEnabled,
                            IsVirtual = quantumSpace.IsVirtual,
                            SlotId = quantumSpace.SlotId,
                            OwnerId = quantumSpace.OwnerId.GetValueOrDefault(),
                            DeploymentId = quantumSpace.Deployment?.Id,
                            Directory = spaceDirectory,
                        };

                        // The hologram id is the deployment's HologramId, falling back to the
                        // deployment Id. A missing or unreadable hologram file leaves Hologram
                        // unset, because deserialization errors are swallowed.
                        var hologramId = quantumSpace?.Deployment?.HologramId ?? quantumSpace.Deployment?.Id;
                        if (hologramId.HasValue)
                        {
                            var hologramFile = Registry.GetDirectory_HologramFile(quantumSpace.Id, hologramId.Value);
                            if (File.Exists(hologramFile))
                            {
                                try
                                {
                                    spaceInfo.Hologram = await Welbelio.Glow.SDK.HologramDescriptors.HologramTools.DeserializeAsync(hologramFile, Registry.HologramPassword, null, null, false);
                                }
                                catch { }
                            }
                        }

                        // A stored SlotId above 25 is dropped, and a qspace without a slot
                        // reserves one through its QuantumSpaceInfo. For example, SlotId 30
                        // becomes null and ReserveSlot runs, while SlotId 12 is kept as it is.
                        if (spaceInfo.SlotId.HasValue && spaceInfo.SlotId.Value > 25)
                            spaceInfo.SlotId = null;
                        if (!spaceInfo.SlotId.HasValue)
                            await spaceInfo.ReserveSlot();

                        // File cleanup runs before the service info is rebuilt, for every loaded
                        // qspace. Any exception in this block is asserted and rethrown, which ends
                        // startup.
                        await spaceInfo.CleanupFiles();
                        await spaceInfo.RebuildServiceInfo();

                        spaceInfoByName.Add(spaceName, spaceInfo);
                        spaceInfoById.Add(spaceInfo.Id, spaceInfo);
                    }
                    catch (Exception ex)
                    {
                        DebugEx.Assert(ex, "Unhandled exception while processing qSpace '" + quantumSpace.NameProper + "'");
                        throw;
                    }
                }

                // QuantumSpaces2 is keyed by Name and QuantumSpaces by Id; the reactor cleanup
                // below looks up "default" in QuantumSpaces2.
                Registry.QuantumSpaces2.AddFromSource(spaceInfoByName);
                Registry.QuantumSpaces.AddFromSource(spaceInfoById);

                // Virtual qspaces are linked after both lookups are published, because children
                // are resolved through Registry.QuantumSpaces. Bootstrapper carries the current
                // qspace into the child-id query. Ids with no loaded qspace are skipped, and every
                // found child is linked in both directions.
                foreach (var (_, qSpace) in spaceInfoByName)
                {
                    var bootstrapper = new Bootstrapper { qSpace = qSpace };
                    if (bootstrapper.qSpace.IsVirtual)
                    {
                        var childIds = await masterDatabase.ExecuteQueryAsync<List<long>>(bootstrapper.ListChildIdsAsync).ConfigureAwait(false);
                        foreach (var childId in childIds)
                        {
                            if (Registry.QuantumSpaces.TryGetValue(childId, out var child))
                            {
                                child.Parents.Add(bootstrapper.qSpace);
                                bootstrapper.qSpace.Children.Add(child);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception while loading qspaces");
                throw;
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // The web UI starts only when it is enabled and the mode is Primary. Duplicate ports
            // are removed through a hash set. Missing lists default to 15001 for HTTP and 15002
            // for HTTPS. Values outside 1..65534 are dropped, as is any HTTPS port already used
            // for HTTP. With TestPortIsOpen set, each port must also pass SocketPortTest, whose
            // errors are collected and printed. Example: HttpPort [80, 80, 8080] and HttpsPort
            // [8080, 443] give HTTP 80 and 8080 and HTTPS 443.
            if (configs?.WebUI?.IsEnabled == true && Registry.LighthouseMode == LighthouseMode.Primary)
            {
                var webUiConfigs = configs.WebUI;
                var testPort = webUiConfigs.TestPortIsOpen;
                var httpPortsConfig = webUiConfigs?.HttpPort?.ToHashSet()?.ToArray();
                var httpsPortsConfig = webUiConfigs?.HttpsPort?.ToHashSet()?.ToArray();
                var portErrors = new AsyncRef<string>();
                var http_ports = (httpPortsConfig ?? new[] { 15001 })
                                    .Where(p => p > 0 && p < 65535 && (!testPort || Welbelio.Tools.Network.SocketPortTest(p, portErrors, true)))
                                    .ToArray();
                var https_ports = (httpsPortsConfig ?? new[] { 15002 })
                                    .Where(p => p > 0 && p < 65535 && !http_ports.Contains(p) && (!testPort || Welbelio.Tools.Network.SocketPortTest(p, portErrors, true)))
                                    .ToArray();
                if (!string.IsNullOrWhiteSpace(portErrors.Value))
                    ConsoleEx.WriteLine("Port test errors : " + Environment.NewLine + portErrors.Value);

                var hasHttp = http_ports.Any();
                var hasHttps = https_ports.Any();

                // Kestrel runs with Microsoft log categories raised to Warning, scope validation
                // off, no Server header and HTTP/1.1 only on every listener; all listeners bind to
                // any IP.
                webServer = new WebHostBuilder()
                                .UseContentRoot(AppContext.BaseDirectory)
                                .ConfigureLogging(logging =>
                                {
                                    logging.AddFilter("Microsoft", LogLevel.Warning);
                                })
                                .UseEnvironment("Production")
                                .UseDefaultServiceProvider((context, options) =>
                                {
                                    options.ValidateScopes = false;
                                })
                                .UseKestrel(options =>
                                {
                                    options.AddServerHeader = false;
                                })
                                .ConfigureKestrel((context, options) =>
                                {
                                    var httpProtocols = HttpProtocols.Http1;
                                    foreach (var port in http_ports)
                                        options.ListenAnyIP(port, listenOptions =>
                                        {
                                            listenOptions.Protocols = httpProtocols;
                                        });

                                    // HTTPS uses a PFX file when one is configured. Otherwise,
                                    // with a system certificate name set, each connection gets a
                                    // certificate from SelectWebUICertificate based on the
                                    // client's SNI server name, limited to TLS 1.2 and 1.3. Setup
                                    // exceptions are logged, and HTTP listeners are unaffected.
                                    if (!string.IsNullOrWhiteSpace(webUiConfigs.PfxCertificate))
                                    {
                                        try
                                        {
                                            if (!File.Exists(webUiConfigs.PfxCertificate))
                                                ConsoleEx.WriteLine("Certificate not found at path '" + webUiConfigs.PfxCertificate + "'. HTTPS disabled");
                                            else
                                            {
                                                foreach (var port in https_ports)
                                                    options.ListenAnyIP(port, listenOptions =>
                                                    {
                                                        listenOptions.Protocols = httpProtocols;
                                                        listenOptions.UseHttps(webUiConfigs.PfxCertificate, webUiConfigs.PfxPassword ?? string.Empty);
                                                    });
                                            }
                                            hasHttps = Registry.WebUI_HasHTTPS = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            ConsoleEx.WriteLine("HTTPS setup failed (" + ex.Message + ")");
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(webUiConfigs.SystemCertificateName))
                                    {
                                        try
                                        {
                                            foreach (var port in https_ports)
                                                options.ListenAnyIP(port, listenOptions =>
                                                {
                                                    listenOptions.Protocols = httpProtocols;
                                                    listenOptions.UseHttps(new TlsHandshakeCallbackOptions
                                                    {
                                                        OnConnection = tlsContext =>
                                                        {
                                                            var certificateContext = SelectWebUICertificate(tlsContext.Connection, tlsContext.ClientHelloInfo.ServerName);
                                                            return new ValueTask<SslServerAuthenticationOptions>(new SslServerAuthenticationOptions
                                                            {
                                                                EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13,
                                                                ServerCertificateContext = certificateContext,
                                                            });
                                                        },
                                                    });
                                                });
                                            hasHttps = Registry.WebUI_HasHTTPS = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            ConsoleEx.WriteLine("HTTPS setup failed (" + ex.Message + ")");
                                        }
                                    }
                                })
                                .UseStartup<WebUI.Startup>()
                                .Build();

                // The server starts only if at least one port survived filtering. The start
                // message lists one URL per port on all interfaces.
                if (hasHttp || hasHttps)
                {
                    ConsoleEx.WriteLine("Starting web server at "
                                        + (hasHttp ? string.Join(", ", http_ports.Select(p => $"http://*:{p}")) + ", " : null)
                                        + (hasHttps ? string.Join(", ", https_ports.Select(p => $"https://*:{p}")) : null));
                    await webServer.StartAsync();
                    ConsoleEx.WriteLine("Web server started.");
                }
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                // SPChannel listens on the fixed port 15000, on Primary only, using the server
                // private key and the local/intranet connection limits from configuration. A false
                // result waits three seconds and then throws.
                var spChannelPort = 15000;
                if (!await Registry.SPChannelServer.StartAsync(spChannelPort, configs.PrivateKey, configs.AllowOnlyLocalConnections, configs.AllowOnlyIntranetConnections))
                {
                    await Task.Delay(3000);
                    throw new Exception($"Could not start SPChannel on port ({spChannelPort}).");
                }
                ConsoleEx.WriteLine($"[SPChannel.Server] Started on port {spChannelPort}.");
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // The system fiber carries the entity identity. When an auth key exists it also gets
            // the key id, a connection signature for this entity, the authority public key and the
            // salt; otherwise these are null. It is stored in the registry before the null check
            // and started with a ten-second timeout.
            var kaleidoscopeConnectionString = configs.KaleidoscopeConnectionString;
            var fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System",
                                                                  0L,
                                                                  Registry.FiberProtocol,
                                                                  Registry.EntityId,
                                                                  Registry.EntityType,
                                                                  kaleidoscopeConnectionString,
                                                                  Registry.AuthKey?.KeyId,
                                                                  Registry.AuthKey?.CreateConnectionSignature(Registry.EntityId, 0L, null, null),
                                                                  Registry.AuthKey?.AuthorityPublicKey,
                                                                  Registry.AuthKey?.Salt,
                                                                  LogLevel.Debug,
                                                                  configs.IsP2PEnabled,
                                                                  0L,
                                                                  null,
                                                                  true);
            Registry.SystemFiberMQ = fiber;
            if (fiber == null)
                throw new Exception("Could not create fiber.");

            await fiber.StartAsync().TimeoutAfter(TimespanEx.Seconds_10);

            // Consumers follow one pattern per bus. A shared consumer binds to the shared token
            // for this entity type and to the secondary routing key. A personal consumer binds to
            // broadcast, broadcast-by-type, entity-id and type-plus-id keys, plus the primary key
            // on Primary (a null entry otherwise). A null result from RegisterConsumer is only
            // traced, and startup continues.
            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                       },
                                       true,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.FileBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register filebus shared consumer");

            // FileBus gets an extra consumer on the primary routing key only on Primary, as
            // PingBus does below.
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ExchangeName,
                                           Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ExchangeName + " => " + Registry.EntityType,
                                           new[]
                                           {
                                               fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                           },
                                           false,
                                           QueueTypes.AsyncQueue,
                                           FiberBusses.FileBusHandlers.Bus.OnRx) == null)
                    DebugEx.TraceLog("[Fiber.MQ] Could not register filebus primary (personal) consumer");
            }

            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                       },
                                       true,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.EntityBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register entitybus/lighthouse shared consumer");

            // The personal EntityBus consumer is named after the entity id rather than the type,
            // matching its id-specific routing keys.
            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName + " => " + Registry.EntityId,
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
                                           fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true),
                                           Registry.LighthouseMode != LighthouseMode.Primary ? null : fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                       },
                                       false,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.EntityBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register personal consumer");

            // AnnouncementBus uses an ordered queue, unlike the async queues of the other buses,
            // and picks the Secondary or Primary handler set from the mode.
            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                       },
                                       true,
                                       QueueTypes.OrderedQueue,
                                       Registry.LighthouseMode != LighthouseMode.Primary
                                            ? FiberBusses.AnnouncementBusHandlers.Secondary.Bus.OnRx
                                            : FiberBusses.AnnouncementBusHandlers.Primary.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register AnnouncementBus/lighthouse shared consumer");

            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName + " => " + Registry.EntityId,
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
                                           fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true),
                                           Registry.LighthouseMode != LighthouseMode.Primary ? null : fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                       },
                                       false,
                                       QueueTypes.OrderedQueue,
                                       Registry.LighthouseMode != LighthouseMode.Primary
                                            ? FiberBusses.AnnouncementBusHandlers.Secondary.Bus.OnRx
                                            : FiberBusses.AnnouncementBusHandlers.Primary.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register personal consumer (AnnouncementBus)");

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName,
                                           Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName + " => " + Registry.EntityType,
                                           new[]
                                           {
                                               fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                           },
                                           false,
                                           QueueTypes.AsyncQueue,
                                           FiberBusses.PingBusHandlers.Bus.OnRx) == null)
                    DebugEx.TraceLog("[Fiber.MQ] Could not register PingBus consumer");
            }

            // LoggingBus has only a shared consumer; AppBus below has both a shared and a personal
            // one.
            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.LoggingBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.LoggingBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                       },
                                       true,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.LoggingBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register LoggingBus/lighthouse shared consumer");

            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName + " => " + Registry.EntityType + " [Shared]",
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                                       },
                                       true,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.AppBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register AppBus shared consumer");

            if (fiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName,
                                       Welbelio.Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName + " => " + Registry.EntityType,
                                       new[]
                                       {
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
                                           fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
                                           fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true),
                                           Registry.LighthouseMode != LighthouseMode.Primary ? null : fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
                                       },
                                       false,
                                       QueueTypes.AsyncQueue,
                                       FiberBusses.AppBusHandlers.Bus.OnRx) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register AppBus personal consumer");

            // Only the local reference is cleared; the fiber stays reachable through
            // Registry.SystemFiberMQ.
            fiber = null;

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // FirstTimeInit is marked completed only after the databases, qspaces, servers and
            // fiber consumers are set up, so the first-time seeding runs again if startup fails
            // earlier.
            if (isFirstTimeInit)
                await Registry.WriteConfig("FirstTimeInit", "completed");

            if (Registry.LighthouseMode == LighthouseMode.Primary)
                Registry.MetricsManager.Start();

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // Under the reactor, the Default qspace's app caches, cache tags, FSM buckets and
            // bucket tags are deleted for its slot, and all app mutexes are deleted regardless of
            // slot. This step needs the Default qspace to have a slot.
            if (IsRunningInReactor)
            {
                var defaultSpace = Registry.QuantumSpaces2.TryGetOrDefault("default", null);
                if (defaultSpace != null && defaultSpace.SlotId.HasValue)
                {
                    await using (var appDataContext = Registry.DB_AppData.GetDB_NoTracking())
                    {
                        var slotId = defaultSpace.SlotId.Value;
                        ConsoleEx.WriteLine("Cleaning/Resetting App data in 'Default' quantum space... (for debugger)");
                        await appDataContext.GetAppCaches(slotId).ExecuteDeleteAsync();
                        await appDataContext.GetAppCacheTags(slotId).ExecuteDeleteAsync();
                        await appDataContext.GetAppFSMBuckets(slotId).ExecuteDeleteAsync();
                        await appDataContext.GetAppFSMBucketTags(slotId).ExecuteDeleteAsync();
                        await appDataContext.AppMutexes.ExecuteDeleteAsync();
                    }
                }
            }

            // The distributed cache, jobs and FSM start on every instance; the mutex, job runner
            // and alert runner start only on Primary.
            await Registry.AppDistributedCache.Start();
            await Registry.AppDistributedJobs.Start();
            await Registry.AppDistributedFSM.Start();
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                await Registry.AppDistributedMutex.Start();
                Registry.JobRunner.Start();
                Registry.AlertRunner.Start();
            }

            if (!IsRunning)
                return LighthouseExitCodes.StartupCancelled;

            // The periodic hail starts first. Then one immediate hail runs on the thread pool and
            // is waited on synchronously for at most one second; Wait returns false on timeout,
            // and a slower hail keeps running in the background.
            LighthouseHail.StartPeriodicHail();
            Task.Run<bool>(LighthouseHail.HailAsync).Wait(1000);

            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                // Timer schedules are due time, then period. Certificate refresh runs at 40 s and
                // then every 72 h, the qspace metrics snapshot at 30 s and then every sampling
                // interval, and user audit cleanup at 60 s and then every 20 h, all on Primary
                // only. The ping timer fires at once and then every PingInterval on every
                // instance.
                certRefreshTimer.Change(TimeSpan.FromSeconds(40), TimeSpan.FromHours(72));
                qSpaceMetricsSnapshotTimer.Change(30000, Registry.MetricsSamplingInterval.MillisecondsI);
                userAuditCleanupTimer.Change(TimeSpan.FromSeconds(60), TimeSpan.FromHours(20));
            }
            pingTimer.Change(0, Welbelio.Glow.API.Internal.Lighthouse.Constants.PingInterval.MillisecondsI);

            // Both anomaly detectors take this process and the system fiber as arguments, so they
            // are created only after the fiber exists.
            Registry.AnomalyDetection_CPU = new AnomalyDetection_CPU(Registry.EntityId, Registry.EntityTypeSdk, Registry.SystemFiberMQ, myProcess, 0L, null, true);
            Registry.AnomalyDetection_Memory = new AnomalyDetection_Memory(Registry.EntityId, Registry.EntityTypeSdk, Registry.SystemFiberMQ, myProcess, 0L, null, false, true);

            // The self supervisor exists only outside the reactor and also works through the
            // system fiber.
            if (!IsRunningInReactor)
            {
                Registry.SelfSupervisor = new SelfSupervisor("Lighthouse", Registry.SystemFiberMQ, null);
                await Registry.SelfSupervisor.StartAsync();
            }

            try
            {
                // The MessagePack standard sequence pool is cleared, and a full collection is
                // forced. GCCollectionMode.Aggressive throws unless blocking and compacting are
                // both true, as they are here. Errors from either step are swallowed.
                MessagePackSerializerOptions.Standard.SequencePool.Clear();
            }
            catch { }

            try
            {
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
            }
            catch { }

            // A second aggressive collection is scheduled five minutes later as a fire-and-forget
            // continuation whose errors are swallowed.
            Task.Delay(TimeSpan.FromMinutes(5)).ContinueWith(_ =>
            {
                try
                {
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                }
                catch { }
            }).IgnoreWarning();

            // Normal is returned while the servers, timers and background services keep running;
            // they stay referenced from the registry and Program fields.
            return LighthouseExitCodes.Normal;
        }
    }
}
