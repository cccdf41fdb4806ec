/*
 * Collects what the compiler learns about a service while it reads compiled assemblies with
 * Mono.Cecil. Its nested holder types keep that data at service, module, action, action-parameter
 * and configuration-entry level, and the service holder also resolves assembly references for
 * Cecil. Resolved assemblies are read fully into memory and cached per full name, with one lock
 * per name so different assemblies can load in parallel. Messages of each log level gather in the
 * shared Messages list under a lock, and an error also sets HasErrors. Disposing the compiler
 * disposes every collected service, which in turn disposes its cached assemblies.
 */
#define TRACE

using Microsoft.Extensions.Logging;

using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

using System.Collections.Immutable;
using System.Diagnostics;
using System.Text.RegularExpressions;

using static Welbelio.Glow.API.Internal.Project.Project;
using static Welbelio.Glow.API.Internal.Project.ServiceDescriptor;
using static Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;
using ServiceDescriptor = Welbelio.Glow.API.Internal.Project.ServiceDescriptor;

namespace Welbelio.Glow.Hologram.Compiler;

public partial class HologramCompiler : IDisposable
{
    /// <summary>
    /// Cecil assembly resolver rooted at one directory; it caches each result, including failures,
    /// so every reference name is searched for on disk at most once per resolver.
    /// </summary>
    private class AssemblyResolverBase(string asmRootPath) : IAssemblyResolver, IDisposable
    {
        public HologramCompiler Context;
        private readonly string AsmRootPath = asmRootPath;
        /// <summary>
        /// Keyed by the reference's full name; a stored null marks a failed load, so later lookups
        /// return null straight away without a second search.
        /// </summary>
        public DictionaryTS<string, AssemblyDefinition> loadedAssemblies = [];
        /// <summary>
        /// One lock object per full name, created on first request and never removed; requests for
        /// the same assembly wait on each other while requests for different assemblies can proceed
        /// in parallel.
        /// </summary>
        public Dictionary<string, object> lockers = [];

