/*
 * Deploys a Glow hologram to a named qSpace through a Lighthouse connection, as a command-line
 * tool whose exit code reports where it stopped. Main parses positional and "-name:value"
 * arguments, connects and opens a channel for the qSpace, then fetches the currently deployed
 * hologram to derive the next deployment version and to carry its configurations and app settings
 * forward. CompileHologramAsync loads a packed hologram or compiles a project. It fills the packed
 * header and embedded-file offset that Main later uses to stream embedded files to the deployer.
 * Deploy-time overrides from a ConfigMap file are applied last, then the hologram is optionally
 * exported, deployed, and its rollout polled until it finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.Base.Deploy;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.Base.Rollout;
using Welbelio.Glow.Base;
using Welbelio.Tools;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;
using Welbelio.SPChannel.Channels;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Hologram.Compiler;

namespace Welbelio.Glow.Deployer
{
    using Hologram = Welbelio.Glow.SDK.Hologram;
    using Common = Welbelio.Cryptography.Asymmetric.Common;
    using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
    using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;

    /// <summary>
    /// CLI tool for deploying Glow holograms to a target quantum space via a Lighthouse connection.
    /// Supports deploying from a compiled hologram file or a project file, with options for configuration, architecture selection, and secure connection.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Async entry point for the deployer application. Handles argument parsing, hologram loading/compilation, connection to Lighthouse, and deployment.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            #region Required

            //qSpaceName
            string? qSpaceName = null;

            //deploy username
            string? username = null;

            //input file (to deploy)
            string? inputFile = null;

            //build
            string? build = null;

            //lighthouse connecting string
            string? lighthouseConnectingString = null;

            //lighthouse public key
            string? lighthousePublicKey = null;

            #endregion

            // Null means no architecture filter; it stays null unless -arch names at least one
            // recognised family.
            HashSet<ServiceBuilds>? allowed_Builds = null;
            ConfigMap? deployConfigsContents = null;
            // Null until the deployed hologram is fetched, where it becomes the deployed version
            // plus one unless -deploymentVersion set it.
            ulong? deploymentVersion = null;
            bool quiet = false;
            bool ignore_wait = false;
            string? description = null;
            // When both relative-dir switches are given, the service-name form wins.
            bool useRelativeworkingDir = false;
            bool useServiceNameAsRelativeworkingDir = false;
            string? exportHologram = null;
            bool pushOnly = false;
            bool doTrimAppSettings = false;

            // Setting the console encodings can throw on some hosts; such failures are ignored and
            // output continues with the default encoding.
            try
            {
                System.Console.InputEncoding = Encoding.UTF8;
            }
            catch { }
            try
            {
                System.Console.OutputEncoding = Encoding.UTF8;
            }
            catch { }

            // Runs before any hologram or channel message is serialized or deserialized below, so
            // it must stay ahead of the connection and file loading.
            Resolvers.RegisterResolvers();

            // Shared by every argument error path and by the explicit help request; it only prints
            // and never exits.
            System.Action printHelpCB = () =>
            {
                System.Console.WriteLine("");
                System.Console.WriteLine("Version : " + Registry.VersionStr);
                System.Console.WriteLine("Syntax : Welbelio.Glow.Deployer.exe QuantumSpaceName Username InputFilePath ConnectionString [-lighthousePublicKey:<string>] [-lighthousePublicKeyFile:<file>] [-build:Debug|Release|..] [-deployConfigs:<file>] [-quiet] [-ignore_rollout] [-description:<string>] [-deploymentVersion:<int>] [-useRelativeDir] [-useServiceNameAsRelativeDir] [-export_hologram:<filepath>] [-arch:<string>] [-pushOnly] [-trimAppSettings]");
                System.Console.WriteLine("");
                System.Console.WriteLine("Parameters :");
                System.Console.WriteLine("     QuantumSpaceName - the name of the target quantum space for deployment");
                System.Console.WriteLine("             Username - the username to use for deployment.");
                System.Console.WriteLine("                         It can either be simple the username (eg 'john') if using an ssh key agent (Pageant),");
                System.Console.WriteLine("                         with password like 'john:123123' or an api-key like 'john:AAAssSjhv34...98f3Yd3'");
                System.Console.WriteLine("        InputFilePath - the filename/url of either a glow project file (.pgproject) or a hologram file (.pghologram)");
                System.Console.WriteLine("     ConnectionString - the hostname/ip of the lighthouse. (if needed you can specify a port with <host>:<port>, eg. \"lighthouse.foompany.com:15000\"");
                System.Console.WriteLine("");
                System.Console.WriteLine("Optional Parameters :");
                System.Console.WriteLine("        lighthousePublicKey - the public key of Lighthouse to use for establishing a secure connection");
                System.Console.WriteLine("        lighthousePublicKeyFile - the path of the public key file to use for establishing a secure Lighthouse connection");
                System.Console.WriteLine("        build - the build macro value that will be used for building and filepaths (eg. \"Debug\" or \"Release\"). Default value is Release");
                System.Console.WriteLine("        deployConfigs - path to a ConfigMap (json) file with the deploy-time configurations");
                System.Console.WriteLine("        quiet - avoid printing non-error output");
                System.Console.WriteLine("        ignore_rollout - avoid waiting for full rollout and ignore rollout result(failures).");
                System.Console.WriteLine("        description - add hologram/deployment description.");
                System.Console.WriteLine("        deploymentVersion - specify a custom value for deployment version (default will auto-increment).");
                System.Console.WriteLine("        useRelativeDir - use relative dir for assembly discovery (based on hologram/project file path as root-level dir).");
                System.Console.WriteLine("        useServiceNameAsRelativeDir - use servicename as the relative dir for assembly discovery (based on hologram/project file path as root-level dir).");
                System.Console.WriteLine("        export_hologram - Export the hologram (self-contained) that was deployed.");
                System.Console.WriteLine("        arch - Comma-separated Architecture/Builds to deploy. Values are 'all', 'anycpu', 'win', 'linux'. Default is 'all'.");
                System.Console.WriteLine("        pushOnly - Only push and archive a hologram, without deploying it.");
                System.Console.WriteLine("        trimAppSettings - Keep only appsettings.*.json for the current qSpace's environment name.");
                System.Console.WriteLine("");
            };

            try
            {
                // Splits arguments into named options (prefix "-", value after ":") and positional
                // values; for example "-build:Debug" becomes opts["build"] = "Debug", while
                // "myspace" stays positional 0.
                var (opts, argv) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args, "-", ":", false, null);

                // Help is shown with exit code 0 when there are no arguments or the first
                // positional value is the word "help".
                if (args == null || args.Length == 0 || argv.TryGetOrDefault(0) == "help")
                {
                    printHelpCB();
                    return 0;
                }

                // Each required positional is trimmed; a missing or blank value prints help, waits
                // 3 s and returns its own code (1 to 5).
                qSpaceName = argv.TryGetOrDefault(0)?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(qSpaceName))
                {
                    System.Console.WriteLine("**** ERROR **** Invalid arguments 'QuantumSpaceName', exiting..");
                    DebugEx.TraceError($"Invalid arguments 'QuantumSpaceName' ({qSpaceName ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 1;
                }

                username = argv.TryGetOrDefault(1)?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(username))
                {
                    System.Console.WriteLine("**** ERROR **** Invalid arguments 'Username', exiting..");
                    DebugEx.TraceError($"Invalid arguments 'Username' ({username ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 2;
                }

                inputFile = argv.TryGetOrDefault(2)?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(inputFile))
                {
                    System.Console.WriteLine("**** ERROR **** Invalid arguments 'InputFilePath', exiting..");
                    DebugEx.TraceError($"Invalid arguments 'InputFilePath' ({inputFile ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 3;
                }

                // URLs skip the existence check here; they are downloaded only after the
                // Lighthouse connection and deployed-hologram fetch succeed.
                if (!inputFile.IsUrl() && !File.Exists(inputFile))
                {
                    System.Console.WriteLine($"**** ERROR **** File does not exists ({inputFile ?? "unspecified"}), exiting..");
                    DebugEx.TraceError($"File does not exists ({inputFile ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 4;
                }

                lighthouseConnectingString = argv.TryGetOrDefault(3)?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(lighthouseConnectingString))
                {
                    System.Console.WriteLine("**** ERROR **** Invalid arguments 'ConnectionString', exiting..");
                    DebugEx.TraceError($"Invalid arguments 'ConnectionString' ({lighthouseConnectingString ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 5;
                }

                // The "Release" default applies only when the option is absent or trims to null,
                // so the whitespace check below can only fire if TrimOrNull returns blank text.
                build = opts.TryGetOrDefault("build")?.TrimOrNull() ?? "Release";
                if (string.IsNullOrWhiteSpace(build))
                {
                    System.Console.WriteLine("**** ERROR **** Invalid arguments 'Build', exiting..");
                    DebugEx.TraceError($"Invalid arguments 'Build' ({build ?? "unspecified"}), exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 6;
                }

                // The ConfigMap may be a local path or a URL; read failures return 23 and JSON
                // failures 24, both before any network connection is made.
                var deployConfigsFile = opts.TryGetOrDefault("deployConfigs")?.TrimOrNull();
                if (deployConfigsFile != null)
                {
                    if (!deployConfigsFile.IsUrl() && !File.Exists(deployConfigsFile))
                    {
                        System.Console.WriteLine("**** ERROR **** File does not exists 'DeployConfigs', exiting..");
                        DebugEx.TraceError($"File does not exists 'DeployConfigs' ({deployConfigsFile ?? "unspecified"}), exiting..", false);
                        printHelpCB();
                        await Task.Delay(3000);
                        return 7;
                    }

                    byte[]? content = null;
                    try
                    {
                        // The third argument is 1024 * 1024 * 1024 = 1,073,741,824.
                        content = await VFTools.ReadOrDownloadFile(deployConfigsFile, CancellationToken.None, 1024 * 1024 * 1024);
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine($"**** ERROR **** Could not download ConfigMap ({ex.Message}), exiting..");
                        DebugEx.TraceError($" Could not download ConfigMap ({ex.Message}), exiting..", false);
                        printHelpCB();
                        await Task.Delay(3000);
                        return 23;
                    }

                    try
                    {
                        deployConfigsContents = content.FromJSONUnsafe<ConfigMap>();
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine($"**** ERROR **** Could not deserialize ConfigMap ({ex.Message}), exiting..");
                        DebugEx.TraceError($" Could not deserialize ConfigMap ({ex.Message}), exiting..", false);
                        printHelpCB();
                        await Task.Delay(3000);
                        return 24;
                    }
                    // Clears the reference; the raw bytes are not used after deserialization.
                    content = null;
                }

                // Flags are presence-only: "-quiet" and "-quiet:anything" both set quiet.
                quiet = opts.ContainsKey("quiet");
                ignore_wait = opts.ContainsKey("ignore_rollout");
                description = opts.TryGetOrDefault("description")?.TrimOrNull();
                useRelativeworkingDir = opts.ContainsKey("useRelativeDir");
                useServiceNameAsRelativeworkingDir = opts.ContainsKey("useServiceNameAsRelativeDir");
                exportHologram = opts.TryGetOrDefault("export_hologram")?.TrimOrNull();
                lighthousePublicKey = opts.TryGetOrDefault("lighthousePublicKey")?.TrimOrNull();

                // A key file overrides an inline -lighthousePublicKey; with both given, the file's
                // trimmed text is used.
                if (opts.TryGetValue("lighthousePublicKeyFile", out var publicKeyFile) && !string.IsNullOrWhiteSpace(publicKeyFile))
                {
                    if (!File.Exists(publicKeyFile))
                    {
                        System.Console.WriteLine($"**** ERROR **** File does not exists 'LighthousePublicKeyFile' ({publicKeyFile}), exiting..");
                        DebugEx.TraceError($"File does not exists 'LighthousePublicKeyFile' ({publicKeyFile}), exiting..", false);
                        printHelpCB();
                        await Task.Delay(3000);
                        return 19;
                    }

                    lighthousePublicKey = File.ReadAllText(publicKeyFile)?.TrimOrNull();
                }

                // The key is validated only when one was supplied; with no key, the connection
                // proceeds without one.
                if (lighthousePublicKey != null && !Common.IsValidPublicKey(lighthousePublicKey))
                {
                    System.Console.WriteLine("**** ERROR **** Lighthouse public key is corrupted, exiting..");
                    DebugEx.TraceError("**** ERROR **** Lighthouse public key is corrupted, exiting..", false);
                    printHelpCB();
                    await Task.Delay(3000);
                    return 20;
                }

                // ulong.Parse throws on text such as "abc" or "-1"; the outer catch turns that
                // into exit code 8.
                if (opts.TryGetOrDefault("deploymentVersion")?.TrimOrNull() is string _dv)
                {
                    deploymentVersion = ulong.Parse(_dv);
                }

                // The value is lowercased and "all" means no filter; for example "-arch:Win,
                // Linux" becomes {"win", "linux"} after trimming and selects three Windows plus
                // four Linux builds.
                var _arch = opts.TryGetOrDefault("arch")?.TrimOrNull()?.ToLowerInvariant();
                if (_arch != null && _arch != "all")
                {
                    var _arch_list = _arch.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();

                    allowed_Builds = new HashSet<ServiceBuilds>();
                    // Recognised names are "anycpu", "win" or "windows", "linux" and "browser";
                    // other names add nothing.
                    if (_arch_list.Contains("anycpu"))
                        allowed_Builds.Add(ServiceBuilds.AnyCpu);

                    if (_arch_list.Contains("win") || _arch_list.Contains("windows"))
                    {
                        allowed_Builds.Add(ServiceBuilds.Win_AnyCpu);
                        allowed_Builds.Add(ServiceBuilds.Win_x86);
                        allowed_Builds.Add(ServiceBuilds.Win_x64);
                    }

                    if (_arch_list.Contains("linux"))
                    {
                        allowed_Builds.Add(ServiceBuilds.Linux_AnyCpu);
                        allowed_Builds.Add(ServiceBuilds.Linux_x86);
                        allowed_Builds.Add(ServiceBuilds.Linux_x64);
                        allowed_Builds.Add(ServiceBuilds.Linux_Arm64);
                    }
                    if (_arch_list.Contains("browser"))
                    {
                        allowed_Builds.Add(ServiceBuilds.Browser_Any);
                        allowed_Builds.Add(ServiceBuilds.Browser_Wasm);
                    }
                    // If no recognised name was given, for example "-arch:mac", the empty set is
                    // dropped so every build is kept instead of none.
                    if (allowed_Builds.Count == 0)
                    {
                        allowed_Builds = null;
                    }
                }

                pushOnly = opts.ContainsKey("pushOnly");
                doTrimAppSettings = opts.ContainsKey("trimAppSettings");

                // Clears the option dictionary; only the locals parsed above are used after this
                // point.
                opts = null;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Failed to parse input ({ex.Message})");
                await Task.Delay(3000);
                return 8;
            }

            if (!quiet)
            {
                System.Console.ForegroundColor = ConsoleColor.Cyan;
                System.Console.WriteLine("----------------------------------------------");
                System.Console.WriteLine("          Welbelio Glow Deployer");
                System.Console.WriteLine("----------------------------------------------");
                System.Console.WriteLine("Version : " + Registry.VersionStr);
                System.Console.WriteLine("Running in " + (EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix") + " mode");
                if (deploymentVersion != null)
                {
                    System.Console.WriteLine($"Deployment Version : {deploymentVersion}");
                }

                if (pushOnly)
                {
                    // Only reached when pushOnly is true, so this line always prints "Push-Only".
                    System.Console.WriteLine("Deployment Mode : " + (pushOnly ? "Push-Only" : "Full Deploy"));
                }

                System.Console.WriteLine();
                System.Console.ResetColor();
            }

            Connection? lighthouseConnection = null;
            try
            {
                // 15000 is passed as the default port; a null result means the string could not be
                // split and exits with 9.
                var hostAndPort = Network.GetHostAndPort(lighthouseConnectingString, 15000);
                if (hostAndPort == null)
                {
                    System.Console.WriteLine($"Could not get host/port from connection string '{lighthouseConnectingString}'");
                    await Task.Delay(3000);
                    return 9;
                }

                var lh_host = hostAndPort.Value.Item1;
                var lh_port = hostAndPort.Value.Item2;
                // The connection uses the RSA_AES security mode together with the username and
                // optional server public key.
                var lh_authMode = SecurityModes.RSA_AES;

                if (!quiet)
                {
                    System.Console.WriteLine($"Connecting to Lighthouse...");
                }
                var lh_error = new AsyncRef<string>();
                // Authentication is always by public key. Without a supplied server key (only a
                // loopback host allows that), the server's key is taken as it is and its
                // fingerprint is shown below so the user can check it.
                lighthouseConnection = await LighthouseConnectionHelper.StartLighthouseConnection(lh_host, lh_port, lh_authMode, username, null, true, lighthousePublicKey, false, CancellationToken.None, lh_error).ConfigureAwait(false);
                // A null connection exits with 10, showing any error text the helper stored in
                // lh_error; an exception from the helper exits with 11 instead.
                if (lighthouseConnection == null)
                {
                    System.Console.WriteLine($"Could not connect to Lighthouse {lh_error.Value.WrapIfNotNull("( ", " )")}");
                    await Task.Delay(3000);
                    return 10;
                }
                if (!quiet)
                {
                    System.Console.WriteLine($"Connected to Lighthouse!");
                    // The fingerprint is shown only when no server key was supplied and output is
                    // not quiet; it is read from the connected client, with "none" if the server
                    // key is null.
                    if (string.IsNullOrWhiteSpace(lighthousePublicKey))
                    {
                        // The connection object is cast to Client to reach ActiveServerPublicKey.
                        var lh_public_key = ((Client)lighthouseConnection).ActiveServerPublicKey;
                        var lh_public_key_fingerprint = lh_public_key == null ? "none" : Common.GetFingerprint(lh_public_key, ":");
                        System.Console.WriteLine();
                        System.Console.WriteLine("===============================================================================================");
                        System.Console.WriteLine("===============================================================================================");
                        System.Console.WriteLine();
                        System.Console.WriteLine($"     Servers public key fingerprint is {lh_public_key_fingerprint}");
                        System.Console.WriteLine();
                        System.Console.WriteLine("===============================================================================================");
                        System.Console.WriteLine("===============================================================================================");
                        System.Console.WriteLine();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Failed connect to Lighthouse ({ex.Message})");
                await Task.Delay(3000);
                return 11;
            }

            AsyncChannel? managementChannel = null;
            {
                // qSpaceName is non-null here because an empty value already returned 1 during
                // parsing.
                var lh_req = new OpenChannel.Request() { qSpaceName = qSpaceName! };
                if (!quiet)
                {
                    System.Console.WriteLine($"Opening qSpace {qSpaceName}...");
                }
                var lh_error = new AsyncRef<string>();
                var lh_error_code = new AsyncRef<int>();
                // The OpenChannel request creates a sub-channel of the main channel bound to the
                // qSpace; every later request, deployment and rollout probe goes through this
                // channel.
                managementChannel = await lighthouseConnection.MainChannel.CreateNewChannelAsync<AsyncChannel>(lh_req, ErrorMessage: lh_error, ErrorCode: lh_error_code).ConfigureAwait(false);
                if (managementChannel == null)
                {
                    // Shows both the numeric code and the message that the server returned through
                    // the AsyncRef holders.
                    System.Console.WriteLine($"Could not open qSpace channel for '{qSpaceName}' ({lh_error_code.Value}:{lh_error.Value})");
                    await Task.Delay(3000);
                    return 12;
                }
            }

            // logger writes to the console only when not quiet; it serves as both the compile
            // status callback and the deployer's log callback.
            var deployer = new Welbelio.Glow.Base.Deploy.Deployer();
            var logger = new System.Action<string>((__msg) =>
            {
                if (!quiet)
                {
                    System.Console.WriteLine(__msg);
                }
            });

            Hologram? deployedHologram = null;
            string? deployedHologramEnv = null;
            {
                var request = new GetHologram.Request();
                // The response carries the qSpace environment name and the serialized current
                // hologram; a null response exits with 13.
                var getHologramResponse = await managementChannel.SendRequestAsync<GetHologram.Response>(request);
                if (getHologramResponse == null)
                {
                    System.Console.WriteLine($"Failed to fetch hologram from server for ({qSpaceName})");
                    await Task.Delay(3000);
                    return 13;
                }

                // Kept for TrimAppSettings further down, which receives it alongside the qSpace
                // name.
                deployedHologramEnv = getHologramResponse.EnvironmentName;
                try
                {
                    // Deserialization may yield null; the later steps all use null-conditional
                    // access on deployedHologram for that reason.
                    deployedHologram = HologramTools.Deserialize(getHologramResponse.Hologram);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine($"Could not deserialize deployed hologram ({ex.Message}");
                    await Task.Delay(3000);
                    return 14;
                }

                if (deploymentVersion == null)
                {
                    // For example, a deployed version 41 gives 42; if nothing is deployed, (null
                    // ?? 0) + 1 gives 1.
                    deploymentVersion = (deployedHologram?.DeploymentVersion ?? 0) + 1;
                }

            }

            // A URL input is replaced by a local temp path ending in ".pghologram", which
            // CompileHologramAsync needs because it chooses the loader by extension.
            var downloaded = inputFile.IsUrl();
            if (downloaded)
            {
                if (!quiet)
                {
                    System.Console.WriteLine($"Downloading hologram ...");
                }

                var tempLoc = Path.GetTempFileName() + ".pghologram";
                var toDownload = inputFile;
                // inputFile is cleared until the download succeeds, then set to the temp path so
                // the cleanup step after deployment deletes it.
                inputFile = null;
                try
                {
                    await Http.DownloadFile(toDownload, tempLoc, CancellationToken.None);
                    inputFile = tempLoc;
                    if (!File.Exists(inputFile))
                    {
                        throw new Exception($"Downloaded file is missing");
                    }
                    // A zero-length download is treated as a failure and exits with 22, like a
                    // missing file.
                    if (new System.IO.FileInfo(inputFile).Length == 0)
                    {
                        throw new Exception($"Downloaded file is empty");
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine($"Could not download hologram ({ex.Message}");
                    await Task.Delay(3000);
                    return 22;
                }
                tempLoc = null;
            }


            Hologram? hologram = null;
            Hologram.PackedHologramHeader? packedHeader = null;
            long embeddedFileStartOffset = 0;
            // These holders are filled only when a packed .pghologram is loaded; for a compiled
            // project they keep their defaults, so packedHeader stays null.
            var packedHeaderRef = new AsyncRef<Hologram.PackedHologramHeader>();
            var embeddedFileStartOffsetRef = new AsyncRef<long>();
            try
            {
                // The print callback shows only Error and Warning messages from project
                // compilation, and it prints them even in quiet mode.
                hologram = await CompileHologramAsync(inputFile!, build!, logger, null, CancellationToken.None, (_type, _msg) =>
                {
                    if (_type == Microsoft.Extensions.Logging.LogLevel.Error)
                    {
                        System.Console.WriteLine("ERROR **** " + _msg);
                    }
                    else if (_type == Microsoft.Extensions.Logging.LogLevel.Warning)
                    {
                        System.Console.WriteLine("WARNING **** " + _msg);
                    }
                }, packedHeaderRef, embeddedFileStartOffsetRef, allowed_Builds, deploymentVersion);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Exception caught! ({ex.Message})");
                await Task.Delay(5000);
                return 15;
            }

            packedHeader = packedHeaderRef.Value;
            embeddedFileStartOffset = embeddedFileStartOffsetRef.Value;

            // A self-contained hologram carries its embedded files inside the input file, which
            // changes both the export path and how the deployment streams files.
            if (!quiet && ((packedHeader?.Flags ?? 0) & Hologram.PackedHologramHeader.HeaderFlags.SelfContained) != 0)
            {
                System.Console.WriteLine($"Hologram is Self-Contained!");
            }

            // -description replaces the hologram's own description only when given.
            hologram!.Description = description ?? hologram.Description;

            packedHeaderRef = null;
            embeddedFileStartOffsetRef = null;

            //Apply Configuration(s)
            {
                // Step one carries each deployed service's current configuration values into the
                // same-named new service, compared case-insensitively.
                var srvsSrc = hologram?.FireflySchema?.Services;
                var srvsDep = deployedHologram?.FireflySchema?.Services;

                if (srvsSrc != null && srvsDep != null)
                {
                    foreach (var depSrv in srvsDep)
                    {
                        if (depSrv != null && depSrv.Configurations != null)
                        {
                            var src = srvsSrc.FirstOrDefault(s => string.Equals(s.Name, depSrv.Name, StringComparison.OrdinalIgnoreCase), null);
                            if (src != null)
                            {
                                // The new service's configurations are reset to its blueprints, or
                                // an empty dictionary, and its AppSettings are taken from the
                                // deployed service.
                                src.Configurations = src.ConfigurationBlueprints ?? new Dictionary<string, ConfigEntry>();
                                src.AppSettings = depSrv.AppSettings;

                                // Only members that still exist in the new blueprints receive the
                                // old value, matched by exact key; members that were removed are
                                // dropped silently.
                                foreach (var (memberName, conf) in depSrv.Configurations)
                                {
                                    if (conf != null)
                                    {
                                        var desConf = src.Configurations.FirstOrDefault(c => c.Key == memberName, default).Value;
                                        if (desConf != null)
                                        {
                                            // For a non-direct value, the old value must pass
                                            // IsValidJson; a null value counts as valid through
                                            // "?? true" and is copied as null.
                                            if (!desConf.IsDirectValue && !(conf.Value?.IsValidJson(true, false, true) ?? true))
                                            {
                                                // An invalid carried-over value only warns and keeps
                                                // the blueprint value, unlike the ConfigMap step
                                                // below, which aborts.
                                                System.Console.WriteLine($"WARNING **** Skipping invalid configuration for '{src.Name}'/'{memberName}' (value:'{conf.Value}').");
                                            }
                                            else
                                            {
                                                desConf.Value = conf.Value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The schema-wide AppSettings always come from the deployed hologram, and become
                // null when nothing is deployed.
                if (hologram?.FireflySchema != null)
                {
                    hologram.FireflySchema.AppSettings = deployedHologram?.FireflySchema?.AppSettings;
                }

                var finalsrvs = hologram?.FireflySchema?.Services;
                // Step two applies the -deployConfigs file on top of the carried-over values, so
                // its values win.
                if (deployConfigsContents != null && finalsrvs != null)
                {
                    try
                    {
                        if (deployConfigsContents.Services != null)
                        {
                            foreach (var confSrv in deployConfigsContents.Services)
                            {
                                if (confSrv != null)
                                {
                                    // Unlike step one, a service named in the ConfigMap must exist
                                    // in the new hologram; otherwise the throw ends with exit code
                                    // 16.
                                    var desSrv = finalsrvs.FirstOrDefault(s => string.Equals(s.Name, confSrv.Name, StringComparison.OrdinalIgnoreCase), null);
                                    if (desSrv == null)
                                    {
                                        throw new Exception($"No service found with name '{confSrv.Name}'");
                                    }
                                    // Assigns the blueprint dictionary again; for a service
                                    // already handled in step one this is the same dictionary, so
                                    // carried-over values not named in the ConfigMap remain.
                                    desSrv.Configurations = desSrv.ConfigurationBlueprints ?? new Dictionary<string, ConfigEntry>();

                                    // Blank ConfigMap AppSettings leave the service's existing
                                    // AppSettings in place.
                                    if (!string.IsNullOrWhiteSpace(confSrv.AppSettings))
                                    {
                                        desSrv.AppSettings = confSrv.AppSettings;
                                    }

                                    if (confSrv.Configurations != null)
                                    {
                                        foreach (var conf in confSrv.Configurations)
                                        {
                                            if (conf != null)
                                            {
                                                // An unknown member name or an invalid JSON value
                                                // for a non-direct entry throws, which ends with
                                                // code 16.
                                                var desConf = desSrv.Configurations.FirstOrDefault(c => c.Key == conf.MemberName, default).Value;
                                                if (desConf == null)
                                                {
                                                    throw new Exception($"No configuration found in service '{desSrv.Name}' for member '{conf.MemberName}'");
                                                }
                                                else if (!desConf.IsDirectValue && !(conf.Value?.IsValidJson(true, false, true) ?? true))
                                                {
                                                    throw new Exception($"Value for member '{desConf.MemberName}' in service '{desSrv.Name}' is not valid ('{conf.Value}')");
                                                }
                                                desConf.Value = conf.Value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (hologram?.FireflySchema != null)
                        {
                            // Common.AppSettings, if not blank, replaces the schema-wide settings
                            // carried over from the deployed hologram.
                            if (!string.IsNullOrWhiteSpace(deployConfigsContents?.Common?.AppSettings))
                            {
                                hologram.FireflySchema.AppSettings = deployConfigsContents.Common.AppSettings;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine($"Exception caught! ({ex.Message})");
                        await Task.Delay(5000);
                        return 16;
                    }
                }
            }

            // Trimming happens when asked for or when the deployed hologram is already flagged as
            // trimmed, so a single -trimAppSettings keeps applying to later deployments.
            if (doTrimAppSettings || ((deployedHologram?.Flags ?? 0) & HologramFlags.TrimmedAppSettings) != 0)
            {
                HologramTools.TrimAppSettings(hologram, qSpaceName, deployedHologramEnv);
            }

            if (!string.IsNullOrWhiteSpace(exportHologram))
            {
                // Folder creation errors are ignored; a bare filename gives an empty folder name,
                // whose creation throws and is swallowed, so any real failure shows up at the copy
                // or write below.
                var folder = Path.GetDirectoryName(exportHologram);
                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch
                    { }
                }

                if (!quiet)
                {
                    System.Console.WriteLine($"Exporting hologram...");
                }

                // A self-contained input is copied as-is because it already holds its embedded
                // files; the copy is of the file on disk, without the in-memory description or
                // configuration changes.
                if (((packedHeader?.Flags ?? 0) & Hologram.PackedHologramHeader.HeaderFlags.SelfContained) != 0)
                {
                    try
                    {
                        File.Copy(inputFile!, exportHologram, true);
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine($"ERROR ** Error while copying hologram from '{inputFile}' to '{exportHologram}' ({ex.Message})");
                        await Task.Delay(5000);
                        return 16;
                    }
                }
                else
                {
                    // The old file is deleted first because FileMode.OpenOrCreate does not
                    // truncate, so a shorter new hologram would otherwise leave stale trailing
                    // bytes.
                    if (File.Exists(exportHologram))
                    {
                        try
                        {
                            File.Delete(exportHologram);
                        }
                        catch { }
                    }

                    var exported = false;
                    try
                    {
                        using var file = new FileStream(exportHologram, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        // The result of Serialize decides success; an exception counts as failure.
                        exported = HologramTools.Serialize(hologram!, file, true, null, true, null);
                    }
                    catch { exported = false; }

                    // A partly written export is removed so a failed export leaves no file behind
                    // before returning 21.
                    if (!exported && File.Exists(exportHologram))
                    {
                        try
                        {
                            File.Delete(exportHologram);
                        }
                        catch { }
                    }

                    if (!exported)
                    {
                        System.Console.WriteLine($"ERROR *** Could not export hologram!");
                        await Task.Delay(5000);
                        return 21;
                    }
                }

                if (!quiet)
                {
                    System.Console.WriteLine($"Hologram exported to '{exportHologram}'");
                }
            }

            DeployResults? deployResults = null;
            System.IO.Stream? embeddedFilesStream = null;
            // A stream is opened only for a self-contained hologram with at least one embedded
            // file, and it starts at the offset that CompileHologramAsync reported.
            if (packedHeader != null)
            {
                if ((packedHeader.Flags & Hologram.PackedHologramHeader.HeaderFlags.SelfContained) != 0)
                {
                    if ((packedHeader.EmbeddedFiles?.Count ?? 0) > 0)
                    {
                        embeddedFilesStream = File.OpenRead(inputFile!);
                        embeddedFilesStream.Position = embeddedFileStartOffset;
                    }
                }
            }

            // For a downloaded hologram this is the temp directory, not the URL's location.
            var root_dir = Path.GetDirectoryName(inputFile);
            string? relativeWorkingDir = null;
            if (useServiceNameAsRelativeworkingDir)
            {
                // The interpolated string yields the directory prefixed with the two literal
                // characters "$$"; DeployAsync receives it as RootDir.
                relativeWorkingDir = $"$${root_dir}";
            }
            else if (useRelativeworkingDir)
            {
                relativeWorkingDir = root_dir;
            }

            var deployMode = NewDeploymentModes.FullDeploy;
            if (pushOnly)
            {
                deployMode = NewDeploymentModes.PushHologramOnly;
            }

            try
            {
                // Progress prints one dot per callback and a line break when the fraction reaches
                // 1; quiet mode passes no progress callback at all.
                deployResults = await deployer.DeployAsync(deployMode, qSpaceName!, managementChannel, hologram!, null, logger,
                    quiet ? null : new System.Action<int, float>((_i, _perc) =>
                    {
                        if (_perc == 1)
                        {
                            System.Console.WriteLine("");
                        }
                        else
                        {
                            System.Console.Write(".");
                        }
                    }),
                    CancellationToken.None,
                    packedHeader,
                    embeddedFilesStream,
                    RootDir: relativeWorkingDir);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Exception caught! ({ex.Message})");
                System.Console.WriteLine($"Deployment failed! ({deployResults?.Message})");
                await Task.Delay(5000);
                return 17;
            }
            finally
            {
                // The embedded-file stream is released whether deployment succeeds or throws,
                // before the temp file is deleted below.
                if (embeddedFilesStream != null)
                {
                    try { embeddedFilesStream.Close(); } catch { }
                    try { embeddedFilesStream.Dispose(); } catch { }
                }
            }
            embeddedFilesStream = null;

            //clean-up
            if (downloaded)
            {
                try
                {
                    if (File.Exists(inputFile))
                    {
                        File.Delete(inputFile);
                    }
                }
                catch { }
            }

            // Rollout is monitored only for a successful deployment without -ignore_rollout, so
            // rollout failures can change the exit code only when it is monitored.
            if (!ignore_wait && deployResults.IsSuccess)
            {
                var monitor = new RolloutMonitor(null);
                monitor.SetHologram(hologram);
                monitor.SetDeploymentId(deployResults.DeploymentId);
                // Service groups are loaded once before probing begins, using the deployment id
                // from DeployAsync.
                await monitor.UpdateServiceGroups(managementChannel, CancellationToken.None);

                System.Console.Write("Rollout : ");

                using (var pb = new ConsoleProgressBar())
                {
                    do
                    {
                        // Probes every 3 s until ProbeAsync reports finished; no cancellation is
                        // possible, because CancellationToken.None is passed.
                        var finished = await monitor.ProbeAsync(managementChannel, CancellationToken.None);
                        try
                        {
                            // DeploymentProgress is scaled from percent to a fraction, for example
                            // 45 becomes 0.45; reporting errors are ignored.
                            pb.Report(monitor.DeploymentProgress / 100.0);
                        }
                        catch
                        { }
                        if (finished)
                        {
                            break;
                        }
                        await Task.Delay(3000);
                    } while (true);
                }

                // Any failed entity makes the whole run exit with 18; the listing that follows
                // prints every monitored entity.
                if (monitor.Entities.Any(e => e.IsFailed))
                {
                    System.Console.WriteLine($"Rollout had errors!");
                    System.Console.WriteLine($"Entities failed : ");
                    foreach (var ent in monitor.Entities)
                    {
                        System.Console.WriteLine($"   {ent.ID} : {ent.Name}");
                    }
                    await Task.Delay(5000);
                    return 18;
                }
                else
                {
                    System.Console.WriteLine($"100%");
                    System.Console.WriteLine($"Rollout completed successfully!");
                }
            }

            // The connection is disposed on the normal path only after the rollout monitoring,
            // which needs the management channel, has finished.
            if (lighthouseConnection != null)
            {
                await lighthouseConnection.DisposeAsyncSafe();
            }

            if (!quiet)
            {
                System.Console.WriteLine();
            }

            // Exit code 100 means the deployer returned an unsuccessful result, as opposed to an
            // exception, which gives 17.
            if (deployResults == null || !deployResults.IsSuccess)
            {
                System.Console.WriteLine($"Deployment failed! ({deployResults!.Message})");
                await Task.Delay(3000);
                return 100;
            }
            else
            {
                if (!quiet)
                {
                    System.Console.WriteLine($"Deployment completed successfully!");
                }

                // Success waits 1 s and returns 0.
                await Task.Delay(1000);
                return 0;
            }
        }


        /// <summary>
        /// Compiles or loads a hologram from either a compiled hologram file (.pghologram) or a project file (.pgproject).
        /// Optionally filters build targets and injects a deployment version.
        /// </summary>
        /// <param name="inputFile">Path to the hologram or project file.</param>
        /// <param name="build">Build configuration/macros to use.</param>
        /// <param name="StatusChangedCB">Callback for status changes.</param>
        /// <param name="ProgressChangedCB">Callback for progress updates.</param>
        /// <param name="cancellationToken">Cancellation support.</param>
        /// <param name="printMessageCB">Optional log callback.</param>
        /// <param name="headerRef">Receives the packed hologram header, if present.</param>
        /// <param name="embeddedFileStartOffset">Receives the start offset of embedded files, if present.</param>
        /// <param name="allowed_Builds">Optional filter for allowed build targets.</param>
        /// <param name="DeploymentVersion">Optional deployment version to inject.</param>
        /// <returns>The compiled or loaded <see cref="Hologram"/> instance.</returns>
        /// <exception cref="Exception">Thrown on compilation/loading error or unknown file type.</exception>
        private static async Task<Hologram> CompileHologramAsync(string inputFile, string build, System.Action<string> StatusChangedCB, System.Func<float, string?, string?, Task> ProgressChangedCB, CancellationToken cancellationToken, System.Action<Microsoft.Extensions.Logging.LogLevel, string>? printMessageCB = null, AsyncRef<Welbelio.Glow.SDK.Hologram.PackedHologramHeader>? headerRef = null, AsyncRef<long>? embeddedFileStartOffset = null, HashSet<ServiceBuilds>? allowed_Builds = null, ulong? DeploymentVersion = null)
        {
            Hologram? hologram = null;
            // The loader is chosen by the extension compared case-insensitively, so "X.PGHOLOGRAM"
            // loads like ".pghologram"; any other extension throws.
            if (Path.GetExtension(inputFile).ToLowerInvariant() == ".pghologram")
            {
                StatusChangedCB("Loading hologram...");
                // Only this branch passes headerRef and embeddedFileStartOffset, which Main later
                // uses to detect self-contained files and position the embedded-file stream.
                hologram = await HologramTools.DeserializeAsync(inputFile, null, headerRef, embeddedFileStartOffset, false);

                // Overrides the version stored in the file with the one Main computed, so a packed
                // hologram deploys as the deployed version plus one unless set explicitly.
                if (DeploymentVersion != null)
                {
                    hologram.DeploymentVersion = DeploymentVersion.Value;
                }

                // Each service keeps only builds whose target is in the allowed set; a service
                // whose builds are all filtered out is left with an empty list.
                if (hologram != null && allowed_Builds != null && hologram.Services != null)
                {
                    foreach (var srv in hologram.Services)
                    {
                        srv.Builds = srv.Builds?.Where(s => allowed_Builds.Contains(s.Build)).ToList();
                    }
                }
            }
            else if (Path.GetExtension(inputFile).ToLowerInvariant() == ".pgproject")
            {
                StatusChangedCB("Compiling project...");
                using var compiler = new HologramCompiler();
                // No extra compiler options are passed; the build value, deployment version and
                // architecture filter go to Compile as separate arguments.
                var _opts = new Dictionary<string, string>();
                var result = await compiler.Compile(inputFile, build, _opts, false, null,
                    ProgressChangedCB, null, DeploymentVersion, null, allowed_Builds).ConfigureAwait(false);
                // Compiler messages are forwarded with their log level; Main's callback prints
                // only errors and warnings.
                foreach (var msg in result.Item1)
                {
                    printMessageCB?.Invoke(msg.Item1, msg.Item2);
                }

                hologram = result.Item2;
            }
            else
            {
                throw new Exception($"Unknown file type");
            }

            // Both branches can end with no hologram, and either way this throws, which Main turns
            // into exit code 15.
            if (hologram == null)
            {
                throw new Exception($"Failed to compile/load hologram");
            }

            return hologram;
        }



    }
}
