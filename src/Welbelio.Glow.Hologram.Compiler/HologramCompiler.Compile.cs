using Microsoft.Extensions.Logging;

using Mono.Cecil;

using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

using System.Runtime.InteropServices;

using GlowProject = Welbelio.Glow.API.Internal.Project.Project;
using ProjectServiceDescriptor = Welbelio.Glow.API.Internal.Project.ServiceDescriptor;
using HoloBuildDescriptor = Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor;
using HoloFileInfo = Welbelio.Glow.SDK.HologramDescriptors.FileInfo;
using FireflySchema = Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema;
using PrismSchema = Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema;
using FireflyServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;
using PrismServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;

namespace Welbelio.Glow.Hologram.Compiler;

/// <summary>
/// Turns a Glow project (.pgproject) into a hologram: runs each service build's commands, reads the
/// built assemblies with Mono.Cecil (nothing of the service is loaded or run), and writes what
/// Firefly, Prism and Lighthouse need to host, route and ship the services. Messages are collected
/// instead of thrown; the hologram is null when any error was reported.
/// </summary>
public partial class HologramCompiler
{
    /// <summary>
    /// Settings of one Compile call, shared by everything it starts.
    /// </summary>
    private sealed class CompilationScope
    {
        public HologramCompiler log;
        public Func<int, string, Task> outputCB;
        public Func<string, string, Task<bool>> unsafeBuildCommandCB;
        public Func<float, string, string, Task> progressCB;
        public bool isReactorDebugger;
        public string build;
        public Dictionary<string, string> macros;
        public string outputDir;
        public HashSet<ServiceBuilds> allowedBuilds;
        public CancellationToken cancellationToken;
    }

    /// <summary>
    /// An app feature flag type and the parameters attribute it carries.
    /// </summary>
    private struct FeatureTypeCheck
    {
        public TypeDefinition featureType;
        public Welbelio.Glow.SDK.Firefly.AppFeatureFlagBaseParametersAttribute parameter;
    }

    /// <summary>
    /// An action implementing a method of one of its module's API types.
    /// </summary>
    private struct ApiMethodMapping
    {
        public MethodDefinition method;
        public MethodDefinition apiMethod;
    }

    /// <summary>
    /// One parameter of an action and the same parameter of the API method it implements.
    /// </summary>
    private struct ParameterMapping
    {
        public ParameterDefinition apiParameter;
        public ParameterDefinition bodyParameter;
    }

    /// <summary>
    /// Last places the assembly resolver looks in: the folders of the shared frameworks this
    /// compiler runs on (the newest version of each), its own runtime's folder first.
    /// </summary>
    private static readonly string[] SKD_Paths = findSharedFrameworkPaths();

    private readonly List<Tuple<LogLevel, string>> Messages = [];
    private bool HasErrors;
    /// <summary>
    /// The services being compiled, by name; each holds the assemblies it read until disposal.
    /// </summary>
    private readonly DictionaryTS<string, ServiceInfo> Services = new();

    private Action<string> AddErrorDel => AddError;

