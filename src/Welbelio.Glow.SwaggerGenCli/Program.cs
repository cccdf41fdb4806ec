/*
 * Generates an OpenAPI document for a compiled service assembly without running the service as a
 * real host. Main runs every step in order: it parses the arguments, compiles a partial hologram
 * from the project file beside the assembly to get the Firefly service descriptor, creates the
 * assembly's FireflyService subclass, and replays that service's host, configuration and service
 * hooks into a hand-built container. It then gathers module types and their actions into a lookup,
 * feeds it to the API description provider, and has Swashbuckle serialize the document. The static
 * fields carry the assembly path, its directory and the descriptor between these steps, so each
 * must be set before the steps that read it.
 */
using JetBrains.Annotations;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.FileProviders;
using Microsoft.OpenApi.Writers;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.ApiExplorer;
using Welbelio.Glow.SDK.Firefly.Info;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.Glow.Base.Entities.Firefly;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.VFSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SwaggerGenCli {
    /// <summary>
    /// Holds only the entry point and the state it shares between its stages; nothing here can run
    /// before Main sets the static fields.
    /// </summary>
    static class Program {
        /// <summary>
        /// Absolute path of the service assembly, set from the first positional argument and
        /// normalized with Path.GetFullPath before use.
        /// </summary>
        static string AssemblyFilePath;
        /// <summary>
        /// Directory containing the assembly; it is the content root, the working directory and the
        /// place the project file is looked up.
        /// </summary>
        static string ServiceDirectory;
        /// <summary>
        /// Firefly descriptor of the compiled service; it supplies the service name and the
        /// per-module action and parameter descriptors used below.
        /// </summary>
        static Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor FireflyServiceDescriptor;
        const string PressAnyKeyToContinue = "Press any key to continue...";

        /// <summary>
        /// Every Methods value except NONE, computed once; action keys are matched against the enum
        /// name of each value followed by a colon.
        /// </summary>
        private static readonly Methods[] SDKMethodsValues = ((Methods[])Enum.GetValues(typeof(Methods))).Where(m => m != Methods.NONE).ToArray();

        [UsedImplicitly]
        static async Task<int> Main(string[] args) {
            Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture();

            // try encoding set
            try { Console.InputEncoding = Encoding.UTF8; } catch { }
            // If setting either encoding throws, the failure is ignored and the console keeps its
            // previous encoding.
            try { Console.OutputEncoding = Encoding.UTF8; } catch { }

            #region Parse command line arguments
            Dictionary<string, string> parameters;
            try {
                // Dash options come back as a dictionary and plain words as positional arguments;
                // for options such as -yaml and -serializeasv2 only the presence of the key is
                // checked later.
                var (_parameters, _arguments) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);

                parameters = _parameters;
                // Printing usage counts as success, so both an empty command line and a first word
                // of help exit with 0.
                if (args == null || args.Length == 0 || _arguments.TryGetOrDefault(0) == "help") {
                    Console.WriteLine("<AssemblyFilePath> [-output:null] [-swaggerdoc:v1] [-host:null] [-basepath:null] [-yaml] [-serializeasv2]");
                    return 0;
                }

                // A missing first argument gives null here, and File.Exists(null) returns false,
                // so that case ends in the error below with -1.
                AssemblyFilePath = _arguments.TryGetOrDefault(0)?.TrimOrNull();
                if (!File.Exists(AssemblyFilePath)) {
                    Console.WriteLine("**** ERROR **** Assembly file does not exists (" + (AssemblyFilePath ?? "unspecified") + "), exiting..");
                    DebugEx.TraceError("Assembly file does not exists (" + (AssemblyFilePath ?? "unspecified") + "), exiting..");
                    return -1;
                }

                // Relative paths resolve against the starting working directory, which is why this
                // runs before the working directory changes further down.
                AssemblyFilePath = Path.GetFullPath(AssemblyFilePath);
                if (!File.Exists(AssemblyFilePath)) {
                    Console.WriteLine("**** ERROR **** Assembly file does not exists (" + (AssemblyFilePath ?? "unspecified") + "), exiting..");
                    DebugEx.TraceError("Assembly file does not exists (" + (AssemblyFilePath ?? "unspecified") + "), exiting..");
                    return -1;
                }
            } catch (Exception ex) {
                Console.WriteLine("**** ERROR **** Could not parse command line arguments (" + ex.Message + "), exiting..");
                DebugEx.TraceError("Could not parse command line arguments (" + ex.Message + "), exiting..");
                return -1;
            }
            #endregion

            ServiceDirectory = Path.GetDirectoryName(AssemblyFilePath);

            // An -output value that trims to nothing becomes null, so it is treated the same as no
            // option: the document goes to stdout and the header and progress lines are not
            // printed.
            var outputFile = parameters.ContainsKey("output") ? (parameters["output"]?.TrimOrNull()) : null;
            var isMuted = outputFile == null;

            // After this, relative paths resolve inside the service directory, including a
            // relative -output path; for example -output:api.json is written next to the assembly,
            // not where the tool was started.
            Environment.CurrentDirectory = ServiceDirectory;

            // header
            if (!isMuted) {
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.WriteLine("----------------------------------------------");
                Console.WriteLine("      Welbelio Glow SwaggerGen Cli");
                Console.WriteLine("----------------------------------------------");
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.Write("Version : ");
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine(Registry.VersionStr ?? "");
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.Write("Running in ");
                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine((EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix") + " mode");
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.Write("Assembly Path : ");
                Console.ForegroundColor = ConsoleColor.Gray;
                Console.WriteLine(AssemblyFilePath ?? "");
                Console.ResetColor();
                Console.WriteLine();
            }

            // An in-memory project with one enabled service whose single DEVEL build points at the
            // assembly; the compiler gets it together with the project file.
            var app = new Project() {
                Services = new List<Welbelio.Glow.API.Internal.Project.ServiceDescriptor>() {
                    new Welbelio.Glow.API.Internal.Project.ServiceDescriptor() {
                        IsEnabled = true,
                        ServiceHost = ServiceHosts.NONE,
                        Builds = new List<ServiceBuildDescriptor>() {
                            new ServiceBuildDescriptor() {
                                Build = ServiceBuilds.DEVEL,
                                AssemblyFilePath = AssemblyFilePath
                            }
                        }
                    }
                }
            };

            #region Compiling hologram
            // The window title is set even when other console output is suppressed.
            Console.Title = Path.GetFileNameWithoutExtension(AssemblyFilePath) + " [Compiling...]";
            if (!isMuted) {
                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine("Compiling partial hologram...");
                Console.ResetColor();
            }

            Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor fireflyServiceDescriptor;

            using (var compiler = new HologramCompiler()) {
                // Item1 of the result is a list of (level, message) pairs and Item2 is the
                // compiled hologram; both are read below.
                var compilationResult = await compiler.Compile(Path.Combine(ServiceDirectory, "$project.pgproject"), app);

                #region Compilation errors
                // Only Error-level entries stop the run, but once one exists every entry, warnings
                // included, goes to the trace log and the console before exiting with -1.
                if (compilationResult.Item1.Any(e => e.Item1 == LogLevel.Error)) {
                    DebugEx.TraceLog("Hologram compilation errors : ");
                    foreach (var t in compilationResult.Item1) {
                        DebugEx.TraceLog($"- {t.Item1} : {t.Item2}");
                    }
                    DebugEx.TraceLog("Exiting...");

                    Console.WriteLine();
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Hologram compilation errors : ");
                    Console.WriteLine();
                    foreach (var t in compilationResult.Item1) {
                        Console.WriteLine($"- {t.Item1} : {t.Item2}");
                    }
                    Console.ResetColor();
                    Console.WriteLine("");
                    Console.WriteLine(PressAnyKeyToContinue);
                    try {
                        ConsoleEx.ClearInput();
                        // ReadKey can throw when input is redirected; that is ignored so the -1
                        // exit still happens.
                        Console.ReadKey(true);
                    } catch { }

                    return -1;
                }
                #endregion

                // The predicate compares against the name of Services[0], so it returns the first
                // service of the compiled hologram; its name then selects the matching entry in
                // the Firefly schema.
                var fireflyModuleClasses = compilationResult.Item2?.Services?.FirstOrDefault(s => s.Name == compilationResult.Item2.Services[0].Name);
                fireflyServiceDescriptor = compilationResult.Item2.FireflySchema.Services.FirstOrDefault(_s => _s.Name == fireflyModuleClasses.Name);
            }

            FireflyServiceDescriptor = fireflyServiceDescriptor;
            if (FireflyServiceDescriptor != null) {
                // Only the bare file name is stored, e.g. C:\svc\My.Service.dll gives
                // My.Service.dll.
                FireflyServiceDescriptor.AssemblyFileName = Path.GetFileName(AssemblyFilePath);
            }
            #endregion

            Assembly assembly = Assembly.LoadFrom(AssemblyFilePath);
            Type[] asm_types = assembly.GetTypes();

            #region Instantiate the main service class
            // Takes the first type in assembly order that is assignable to FireflyService; if none
            // exists an exception is thrown rather than returning an exit code.
            Type ServiceMainType = (from t in asm_types where typeof(FireflyService).IsAssignableFrom(t) select t).FirstOrDefault();
            if (ServiceMainType == null) {
                throw new Exception("No ServiceMain found in assembly");
            }

            // Activator.CreateInstance needs a public parameterless constructor on the chosen
            // type.
            var service = Activator.CreateInstance(ServiceMainType) as FireflyService;
            service.DeploymentDirectoryPath = ServiceDirectory;
            #endregion

            #region Service initialization and service provider setup
            // Stays null when the service registers its own
            // IApiDescriptionGroupCollectionProvider; only a provider created here is filled from
            // the hologram later.
            Welbelio.Glow.SDK.Firefly.ApiExplorer.ApiDescriptionGroupCollectionProvider apiProvider = null;
            var services = new Microsoft.Extensions.DependencyInjection.ServiceCollection();

            var contentRoot = Path.GetDirectoryName(AssemblyFilePath);

            // The environment is fixed to Development with the assembly directory as content root,
            // and the same instance is registered under both the new and the older hosting
            // interface.
            var hostingEnv = new HostingEnvironment() {
                ApplicationName = assembly?.GetName()?.Name ?? Path.GetFileNameWithoutExtension(AssemblyFilePath),
                EnvironmentName = "Development",
                ContentRootPath = contentRoot,
                ContentRootFileProvider = new PhysicalFileProvider(contentRoot),
            };

            services.AddSingleton<IHostEnvironment>(hostingEnv);
            services.AddSingleton<Microsoft.Extensions.Hosting.IHostingEnvironment>(hostingEnv);

            // The web root path is always wwwroot under the content root, but a physical file
            // provider is used only if that directory exists; otherwise the provider is a
            // NullFileProvider.
            IFileProvider webRootProv = new NullFileProvider();
            var webRoot = Path.Combine(contentRoot, "wwwroot");
            try {
                if (Directory.Exists(webRoot)) {
                    webRootProv = new PhysicalFileProvider(webRoot);
                }
            } catch { }

            var webHostingEnv = new DefaultWebHostingEnvironment(hostingEnv) {
                WebRootPath = webRoot,
                WebRootFileProvider = webRootProv
            };
            services.AddSingleton<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>(webHostingEnv);

            // The service receives info objects built from the descriptor name and the registry
            // version, with zero counters and the current UTC time.
            service.Info = new InfoContainer(
                new FireflyInfo(null, Registry.VersionStr, false),
                new QuantumSpaceInfo("$SwaggerGenCli$", 0, QuantumSpaceTypes.NONE),
                new HologramInfo(Registry.VersionStr, DateTime.UtcNow),
                new ServiceInfo(FireflyServiceDescriptor.Name, hostingEnv, null, new GitInfo()),
                new GitInfo(),
                new DeploymentInfo(0, 0, DateTime.UtcNow));

            // Shared with the configuration callbacks below; its Configuration is filled in only
            // after the configuration has been built.
            var hostbuilderContext = new HostBuilderContext(new Dictionary<object, object>()) {
                HostingEnvironment = hostingEnv
            };
            // The host builder is never built; it only records the actions the service adds, which
            // are replayed by hand below.
            GlowHostBuilder hostBuilder = new GlowHostBuilder(service);
            hostBuilder.UseContentRoot(contentRoot);


            // setup
            service.__Initialize();
            // __Initialize runs before any configure hook, and the service instance itself is
            // registered as the IHost.
            service.__ConfigureHost(hostBuilder);
            services.AddSingleton<IHost>(service);
            var wbh = new WebHostBuilderProxy() {
                HostingEnvironment = webHostingEnv
            };
            // The proxy carries the web hosting environment so the service's web host hook sees
            // the same content and web roots.
            service.__ConfigureWebHostBuilder(wbh);

            #region Setup Config
            // appsettings.json is optional and not watched; the service's builder hook, then host
            // configuration actions, then app configuration actions add their sources after it, so
            // later sources override keys of earlier ones.
            var configB = new ConfigurationBuilder().SetBasePath(hostingEnv.ContentRootPath).AddJsonFile("appsettings.json", optional: true, reloadOnChange: false);
            service.__ConfigurationBuilder(configB);
            foreach (var action in hostBuilder._configureHostConfigActions) {
                action(configB);
            }
            // The recorded actions are cleared once they have been applied to the builder.
            hostBuilder._configureHostConfigActions.Clear();

            foreach (var action in hostBuilder._configureAppConfigActions) {
                action(hostbuilderContext, configB);
            }
            hostBuilder._configureAppConfigActions.Clear();
            // The configuration is built once, and the same root is registered as both
            // IConfigurationRoot and IConfiguration and given to the service and the context.
            IConfigurationRoot _appConfiguration = configB.Build();
            services.AddSingleton<IConfigurationRoot>(_ => _appConfiguration);
            services.AddSingleton<IConfiguration>(_ => _appConfiguration);

            service.Configuration = _appConfiguration;
            hostbuilderContext.Configuration = _appConfiguration;
            #endregion

            services.AddSingleton<HostBuilderContext>(hostbuilderContext);

            // Runs after the configuration is assigned, so the service's service registrations can
            // already read it.
            await service.__ConfigureServices(services);
            if (services.FirstOrDefault(s => s.ServiceType == typeof(IApiDescriptionGroupCollectionProvider)) == null) {
                apiProvider = new Welbelio.Glow.SDK.Firefly.ApiExplorer.ApiDescriptionGroupCollectionProvider();
                services.AddSingleton<IApiDescriptionGroupCollectionProvider>(apiProvider);
            }
            // Swagger generation is added only if the service did not register its own
            // ISwaggerProvider; schema ids use full type names with '+' replaced, so a nested
            // Ns.Outer+Inner becomes Ns.Outer.Inner.
            if (!services.Any(s => s.ServiceType == typeof(Swashbuckle.AspNetCore.Swagger.ISwaggerProvider))) {
                services.AddSwaggerGen(options => {
                    options.CustomSchemaIds(x => x.FullName.Replace("+", "."));
                    // XML documentation is read from a file next to the assembly with the same
                    // base name, e.g. My.Service.dll gives My.Service.xml, and only if that file
                    // exists.
                    string path = Path.Combine(Path.GetDirectoryName(AssemblyFilePath), Path.GetFileNameWithoutExtension(AssemblyFilePath) + ".xml");

                    if (File.Exists(path)) {
                        options.IncludeXmlComments(path);
                    }
                });
            }
            // The container is built before the modules are gathered, but the provider created
            // above is registered as an instance, so filling it later still affects what the
            // container returns.
            var serviceProvider = services.BuildServiceProvider();
            services = null;
            #endregion

            // A set, so a module type reached through several include routes is processed once.
            var types = asm_types.Where(t => typeof(FireflyModule).IsAssignableFrom(t)).ToHashSet();

            #region Collect assembly modules
            // IncludeModules attributes on both the assembly and the service class pull in every
            // FireflyModule type from the assembly of their AssemblyTypes.
            var modulesToInclude = assembly.GetCustomAttributes<IncludeModulesAttribute>().ToList();
            modulesToInclude.AddFromSource(service.GetType().GetCustomAttributes<IncludeModulesAttribute>());
            foreach (var imod in modulesToInclude) {
                if (imod.AssemblyTypes != null) {
                    types.AddFromSource(imod.AssemblyTypes.Assembly.GetTypes().Where(t => typeof(FireflyModule).IsAssignableFrom(t)));
                }
            }

            // Generic IncludeModule attributes on the assembly and the service class add their
            // type argument, but only when it is a concrete class deriving from FireflyModule.
            List<Type> includedModuleTypes = assembly.GetCustomAttributes().Select(a=>a.GetType()).Where(a=>a.IsGenericType && typeof(IncludeModuleAttribute<>) == a.GetGenericTypeDefinition()).ToList();
            includedModuleTypes.AddFromSource(service.GetType().GetCustomAttributes().Select(a => a.GetType()).Where(a => a.IsGenericType && typeof(IncludeModuleAttribute<>) == a.GetGenericTypeDefinition()));
            foreach (var a in includedModuleTypes.Select(a=>a.GenericTypeArguments[0])) {
                if (a.IsClass && !a.IsAbstract && typeof(FireflyModule).IsAssignableFrom(a)) {
                    types.Add(a);
                }
            }
            #endregion

            // Build module lookup for metadata
            var moduleLookup = new Dictionary<string, ModuleRuntimeInfo>(StringComparer.OrdinalIgnoreCase);

            // Process each module type: determine descriptor, collect API types and module methods
            foreach (var moduleType in types) {
                var moduleAssemblyName = moduleType.Assembly.GetName().Name;
                // The module name is derived from the full class name and assembly name; its
                // lower-case form keys both the descriptor search and the lookup.
                var moduleName = NamingHelpers.GetModuleNameFromClassName(moduleType.FullName, moduleAssemblyName);
                var moduleNameLower = moduleName.ToLowerInvariant();

                // Every collected module type must have a descriptor in the compiled service,
                // otherwise the run stops with an exception.
                var moduleDesc = FireflyServiceDescriptor.Modules.FirstOrDefault(kv => string.Equals(kv.Key, moduleNameLower, StringComparison.OrdinalIgnoreCase)).Value
                                 ?? throw new Exception("Could not find module descriptor for module " + moduleName);

                // collect APIs for module type
                var apiTypes = Welbelio.Glow.Base.Entities.Firefly.Helpers.CollectAPIs(moduleType);
                // API methods are keyed by the same action keys as the module methods; the result
                // can be null, which is handled when looking up.
                var apiMethods = Welbelio.Glow.Base.Entities.Firefly.Helpers.CollectAPIMethods(apiTypes);

                // collect module methods
                var moduleMethods = Helpers.CollectModuleMethods(moduleType); // key is action name, value is MethodInfo

                var moduleInfo = new ModuleRuntimeInfo() {
                    ModuleType = moduleType,
                    ApiTypes = apiTypes
                };

                // For each module method (action), build ActionRuntimeInfo linking API method and module method
                foreach (var (actionkey, moduleMethod) in moduleMethods) {
                    // An action key has the form Name:Action where Name is a Methods value; the
                    // prefix test is case-sensitive, while the descriptor search below ignores
                    // case.
                    foreach (Methods sdkMethod in SDKMethodsValues) {
                        if (actionkey.StartsWith(sdkMethod + ":")) {
                            // lookup api method by action name key
                            MethodInfo apiMethod = (apiMethods != null) ? apiMethods.TryGetOrDefault(actionkey) : null;

                            // get parameter descriptors from descriptor
                            var methodName = moduleMethod.Name;
                            // For a key X:Items and method value X, this finds the descriptor
                            // action whose ActionName is Items in any casing.
                            var actionDescriptor = moduleDesc.Actions.FirstOrDefault(a => string.Equals($"{sdkMethod}:{a.Info.ActionName}", actionkey, StringComparison.OrdinalIgnoreCase));
                            // Module methods with no matching action descriptor are skipped
                            // without error.
                            if (actionDescriptor != null) {
                                // Attributes are gathered non-inherited from the module method,
                                // then the API method if there is one, then the module type, in
                                // that order.
                                var actionInfo = new ActionRuntimeInfo() {
                                    ApiMethod = apiMethod,
                                    Method = moduleMethod,
                                    Attributes = moduleMethod.GetCustomAttributes(false).As<System.Attribute>().Concat(apiMethod?.GetCustomAttributes(false).As<System.Attribute>() ?? Enumerable.Empty<System.Attribute>())
                                                            .Concat(moduleType?.GetCustomAttributes(false).As<System.Attribute>() ?? Enumerable.Empty<System.Attribute>()).ToList().AsReadOnly()
                                };

                                // match parameter descriptors with runtime parameters to build parameter type info
                                foreach (var param in moduleMethod.GetParameters()) {
                                    // Every runtime parameter must have a descriptor with the same
                                    // name ignoring case; a missing one stops the run, while extra
                                    // descriptors are never checked.
                                    var pDesc = actionDescriptor.Info.Parameters.FirstOrDefault(p => string.Equals(p.Name, param.Name, StringComparison.OrdinalIgnoreCase));
                                    if (pDesc == null) {
                                        throw new Exception($"Could not find action parameter descriptor for method ({moduleName}/{methodName}/{param.Name})");
                                    }

                                    // Keys are lower-cased, so two parameters differing only in
                                    // case would share one entry.
                                    actionInfo.MethodParameterLookup[param.Name.ToLowerInvariant()] = new ActionParameterRuntimeInfo() {
                                        Type = param.ParameterType,
                                        BindingSource = pDesc.BindingSource,
                                        BindingSourceKey = pDesc.BindingSourceKey,
                                        DefaultValue = param.DefaultValue,
                                        MethodParameterInfo = param
                                    };
                                }

                                // A repeated action key overwrites the earlier entry.
                                moduleInfo.Actions[actionkey] = actionInfo;
                            }
                        }
                    }
                }

                // The lookup is keyed by the lower-cased module name and passed with the
                // descriptor to the provider just below, if this tool created it.
                moduleLookup[moduleNameLower] = moduleInfo;
            }

            // Build provider with metadata
            apiProvider?.BuildFromHologram(
                FireflyServiceDescriptor,
                moduleLookup
            );

            var swaggerProvider = serviceProvider.GetRequiredService<Swashbuckle.AspNetCore.Swagger.ISwaggerProvider>();
            // The document name defaults to v1; host and base path are passed only when given.
            var swagger = swaggerProvider.GetSwagger(parameters.ContainsKey("swaggerdoc") ? parameters["swaggerdoc"] : "v1",
                                                     parameters.ContainsKey("host") ? parameters["host"] : null,
                                                     parameters.ContainsKey("basepath") ? parameters["basepath"] : null);

            // With -output the file is created or overwritten; otherwise the document goes to
            // standard output.
            using (var writer = (outputFile != null) ? File.CreateText(outputFile) : Console.Out) {
                // The presence of -yaml selects YAML output, otherwise JSON; -serializeasv2 then
                // chooses OpenAPI 2.0 instead of 3.0.
                var jsonWriter = parameters.ContainsKey("yaml") ? (IOpenApiWriter)new OpenApiYamlWriter(writer) : new OpenApiJsonWriter(writer);

                if (parameters.ContainsKey("serializeasv2")) {
                    swagger.SerializeAsV2(jsonWriter);
                } else {
                    swagger.SerializeAsV3(jsonWriter);
                }

                // A confirmation is printed only when the document went to a file, so stdout
                // output contains nothing but the document.
                if (outputFile != null && !isMuted) {
                    Console.WriteLine("Swagger JSON/YAML successfully written to " + outputFile);
                }
            }

            return 0;
        }
    }
}
