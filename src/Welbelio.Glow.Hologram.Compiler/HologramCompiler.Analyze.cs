using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Text.RegularExpressions;

using Mono.Cecil;

using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using GlowProject = Welbelio.Glow.API.Internal.Project.Project;
using HoloBuildDescriptor = Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor;
using HoloFileInfo = Welbelio.Glow.SDK.HologramDescriptors.FileInfo;
using FireflyServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;
using FireflyModuleDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor;
using PrismServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;
using PrismModuleDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor;
using ApiNamingHelpers = Welbelio.Glow.API.Internal.Helpers.NamingHelpers;
using FireflyNamingHelpers = Welbelio.Glow.SDK.Firefly.NamingHelpers;

namespace Welbelio.Glow.Hologram.Compiler;

public partial class HologramCompiler
{
    #region Service
    /// <summary>
    /// Reads what the service declares in its assembly: its main type (the one FireflyService) and
    /// name, its assembly-level settings, configurations, app feature flags and modules. False when
    /// the service cannot be compiled (logged).
    /// </summary>
    private bool analyzeService(ServiceScope service)
    {
        var info = service.info;
        var asm = info.Assembly;
        var srv = info.ServiceProjectDescriptor;

        foreach (var t in info.AsmModule.GetTypes())
        {
            if (t.IsClass && !t.IsAbstract)
                service.CollectServiceMainType(t);
        }

        info.IsStaticFileService = asm.GetCustomAttribute2<IsStaticFileServiceAttribute>() != null;
        info.IsBlazorWebAssembly = asm.GetCustomAttribute2<IsBlazorWebAssemblyAttribute>() != null;

        if (service.serviceMainTypes.Count > 1)
        {
            AddError($"Service '{service.serviceName}' has more than one FireflyService type ({string.Join(", ", service.serviceMainTypes.Select(t => t.FullName))})");
            return false;
        }
        var mainType = info.ServiceMainType = service.serviceMainTypes.FirstOrDefault();
        if (mainType != null)
            info.IsStaticFileService |= mainType.GetCustomAttribute2<IsStaticFileServiceAttribute>() != null;
        if (mainType == null && !info.IsStaticFileService && !info.IsBlazorWebAssembly && srv.ServiceHost != ServiceHosts.Standalone)
        {
            AddError($"Service '{service.serviceName}': no FireflyService type found in assembly '{asm.Name.Name}'");
            return false;
        }

        info.Name = srv.ServiceNameOverride?.TrimOrNull()
            ?? mainType?.GetCustomAttribute2<ServiceNameAttribute>()?.ServiceName?.TrimOrNull()
            ?? asm.GetCustomAttribute2<ServiceNameAttribute>()?.ServiceName?.TrimOrNull()
            ?? asm.Name.Name;
        service.serviceName = info.Name;

        info.IsAsp = mainType != null && typeof(AspFireflyService).IsAssignableFrom2(mainType);
        info.SDK_Compatibility_Version = readSdkCompatibilityVersion(info);

        // groups and tags
        var excludedGroups = asm.GetCustomAttributes2<ServiceGroupExcludeAttribute>()
            .Concat(mainType?.GetCustomAttributes2<ServiceGroupExcludeAttribute>() ?? [])
            .Select(g => g.ServiceGroup?.TrimOrNull()).WhereNotNull().ToHashSet(StringComparer.OrdinalIgnoreCase);
        info.ServiceGroups = asm.GetCustomAttributes2<ServiceGroupAttribute>()
            .Concat(mainType?.GetCustomAttributes2<ServiceGroupAttribute>() ?? [])
            .Select(g => g.ServiceGroup?.TrimOrNull()).WhereNotNull()
            .Where(g => !excludedGroups.Contains(g))
            .Distinct(StringComparer.OrdinalIgnoreCase).ToListOrNull();
        info.ServiceTags = mainType?.CustomAttributes
            .Where(a => typeof(ServiceTagAttribute).IsAssignableFrom2(a.AttributeType))
            // as ServiceTagHelpers.GetTagName: the type name without "Tag" / "TagAttribute"
            .Select(a => a.AttributeType.Name.RemoveLast("Tag").RemoveLast("TagAttribute").ToLowerInvariant())
            .ToHashSet();

        // routing
        info.DynamicRoutingRules = asm.GetCustomAttributes2<DynamicRoutingRuleAttribute>().Select(a => a.Path?.TrimOrNull()).WhereNotNull().ToListOrNull();
        foreach (var rule in asm.GetCustomAttributes2<UrlRewriteRuleAttribute>())
            info.UrlRewriteRules.Add(new GlowProject.UrlRewriteRule { From = rule.From, To = rule.To });

        // CORS, rate limits and security headers
        foreach (var cors in asm.GetCustomAttributes2<CORS_PolicyAttribute>())
        {
            if (string.IsNullOrWhiteSpace(cors.PolicyName) || !info.CORS_Schemes.TryAdd(cors.PolicyName, cors))
                AddError($"Service '{info.Name}': CORS policy name '{cors.PolicyName}' is empty or used twice");
        }
        foreach (var rateLimit in asm.GetCustomAttributes2<RateLimitPolicyAttribute>())
        {
            if (string.IsNullOrWhiteSpace(rateLimit.PolicyName) || !info.RateLimit_Policies.TryAdd(rateLimit.PolicyName, rateLimit))
                AddError($"Service '{info.Name}': rate limit policy name '{rateLimit.PolicyName}' is empty or used twice");
        }
        info.StaticFiles_RateLimit_Policy = asm.GetCustomAttribute2<EnableStaticFileRateLimitAttribute>()?.Policy?.TrimOrNull();
        if (info.StaticFiles_RateLimit_Policy != null && !info.RateLimit_Policies.ContainsKey(info.StaticFiles_RateLimit_Policy))
            AddError($"Service '{info.Name}': static file rate limit policy '{info.StaticFiles_RateLimit_Policy}' is not declared");
        info.SecurityHeader_XFrameOptions = build_XFrameOptions(mainType?.GetCustomAttribute2<XFrameOptionsAttribute>() ?? asm.GetCustomAttribute2<XFrameOptionsAttribute>());

        // static files
        foreach (var a in asm.GetCustomAttributes2<StaticFileHeaderAttribute>())
            info.StaticFileHeaderRules.Add((a.FilePattern, a.Key, a.Value, globToRegex(a.FilePattern)));
        foreach (var a in asm.GetCustomAttributes2<StaticFileCacheControlAttribute>())
            info.StaticFileCacheControlRules.Add((a.FilePattern, a.CacheControl, globToRegex(a.FilePattern)));
        foreach (var a in asm.GetCustomAttributes2<StaticFileResponseCompressionAttribute>())
            info.StaticFileResponseCompressionRules.Add((a.FilePattern, a.Compress == true, globToRegex(a.FilePattern)));
        foreach (var a in asm.GetCustomAttributes2<StaticFileContentTypeAttribute>())
        {
            if (!string.IsNullOrWhiteSpace(a.FileExtension))
                info.StaticFileContentTypes["." + a.FileExtension.Trim().TrimStart('.')] = a.ContentType;
        }
        var notFound = asm.GetCustomAttribute2<ResourceNotFoundFallbackPolicyAttribute>();
        if (notFound != null)
        {
            info.NotFoundFallback_FilePath = notFound.FilePath?.TrimOrNull();
            info.NotFoundFallback_ResponseCode = (Welbelio.Glow.SDK.HttpStatusCode)(int)notFound.ResponseCode;
        }

        collectConfigurations(service);
        collectAppFeatureFlags(service);
        if (!collectModules(service))
            return false;

        return !HasErrors;
    }