    private static string[] findSharedFrameworkPaths()
    {
        var paths = new List<string>();
        try
        {
            var runtimeDir = RuntimeEnvironment.GetRuntimeDirectory();
            paths.Add(runtimeDir);
            // <dotnet>/shared/<framework>/<version>/ : the runtime folder's grandparent is "shared".
            var sharedDir = Path.GetDirectoryName(Path.GetDirectoryName(runtimeDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
            if (sharedDir != null && Directory.Exists(sharedDir))
            {
                foreach (var framework in Directory.GetDirectories(sharedDir))
                {
                    var newest = Directory.GetDirectories(framework)
                        .Select(d => (dir: d, version: Version.TryParse(Path.GetFileName(d).LeftOf("-"), out var v) ? v : null))
                        .Where(d => d.version != null)
                        .OrderByDescending(d => d.version)
                        .FirstOrDefault().dir;
                    if (newest != null && !paths.Contains(newest))
                        paths.Add(newest);
                }
            }
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex);
        }
        return paths.ToArray();
    }

    #region Projects
    /// <summary>
    /// Reads the projects fromProj references, and theirs in turn, into refs, keyed by the full path
    /// of their .pgproject file; a project already in refs is not read again, so reference cycles
    /// end. Relative reference paths are taken from the folder of fromProjFilePath (the working
    /// directory when it is null). A file that is missing or not a project throws.
    /// </summary>
    public static async Task LoadProjects(GlowProject fromProj, string fromProjFilePath, Dictionary<string, GlowProject> refs, CancellationToken cancellationToken)
    {
        if (fromProj?.ProjectReferences == null)
            return;

        var baseDir = string.IsNullOrWhiteSpace(fromProjFilePath) ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(Path.GetFullPath(fromProjFilePath));
        foreach (var reference in fromProj.ProjectReferences)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (reference == null || !reference.IsEnabled || string.IsNullOrWhiteSpace(reference.GlowProjectPath))
                continue;

            var path = Path.GetFullPath(EnvironmentEx.PathCombineSafe(baseDir, EnvironmentEx.FixDirectorySeparator(reference.GlowProjectPath)));
            if (refs.ContainsKey(path))
                continue;
            if (!File.Exists(path))
                throw new FileNotFoundException($"Referenced project not found '{path}'", path);

            var project = (await File.ReadAllTextAsync(path, cancellationToken)).FromJSON<GlowProject>()
                ?? throw new InvalidDataException($"Referenced project '{path}' could not be read");
            refs[path] = project;

            await LoadProjects(project, path, refs, cancellationToken);
        }
    }
    #endregion

    #region Compile
    /// <summary>
    /// Reads the project file (JSON) and compiles it; see the overload taking a Project.
    /// </summary>
    public async Task<Tuple<Tuple<LogLevel, string>[], Welbelio.Glow.SDK.Hologram>> Compile(string projectFilePath, string Build = "Release", Dictionary<string, string> Macros = null, bool IsPartialProject = false, Func<string, string, Task<bool>> unsafeBuildCommandCB = null, Func<float, string, string, Task> progressCB = null, Func<int, string, Task> outputCB = null, ulong? DeploymentVersion = null, string OutputDir = null, HashSet<ServiceBuilds> allowed_Builds = null, CancellationToken cancellationToken = default)
    {
        GlowProject project = null;
        try
        {
            project = (await File.ReadAllTextAsync(projectFilePath, cancellationToken)).FromJSON<GlowProject>();
            if (project == null)
                AddError($"Project file '{projectFilePath}' holds no project");
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            AddError($"Could not read project file '{projectFilePath}' ({ex.Message})");
        }
        if (project == null)
            return result(null);

        return await Compile(projectFilePath, project, Build, Macros, IsPartialProject, unsafeBuildCommandCB, progressCB, outputCB, DeploymentVersion, OutputDir, allowed_Builds, false, cancellationToken);
    }