        /// <summary>
        /// The reader parameters passed in are ignored; every read uses in-memory parameters with
        /// this resolver attached.
        /// </summary>
        public AssemblyDefinition Resolve(AssemblyNameReference name, ReaderParameters parameters) => Resolve(name);
        public AssemblyDefinition Resolve(AssemblyNameReference name)
        {
            AssemblyDefinition loadedasm;

            var fullName = name.FullName;
            if (loadedAssemblies.TryGetValue(name.FullName, out loadedasm)) return loadedasm;

            object locker;
            // The lockers dictionary is itself locked only while its lock object is looked up or
            // added, so the slow load below runs under the per-name lock alone.
            lock (lockers)
                if (!lockers.TryGetValue(fullName, out locker)) lockers[fullName] = locker = new();

            lock (locker)
            {
                // Checked again under the per-name lock because another thread may have finished
                // loading this name while this one was waiting.
                if (loadedAssemblies.TryGetValue(name.FullName, out loadedasm)) return loadedasm;

                try
                {
                    // Search order is the root directory, then the working directory, then a bare
                    // netstandard.dll in the working directory.
                    if (File.Exists(EnvironmentEx.PathCombineSafe(AsmRootPath, name.Name + ".dll")))
                        loadedasm = HologramCompiler.readAssemblyInMemory(EnvironmentEx.PathCombineSafe(AsmRootPath, name.Name + ".dll"), new ReaderParameters { InMemory = true, AssemblyResolver = this });
                    else if (File.Exists(name.Name + ".dll"))
                        loadedasm = HologramCompiler.readAssemblyInMemory(name.Name + ".dll", new ReaderParameters { InMemory = true, AssemblyResolver = this });
                    else if (name.Name == "netstandard" && File.Exists("netstandard.dll"))
                        loadedasm = HologramCompiler.readAssemblyInMemory("netstandard.dll", new ReaderParameters { InMemory = true, AssemblyResolver = this });

                    if (loadedasm == null)
                    {
                        // Falls back to the file behind a runtime assembly with the same simple
                        // name that is already loaded in the current AppDomain; version and
                        // culture are not compared.
                        var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name, null);
                        if (asm != null && asm.Location != null)
                        {
                            loadedasm = HologramCompiler.readAssemblyInMemory(asm.Location, new ReaderParameters { InMemory = true, AssemblyResolver = this });
                        }
                    }

                    // This check does not depend on the earlier result, so a file under
                    // wwwroot/_framework replaces any assembly found by the searches above.
                    if (File.Exists(EnvironmentEx.PathCombineSafe(AsmRootPath, "wwwroot", "_framework", name.Name + ".dll")))
                        loadedasm = HologramCompiler.readAssemblyInMemory(EnvironmentEx.PathCombineSafe(AsmRootPath, "wwwroot", "_framework", name.Name + ".dll"), new ReaderParameters { InMemory = true, AssemblyResolver = this });

                    if (loadedasm == null)
                    {
                        // SDK directories are tried in their listed order, and the loop stops at
                        // the first one whose file reads into a non-null definition.
                        foreach (var path in HologramCompiler.SKD_Paths)
                        {
                            if (File.Exists(Path.Combine(path, name.Name + ".dll")))
                            {
                                loadedasm = HologramCompiler.readAssemblyInMemory(Path.Combine(path, name.Name + ".dll"), new ReaderParameters { InMemory = true, AssemblyResolver = this });
                                if (loadedasm != null)
                                    break;
                            }
                        }
                    }

                    if (loadedasm == null)
                    {
                        Trace.TraceError("Could not load assembly " + name.FullName);
                        // The throw happens inside the try, so it ends in the catch below, which
                        // caches null for this name and returns null instead of propagating.
                        throw new Exception("Could not load assembly " + name.FullName);
                    }

                    loadedAssemblies[name.FullName] = loadedasm;
                    return loadedasm;
                }
                catch (Exception e)
                {
                    DebugEx.Assert(e);
                    // Caching null makes the failure permanent for this resolver's lifetime.
                    loadedAssemblies[name.FullName] = null;
                    return null;
                }
            }
        }