    /// <summary>
    /// The SDK compatibility version the service was built against: the SDK_Compatibility
    /// attribute of the Firefly SDK assembly it references; 0 when there is none.
    /// </summary>
    private static uint readSdkCompatibilityVersion(ServiceInfo info)
    {
        try
        {
            var sdkRef = info.AsmModule.AssemblyReferences.FirstOrDefault(r => r.Name == typeof(FireflyService).Assembly.GetName().Name);
            var sdk = sdkRef == null ? null : info.Resolve(sdkRef);
            var attr = sdk?.CustomAttributes.FirstOrDefault(a => a.AttributeType.Name is "SDK_Compatibility" or "SDK_CompatibilityAttribute");
            if (attr != null && attr.ConstructorArguments.Count > 0)
                return Convert.ToUInt32(attr.ConstructorArguments[0].Value);
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex);
        }
        return 0;
    }

    /// <summary>
    /// A file pattern relative to wwwroot ('*' within a folder, '**' across folders, '?' one
    /// character) as a case-insensitive regular expression over '/'-separated paths.
    /// </summary>
    private static Regex globToRegex(string pattern)
    {
        var p = (pattern ?? "*").Replace('\\', '/').TrimStart('/');
        if (p.StartsWith("wwwroot/", StringComparison.OrdinalIgnoreCase))
            p = p.Substring("wwwroot/".Length);
        var sb = new StringBuilder("^");
        for (var i = 0; i < p.Length; i++)
        {
            if (p[i] == '*' && i + 1 < p.Length && p[i + 1] == '*')
            {
                sb.Append(".*");
                i++;
            }
            else if (p[i] == '*')
                sb.Append("[^/]*");
            else if (p[i] == '?')
                sb.Append("[^/]");
            else
                sb.Append(Regex.Escape(p[i].ToString()));
        }
        sb.Append('$');
        return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }
    #endregion

    #region Configurations
    /// <summary>
    /// The configuration sections the service reads: members of its main type marked
    /// [Configuration] (section name, else member name), described member by member, then the
    /// sections the assembly exposes with [ExposeConfiguration] that no member already describes.
    /// </summary>
    private void collectConfigurations(ServiceScope service)
    {
        var info = service.info;
        var mainType = info.ServiceMainType;
        if (mainType != null)
        {
            var members = mainType.Properties.Select(p => (member: (IMemberDefinition)p, type: p.PropertyType, attr: p.GetCustomAttribute2<ConfigurationAttribute>()))
                .Concat(mainType.Fields.Select(f => (member: (IMemberDefinition)f, type: f.FieldType, attr: f.GetCustomAttribute2<ConfigurationAttribute>())))
                .Where(m => m.attr != null);
            foreach (var (member, type, attr) in members)
            {
                var section = attr.SectionName?.TrimOrNull() ?? member.Name;
                var entry = describeConfigurationType(section, type, []);
                entry.IsSensitive = attr.IsSensitive;
                info.Configs[section] = entry;
            }
        }

        foreach (var attr in info.Assembly.GetCustomAttributes2<ExposeConfigurationAttribute>())
        {
            if (string.IsNullOrWhiteSpace(attr.SectionName) || !service.CheckFirewallAttributeApplication(attr))
                continue;
            info.Configs[attr.SectionName] = new ServiceConfigurationEntryInfo
            {
                MemberName = attr.SectionName,
                IsSensitive = attr.IsSensitive,
                DisplayName = attr.DisplayName,
                DisplayDescription = attr.Description,
            };
        }
    }

    /// <summary>
    /// Describes a configuration value of the given type: a collection by its item, a class or
    /// struct outside System by its public settable members (a type already being described is not
    /// entered again), anything else as a plain value.
    /// </summary>
    private static ServiceConfigurationEntryInfo describeConfigurationType(string memberName, TypeReference type, HashSet<string> described)
    {
        var entry = new ServiceConfigurationEntryInfo { MemberName = memberName };
        if (type == null)
            return entry;

        if (type is ArrayType arrayType)
        {
            entry.IsCollection = true;
            entry.CollectionItem = describeConfigurationType(null, arrayType.ElementType, described);
            return entry;
        }

        var def = type.ResolveFast();
        entry.Type = def;
        if (def == null || def.IsPrimitive || def.IsEnum || def.FullName == typeof(string).FullName)
            return entry;

        if (def.IsCollection() && type is GenericInstanceType generic && generic.GenericArguments.Count > 0)
        {
            entry.IsCollection = true;
            entry.CollectionItem = describeConfigurationType(null, generic.GenericArguments[^1], described);
            return entry;
        }

        if (def.Namespace.StartsWith("System") || !described.Add(def.FullName))
            return entry;

        foreach (var p in def.Properties.Where(p => p.SetMethod != null && p.SetMethod.IsPublic && !p.SetMethod.IsStatic))
            entry.Members[p.Name] = describeConfigurationType(p.Name, p.PropertyType, described);
        foreach (var f in def.Fields.Where(f => f.IsPublic && !f.IsStatic && !f.IsInitOnly && !f.IsLiteral))
            entry.Members[f.Name] = describeConfigurationType(f.Name, f.FieldType, described);

        described.Remove(def.FullName);
        return entry;
    }

    private static ConfigEntry toConfigEntry(ServiceConfigurationEntryInfo e) => e == null ? null : new ConfigEntry
    {
        MemberName = e.MemberName,
        DisplayName = e.DisplayName,
        DisplayDescription = e.DisplayDescription,
        IsSensitive = e.IsSensitive,
        Type = e.Type?.FullName,
        IsDirectValue = !e.IsCollection && e.Members.Count == 0,
        IsCollection = e.IsCollection,
        CollectionItem = toConfigEntry(e.CollectionItem),
        Members = e.Members.Count == 0 ? null : e.Members.ToDictionary(kv => kv.Key, kv => toConfigEntry(kv.Value)),
    };
    #endregion

    #region App feature flags
    /// <summary>
    /// The app feature flags of the service: its classes carrying a feature flag parameters
    /// attribute, and those its assembly enables with [EnableAppFeatureFlag]. Each must derive from
    /// the flag base class that fits its attribute.
    /// </summary>
    private void collectAppFeatureFlags(ServiceScope service)
    {
        var info = service.info;
        var flagTypes = info.AsmModule.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && t.HasCustomAttribute2<AppFeatureFlagBaseParametersAttribute>())
            .ToList();
        foreach (var ca in info.Assembly.CustomAttributes.Where(a => typeof(EnableAppFeatureFlagAttribute).IsAssignableFrom2(a.AttributeType)))
        {
            var flagType = typeArgumentOf(ca)?.ResolveFast();
            if (flagType == null)
                AddError($"Service '{info.Name}': the app feature flag enabled by [{ca.AttributeType.Name}] cannot be resolved");
            else if (!flagTypes.Any(t => t.FullName == flagType.FullName))
                flagTypes.Add(flagType);
        }

        foreach (var flagType in flagTypes)
        {
            var parameters = flagType.GetCustomAttribute2<AppFeatureFlagBaseParametersAttribute>();
            if (parameters == null)
            {
                AddError($"App feature '{flagType.FullName}' in service '{info.Name}' has no app feature flag attribute");
                continue;
            }

            var check = new FeatureTypeCheck { featureType = flagType, parameter = parameters };
            var descriptor = new AppFeatureFlagDescriptor
            {
                Scope = parameters.Scope,
                Title = parameters.Title,
                Description = parameters.Description,
                Category = parameters.Category,
                Group = parameters.Group,
                Order = parameters.Order,
            };
            switch (parameters)
            {
                case AppFeatureFlagIntAttribute:
                    var i = service.AssertApiFeatureType<AppFeatureFlagIntAttribute, AppFeatureFlagInt>(false, ref check);
                    descriptor.DefaultValue = i?.DefaultValue.ToStringInvariant();
                    descriptor.MinValue = i?.Min.ToStringInvariant();
                    descriptor.MaxValue = i?.Max.ToStringInvariant();
                    break;
                case AppFeatureFlagBoolAttribute:
                    descriptor.DefaultValue = service.AssertApiFeatureType<AppFeatureFlagBoolAttribute, AppFeatureFlagBool>(false, ref check)?.DefaultValue.ToString();
                    break;
                case AppFeatureFlagFloatAttribute:
                    var f = service.AssertApiFeatureType<AppFeatureFlagFloatAttribute, AppFeatureFlagFloat>(false, ref check);
                    descriptor.DefaultValue = f?.DefaultValue.ToStringInvariant();
                    descriptor.MinValue = f?.Min.ToStringInvariant();
                    descriptor.MaxValue = f?.Max.ToStringInvariant();
                    break;
                case AppFeatureFlagStringAttribute:
                    var s = service.AssertApiFeatureType<AppFeatureFlagStringAttribute, AppFeatureFlagString>(false, ref check);
                    descriptor.DefaultValue = s?.DefaultValue;
                    descriptor.Lines = s?.Lines ?? 0;
                    break;
                case AppFeatureFlagIPAddressAttribute:
                    descriptor.DefaultValue = service.AssertApiFeatureType2<AppFeatureFlagIPAddressAttribute, AppFeatureFlagIPAddress, AppFeatureFlagIPAddressAllow>(false, ref check)?.DefaultValue;
                    break;
                case AppFeatureFlagJsonAttribute:
                    descriptor.DefaultValue = service.AssertApiFeatureType<AppFeatureFlagJsonAttribute, AppFeatureFlagJson>(false, ref check)?.DefaultValue;
                    break;
                case AppFeatureFlagPercentageAttribute:
                    descriptor.DefaultValue = service.AssertApiFeatureType<AppFeatureFlagPercentageAttribute, AppFeatureFlagPercentage>(false, ref check)?.EnabledForPercentage.ToStringInvariant();
                    break;
                case AppFeatureFlagTriggerAttribute:
                    service.AssertApiFeatureType<AppFeatureFlagTriggerAttribute, AppFeatureFlagTrigger>(false, ref check);
                    break;
            }

            descriptor.Key = ServiceAppFeatureFlagsHelpers.GetAppFeatureFlagKey(flagType.FullName, descriptor.Scope, info.Name);
            info.AppFeatureFlags[descriptor.Key] = descriptor;
        }
    }

    /// <summary>
    /// The type an attribute names: its generic argument (Attr&lt;T&gt;) or its first System.Type
    /// constructor argument. Read from the metadata, since the named type is not loaded here.
    /// </summary>
    private static TypeReference typeArgumentOf(CustomAttribute ca)
    {
        if (ca.AttributeType is GenericInstanceType generic && generic.GenericArguments.Count > 0)
            return generic.GenericArguments[0];
        return ca.ConstructorArguments.Select(a => a.Value).OfType<TypeReference>().FirstOrDefault();
    }
    #endregion

    #region Modules
    /// <summary>
    /// The modules of the service: every concrete FireflyModule of its assembly, of the assemblies
    /// named by [IncludeModules] and the types named by [IncludeModule&lt;T&gt;] (on the assembly or
    /// the main type), with their actions and interops. False on a fatal problem (logged).
    /// </summary>
    private bool collectModules(ServiceScope service)
    {
        var info = service.info;
        var moduleTypes = new List<TypeDefinition>();
        void addModuleType(TypeDefinition t)
        {
            if (t != null && t.IsClass && !t.IsAbstract && typeof(FireflyModule).IsAssignableFrom2(t)
                && !moduleTypes.Any(m => m.FullName == t.FullName && m.Module.Assembly.Name.Name == t.Module.Assembly.Name.Name))
                moduleTypes.Add(t);
        }

        foreach (var t in info.AsmModule.GetTypes())
            addModuleType(t);
        foreach (var ca in info.Assembly.CustomAttributes.Concat(info.ServiceMainType?.CustomAttributes ?? []))
        {
            if (ca.AttributeType.FullName == typeof(IncludeModulesAttribute).FullName)
            {
                var included = typeArgumentOf(ca)?.ResolveFast();
                if (included == null)
                    AddError($"Service '{info.Name}': the assembly named by [IncludeModules] cannot be resolved");
                else
                    foreach (var t in included.Module.GetTypes())
                        addModuleType(t);
            }
            else if (ca.AttributeType is GenericInstanceType generic && generic.ElementType.FullName == typeof(IncludeModuleAttribute<>).FullName)
            {
                var included = typeArgumentOf(ca)?.ResolveFast();
                if (included == null)
                    AddError($"Service '{info.Name}': the module named by [IncludeModule] cannot be resolved");
                addModuleType(included);
            }
        }

        foreach (var moduleType in moduleTypes)
        {
            var module = analyzeModule(service, moduleType);
            if (module == null)
                continue;
            var key = module.Name.ToLowerInvariant();
            if (!info.Modules.TryAdd(key, module))
            {
                AddError($"Service '{info.Name}': module name '{module.Name}' is used by more than one module ({moduleType.FullName}, {info.Modules[key].Type.FullName})");
                continue;
            }
            info.ModuleTypeDefinitionLookup[moduleType.FullName] = module;
        }
        info.HasDefaultModule = info.Modules.ContainsKey("default");
        return true;
    }

    private ModuleInfo analyzeModule(ServiceScope service, TypeDefinition moduleType)
    {
        var info = service.info;
        var name = FireflyNamingHelpers.GetModuleNameFromClassName(moduleType.FullName, moduleType.Module.Assembly.Name.Name);
        if (string.IsNullOrWhiteSpace(name))
        {
            AddError($"Service '{info.Name}': module type '{moduleType.FullName}' gives an empty module name");
            return null;
        }
        ApiNamingHelpers.GetVersionFromNamespace(name, out var version, out var nameWithoutVersion);

        var module = new ModuleInfo
        {
            Name = name,
            NameWithoutVersion = nameWithoutVersion,
            Version = version,
            Type = moduleType,
            IsPushHub = typeof(PushHubModule).IsAssignableFrom2(moduleType),
            CORS_Scheme = info.CORS_Scheme,
            RateLimit_Policy = info.RateLimit_Policy,
            RequestSizeLimit = info.RequestSizeLimit,
            ResponseCompression = info.ResponseCompression,
            ResponseCompressionOverHttps = info.ResponseCompressionOverHttps,
            ResponseCompression_MimeTypes = info.ResponseCompression_MimeTypes,
            ResponseCompression_ExcludedMimeTypes = info.ResponseCompression_ExcludedMimeTypes,
            SecurityHeader_XFrameOptions = build_XFrameOptions(moduleType.GetCustomAttribute2<XFrameOptionsAttribute>()) ?? info.SecurityHeader_XFrameOptions,
            ModuleAliases = [],
            ApiTypes = [],
            ApiDependencyTypes = [],
        };

        foreach (var alias in moduleType.GetCustomAttributes2<ModuleAliasAttribute>().Select(a => a.Alias?.TrimOrNull()).WhereNotNull())
        {
            if (alias.Equals(name, StringComparison.OrdinalIgnoreCase) || !info.usedModuleAliases.Add(alias.ToLowerInvariant()))
                AddError($"Service '{info.Name}': module alias '{alias}' of module '{name}' is used twice");
            else
                module.ModuleAliases.Add(alias);
        }

        if (module.IsPushHub)
        {
            var options = moduleType.Methods.Select(m => m.GetCustomAttribute2<PushHubOptionsAttribute>()).FirstOrDefault(o => o != null);
            if (options != null)
            {
                module.PushHub_RestrictToService = options.RestrictToService;
                module.PushHub_RequiresRegistration = options.RequiresRegistration;
            }
        }

        // API types: named by the module's attributes that implement IAPIAttribute
        foreach (var ca in moduleType.CustomAttributes)
        {
            var attrType = ca.AttributeType.ResolveFast();
            if (attrType == null || !typeof(IAPIAttribute).IsAssignableFrom2(attrType))
                continue;
            var api = typeArgumentOf(ca)?.ResolveFast();
            if (api == null)
                AddError($"Service '{info.Name}': the API type of module '{name}' ([{ca.AttributeType.Name}]) cannot be resolved");
            // an API declared in the module's own assembly is no outside contract
            else if (api.Module.Assembly.Name.Name != moduleType.Module.Assembly.Name.Name && !module.ApiTypes.Any(a => a.FullName == api.FullName))
                module.ApiTypes.Add(api);
        }
        var apiScope = new ApiMethodScope { apiMethods = [], moduleName = name, service = service };
        foreach (var api in module.ApiTypes)
            apiScope.CollectApiMethods(api);

        // actions and interops
        foreach (var (key, method) in moduleType.CollectModuleMethods(AddErrorDel))
        {
            var nameLower = method.Name.ToLowerInvariant();
            if (key.StartsWith("interop:", StringComparison.Ordinal))
            {
                if (!module.Actions_Interop.ContainsKey(nameLower))
                    module.Actions_Interop[nameLower] = new ActionInfo { Name = method.Name, MethodInfo = method, MethodInfoParameters = method.Parameters.ToList(), IsInterop = true };
                continue;
            }

            if (!Enum.TryParse<Methods>(key.LeftOf(":"), out var verb))
                continue;
            if (!module.Actions_Exposed.TryGetValue(nameLower, out var action))
            {
                action = module.Actions_Exposed[nameLower] = new ActionInfo
                {
                    Name = method.Name,
                    MethodInfo = method,
                    MethodInfoParameters = method.Parameters.ToList(),
                };
                apiScope.apiMethods.TryGetValue(key, out var apiMethod);
                analyzeAction(service, module, action, apiMethod, apiScope);
            }
            action.HttpMethod |= verb;
        }

        foreach (var action in module.Actions_Exposed.Values)
        {
            bindParameters(action);
            action.GeneratedHook = buildRestRoute(info, module, action);
        }
        return module;
    }

    /// <summary>
    /// Reads the attributes of an action (and of the API method it implements, when there is one).
    /// </summary>
    private void analyzeAction(ServiceScope service, ModuleInfo module, ActionInfo action, MethodDefinition apiMethod, ApiMethodScope apiScope)
    {
        var method = action.MethodInfo;
        action.IsActionBody = method.HasCustomAttribute2<ActionBodyAttribute>();
        action.IsOperation = method.HasCustomAttribute2<StickyOperationAttribute>() || (apiMethod?.HasCustomAttribute2<StickyOperationAttribute>() ?? false);
        action.CORS_Scheme = module.CORS_Scheme;
        action.RateLimit_Policy = module.RateLimit_Policy;
        action.RequestSizeLimit = module.RequestSizeLimit;
        action.ResponseCompression = module.ResponseCompression;
        action.ResponseCompressionOverHttps = module.ResponseCompressionOverHttps;
        action.ResponseCompression_MimeTypes = module.ResponseCompression_MimeTypes;
        action.ResponseCompression_ExcludedMimeTypes = module.ResponseCompression_ExcludedMimeTypes;
        action.SecurityHeader_XFrameOptions = build_XFrameOptions(method.GetCustomAttribute2<XFrameOptionsAttribute>()) ?? module.SecurityHeader_XFrameOptions;
        action.RequiresBodyStream = method.Parameters.Any(p => p.ParameterType.FullName == typeof(Stream).FullName);

        action.ActionAliases = [];
        foreach (var alias in method.GetCustomAttributes2<ApiAliasAttribute>()
                     .Concat(apiMethod?.GetCustomAttributes2<ApiAliasAttribute>() ?? [])
                     .Select(a => a.Alias?.TrimOrNull()).WhereNotNull())
        {
            if (!module.usedActionAliases.Add(alias.ToLowerInvariant()))
                AddError($"Service '{service.info.Name}': action alias '{alias}' in module '{module.Name}' is used twice");
            else
                action.ActionAliases.Add(alias);
        }

        if (apiMethod != null)
        {
            // the implementation must bind its parameters as the API declares them
            var md = new ApiMethodMapping { method = method, apiMethod = apiMethod };
            if (apiMethod.Parameters.Count != method.Parameters.Count)
            {
                AddError($"Action '{service.info.Name}/{module.Name}/{method.Name}' has other parameters than its API method '{apiMethod.DeclaringType.FullName}.{apiMethod.Name}'");
                return;
            }
            for (var i = 0; i < method.Parameters.Count; i++)
            {
                var param = new ParameterMapping { apiParameter = apiMethod.Parameters[i], bodyParameter = method.Parameters[i] };
                apiScope.AssertAttributesMatch<FromBodyAttribute>((a, b) => a.Raw == b.Raw, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromQueryAttribute>((a, b) => a.Key == b.Key && a.BindOnRoot == b.BindOnRoot, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromFormAttribute>((a, b) => a.Key == b.Key && a.BindOnRoot == b.BindOnRoot, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromFormFileAttribute>((a, b) => a.Key == b.Key && a.BindOnRoot == b.BindOnRoot, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromHeadersAttribute>((a, b) => a.Key == b.Key, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromCookiesAttribute>((a, b) => a.Key == b.Key, true, ref md, ref param);
                apiScope.AssertAttributesMatch<FromRouteAttribute>((a, b) => a.Key == b.Key, true, ref md, ref param);
            }
        }
    }

    /// <summary>
    /// Where each parameter of an action is read from, as the service host binds it: its From*
    /// attribute, else the body for the first parameter of a method that carries one when it is
    /// no plain value, else the query.
    /// </summary>
    private static void bindParameters(ActionInfo action)
    {
        var index = 0;
        foreach (var p in action.MethodInfoParameters)
        {
            var typeName = p.ParameterType.FullName;
            var param = new ActionParameterInfo
            {
                Name = p.Name,
                Type = typeName,
                IsRequired = p.HasCustomAttribute2<RequiredAttribute>(),
                BindingSourceKey = p.Name,
            };
            if (typeName == typeof(CancellationToken).FullName || p.HasCustomAttribute2<FromServicesAttribute>())
            {
                param.BindingSource = ModelBindingSources.Services;
                param.IsRequired = false;
            }
            else if (p.HasCustomAttribute2<FromAppFeatureFlagsAttribute>() || p.HasCustomAttribute2<FromAppFeatureFlagAttribute>())
                param.BindingSource = ModelBindingSources.AppFeatures;
            else if (p.GetCustomAttribute2<FromHeadersAttribute>() is { } header)
            {
                param.BindingSource = ModelBindingSources.Header;
                param.BindingSourceKey = header.Key?.TrimOrNull() ?? p.Name;
            }
            else if (p.GetCustomAttribute2<FromQueryAttribute>() is { } query)
            {
                param.BindingSource = ModelBindingSources.Query;
                param.BindingSourceKey = query.Key?.TrimOrNull() ?? (query.BindOnRoot ? null : p.Name);
            }
            else if (p.GetCustomAttribute2<FromFormAttribute>() is { } form)
            {
                param.BindingSource = ModelBindingSources.Form;
                param.BindingSourceKey = form.Key?.TrimOrNull() ?? (form.BindOnRoot ? null : p.Name);
            }
            else if (p.GetCustomAttribute2<FromFormFileAttribute>() is { } file)
            {
                param.BindingSource = ModelBindingSources.Files;
                param.BindingSourceKey = file.Key?.TrimOrNull() ?? (file.BindOnRoot ? null : p.Name);
            }
            else if (p.GetCustomAttribute2<FromCookiesAttribute>() is { } cookie)
            {
                param.BindingSource = ModelBindingSources.Cookie;
                param.BindingSourceKey = cookie.Key?.TrimOrNull() ?? p.Name;
            }
            else if (p.GetCustomAttribute2<FromRouteAttribute>() is { } route)
            {
                param.BindingSource = ModelBindingSources.Path;
                param.BindingSourceKey = route.Key?.TrimOrNull() ?? p.Name;
            }
            else if (p.HasCustomAttribute2<FromBodyAttribute>())
            {
                param.BindingSource = ModelBindingSources.Body;
                param.BindingSourceKey = null;
            }
            else
            {
                param.BindingSource = index == 0 && !isModelAsString(p.ParameterType) && action.HttpMethod.AllowsBody()
                    ? ModelBindingSources.Body
                    : ModelBindingSources.Query;
            }
            action.Parameters[p.Name] = param;
            index++;
        }
    }

    /// <summary>
    /// Whether a value of this type travels as text (a primitive, enum, string, decimal, date,
    /// time, Guid, Uri, Version or byte[], or a nullable of one).
    /// </summary>
    private static bool isModelAsString(TypeReference type)
    {
        if (type is GenericInstanceType nullable && nullable.ElementType.FullName == typeof(Nullable<>).FullName)
            type = nullable.GenericArguments[0];
        if (type.IsPrimitive || type.FullName == typeof(byte[]).FullName)
            return true;
        if (type.FullName is "System.String" or "System.Decimal" or "System.DateTime" or "System.DateTimeOffset" or "System.TimeSpan" or "System.Guid" or "System.Uri" or "System.Version")
            return true;
        return type.ResolveFast()?.IsEnum ?? false;
    }

    private static RestRoute buildRestRoute(ServiceInfo info, ModuleInfo module, ActionInfo action)
    {
        var flags = RestRoute.ActionFlags.None;
        if (action.IsOperation) flags |= RestRoute.ActionFlags.IsOperation;
        if (action.NoRoutingCaching) flags |= RestRoute.ActionFlags.NoRoutingCaching;
        if (action.MethodInfo.HasCustomAttribute2<IsUpgradableConnectionAttribute>()) flags |= RestRoute.ActionFlags.IsUpgradableConnection;
        if (action.HasCacheControl) flags |= RestRoute.ActionFlags.HasCacheControl;
        if (action.RequiresAuthorization) flags |= RestRoute.ActionFlags.RequiresAuthorization;

        return new RestRoute
        {
            ServiceName = info.Name,
            ModuleName = module.Name,
            ActionName = action.Name,
            Timeout = action.Timeout,
            Retries = action.Retries,
            Flags = flags,
            AbsoluteRoute = $"/{info.Name}/{module.Name}/{action.Name}",
            Method = action.HttpMethod,
            MaxClientLogs = action.MaxClientLogs,
            Aliases = action.ActionAliases?.Count > 0 ? action.ActionAliases : null,
            RequestSizeLimit = action.RequestSizeLimit,
            RateLimitPolicy = action.RateLimit_Policy,
            ResponseCompressionPolicy = action.ResponseCompression == null && action.ResponseCompressionOverHttps == null && action.ResponseCompression_MimeTypes == null && action.ResponseCompression_ExcludedMimeTypes == null
                ? null
                : new ResponseCompressionPolicy
                {
                    Enabled = action.ResponseCompression,
                    EnableForHttps = action.ResponseCompressionOverHttps,
                    MimeTypes = action.ResponseCompression_MimeTypes?.ToHashSet(),
                    ExcludedMimeTypes = action.ResponseCompression_ExcludedMimeTypes?.ToHashSet(),
                },
            ServiceTags = action.ServiceTags,
            Security = action.SecurityHeader_XFrameOptions == null && action.CORS_Scheme == null
                ? null
                : new ActionSecurityDescriptor { XFrameOptions = action.SecurityHeader_XFrameOptions, CORS_Scheme = action.CORS_Scheme },
            Parameters = action.Parameters.Values.Select(p => new ActionParameterDescriptor
            {
                Name = p.Name,
                Type = p.Type,
                BindingSource = p.BindingSource,
                BindingSourceKey = p.BindingSourceKey,
                Flags = p.IsRequired ? ActionParameterDescriptor.ActionParameterFlags.IsRequired : ActionParameterDescriptor.ActionParameterFlags.NONE,
            }).ToList(),
            Documentation = action.Documentation_Summary == null && action.Documentation_API_FilePath == null && action.Documentation_BODY_FilePath == null
                ? null
                : new DocumentationDescriptor
                {
                    Summary = action.Documentation_Summary,
                    Api_FilePath = action.Documentation_API_FilePath,
                    Api_LineNumber = action.Documentation_API_LineNumber,
                    Body_FilePath = action.Documentation_BODY_FilePath,
                    Body_LineNumber = action.Documentation_BODY_LineNumber,
                },
        };
    }
    #endregion

    #region Descriptors
    private static FireflyServiceDescriptor buildFireflyService(ServiceInfo info)
    {
        var srv = info.ServiceProjectDescriptor;
        return new FireflyServiceDescriptor
        {
            Flags = (info.IsAsp ? FireflyServiceDescriptor.eFlags.IsAsp : 0)
                | (info.IsStaticFileService ? FireflyServiceDescriptor.eFlags.IsStaticFiles : 0)
                | (srv.IgnoreDeploymentVersion ? FireflyServiceDescriptor.eFlags.IgnoreDeploymentVersion : 0)
                | (info.IsSingletonService ? FireflyServiceDescriptor.eFlags.IsSingletonService : 0),
            Name = info.Name,
            HasDefaultModule = info.HasDefaultModule,
            AssemblyFileName = Path.GetFileName(info.AssemblyFilePath),
            Modules = info.Modules.Count == 0 ? null : info.Modules.ToDictionary(kv => kv.Key, kv => new FireflyModuleDescriptor
            {
                Name = kv.Value.Name,
                Actions = kv.Value.Actions_Exposed.Values.Select(a => new ActionDescriptor { Info = a.GeneratedHook }).ToListOrNull(),
                Interops = kv.Value.Actions_Interop.Values.Select(a => new InteropDescriptor { Name = a.Name }).ToListOrNull(),
            }),
            Git = info.GitInfo,
            ServiceGroups = info.ServiceGroups,
            Configurations = info.Configs.Count == 0 ? null : info.Configs.ToDictionary(kv => kv.Key, kv => toConfigEntry(kv.Value)),
            ServiceHost = info.ServiceHost,
            Containerization = info.Containerization,
            EnvironmentVariables = info.EnvironmentVariables.Count == 0 ? null : new Dictionary<string, string>(info.EnvironmentVariables),
            ContainerOptions = info.ContainerOptions,
            DockerOptions = info.DockerOptions,
            KubernetesOptions = info.KubernetesOptions,
            FailurePolicy = info.FailurePolicy,
            ShutdownPolicy = info.ShutdownPolicy,
            UpgradePolicy = info.UpgradePolicy,
            AppFeatureFlags = info.AppFeatureFlags.Count == 0 ? null : new Dictionary<string, AppFeatureFlagDescriptor>(info.AppFeatureFlags),
        };
    }

    private PrismServiceDescriptor buildPrismService(CompilationScope compilation, ServiceInfo info, HoloBuildDescriptor mainBuild)
    {
        var srv = info.ServiceProjectDescriptor;
        Dictionary<string, uint> tags = null;
        if (info.ServiceTags?.Count > 0)
        {
            tags = info.ServiceTags.ToDictionary(t => t, t => 0u);
            ServiceTagHelpers.FillTagKeyCodes(tags);
        }

        return new PrismServiceDescriptor
        {
            Flags = (compilation.isReactorDebugger ? PrismServiceDescriptor.eFlags.IsReactorDebugger : 0)
                | (info.IsAsp ? PrismServiceDescriptor.eFlags.IsAsp : 0)
                | (info.IsStaticFileService ? PrismServiceDescriptor.eFlags.IsStaticFiles : 0)
                | (info.IsBlazorWebAssembly ? PrismServiceDescriptor.eFlags.IsBlazorWebAssembly : 0)
                | (info.UpgradePolicy?.UpgradeMethod == ServiceUpgradeMethods.Overlapping ? PrismServiceDescriptor.eFlags.IsOverlappingUpgrade : 0)
                | (info.ServiceHost == ServiceHosts.Self_Hosted ? PrismServiceDescriptor.eFlags.IsSelfHosted : 0)
                | (srv.IgnoreDeploymentVersion ? PrismServiceDescriptor.eFlags.IgnoreDeploymentVersion : 0),
            Name = info.Name,
            DynamicRoutingRules = info.DynamicRoutingRules,
            ServiceTags = tags,
            Files = info.IsStaticFileService || info.IsBlazorWebAssembly ? staticFiles(info, mainBuild) : null,
            RestRoutes = info.Modules.Values.SelectMany(m => m.Actions_Exposed.Values.Select(a => a.GeneratedHook)).ToListOrNull(),
            Modules = info.Modules.Values.Select(m => new PrismModuleDescriptor
            {
                Name = m.Name,
                Flags = (m.IsPushHub ? PrismModuleDescriptor.eFlags.IsPushHub : 0)
                    | (m.PushHub_RestrictToService ? PrismModuleDescriptor.eFlags.PushHub_RestrictToService : 0)
                    | (m.PushHub_RequiresRegistration ? PrismModuleDescriptor.eFlags.PushHub_RequiresRegistration : 0),
                Aliases = m.ModuleAliases.Count > 0 ? m.ModuleAliases : null,
                ApiTypeRoutings = m.ApiTypes.Count == 0 ? null : m.ApiTypes.ToDictionary(
                    // as NamingHelpers.GetFireflyRoutingKeyForApiType
                    t => t.AssemblyQualifiedName_Portable().Replace(" ", "").Trim().ToLowerInvariant(),
                    t => new PrismModuleDescriptor.ApiTypeRoutingInfo()),
            }).ToListOrNull(),
            ReactorAssemblyDirectory = compilation.isReactorDebugger ? Path.GetDirectoryName(info.AssemblyFilePath) : null,
            CORS_Schemes = info.CORS_Schemes.Count == 0 ? null : info.CORS_Schemes.ToDictionary(kv => kv.Key, kv => new PrismServiceDescriptor.CORS_Descriptor
            {
                Origins = kv.Value.Origins,
                Methods = kv.Value.Methods,
                Headers = kv.Value.Headers,
                MaxAge = kv.Value.MaxAge == null ? null : (int)kv.Value.MaxAge.Value.TotalSeconds,
                Credentials = kv.Value.Credentials,
                ExposedHeaders = kv.Value.ExposedHeaders,
            }),
            CORS_DefaultScheme = info.CORS_Scheme,
            RateLimit_Policies = info.RateLimit_Policies.Count == 0 ? null : info.RateLimit_Policies.ToDictionary(kv => kv.Key, kv => _getRateLimit(kv.Value)),
            RateLimit_DefaultPolicy = info.RateLimit_Policy,
            StaticFiles_RateLimit_DefaultPolicy = info.StaticFiles_RateLimit_Policy,
            StaticFileContentTypes = info.StaticFileContentTypes.Count == 0 ? null : info.StaticFileContentTypes,
            ResourceNotFoundFallbackPolicy = info.NotFoundFallback_FilePath == null && info.NotFoundFallback_ResponseCode == null
                ? null
                : new ResourceNotFoundFallbackPolicy { FilePath = info.NotFoundFallback_FilePath, ResponseCode = info.NotFoundFallback_ResponseCode },
            ModuleVersionAppFeatureFlags = info.ModuleVersionSelectorAppFeatures.Count == 0 ? null : info.ModuleVersionSelectorAppFeatures,
        };
    }

    /// <summary>
    /// The files under wwwroot of the service's main build, with the headers, cache control and
    /// compression its static file attributes give them (rules apply in declaration order).
    /// </summary>
    private static List<HoloFileInfo> staticFiles(ServiceInfo info, HoloBuildDescriptor mainBuild)
    {
        var files = new List<HoloFileInfo>();
        foreach (var f in mainBuild.Files ?? [])
        {
            if (!f.Filename.StartsWith("wwwroot\\", StringComparison.OrdinalIgnoreCase))
                continue;
            var path = f.Filename.Substring("wwwroot\\".Length).Replace('\\', '/');
            var file = f.Clone();
            foreach (var rule in info.StaticFileHeaderRules.Where(r => r.PathMatchRegEx.IsMatch(path)))
            {
                file.Headers ??= [];
                file.Headers.Add(new HoloFileInfo.HeaderKV { Key = rule.Header, Value = rule.Value });
            }
            foreach (var rule in info.StaticFileCacheControlRules.Where(r => r.PathMatchRegEx.IsMatch(path)))
                file.CacheControl = rule.CacheKey;
            foreach (var rule in info.StaticFileResponseCompressionRules.Where(r => r.PathMatchRegEx.IsMatch(path)))
                file.Flags = rule.Compress ? file.Flags | HoloFileInfo.eFlags.ResponseCompression : file.Flags & ~HoloFileInfo.eFlags.ResponseCompression;
            files.Add(file);
        }
        return files;
    }
    #endregion
}