    /// <summary>
    /// Compiles project, whose file is at masterProjectFilePath (relative paths in the project are
    /// taken from its folder; the file itself need not exist). Unless IsPartialProject, the services
    /// of the projects it references are compiled into the same hologram. Build fills %BUILD% in the
    /// build commands and paths, each macro KEY fills %KEY%; a build not in allowed_Builds (when
    /// given) is skipped. Build commands other than dotnet and the glow_* commands only run when
    /// unsafeBuildCommandCB (service name, command) agrees; without it they are skipped. For the
    /// reactor debugger only the wwwroot files of a service are listed. Returns every message and
    /// the hologram, which is null when an error was reported.
    /// </summary>
    public async Task<Tuple<Tuple<LogLevel, string>[], Welbelio.Glow.SDK.Hologram>> Compile(string masterProjectFilePath, GlowProject masterProject, string Build = "Release", Dictionary<string, string> Macros = null, bool IsPartialProject = false, Func<string, string, Task<bool>> unsafeBuildCommandCB = null, Func<float, string, string, Task> progressCB = null, Func<int, string, Task> outputCB = null, ulong? DeploymentVersion = null, string OutputDir = null, HashSet<ServiceBuilds> allowed_Builds = null, bool IsReactorDebugger = false, CancellationToken cancellationToken = default)
    {
        var compilation = new CompilationScope
        {
            log = this,
            outputCB = outputCB,
            unsafeBuildCommandCB = unsafeBuildCommandCB,
            progressCB = progressCB,
            isReactorDebugger = IsReactorDebugger,
            build = Build?.TrimOrNull() ?? "Release",
            macros = Macros ?? new Dictionary<string, string>(),
            outputDir = OutputDir,
            allowedBuilds = allowed_Builds,
            cancellationToken = cancellationToken,
        };

        var masterFilePath = Path.GetFullPath(masterProjectFilePath);
        var masterDir = Path.GetDirectoryName(masterFilePath);

        // master first, then the referenced projects
        var projects = new List<(string filePath, GlowProject project)> { (masterFilePath, masterProject) };
        if (!IsPartialProject)
        {
            var refs = new Dictionary<string, GlowProject>();
            try
            {
                await LoadProjects(masterProject, masterFilePath, refs, cancellationToken);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception ex)
            {
                AddError(ex.Message);
                return result(null);
            }
            projects.AddRange(refs.Where(kv => kv.Key != masterFilePath).Select(kv => (kv.Key, kv.Value)));
        }

        var services = projects
            .SelectMany(p => (p.project.Services ?? []).Where(s => s != null && s.IsEnabled).Select(s => (p.filePath, service: s)))
            .ToList();
        if (services.Count == 0)
            AddWarning("The project has no enabled service");

        AddInformation($"Compiling {services.Count} service(s), build '{compilation.build}'");

        var compiled = new List<(ServiceInfo info, List<(HoloBuildDescriptor build, string assemblyPath)> builds)>();
        for (var i = 0; i < services.Count; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var (filePath, service) = services[i];
            var name = service.EstimateServiceName() ?? $"service #{i + 1}";
            await reportProgress(compilation, (float)i / Math.Max(1, services.Count), "Compiling " + name);

            var res = await compileService(compilation, filePath, service, name);
            if (res.info == null)
                continue;

            if (compiled.Any(c => new ServiceNameMatch { srv = c.info }.Matches(new HologramServiceDescriptor { Name = res.info.Name })))
            {
                AddError($"Service name '{res.info.Name}' is used by more than one service");
                res.info.Dispose();
                continue;
            }
            Services[res.info.Name] = res.info;
            compiled.Add(res);
        }

        if (HasErrors)
            return result(null);

        await reportProgress(compilation, 1f, "Writing hologram");
        var hologram = await buildHologram(compilation, masterFilePath, masterDir, masterProject, compiled, IsPartialProject, DeploymentVersion);

        return result(HasErrors ? null : hologram);
    }

    private Tuple<Tuple<LogLevel, string>[], Welbelio.Glow.SDK.Hologram> result(Welbelio.Glow.SDK.Hologram hologram)
    {
        lock (Messages)
            return Tuple.Create(Messages.ToArray(), hologram);
    }