        public virtual void Dispose()
        {
            // Null entries left by failed loads are skipped; the cache is emptied after every
            // definition is disposed.
            loadedAssemblies.Values.ForEach(a => a?.Dispose());
            loadedAssemblies.Clear();
        }
    }

    /// <summary>
    /// Node of a configuration tree: Members holds the child entries of a composite type, and
    /// CollectionItem describes the element type when IsCollection is set.
    /// </summary>
    private sealed class ServiceConfigurationEntryInfo
    {
        public string MemberName;
        public TypeDefinition Type;
        public bool IsCollection;
        public bool IsSensitive;
        public string DisplayName;
        public string DisplayDescription;

        public Dictionary<string, ServiceConfigurationEntryInfo> Members = new();
        public ServiceConfigurationEntryInfo CollectionItem;
    }

    private sealed class ActionParameterInfo
    {
        public string Name;
        public string Type;
        public bool IsRequired;
        public ModelBindingSources BindingSource;
        public string BindingSourceKey;
    }

    /// <summary>
    /// Everything gathered about one action method: its binding parameters, HTTP method, limits,
    /// per-action overrides of module and service settings, and the source locations of its
    /// documentation.
    /// </summary>
    private sealed class ActionInfo
    {
        public string Name;
        public MethodDefinition MethodInfo;
        public List<ParameterDefinition> MethodInfoParameters;
        public Dictionary<string, ActionParameterInfo> Parameters = new();

        public Methods HttpMethod;

        public int MaxClientLogs;

        public bool IsInterop;
        public bool IsOperation;
        public bool IsActionBody;

        public int Timeout;
        public int Retries;

        public bool NoRoutingCaching;

        public string CORS_Scheme;
        public string RateLimit_Policy;
        public bool HasCacheControl;
        public long? RequestSizeLimit;
        public bool RequiresBodyStream;
        public bool? ResponseCompression;
        public bool? ResponseCompressionOverHttps;
        public string[] ResponseCompression_MimeTypes;
        public string[] ResponseCompression_ExcludedMimeTypes;
        public List<string> ActionAliases;
        public bool RequiresAuthorization;
        public HashSet<string> ServiceTags;

        public RestRoute GeneratedHook;

        public string SecurityHeader_XFrameOptions;


        public string Documentation_Summary;
        public string Documentation_BODY_FilePath;
        public int Documentation_BODY_LineNumber;
        public string Documentation_API_FilePath;
        public int Documentation_API_LineNumber;
    }

    /// <summary>
    /// One module of a service, with its exposed and interop actions kept in separate maps;
    /// usedActionAliases tracks aliases already taken within the module.
    /// </summary>
    private sealed class ModuleInfo
    {
        public string Name;
        public string NameWithoutVersion;
        public string Version;

        public bool IsPushHub;
        public bool HasCatcher;

        public TypeDefinition Type;
        public Dictionary<string, ActionInfo> Actions_Exposed = [];
        public Dictionary<string, ActionInfo> Actions_Interop = [];

        public string CORS_Scheme;
        public string RateLimit_Policy;
        public long? RequestSizeLimit;
        public bool? ResponseCompression;
        public bool? ResponseCompressionOverHttps;
        public string[] ResponseCompression_MimeTypes;
        public string[] ResponseCompression_ExcludedMimeTypes;
        public List<TypeDefinition> ApiTypes;
        public List<TypeDefinition> ApiDependencyTypes;
        public List<string> ModuleAliases;
        public bool PushHub_RestrictToService;
        public bool PushHub_RequiresRegistration;
        public string SecurityHeader_XFrameOptions;

        public HashSet<string> usedActionAliases = new HashSet<string>();
    }

    /// <summary>
    /// A service holder that is also the assembly resolver for that service's references, rooted at
    /// the directory passed in, so its cache lives and is disposed together with the service's
    /// data.
    /// </summary>
    private sealed class ServiceInfo(string asmRootPath) : AssemblyResolverBase(asmRootPath)
    {
        public string ProjectRootDir;
        public ServiceDescriptor ServiceProjectDescriptor;

        public string Name;
        public AssemblyDefinition Assembly;
        public ModuleDefinition AsmModule;
        public string AssemblyFilePath;

        public bool HasDefaultModule;

        public uint SDK_Compatibility_Version;

        public bool IsPrivateService;
        public bool IsSingletonService;
        public bool IsAsp;
        public bool IsStaticFileService;
        public bool IsBlazorWebAssembly;
        /// <summary>
        /// The rule lists pair each rule with the file it was declared in and a regex that matches
        /// the request paths it applies to.
        /// </summary>
        public readonly Dictionary<string, string> EnvironmentVariables = [];
        public readonly List<(string FilePath, string Header, string Value, Regex PathMatchRegEx)> StaticFileHeaderRules = [];
        public readonly List<(string FilePath, string CacheKey, Regex PathMatchRegEx)> StaticFileCacheControlRules = [];
        public readonly List<(string FilePath, bool Compress, Regex PathMatchRegEx)> StaticFileResponseCompressionRules = [];
        public Dictionary<string, string> StaticFileContentTypes = new(StringComparer.OrdinalIgnoreCase);
        public string NotFoundFallback_FilePath;
        public HttpStatusCode? NotFoundFallback_ResponseCode;
        public ServiceFailurePolicy FailurePolicy;
        public ServiceShutdownPolicy ShutdownPolicy;
        public ServiceUpgradePolicy UpgradePolicy;
        public GitInfo GitInfo;

        public string CORS_Scheme;
        public Dictionary<string, CORS_PolicyAttribute> CORS_Schemes = [];

        public string RateLimit_Policy;
        public string StaticFiles_RateLimit_Policy;
        public Dictionary<string, RateLimitPolicyAttribute> RateLimit_Policies = [];

        public long? RequestSizeLimit;
        public bool? ResponseCompression;
        public bool? ResponseCompressionOverHttps;
        public string[] ResponseCompression_MimeTypes;
        public string[] ResponseCompression_ExcludedMimeTypes;
        public Dictionary<string, ServiceConfigurationEntryInfo> Configs = [];

        public Dictionary<string, AppFeatureFlagDescriptor> AppFeatureFlags = new();

        public ServiceHosts ServiceHost;

        public ContainerizationMethods Containerization;
        public ContainerOptionsDescriptor ContainerOptions;
        public DockerOptionsDescriptor DockerOptions;
        public KubernetesOptionsDescriptor KubernetesOptions;

        public TypeDefinition ServiceMainType;

        public List<string> ServiceGroups;
        public HashSet<string> ServiceTags;

        public List<string> DynamicRoutingRules;
        public List<UrlRewriteRule> UrlRewriteRules;

        public string SecurityHeader_XFrameOptions;

        public override void Dispose()
        {
            // The resolver's cached assemblies are disposed first, then the service's own main
            // assembly.
            base.Dispose();

            Assembly?.Dispose();

        }

        public Dictionary<string, ModuleInfo> Modules = [];
        /// <summary>
        /// Lets a module be found from its Cecil type definition under a string key, beside
        /// Modules, which is keyed separately.
        /// </summary>
        public Dictionary<string, ModuleInfo> ModuleTypeDefinitionLookup = [];
        public Dictionary<string, string> ModuleVersionSelectorAppFeatures = [];

        public HashSet<string> usedModuleAliases = [];
    }

    private sealed class progressStep { public string Name; }

    /// <summary>
    /// Copies a rate-limit policy attribute into a descriptor according to its concrete subtype;
    /// null gives null. Only the window-based kinds carry Window, and only sliding window has
    /// SegmentsPerWindow. An attribute of any other subtype yields a descriptor whose fields all
    /// keep their defaults, including PartitionKeySources.
    /// </summary>
    private RateLimit_Descriptor _getRateLimit(RateLimitPolicyAttribute source)
    {
        if (source == null) return null;

        var ret = new RateLimit_Descriptor();

        if (source is FixedWindowRateLimitPolicyAttribute fsrls)
        {
            ret.PolicyType = RateLimit_Descriptor.RateLimitPolicyTypes.FixedWindow;
            ret.Window = fsrls.Window;
            ret.QueueLimit = fsrls.QueueLimit;
            ret.PermitLimit = fsrls.PermitLimit;
            ret.Mode = fsrls.Mode;
            ret.PartitionKeySources = source.PartitionKeySources;
        }
        else if (source is SlidingWindowRateLimitPolicyAttribute srls)
        {
            ret.PolicyType = RateLimit_Descriptor.RateLimitPolicyTypes.SlidingWindow;
            ret.Window = srls.Window;
            ret.SegmentsPerWindow = srls.SegmentsPerWindow;
            ret.QueueLimit = srls.QueueLimit;
            ret.PermitLimit = srls.PermitLimit;
            ret.Mode = srls.Mode;
            ret.PartitionKeySources = source.PartitionKeySources;
        }
        else if (source is ConcurrencyRateLimitPolicyAttribute crls)
        {
            ret.PolicyType = RateLimit_Descriptor.RateLimitPolicyTypes.Concurrency;
            ret.QueueLimit = crls.QueueLimit;
            ret.PermitLimit = crls.PermitLimit;
            ret.Mode = crls.Mode;
            ret.PartitionKeySources = source.PartitionKeySources;
        }

        return ret;
    }

    /// <summary>
    /// Besides recording the message, sets HasErrors so callers can tell the compilation failed;
    /// Messages is locked because messages may be added from several threads.
    /// </summary>
    private void AddError(string ErrorMessage)
    {
        HasErrors = true;

        lock (Messages) Messages.Add(Tuple.Create(LogLevel.Error, ErrorMessage));
    }

    private void AddOutput(string Message)
    {
        lock (Messages) Messages.Add(Tuple.Create(LogLevel.Trace, Message));
    }

    private void AddInformation(string Message)
    {
        lock (Messages) Messages.Add(Tuple.Create(LogLevel.Information, Message));
    }

    private void AddWarning(string Message)
    {
        lock (Messages) Messages.Add(Tuple.Create(LogLevel.Warning, Message));
    }

    #region Utils
    /// <summary>
    /// Returns null if the file does not exist; otherwise the bytes are read whole into a
    /// MemoryStream and Cecil parses that stream, so the file on disk is not used by the returned
    /// definition.
    /// </summary>
    public static AssemblyDefinition readAssemblyInMemory(string filepath, ReaderParameters readerParams)
    {
        if (!File.Exists(filepath)) return null;
        var stream = readFileInMemory(filepath);
        return AssemblyDefinition.ReadAssembly(stream, readerParams);
    }

    public static MemoryStream readFileInMemory(string filepath)
    {
        var bytes = File.ReadAllBytes(filepath);
        return new MemoryStream(bytes);
    }

    /// <summary>
    /// Normalizes directory separators before taking the last path segment, so "lib/net/app.dll"
    /// gives "app.dll"; null, empty or whitespace input gives an empty string.
    /// </summary>
    private static string getFileNameOrEmpty(string filepath)
    {
        return string.IsNullOrWhiteSpace(filepath) ? string.Empty : Path.GetFileName(EnvironmentEx.FixDirectorySeparator(filepath));
    }

    /// <summary>
    /// Turns the attribute into an X-Frame-Options header value; AllowFrom embeds the domain as
    /// "ALLOW-FROM(domain)", and a null attribute or an unlisted option gives null.
    /// </summary>
    private static string build_XFrameOptions(XFrameOptionsAttribute attr) => attr?.Option switch
    {
        XFrameOptions.Deny => "DENY",
        XFrameOptions.SameOrigin => "SAMEORIGIN",
        XFrameOptions.AllowFrom => $"ALLOW-FROM({attr.AllowFromDomain})",
        XFrameOptions.AllowAll => "ALLOWALL",
        _ => null
    };
    #endregion

    #region Cleanup
    /// <summary>
    /// Takes every service out of the collection and disposes each one, swallowing exceptions so
    /// one failing service does not stop the rest, then forces a garbage collection.
    /// </summary>
    public void Dispose()
    {
        try
        {
            Services.GetAndClear().ForEach(kv =>
            {
                try { kv.Value.Dispose(); }
                catch { }
            });
        }
        catch { }
        GC.Collect();
    }
    #endregion

    #region Git
    /// <summary>
    /// Builds a GitInfo from constant strings without reading any repository.
    /// </summary>
    private static GitInfo GetDummyGitInfo()
    {
        return new GitInfo
        {
            Branch = "dgb-git-branch",
            CommitId = "12345567890",
            Origin = "dgb-git-origin",
            RepositoryName = "dgb-git-repository"
        };
    }

    /// <summary>
    /// Scans a packed-refs file for remote-tracking refs of origin and returns the branch from the
    /// first line that matches. Lines starting with "^" are peeled-tag lines and are skipped. For
    /// "abc123 refs/remotes/origin/main" the second space-separated token is split on "/" and its
    /// last segment "main" is returned. The result is null if the file is missing or no line
    /// matches.
    /// </summary>
    private static string git_get_branch_from_packed_refs(string packedrefs)
    {
        if (File.Exists(packedrefs))
        {
            var content = File.ReadAllLines(packedrefs).Select(l => l.Trim())
                .Where(l => l.Contains("refs/remotes/origin/")).ToArray();
            foreach (var line in content)
            {
                if (line.StartsWith("^")) continue;

                var GitRefSpecsSections = line.Split(' ')[1].Split('/');

                return GitRefSpecsSections.Last();
            }
        }

        return null;
    }
    #endregion
}
