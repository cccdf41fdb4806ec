/*
 * Command-line entry point that compiles a project file into a hologram file. Main reads
 * positional arguments and switches, checks them, and turns the optional arch list into a set of
 * ServiceBuilds. It then passes everything to HologramCompiler.Compile. Messages returned by the
 * compile are echoed to the console by log level. If no hologram comes back, they are also written
 * to log files beside the project. Otherwise the hologram is serialized to the output path, which
 * is deleted again if writing fails. Help and success return 0, and each checked failure returns
 * -1.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Generic;
using Welbelio;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using LogLevels = Microsoft.Extensions.Logging.LogLevel;

namespace Welbelio.Glow.Hologram.Compiler
{
    public class Program
    {
        static async Task<int> Main(string[] args)
        {
            // Sends any Trace output in the process to the console; AutoFlush writes each message
            // at once instead of leaving it in a buffer.
            var listener = new TextWriterTraceListener(Console.Out);
            Trace.Listeners.Add(listener);
            Trace.AutoFlush = true;

            //Encoding
            try
            {
                // Setting the console encodings can throw on some hosts; failures are ignored so
                // the run goes on with the default encoding.
                Console.InputEncoding = Encoding.UTF8;
            }
            catch { }
            try
            {
                Console.OutputEncoding = Encoding.UTF8;
            }
            catch { }


            Resolvers.RegisterResolvers();

            Console.ForegroundColor = ConsoleColor.Cyan;
            Console.WriteLine("----------------------------------------------");
            Console.WriteLine("          Welbelio Glow Hologram Compiler");
            Console.WriteLine("----------------------------------------------");
            Console.WriteLine($"Version : {Registry.VersionStr}");
            Console.WriteLine($"Running in {(EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix")} mode");
            Console.WriteLine();
            Console.ResetColor();

            //escape newlines in arguments
            if (args != null)
            {
                for (var i = 0; i < args.Length; i++)
                {
                    // Each literal newline becomes the two characters backslash and n before
                    // parsing, so "a" newline "b" is passed on as a\nb; null entries stay null.
                    args[i] = args[i]?.Replace("\n", "\\n");
                }
            }


            // Positional index 0 is the project file, 1 the output file, and 2 the build
            // configuration, which defaults to Release. Switches are looked up below by lower-case
            // name, such as notselfcontained and deploymentversion.
            var (parameters, arguments) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);
            var projectFile = arguments?.TryGetOrDefault(0);
            var build = arguments?.TryGetOrDefault(2) ?? "Release";
            var outFile = arguments?.TryGetOrDefault(1);
            Action HELP = () =>
            {
                Console.WriteLine($"Version : {Registry.VersionStr}");
                Console.WriteLine("Syntax : Welbelio.Glow.Hologram.Compiler.exe ProjectFilePath OutputFilePath Build [-DeploymentVersion:UInt64] [-arch:string] [-NotSelfContained] ");
            };

            if (arguments.TryGetOrDefault(0)?.ToLower() == "help" || arguments.TryGetOrDefault(0)?.ToLower() == "/?")
            {
                HELP();
                await Task.Delay(2000);
                return 0;
            }

            if (string.IsNullOrWhiteSpace(projectFile))
            {
                Console.WriteLine("Invalid arguments (projectFile)");
                Console.WriteLine();
                HELP();
                await Task.Delay(2000);
                return -1;
            }
            else if (!File.Exists(projectFile))
            {
                Console.WriteLine($"File not found '{projectFile}'");
                Console.WriteLine();
                HELP();
                await Task.Delay(2000);
                return -1;
            }

            if (string.IsNullOrWhiteSpace(outFile))
            {
                // The default output sits beside the project with the same base name, so
                // /src/Demo.proj gives /src/Demo.pghologram.
                outFile = EnvironmentEx.PathCombineSafe(Path.GetDirectoryName(projectFile), $"{Path.GetFileNameWithoutExtension(projectFile)}.pghologram");
            }


            // Passed to Compile empty; nothing in Main fills it.
            var data = new Dictionary<string, string>();
            // Only the presence of -NotSelfContained matters; any value given with it is ignored.
            var selfContained = !parameters.ContainsKey("NotSelfContained".ToLower());

            ulong? deploymentVersion = null;
            // Leaving it unset keeps the version null; an explicit zero is rejected.
            if (parameters.TryGetValue("DeploymentVersion".ToLower(), out var deploymentVersionStr) && !string.IsNullOrWhiteSpace(deploymentVersionStr))
            {
                deploymentVersion = deploymentVersionStr.ParseToUInt64();
                if (deploymentVersion == 0)
                {
                    Console.WriteLine($"Zero Deployment Version is not allowed");
                    Console.WriteLine();
                    await Task.Delay(5000);
                    return -1;
                }
            }

            HashSet<ServiceBuilds>? builds = null;
            // The value is trimmed and lower-cased. If it is missing, blank or "all", builds stays
            // null, and that null is what Compile receives as allowed_Builds.
            var buildsParams = parameters.TryGetOrDefault("arch")?.TrimOrNull()?.ToLowerInvariant();
            if (buildsParams != null && buildsParams != "all")
            {
                // Takes a comma-separated family list. For example, "Win, Linux" yields
                // {"win","linux"}, which adds the three Win builds and the four Linux builds,
                // seven in total. Names that are not recognised are skipped.
                var archArray = buildsParams.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();
                builds = new HashSet<ServiceBuilds>();
                if (archArray.Contains("anycpu"))
                {
                    builds.Add(ServiceBuilds.AnyCpu);
                }
                if (archArray.Contains("win"))
                {
                    builds.Add(ServiceBuilds.Win_x64);
                    builds.Add(ServiceBuilds.Win_AnyCpu);
                    builds.Add(ServiceBuilds.Win_x86);
                }
                if (archArray.Contains("linux"))
                {
                    builds.Add(ServiceBuilds.Linux_x64);
                    builds.Add(ServiceBuilds.Linux_Arm64);
                    builds.Add(ServiceBuilds.Linux_AnyCpu);
                    builds.Add(ServiceBuilds.Linux_x86);
                }
                if (archArray.Contains("browser"))
                {
                    builds.Add(ServiceBuilds.Browser_Wasm);
                    builds.Add(ServiceBuilds.Browser_Any);
                }
                // A list with no recognised name, such as "mac", ends up null, the same value as
                // when no -arch is given.
                if (builds.Count == 0) builds = null;
            }


            // The directory is created before compiling because it is also passed to Compile as
            // OutputDir. A bare file name gives an empty directory, so no creation is attempted.
            var outDir = Path.GetDirectoryName(outFile);
            if (!string.IsNullOrWhiteSpace(outDir) && !Directory.Exists(outDir))
            {
                try
                {
                    Directory.CreateDirectory(outDir);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error while trying to create missing output dir at '{outDir}' ({ex.Message})");
                    Console.WriteLine();
                    await Task.Delay(5000);
                    return -1;
                }
            }


            Console.WriteLine("Build Parameters : ");
            Console.WriteLine($"Input Path : {projectFile}");
            Console.WriteLine($"Output Path : {outFile}");
            Console.WriteLine($"Build : {build}");
            Console.WriteLine($"Self Contained : {selfContained}");
            Console.WriteLine("");


            // The using declaration disposes the compiler when Main returns, on every exit path
            // after this line.
            using var compiler = new HologramCompiler();

            var result = await compiler.Compile(projectFile, build, data, outputCB: null, progressCB: null, DeploymentVersion: deploymentVersion, OutputDir: outDir, allowed_Builds: builds);

            // Item1 holds (level, text) pairs and Item2 holds the hologram. A null result leaves
            // both null, which is handled as a failed compile with no messages.
            var messages = result?.Item1;
            var hologram = result?.Item2;

            // Only Information, Trace, Warning and Error are printed; other levels such as Debug
            // or Critical are dropped. Errors are also written unprefixed to standard error.
            if (messages != null && messages.Length > 0)
            {
                foreach (var i in messages)
                {
                    if (i.Item1 == LogLevels.Information)
                    {
                        Console.WriteLine($"{i.Item2}");
                    }
                    else if (i.Item1 == LogLevels.Warning)
                    {
                        Console.WriteLine($"WARNING **** {i.Item2}");
                    }
                    else if (i.Item1 == LogLevels.Error)
                    {
                        Console.WriteLine($"ERROR **** {i.Item2}");
                        Console.Error.WriteLine(i.Item2);
                    }
                    else if (i.Item1 == LogLevels.Trace)
                    {
                        Console.WriteLine($"{i.Item2}");
                    }
                }
            }

            // No hologram means the compile failed. Two files are written beside the project:
            // Demo.compile.log gets every printed message, and Demo.compile-error.log gets only
            // the errors. Both files are created even when there are no messages. Any I/O error
            // here is swallowed, so the exit code is still -1.
            if (hologram == null)
            {
                try
                {
                    using var logStream = new FileStream(Path.ChangeExtension(projectFile, ".compile.log"), FileMode.Create, FileAccess.Write);
                    using var errorLogStream = new FileStream(Path.ChangeExtension(projectFile, ".compile-error.log"), FileMode.Create, FileAccess.Write);
                    using var log = new StreamWriter(logStream);
                    using var logError = new StreamWriter(errorLogStream);
                    if (messages != null && messages.Length > 0)
                    {
                        foreach (var i in messages)
                        {
                            if (i.Item1 == LogLevels.Information)
                            {
                                log.WriteLine($"{i.Item2}");
                            }
                            else if (i.Item1 == LogLevels.Warning)
                            {
                                log.WriteLine($"WARNING **** {i.Item2}");
                            }
                            else if (i.Item1 == LogLevels.Error)
                            {
                                log.WriteLine($"ERROR **** {i.Item2}");
                                logError.WriteLine($"ERROR **** {i.Item2}");
                            }
                            else if (i.Item1 == LogLevels.Trace)
                            {
                                log.WriteLine($"{i.Item2}");
                            }
                        }
                    }
                }
                catch { }


                await Task.Delay(2000);
                return -1;
            }

            // OpenOrCreate does not truncate, so without this delete a smaller hologram would
            // leave trailing bytes of the old file behind.
            if (File.Exists(outFile)) File.Delete(outFile);
            var success = false;
            try
            {
                Console.WriteLine("");
                Console.WriteLine("Writing hologram to file...");
                using (var fs = new FileStream(outFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    // Serialize reports success as a bool, and an exception is also counted as
                    // failure.
                    success = hologram.Serialize(fs, SelfContained: selfContained);
                }
            }
            catch
            {
                success = false;
            }
            // Removes a partly written file so that a failed run leaves no output at the target
            // path.
            if (!success && File.Exists(outFile)) File.Delete(outFile);
            if (!success)
            {
                Console.WriteLine("Error while writing hologram to file");
                await Task.Delay(2000);
                return -1;
            }




            Console.WriteLine("");
            Console.WriteLine("Project successfully compiled to a hologram!");
            await Task.Delay(1000);
            return 0;
        }
    }
}
