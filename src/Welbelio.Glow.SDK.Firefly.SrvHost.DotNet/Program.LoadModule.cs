using Welbelio.Tools.FastInvoke;
using System;
using System.Linq;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Claims;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using MessagePack;
using static Welbelio.Extensions;
using Welbelio.Tools;
using Welbelio.SPChannel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost;
using static Welbelio.Glow.SDK.Hologram;
using Welbelio.Glow.Base.Entities.Firefly;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Helpers;
using System.Collections.Immutable;
using System.Security;

#if NETCOREAPP
using Microsoft.Extensions.FileProviders;
using System.Security.Cryptography;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Http;
#endif

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public static partial class Program
    {
      private sealed partial class LoadServiceClosure
      {
        internal void LoadModule(Type moduleType) {
            var assemblyName = moduleType.Assembly.GetName().Name;
            var moduleName = NamingHelpers.GetModuleNameFromClassName(moduleType.FullName, assemblyName);
            var moduleLower = moduleName.ToLowerInvariant();

            var apiTypes = Welbelio.Glow.Base.Entities.Firefly.Helpers.CollectAPIs(moduleType);
            var apiTypeMethodsLookup = Welbelio.Glow.Base.Entities.Firefly.Helpers.CollectAPIMethods(apiTypes);

            var moduleInfo = new ModuleInfo() {
                Name = moduleName,
                NameLower = moduleLower,
                Attributes = moduleType.GetCustomAttributes(false).As<Attribute>().ToList().AsReadOnly(),
                Type = moduleType,
                ApiTypes = apiTypes,
                IgnoreModelValidationErrors = moduleType?.GetCustomAttribute<IgnoreModelValidationErrorsAttribute>()?.IgnoreValidations == true,
                SkipModelValidation = moduleType?.GetCustomAttribute<SkipModelValidationsAttribute>()?.SkipValidations == true,
                ILoggerType = typeof(ILogger<>).MakeGenericType(moduleType),
                ResponseLogger = Program.DepInj_ServiceProvider.GetService<ILoggerFactory>()
                    .CreateLogger("Welbelio.Glow.Firefly.ResponseLogger." + moduleName),
            };

            if (moduleType.IsAbstract) {
                DebugEx.TraceError("Invalid module type detected " + moduleType.FullName + ". Cannot be abstract!");
                return;
            }
            
            // populate appFeatureFlag gates for module
            var moduleAppFeatureFlagGateAttributes = moduleType.GetCustomAttributes<AppFeatureFlagGateAttribute>(false).ToList();
            moduleAppFeatureFlagGateAttributes.AddFromSource(Program.serviceInfo.ServiceMainType.GetCustomAttributes<AppFeatureFlagGateAttribute>(false));
            moduleAppFeatureFlagGateAttributes.AddFromSource(Program.serviceInfo.Assemblies.SelectMany(a => a.GetCustomAttributes<AppFeatureFlagGateAttribute>()));
            if(moduleAppFeatureFlagGateAttributes.Count > 0) {
                foreach(AppFeatureFlagGateAttribute gate in moduleAppFeatureFlagGateAttributes) {
                    if(AppFeatureFlagService.Get(gate.AppFeatureFlag) is not IAppFeatureFlagResult<bool> gateResult) {
                        throw new Exception($"[AppFeatureFlagGate] can have only AppFeatureFlagBool and AppFeatureFlagPercentage types. ( AppFeatureFlag = '{gate.AppFeatureFlag.Name}' )");
                    }
                    moduleInfo.AppFeatureFlagGates ??= [];
                    moduleInfo.AppFeatureFlagGates.Add(gateResult);
                }
            }

            moduleInfo.ContentSecurityPolicy = moduleType?.GetCustomAttribute<ContentSecurityPolicyAttribute>()?.Policy;
            
            var moduleLevelAttributes = moduleType.GetCustomAttributes<Attribute>(false).GroupBy(attr => attr.GetType())
                .ToDictionaryEx(e => e.Key, e => e.ToList());
            moduleInfo.Middlewares = moduleInfo.Middlewares.ToDictionaryEx().Concat(buildModuleMiddlewares(allApps, moduleLevelAttributes)).ToFrozenDictionary();
            moduleInfo.InteropMiddlewares = moduleInfo.InteropMiddlewares.ToDictionaryEx().Concat(buildModuleMiddlewares(allInteropApps, moduleLevelAttributes)).ToFrozenDictionary();

            // set actions
            foreach(var (key, method) in Helpers.CollectModuleMethods(moduleType)) {
                var fullActionName = Helpers.WeakInternSafe(string.Intern(key));
                var actionMethodInfo = apiTypeMethodsLookup != null
                    ? apiTypeMethodsLookup.TryGetOrDefault(fullActionName)
                    : null;
                
                // common
                var name = method.Name;
                var nameLower = Helpers.WeakInternSafe(string.Intern(name.ToLowerInvariant()));

                var actionAttribute = actionMethodInfo?
                    .GetCustomAttributes<ActionAttribute>(false)?.FirstOrDefault()
                    ?? method.GetCustomAttributes<ActionAttribute>(false).FirstOrDefault();

                var appActionAttribute = actionMethodInfo != null
                    ? actionMethodInfo.GetCustomAttribute<InteropAttribute>()
                    : null;
                var interopBodyAttribute = method.GetCustomAttribute<InteropBodyAttribute>();
                if(actionAttribute == null && interopBodyAttribute == null) continue;
                
                // output type discovery
                var methodParameters = method.GetParameters();
                var outputModelType = (method.ReturnType == typeof(void)) || (method.ReturnType == typeof(Task))
                    ? null
                    : method.ReturnType;
                if (outputModelType != null && outputModelType.IsTaskGeneric()) {
                    outputModelType = outputModelType.GenericTypeArguments[0];
                }
                var actionInfo = new ActionInfo {
                    Name = name,
                    NameLower = name.ToLowerInvariant(),
                    ApiMethod = actionMethodInfo,
                    Method = method,
                    MethodInvoker = FastInvoke.GetInvoker(method),
                    Attributes = method.GetCustomAttributes(false).As<Attribute>().
                        Concat((actionMethodInfo != null ? actionMethodInfo.GetCustomAttributes(false).As<Attribute>() : null) ?? Enumerable.Empty<Attribute>())
                        .Concat(moduleInfo.Attributes)
                        .ToList().AsReadOnly(),
                    OutputModelType = outputModelType,
                    OutputFormatterType = outputModelType == null ? null : typeof(IOutputFormatter<>).MakeGenericType(outputModelType),
                    ContentSecurityPolicy = method?.GetCustomAttribute<ContentSecurityPolicyAttribute>()?.Policy
                        ?? moduleInfo.ContentSecurityPolicy ?? serviceInfo.ContentSecurityPolicy,
                    IgnoreModelValidationErrors = (method != null
                            ? method.GetCustomAttribute<IgnoreModelValidationErrorsAttribute>()?.IgnoreValidations
                            : null)
                        ?? moduleInfo.IgnoreModelValidationErrors,
                    SkipModelValidation = (method != null
                            ? method.GetCustomAttribute<SkipModelValidationsAttribute>()?.SkipValidations
                            : null)
                        ?? moduleInfo.SkipModelValidation,
                    RequestSizeLimit = (method != null ? method.GetCustomAttribute<RequestSizeLimitAttribute>()?.MaxSize : null)
                        ?? (moduleType != null
                                ? moduleType.GetCustomAttribute<RequestSizeLimitAttribute>()?.MaxSize
                                : null) // module
                        ?? (asm != null ? asm.GetCustomAttribute<RequestSizeLimitAttribute>()?.MaxSize : null) // app
                        ?? long.MaxValue,
                    IsOneOf = typeof(IOneOf).IsAssignableFrom(outputModelType),
                    OneOf_DoNotCollapse = method?.GetCustomAttribute<DoNotCollapseOneOfResultAttribute>() != null,
                    IsResultOf = typeof(IResultOf).IsAssignableFrom(outputModelType),
                    ResultOf_DoNotCollapse = method?.GetCustomAttribute<DoNotCollapseResultOfAttribute>() != null,
                    ResponseLogger = Program.DepInj_ServiceProvider.GetService<ILoggerFactory>()
                        .CreateLogger($"{ResponseLoggerCategory}.{moduleName}.{name}"),
                    InteropInputSerializer = appActionAttribute != null ? appActionAttribute.InputSerializer : InteropSerializers.Unknown,
                    InteropOutputSerializer = appActionAttribute != null ? appActionAttribute.OutputSerializer : InteropSerializers.Unknown
                };

                // idempotency
                var idempotentAttribute = method != null ? method.GetCustomAttribute<IdempotentAttribute>() : null;
                if (idempotentAttribute != null) {
                    actionInfo.IsIdempotent = true;
                    actionInfo.IdempotencySlidingExpiration = idempotentAttribute.SlidingExpiration > 0 
                        ? TimeSpan.FromMinutes(idempotentAttribute.SlidingExpiration) 
                        : null;
                    actionInfo.IdempotencyAbsoluteExpiration = idempotentAttribute.AbsoluteExpiration > 0 
                        ? TimeSpan.FromMinutes(idempotentAttribute.AbsoluteExpiration) 
                        : null;
                }

                // middlewares
                var actionLevelAttributes = method.GetCustomAttributes<Attribute>(false)
                    .GroupBy(attr => attr.GetType())
                    .ToDictionaryEx(e => e.Key, e => e.ToList());
                if (actionLevelAttributes == null || actionLevelAttributes.Count == 0) {
                    actionInfo.Middlewares = moduleInfo.Middlewares;
                    actionInfo.InteropMiddlewares = moduleInfo.InteropMiddlewares;
                } else {
                    actionInfo.Middlewares = buildActionMiddlewares(allApps, moduleInfo.Middlewares, actionLevelAttributes, moduleLevelAttributes).ToFrozenEx();
                    actionInfo.InteropMiddlewares = buildActionMiddlewares(allInteropApps, moduleInfo.InteropMiddlewares, actionLevelAttributes, moduleLevelAttributes).ToFrozenEx();
                }
                actionInfo.RootAppChain = actionInfo.Middlewares.TryGetOrDefault(glowRootApp) ?? null;
                actionInfo.RootAppInteropChain = actionInfo.InteropMiddlewares.TryGetOrDefault(glowRootAppInterop) ?? null;

                // AppFeatureFlag Gates
                var actionAppFeatureFlagGateAttributes = method?.GetCustomAttributes<AppFeatureFlagGateAttribute>(false).ToList();
                if(actionAppFeatureFlagGateAttributes.Count > 0) {
                    foreach(AppFeatureFlagGateAttribute gate in actionAppFeatureFlagGateAttributes) {
                        if(AppFeatureFlagService.Get(gate.AppFeatureFlag) is not IAppFeatureFlagResult<bool> gateResult) {
                            throw new Exception($"[AppFeatureFlagGate] can have only AppFeatureFlagBool and AppFeatureFlagPercentage types. ( AppFeature = '{gate.AppFeatureFlag.Name}' )");
                        }
                        actionInfo.AppFeatureFlagGates ??= [];
                        actionInfo.AppFeatureFlagGates.Add(gateResult);
                    }
                }

                // Action Filters
                if(serviceGroupedAttributes != null) {
                    foreach(var (type, atts) in serviceGroupedAttributes) {
                        if(typeof(IActionFilter).IsAssignableFrom(type)) {
                            actionInfo.ActionFilters ??= [];
                            foreach(var att in atts.As<IActionFilter>()) {
                                actionInfo.ActionFilters.Add(att);
                            }
                        }
                    }
                }
                if(moduleLevelAttributes != null) {
                    foreach(var (type, atts) in moduleLevelAttributes) {
                        if(typeof(IActionFilter).IsAssignableFrom(type)) {
                            actionInfo.ActionFilters ??= [];
                            foreach(var att in atts.As<IActionFilter>()) {
                                actionInfo.ActionFilters.Add(att);
                            }
                        }
                    }
                }
                if (actionLevelAttributes != null)
                {
                    foreach (var (type, atts) in actionLevelAttributes)
                    {
                        if (typeof(IActionFilter).IsAssignableFrom(type))
                        {
                            actionInfo.ActionFilters ??= [];
                            foreach (var att in atts.As<IActionFilter>())
                            {
                                actionInfo.ActionFilters.Add(att);
                            }
                        }
                    }
                }
                
                // Microsoft.AspNetCore.Mvc.Filters.IActionFilter adapters
                if (actionLevelAttributes != null) {
                    foreach (var (type, atts) in actionLevelAttributes) {
                        if (typeof(Microsoft.AspNetCore.Mvc.Filters.IActionFilter).IsAssignableFrom(type)) {
                            actionInfo.ActionFilters ??= [];
                            foreach (var aspFilter in atts.As<Microsoft.AspNetCore.Mvc.Filters.IActionFilter>()) {
                                actionInfo.ActionFilters.Add(
                                    new AspAdapter.ActionFilterAdapter(aspFilter, method));
                            }
                        }
                    }
                }

                // finalize action filters
                if (actionInfo.ActionFilters != null) {
                    actionInfo.ActionFilters = actionInfo.ActionFilters
                        .As<IActionFilter>()
                        .OrderBy(a => (a as IOrderedActionFilter)?.Order ?? 0)
                        .ToList();
                }
                if (actionInfo.ActionFilters != null && actionInfo.ActionFilters.Count == 0) {
                    actionInfo.ActionFilters = null;
                }

                // output model
                actionInfo.OutputModelFromGenericTaskGetter = typeof(Task).IsAssignableFrom(method.ReturnType)
                    ? method.ReturnType.GetProperty("Result")
                    : null;

                // param routing
                var templates = method?.GetCustomAttributes<RouteMapAttribute>()
                          ?.Select(a => a?.Template)
                          ?.WhereNotNull()
                          ?.ToList();
                if (templates is { Count: > 0 }) {
                    List<string[]> allRules = new List<string[]>();
                    List<string[]> allRuleVariables = new List<string[]>();
                    foreach (var template in templates) {
                        if (template is null) continue;
                        var segments = template.Split('/', System.StringSplitOptions.RemoveEmptyEntries)?.WhereNotNullOrEmpty()?.ToArrayOrNull();
                        if (segments == null) continue;
                        var variables = segments.Select(v => v != null && (v.StartsWith("{") && v.EndsWith("}")) ? null : v)?.ToArrayOrNull();
                        if (variables == null || variables.Length == 0) continue;
                        allRules.Add(segments);
                        allRuleVariables.Add(variables);
                    }
                    actionInfo.ParamsMappingRuleTemplates = allRules.OrderByDescending(s => s.Length).ToArrayOrNull();
                    actionInfo.ParamsMappingRules = allRuleVariables.OrderByDescending(s => s.Length).ToArrayOrNull();
                }
                
                // method parameters
                actionInfo.MethodParameters = new List<ActionParametersInfo>();
                var httpMethods = (Methods)(actionAttribute != null ? (long)actionAttribute.Method : 0);
                if (httpMethods != Methods.Unset) {
                    // narrow to the method of this action key
                    foreach (var sm in Helpers.SDKMethodsValues) {
                        if (fullActionName.StartsWithInvariant($"{sm}:")) {
                            httpMethods = sm;
                            break;
                        }
                    }
                }
                actionInfo.HttpMethods = httpMethods;
                for (int paramIndex = 0; paramIndex < methodParameters.Length; paramIndex++) {
                    var methodParam = methodParameters[paramIndex];
                    var methodParamType = Program.replaceCommonInterfacesWithImplementations(methodParam.ParameterType);
                    var methodParamAttributes = methodParam.GetCustomAttributes();
                    var apiMethodParam = new ActionParametersInfo {
                        Name = methodParam.Name,
                        NameLower = methodParam.Name.ToLowerInvariant(),
                        MethodParameterInfo = methodParam,
                        Type = methodParamType,
                        DefaultValue = methodParam.HasDefaultValue ? methodParam.RawDefaultValue : methodParam.ParameterType.GetDefaultValue(),
                        IsRequired = methodParam.GetCustomAttribute<RequiredAttribute>() != null,
                        ValidationAttributes = methodParam.GetCustomAttributes<ValidationAttribute>()?.ToListOrNull()?.AsReadOnly() ?? EmptyValidationAttributeList,
                        BindingSourceKey = methodParam.Name,
                        ModelBinderType = typeof(IModelBinder<>).MakeGenericType(methodParamType),
                        JsonModelBinderType = typeof(IJsonBinder<>).MakeGenericType(methodParamType),
                        InputFormatterType = typeof(IInputFormatter<>).MakeGenericType(methodParamType),
                        Index = paramIndex,
                        InteropIndexLookup = string.Intern($"${paramIndex}$")
                    };
                    apiMethodParam.IsCollection = Program.DepInj_ServiceProvider.GetService(apiMethodParam.ModelBinderType) is IModelBinderCollection;
                    var methodParamNullableType = methodParamType.TryGetUnderlyingTypeNullableType();
                    var modelAsString = FireflyConstants.ModelAsString.Contains(methodParamNullableType) || methodParamNullableType.IsPrimitive || methodParamNullableType.IsEnum;
                    if (methodParamNullableType == typeof(CancellationToken)) {
                        apiMethodParam.BindingSource = ModelBindingSources.Services;
                        apiMethodParam.BindingSourceKey = methodParam.Name;
                        apiMethodParam.IsRequired = false;
                        apiMethodParam.ModelBinderType = typeof(IModelBinder<CancellationToken>);
                    } else if (methodParamAttributes.As<FromServicesAttribute>().Any()) {
                        var fromServicesAttribute = methodParamAttributes.As<FromServicesAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Services;
                        apiMethodParam.BindingSourceKey = methodParam.Name;
                        apiMethodParam.BindingSourceKey2 = fromServicesAttribute.Key;
                        apiMethodParam.IsRequired = fromServicesAttribute.Required;
                        apiMethodParam.ModelBinderType = typeof(IModelBinderFromServices<>).MakeGenericType(methodParamType);
                    } else if (methodParamAttributes.As<FromAppFeatureFlagsAttribute>().Any()) {
                        var attr = methodParamAttributes.As<FromAppFeatureFlagsAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.AppFeatures;
                        apiMethodParam.BindingSourceKey = methodParam.Name;
                        apiMethodParam.BindOnRoot = true; // AppFeatureFlags always bind on root
                        apiMethodParam.IsRequired = attr.Required;
                        apiMethodParam.ModelBinderType = typeof(IModelBinderFromAppFeatureFlags<>).MakeGenericType(methodParamType);
                    } else if (methodParamAttributes.As<FromAppFeatureFlagAttribute>().Any()) {
                        var attr = methodParamAttributes.As<FromAppFeatureFlagAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.AppFeatures;
                        apiMethodParam.BindingSourceKey = methodParam.Name;
                        apiMethodParam.BindOnRoot = false;
                        apiMethodParam.IsRequired = attr.Required;
                        apiMethodParam.IntermediateType = attr.AppFeatureFlag;
                    } else if (methodParamAttributes.As<FromHeadersAttribute>().Any()) {
                        var fromHeadersAttribute = methodParamAttributes.As<FromHeadersAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Header;
                        apiMethodParam.BindingSourceKey = fromHeadersAttribute.Key?.TrimOrNull() ?? methodParam.Name;
                    } else if (methodParamAttributes.As<FromQueryAttribute>().Any()) {
                        var fromQueryAttribute = methodParamAttributes.As<FromQueryAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Query;
                        apiMethodParam.BindOnRoot = fromQueryAttribute?.BindOnRoot == true;
                        apiMethodParam.BindingSourceKey = fromQueryAttribute?.Key?.TrimOrNull() ?? (fromQueryAttribute?.BindOnRoot == true ? null : methodParam.Name);
                    } else if (methodParamAttributes.As<FromFormAttribute>().Any()) {
                        var fromFormAttribute = methodParamAttributes.As<FromFormAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Form;
                        apiMethodParam.BindOnRoot = fromFormAttribute?.BindOnRoot == true;
                        apiMethodParam.BindingSourceKey = fromFormAttribute?.Key?.TrimOrNull() ?? (fromFormAttribute?.BindOnRoot == true ? null : methodParam.Name);
                    } else if (methodParamAttributes.As<FromFormFileAttribute>().Any()) {
                        var fromFormFileAttribute = methodParamAttributes.As<FromFormFileAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Files;
                        apiMethodParam.BindOnRoot = fromFormFileAttribute?.BindOnRoot == true;
                        apiMethodParam.BindingSourceKey = fromFormFileAttribute?.Key?.TrimOrNull() ?? (fromFormFileAttribute?.BindOnRoot == true ? null : methodParam.Name);
                    } else if (methodParamAttributes.As<FromCookiesAttribute>().Any()) {
                        var fromCookiesAttribute = methodParamAttributes.As<FromCookiesAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Cookie;
                        apiMethodParam.BindingSourceKey = fromCookiesAttribute?.Key?.TrimOrNull() ?? methodParam.Name;
                    } else if (methodParamAttributes.As<FromRouteAttribute>().Any()) {
                        var fromRouteAttribute = methodParamAttributes.As<FromRouteAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Path;
                        var bindingSourceKey = fromRouteAttribute?.Key?.TrimOrNull() ?? methodParam.Name;
                        if (actionInfo.ParamsMappingRuleTemplates == null || actionInfo.ParamsMappingRuleTemplates.Length == 0) {
                            apiMethodParam.BindingSourceParamsIndices = null;
                        } else {
                            int[] indices = new int[actionInfo.ParamsMappingRuleTemplates.Length];
                            for (int i = 0; i < indices.Length; i++) {
                                indices[i] = actionInfo.ParamsMappingRuleTemplates[i].FindItemIndex("{" + bindingSourceKey + "}");
                            }
                            apiMethodParam.BindingSourceParamsIndices = indices;
                        }
                    } else if (methodParamAttributes.As<FromBodyAttribute>().Any()) {
                        var fromBodyAttribute = methodParamAttributes.As<FromBodyAttribute>().FirstOrDefault();
                        apiMethodParam.BindingSource = ModelBindingSources.Body;
                        apiMethodParam.BindingSourceKey = null;
                        apiMethodParam.Raw = fromBodyAttribute != null ? fromBodyAttribute.Raw : false;
                    } else {
                        apiMethodParam.BindingSource = actionInfo.MethodParameters.Count == 0 &
                                                    !modelAsString &
                                                    httpMethods.AllowsBody() ?
                            ModelBindingSources.Body :
                            ModelBindingSources.Query;
                    }
                    actionInfo.MethodParameters.Add(apiMethodParam);
                }
                actionInfo.MethodParameterLookup = actionInfo.MethodParameters.ToDictionaryEx(i => i.Name)
                    .ToFrozenEx(comparer: StringComparer.OrdinalIgnoreCase);
                // exposed
                if(actionInfo.HttpMethods != Methods.Unset) {
                    if (fullActionName.StartsWithInvariant($"{actionInfo.HttpMethods}:")) {
                        moduleInfo.Actions_Exposed[fullActionName] = actionInfo;
                        moduleInfo.Endpoints[fullActionName] = actionInfo;
                        if (nameLower == "catchother") moduleInfo.Catcher ??= actionInfo;
                    }
                }
                // interop
                if (appActionAttribute != null && interopBodyAttribute != null && fullActionName.StartsWithInvariant("interop:")) {
                    moduleInfo.Actions_Interop[nameLower] = actionInfo;
                    moduleInfo.Endpoints[fullActionName] = actionInfo;
                }
            }
            moduleInfo.Endpoints.Freeze();
            moduleInfo.Actions_Exposed.Freeze();
            moduleInfo.Actions_Interop.Freeze();

            if (apiTypes != null && apiTypes.Count > 0 && moduleInfo.Actions_Interop.Count > 0) {
                foreach (var interopApiType in apiTypes) {
                    var interopApiTypeName = Welbelio.Glow.API.Internal.Helpers.NamingHelpers.GetFireflyRoutingKeyForApiType(interopApiType);
                    lock (InteropLookup) InteropLookup[interopApiTypeName] = moduleLower;
                }
            }

            lock(Program.serviceInfo.Modules.Locker) Program.serviceInfo.Modules[moduleLower] = moduleInfo;
        }
    }
      }

}