    private static async Task reportProgress(CompilationScope compilation, float progress, string status, string detail = null)
    {
        try
        {
            await (compilation.progressCB?.Invoke(progress, status, detail) ?? Task.CompletedTask);
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex);
        }
    }
    #endregion

    #region Service
    /// <summary>
    /// Builds one service (every allowed build), reads the first build's assembly and lists the
    /// files of each build. Returns a null info when the service failed (the error is logged) or has
    /// no build left to compile.
    /// </summary>
    private async Task<(ServiceInfo info, List<(HoloBuildDescriptor build, string assemblyPath)> builds)> compileService(CompilationScope compilation, string projectFilePath, ProjectServiceDescriptor srv, string estimatedName)
    {
        var ct = compilation.cancellationToken;
        var projectDir = Path.GetDirectoryName(projectFilePath);
        var csProjectFile = string.IsNullOrWhiteSpace(srv.CSProjectFile) ? null : resolvePath(projectDir, applyMacros(compilation, srv.CSProjectFile, null));
        var workDir = csProjectFile != null ? Path.GetDirectoryName(csProjectFile) : projectDir;
        if (csProjectFile != null && !File.Exists(csProjectFile))
            AddWarning($"C# project of service '{estimatedName}' not found at '{csProjectFile}'");

        var service = new ServiceScope { serviceName = estimatedName, serviceMainTypes = [], compilation = compilation };

        var builds = new List<(Welbelio.Glow.API.Internal.Project.ServiceBuildDescriptor build, string assemblyPath)>();
        var declaredBuilds = (srv.Builds ?? []).Where(b => b != null && !string.IsNullOrWhiteSpace(b.AssemblyFilePath)).ToList();
        if (declaredBuilds.Count == 0)
        {
            AddError($"Service '{estimatedName}' has no build with an assembly path");
            return (null, null);
        }

        foreach (var build in declaredBuilds)
        {
            if (compilation.allowedBuilds != null && !compilation.allowedBuilds.Contains(build.Build))
            {
                AddInformation($"Service '{estimatedName}': build {build.Build} skipped (not among the requested builds)");
                continue;
            }

            AddInformation($"Service '{estimatedName}': build {build.Build}");
            foreach (var command in build.BuildCommands ?? [])
            {
                ct.ThrowIfCancellationRequested();
                if (string.IsNullOrWhiteSpace(command))
                    continue;
                if (!await runBuildCommand(service, workDir, applyMacros(compilation, command, csProjectFile)))
                    return (null, null);
            }

            var assemblyPath = resolvePath(projectDir, applyMacros(compilation, build.AssemblyFilePath, csProjectFile));
            if (!File.Exists(assemblyPath))
            {
                AddError($"Assembly of service '{estimatedName}' (build {build.Build}) not found at '{assemblyPath}'");
                return (null, null);
            }
            builds.Add((build, assemblyPath));
        }

        if (builds.Count == 0)
        {
            AddWarning($"Service '{estimatedName}' has none of the requested builds and is left out");
            return (null, null);
        }

        var mainAssemblyPath = builds[0].assemblyPath;
        var info = new ServiceInfo(Path.GetDirectoryName(mainAssemblyPath))
        {
            Context = this,
            ProjectRootDir = projectDir,
            ServiceProjectDescriptor = srv,
            AssemblyFilePath = mainAssemblyPath,
            IsPrivateService = srv.IsPrivateService,
            IsSingletonService = srv.IsSingletonService,
            ServiceHost = srv.ServiceHost,
            Containerization = srv.Containerization,
            ContainerOptions = srv.ContainerOptions,
            DockerOptions = srv.DockerOptions,
            KubernetesOptions = srv.KubernetesOptions,
            FailurePolicy = srv.FailurePolicy,
            ShutdownPolicy = srv.ShutdownPolicy,
            UpgradePolicy = srv.UpgradePolicy,
            UrlRewriteRules = [],
        };
        service.info = info;
        foreach (var env in srv.EnvironmentVariables ?? [])
        {
            if (!string.IsNullOrWhiteSpace(env?.Key))
                info.EnvironmentVariables[env.Key.Trim()] = env.Value ?? string.Empty;
        }

        try
        {
            info.Assembly = readAssemblyInMemory(mainAssemblyPath, new ReaderParameters { InMemory = true, AssemblyResolver = info });
            info.AsmModule = info.Assembly.MainModule;
        }
        catch (Exception ex)
        {
            // A standalone service may be any executable; only its files are shipped.
            if (srv.ServiceHost != ServiceHosts.Standalone)
            {
                AddError($"Could not read the assembly of service '{estimatedName}' at '{mainAssemblyPath}' ({ex.Message})");
                info.Dispose();
                return (null, null);
            }
        }

        if (info.AsmModule != null && !analyzeService(service))
        {
            info.Dispose();
            return (null, null);
        }
        info.Name ??= estimatedName;
        service.serviceName = info.Name;
        info.GitInfo = await GetGitInfo(csProjectFile ?? mainAssemblyPath);

        var holoBuilds = new List<(HoloBuildDescriptor build, string assemblyPath)>();
        foreach (var (build, assemblyPath) in builds)
        {
            var files = await collectFiles(compilation, Path.GetDirectoryName(assemblyPath));
            if (files == null)
            {
                info.Dispose();
                return (null, null);
            }
            holoBuilds.Add((new HoloBuildDescriptor
            {
                Build = build.Build,
                Files = files,
                AssemblyRootPath = Path.GetDirectoryName(assemblyPath),
            }, assemblyPath));
        }

        return (info, holoBuilds);
    }

    /// <summary>
    /// Fills %BUILD%, $ProjectFilePath$ (the service's C# project) and every %MACRO% of the
    /// compilation, case-insensitively.
    /// </summary>
    private static string applyMacros(CompilationScope compilation, string text, string csProjectFile)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        text = text.Replace("%BUILD%", compilation.build, StringComparison.OrdinalIgnoreCase);
        if (csProjectFile != null)
            text = text.Replace("$ProjectFilePath$", csProjectFile, StringComparison.OrdinalIgnoreCase);
        if (compilation.outputDir != null)
            text = text.Replace("%OUTPUTDIR%", compilation.outputDir, StringComparison.OrdinalIgnoreCase);
        foreach (var (key, value) in compilation.macros)
        {
            var k = key?.Trim('%').TrimOrNull();
            if (k != null)
                text = text.Replace("%" + k + "%", value ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
        return text;
    }

    /// <summary>
    /// A path written in the project (either separator) made absolute from baseDir.
    /// </summary>
    private static string resolvePath(string baseDir, string path)
    {
        path = EnvironmentEx.FixDirectorySeparator(path.Trim().Trim('"'));
        return Path.GetFullPath(Path.IsPathRooted(path) ? path : EnvironmentEx.PathCombineSafe(baseDir, path));
    }

    /// <summary>
    /// Every file under rootDir, with its hash; paths are relative to rootDir and use '\'. Null when
    /// a file could not be hashed (logged).
    /// </summary>
    private async Task<List<HoloFileInfo>> collectFiles(CompilationScope compilation, string rootDir)
    {
        var root = rootDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        var collector = new FileCollector { assemblyRootDir = root, filesInfos = [], compilation = compilation };
        try
        {
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
            await Parallel.ForEachAsync(files, compilation.cancellationToken, collector.AddFile);
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            AddError($"Could not list the files of '{rootDir}' ({ex.Message})");
            return null;
        }
        return collector.filesInfos.Select(f => f.Item2).OrderBy(f => f.Filename, StringComparer.Ordinal).ToList();
    }
    #endregion

    #region Hologram
    private async Task<Welbelio.Glow.SDK.Hologram> buildHologram(CompilationScope compilation, string masterFilePath, string masterDir, GlowProject masterProject, List<(ServiceInfo info, List<(HoloBuildDescriptor build, string assemblyPath)> builds)> compiled, bool IsPartialProject, ulong? DeploymentVersion)
    {
        var holoServices = new List<HologramServiceDescriptor>();
        var fireflyServices = new List<FireflyServiceDescriptor>();
        var prismServices = new List<PrismServiceDescriptor>();
        var appFeatureFlags = new Dictionary<string, AppFeatureFlagDescriptor>();
        var urlRewriteRules = new Dictionary<string, string>();

        foreach (var rule in masterProject.UrlRewriteRules ?? [])
        {
            if (!string.IsNullOrWhiteSpace(rule?.From) && !string.IsNullOrWhiteSpace(rule.To))
                urlRewriteRules[rule.From.Trim()] = rule.To.Trim();
        }

        uint sdkCompatibilityVersion = 0;
        foreach (var (info, builds) in compiled)
        {
            foreach (var (build, _) in builds)
                build.RelativeAssemblyRootPath = Path.GetRelativePath(masterDir, build.AssemblyRootPath);

            var holoService = new HologramServiceDescriptor
            {
                Name = info.Name,
                AssemblyFileName = Path.GetFileName(info.AssemblyFilePath),
                Builds = builds.Select(b => b.build).ToList(),
                Flags = (info.IsStaticFileService ? HologramServiceDescriptor.eFlags.IsStaticFileService : 0)
                    | (info.ServiceHost == ServiceHosts.Self_Hosted ? HologramServiceDescriptor.eFlags.IsSelfHosted : 0)
                    | (info.IsPrivateService ? HologramServiceDescriptor.eFlags.IsPrivateService : 0)
                    | (info.ServiceHost == ServiceHosts.Standalone ? HologramServiceDescriptor.eFlags.IsStandaloneService : 0)
                    | (info.IsSingletonService ? HologramServiceDescriptor.eFlags.IsSingletonService : 0),
            };
            holoServices.Add(holoService);
            fireflyServices.Add(buildFireflyService(info));
            prismServices.Add(buildPrismService(compilation, info, builds[0].build));

            foreach (var (key, flag) in info.AppFeatureFlags)
                appFeatureFlags[key] = flag;
            foreach (var rule in info.UrlRewriteRules ?? [])
            {
                if (!string.IsNullOrWhiteSpace(rule?.From) && !string.IsNullOrWhiteSpace(rule.To))
                    urlRewriteRules.TryAdd(rule.From.Trim(), rule.To.Trim());
            }

            if (info.SDK_Compatibility_Version != 0)
            {
                if (sdkCompatibilityVersion != 0 && sdkCompatibilityVersion != info.SDK_Compatibility_Version)
                    AddError($"Service '{info.Name}' is built against SDK compatibility version {info.SDK_Compatibility_Version}, other services against {sdkCompatibilityVersion}");
                sdkCompatibilityVersion = info.SDK_Compatibility_Version;
            }
        }

        var defaultService = masterProject.DefaultService?.TrimOrNull();
        if (defaultService != null && !IsPartialProject && !prismServices.Any(new ServiceNameFilter { projDefServ = defaultService }.Matches))
            AddWarning($"Default service '{defaultService}' is not among the compiled services");

        return new Welbelio.Glow.SDK.Hologram
        {
            CompilerVersion = Registry.VersionStr,
            CompileTimestamp = DateTime.UtcNow,
            Git = await GetGitInfo(masterFilePath),
            SDK_Compatibility_Version = sdkCompatibilityVersion,
            PGProjectFile = Path.GetFileName(masterFilePath),
            PGProjectDir = masterDir,
            Build = compilation.build,
            BuildMacros = compilation.macros,
            DeploymentVersion = DeploymentVersion ?? 0,
            Services = holoServices,
            FireflySchema = new FireflySchema
            {
                Services = fireflyServices,
                AppFeatureFlags = appFeatureFlags.Count > 0 ? appFeatureFlags : null,
            },
            PrismSchema = new PrismSchema
            {
                Services = prismServices,
                UrlRewriteRules = urlRewriteRules.Count > 0 ? urlRewriteRules : null,
                DefaultService = defaultService,
                ReverseProxyJson = masterProject.ReverseProxyJson,
            },
        };
    }
    #endregion
}
