/*
 * Builds ASP.NET Core API Explorer descriptions from a service descriptor and its optional runtime
 * info, instead of discovering controllers, and publishes them through ApiDescriptionGroups.
 * BuildFromHologram walks the modules in parallel. For each action and each recognised HTTP verb
 * it creates a ControllerActionDescriptor and an ApiDescription, then fills in response types,
 * endpoint metadata, filters, request formats and parameter descriptions. Runtime info (CLR module
 * type, method, parameter types, attributes) is found by lower-cased keys and is optional
 * throughout. The nested metadata class gives response and parameter types a fixed ModelMetadata.
 * The property starts as an empty collection and is replaced by one assignment at the end of each
 * non-null build, so readers see either the old set or the new set.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using System.Collections.Frozen;
using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly.ApiExplorer
{
    /// <summary>
    /// The interface only asks for the ApiDescriptionGroups getter. Here that value is produced by
    /// BuildFromHologram, so nothing appears until that method has run with a non-null descriptor.
    /// </summary>
    [HideApiDocumentation]
    public class ApiDescriptionGroupCollectionProvider : Microsoft.AspNetCore.Mvc.ApiExplorer.IApiDescriptionGroupCollectionProvider
    {
        /// <summary>
        /// Minimal metadata for response and parameter types; everything except IsRequired is a
        /// fixed default, so display, validation and binding details are never derived from
        /// attributes.
        /// </summary>
        private sealed class MyModelMetadata : ModelMetadata
        {
            /// <summary>
            /// The identity fixes ModelType and the metadata kind. Callers pass ForType for
            /// response bodies and ForParameter for method parameters, so members below that read
            /// ModelType, such as IsEnum and Placeholder, follow whichever CLR type was passed in.
            /// </summary>
            public MyModelMetadata(
            ModelMetadataIdentity identity, bool IsRequired)
        : base(identity)
            {
                _IsRequired = IsRequired;
            }


            /// <summary>
            /// Set once in the constructor; response types always pass true, parameters pass the
            /// descriptor's IsRequired flag.
            /// </summary>
            private readonly bool _IsRequired = false;
            public override bool IsRequired { get { return _IsRequired; } }
            public override bool ConvertEmptyStringToNull => true;
            public override string DataTypeName => null;
            public override string Description => null;
            public override string DisplayFormatString => null;
            public override string DisplayName => null;
            public override string EditFormatString => null;
            public override ModelMetadata ElementMetadata => null;
            public override IEnumerable<KeyValuePair<EnumGroupAndName, string>> EnumGroupedDisplayNamesAndValues => Enumerable.Empty<KeyValuePair<EnumGroupAndName, string>>();
            /// <summary>
            /// A single shared empty dictionary, so every instance returns the same object.
            /// </summary>
            public override IReadOnlyDictionary<string, string> EnumNamesAndValues => empty_EnumNamesAndValues;
            public override bool HasNonDefaultEditFormat => false;
            public override bool HtmlEncode => false;
            /// <summary>
            /// Static, so one dictionary serves every instance, including instances created at the
            /// same time by the parallel workers; nothing in this class writes to it.
            /// </summary>
            static Dictionary<string, string> empty_EnumNamesAndValues = new Dictionary<string, string>();
            public override bool HideSurroundingHtml => false;
            public override bool IsBindingAllowed => true;
            public override bool IsBindingRequired => false;
            /// <summary>
            /// IsEnum follows the real type, so an enum return type reports true. IsFlagsEnum stays
            /// false even for a [Flags] enum, and both enum name tables stay empty.
            /// </summary>
            public override bool IsEnum => ModelType.IsEnum;
            public override bool IsFlagsEnum => false;
            public override bool IsReadOnly => false;
            public override ModelBindingMessageProvider ModelBindingMessageProvider => null;
            public override int Order => 0;
            /// <summary>
            /// Placeholder, NullDisplayText and SimpleDisplayProperty all return the short CLR type
            /// name. For example, int (also when unwrapped from Task&lt;int&gt;) shows "Int32", and
            /// a generic type shows its arity form, such as "List`1".
            /// </summary>
            public override string Placeholder => ModelType.Name;
            public override string NullDisplayText => ModelType.Name;
            public override IPropertyFilterProvider PropertyFilterProvider => null;
            public override bool ShowForDisplay => true;
            public override bool ShowForEdit => true;
            public override string SimpleDisplayProperty => ModelType.Name;
            public override string TemplateHint => null;
            public override bool ValidateChildren => true;
            /// <summary>
            /// Unlike the two shared dictionaries, this creates a new empty list on every read, so
            /// two reads return distinct objects.
            /// </summary>
            public override IReadOnlyList<object> ValidatorMetadata => new List<object>();

            public override ModelPropertyCollection Properties { get; }
            public override IReadOnlyDictionary<object, object> AdditionalValues { get => empty_AdditionalValues; }
            static Dictionary<object, object> empty_AdditionalValues = new Dictionary<object, object>();
            /// <inheritdoc/>
            public override string BinderModelName { get; }
            /// <inheritdoc/>
            public override Type BinderType { get; }
            /// <inheritdoc/>
            public override BindingSource BindingSource { get; }
            /// <inheritdoc/>
            public override Func<object, object> PropertyGetter { get => new Func<object, object>((obj) => { return null; }); }
            /// <inheritdoc/>
            public override Action<object, object> PropertySetter { get => new Action<object, object>((obj1, obj2) => { return; }); }
        }


        /// <inheritdoc/>
        public ApiDescriptionGroupCollection ApiDescriptionGroups { get; private set; } = new ApiDescriptionGroupCollection(new List<ApiDescriptionGroup>().AsReadOnly(),0);
        /// <inheritdoc/>
        public ApiDescriptionGroupCollectionProvider()
        {

        }

        /// <inheritdoc/>
        public void BuildFromHologram(ServiceDescriptor srv, Dictionary<string, ModuleRuntimeInfo> moduleRuntimeSrvInfo)
        {
            // A null descriptor leaves the previous groups untouched instead of clearing them.
            if (srv is null) { return; }
            // Collects the descriptions from all modules. Several threads add to it, but it is
            // read only after Parallel.ForEach has returned, and that happens only once every
            // worker has finished.
            List<ApiDescription> apis = new List<ApiDescription>();
            var serviceName = srv.Name;
            // With no modules the loop is skipped, but the method still replaces the groups,
            // leaving a single empty group.
            if (srv.Modules != null)
            {
                // Modules are processed in parallel, so the order of descriptions in the result is
                // not stable between runs; only the shared list is locked.
                System.Threading.Tasks.Parallel.ForEach(srv.Modules, (modKV) =>
                {
                    (var moduleName, var module) = modKV;
                    // Modules without actions or with a blank name contribute nothing.
                    if (module?.Actions is null || string.IsNullOrWhiteSpace(moduleName)) { return; }
                    // The actions of one module run one after another on that module's worker;
                    // only separate modules run concurrently.
                    foreach (var act in module.Actions)
                    {
                        // A null action, null route info or blank action name is skipped without
                        // an error, and the remaining actions are still processed.
                        if (act is null || act.Info is null || string.IsNullOrWhiteSpace(act.Info.ActionName)) { continue; }
                        ModuleRuntimeInfo module_info = null;
                        // Runtime info is keyed by the lower-cased module name; a missing entry
                        // leaves module_info null and the action is still described, just without
                        // a CLR type.
                        moduleRuntimeSrvInfo?.TryGetValue(moduleName?.ToLowerInvariant() ?? string.Empty, out module_info);
                        // Stays null when either lookup misses, and every later use of action_info
                        // is null-conditional, so the description is then built from the
                        // descriptor alone. For example, if the method value's text is "Get" and
                        // ActionName is "ListItems", the key is "Get:listitems".
                        ActionRuntimeInfo action_info = null;
                        // The action key combines the method value's text and the lower-cased
                        // action name; the dictionary ignores case anyway.
                        module_info?.Actions?.TryGetValue($"{act.Info.Method}:{act.Info.ActionName?.ToLowerInvariant()}", out action_info);
                        var route = act.Info;
                        // Falls back to a private no-op method so the descriptor always has a
                        // MethodInfo; its void return then yields a 200 response with type void.
                        var apiMethod = action_info?.ApiMethod ?? action_info?.Method ?? dummyMethodInfo;
                        var methods = route.Method;
                        // The method value may hold several verbs, as with "Get, Post"; each known
                        // verb gets its own description.
                        foreach (var method in methods.ToString().ToUpper().Split(",", StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList())
                        {
                            // Anything outside the standard HTTP verb set is skipped silently.
                            if (!KnownMethods.Contains(method)) { continue; }
                            // A new descriptor is built for each verb, so two verbs of one action
                            // get separate descriptor objects that share one MethodInfo. The empty
                            // lists are created up front because the attribute and parameter steps
                            // below add to them. ControllerTypeInfo is null when no runtime module
                            // entry was found. ControllerName comes from the module object, while
                            // the controller route value comes from the route's ModuleName.
                            var cad = new Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor
                            {
                                MethodInfo = apiMethod,
                                ControllerName = module.Name,
                                ActionName = route.ActionName,
                                DisplayName = route.ActionName,
                                ControllerTypeInfo = module_info?.ModuleType?.GetTypeInfo(),
                                RouteValues = new Dictionary<string, string>(){
                                    {"action",route.ActionName},
                                    {"controller",route.ModuleName}
                            },
                                Parameters = new List<Microsoft.AspNetCore.Mvc.Abstractions.ParameterDescriptor>(),
                                ActionConstraints = new List<Microsoft.AspNetCore.Mvc.ActionConstraints.IActionConstraintMetadata>(),
                                BoundProperties = new List<Microsoft.AspNetCore.Mvc.Abstractions.ParameterDescriptor>(),
                                EndpointMetadata = new List<object>(),
                                FilterDescriptors = new List<Microsoft.AspNetCore.Mvc.Filters.FilterDescriptor>(),
                                Properties = new Dictionary<object, object>()
                            };
                            // A module or action named "default", in any casing, becomes empty,
                            // and Trim then removes the leftover slash. So Orders/default gives
                            // "Orders", default/List gives "List", and default/default gives an
                            // empty path.
                            var ad = new ApiDescription
                            {
                                HttpMethod = method,
                                RelativePath = $"{nullIfDefault(route.ModuleName)}/{nullIfDefault(route.ActionName)}".Trim('/'),
                                ActionDescriptor = cad
                            };
                            {
                                // Because of the fallback, this is the resolved method's declared
                                // return type, or void for the no-op method.
                                Type retType = apiMethod?.ReturnType;
                                // Non-generic Task and ValueTask carry no result, so they are
                                // reported as void.
                                if (retType == typeof(System.Threading.Tasks.Task) || retType == typeof(System.Threading.Tasks.ValueTask))
                                {
                                    // void is not null, so the 200 entry below still gets metadata
                                    // and the full list of seven response formats.
                                    retType = typeof(void);
                                }
                                else if (retType != null)
                                {
                                    // Only one level is removed. GetGenericArguments()[0] turns
                                    // Task<List<int>> into List<int>, and Task<Task<int>> into
                                    // Task<int>.
                                    if (retType.IsTaskGeneric() || retType.IsValueTaskGeneric())
                                    {
                                        // Task<T> and ValueTask<T> are reported as T.
                                        retType = retType.GetGenericArguments()[0];
                                    }
                                }

                                // Every action gets a 200 response, even when an attribute below
                                // also declares one.
                                ad.SupportedResponseTypes.Add(
                                        new ApiResponseType
                                        {
                                            StatusCode = 200,
                                            Type = retType,
                                            ModelMetadata = retType == null ? null : new MyModelMetadata(Microsoft.AspNetCore.Mvc.ModelBinding.Metadata.ModelMetadataIdentity.ForType(retType), true),
                                            ApiResponseFormats = new List<ApiResponseFormat>{
                                                new ApiResponseFormat{MediaType="application/json"},
                                                new ApiResponseFormat{MediaType="text/json"},
                                                new ApiResponseFormat{MediaType="application/xml"},
                                                new ApiResponseFormat{MediaType="text/xml"},
                                                new ApiResponseFormat{MediaType="application/msgpack"},
                                                new ApiResponseFormat{MediaType="application/grpc"},
                                                new ApiResponseFormat{MediaType="application/protobuf"},
                                        },
                                            IsDefaultResponse = false
                                        }
                                    );
                            }
                            // Attributes come only from runtime info. Without it the action has
                            // just the default 200 response, no filters and no endpoint metadata.
                            if (action_info?.Attributes != null)
                            {
                                foreach (var attribute in action_info.Attributes)
                                {
                                    // Every attribute becomes endpoint metadata, whatever its
                                    // kind. One attribute can also match both checks below and be
                                    // added as a filter and as a response type.
                                    cad.EndpointMetadata.Add(attribute);
                                    if (attribute is Microsoft.AspNetCore.Mvc.Filters.IFilterMetadata ifm)
                                    {
                                        // Filter metadata from attributes is registered at order
                                        // 1.
                                        cad.FilterDescriptors.Add(new Microsoft.AspNetCore.Mvc.Filters.FilterDescriptor(ifm, 1));
                                    }
                                    // An attribute's entry is added after the default one and
                                    // never replaces an earlier entry, so two attributes with the
                                    // same status code give two entries. IsDefaultResponse is not
                                    // set and keeps its default.
                                    if (attribute is Microsoft.AspNetCore.Mvc.ApiExplorer.IApiResponseMetadataProvider iamp)
                                    {
                                        // The attribute's Type may be null; the entry then has a
                                        // null Type and no metadata.
                                        Type retType = iamp.Type;
                                        ad.SupportedResponseTypes.Add(
                                            new ApiResponseType
                                            {
                                                StatusCode = iamp.StatusCode,
                                                Type = retType,
                                                ModelMetadata = retType == null ? null : new MyModelMetadata(Microsoft.AspNetCore.Mvc.ModelBinding.Metadata.ModelMetadataIdentity.ForType(retType), true),
                                                ApiResponseFormats = new List<ApiResponseFormat>{
                                                new ApiResponseFormat{MediaType="application/json"},
                                                new ApiResponseFormat{MediaType="text/json"},
                                                new ApiResponseFormat{MediaType="application/xml"},
                                                new ApiResponseFormat{MediaType="text/xml"},
                                                new ApiResponseFormat{MediaType="application/msgpack"},
                                                new ApiResponseFormat{MediaType="application/grpc"},
                                                new ApiResponseFormat{MediaType="application/protobuf"},
                                                }
                                            }
                                        );


                                        // SetContentTypes fills this collection with the content
                                        // types the attribute declares. An attribute that declares
                                        // none leaves it empty, and only the seven fixed formats
                                        // remain.
                                        var supportedContentTypes = new MediaTypeCollection();
                                        iamp.SetContentTypes(supportedContentTypes);
                                        // Last() is the entry added just above.
                                        // SupportedResponseTypes belongs to this description
                                        // alone, so no other worker can have added to it in
                                        // between.
                                        foreach (var dft in supportedContentTypes)
                                        {
                                            // Content types named by the attribute are appended to
                                            // the fixed list of the response just added.
                                            ad.SupportedResponseTypes.Last().ApiResponseFormats.Add(new ApiResponseFormat { MediaType = dft });
                                        }
                                    }
                                }
                            }

                            // Parameters come from the descriptor, not from the method signature,
                            // so a method parameter missing from the descriptor is not documented.
                            if (route.Parameters != null)
                            {
                                foreach (var par in route.Parameters)
                                {
                                    // This one flag drives IsRequired, the empty-body behaviour
                                    // and the metadata's IsRequired below.
                                    bool required = par.Flags.HasFlag(HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags.IsRequired);
                                    ActionParameterRuntimeInfo param_info = null;
                                    // Looked up by the descriptor's parameter name. A miss leaves
                                    // param_info null, and the type-name path below is used
                                    // instead.
                                    action_info?.MethodParameterLookup?.TryGetValue(par.Name, out param_info);
                                    // Runtime parameter info, when present, wins over the
                                    // descriptor's type name.
                                    Type parType = param_info?.Type ?? typeof(object);
                                    if (param_info is null && par is not null)
                                    {
                                        // Type.GetType finds a name without an assembly only in
                                        // the calling assembly and the core library.
                                        // "System.Int32" resolves, but a type from another
                                        // assembly needs its assembly-qualified name, and a null
                                        // name throws and is caught.
                                        try
                                        {
                                            // Type.GetType returns null for names it cannot
                                            // resolve; that and any thrown error both end as
                                            // object.
                                            parType = Type.GetType(par.Type);
                                        }
                                        catch { }
                                    }
                                    if (parType is null) { parType = typeof(object); }
                                    // The descriptor uses its own ModelBindingSources values, and
                                    // each one is mapped to the matching MVC BindingSource
                                    // singleton.
                                    BindingSource source = null;
                                    // Only body parameters add request formats; several body
                                    // parameters add the same eight formats again each time.
                                    if (par.BindingSource == ModelBindingSources.Body)
                                    {
                                        source = BindingSource.Body;
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/json" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "text/json" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/xml" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "text/xml" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/msgpack" });
                                        // Form-urlencoded appears only in this request list; the
                                        // response format lists above do not include it.
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/x-www-form-urlencoded" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/grpc" });
                                        ad.SupportedRequestFormats.Add(new ApiRequestFormat { MediaType = "application/protobuf" });
                                    }
                                    else if (par.BindingSource == ModelBindingSources.Query)
                                    {
                                        source = BindingSource.Query;
                                    }
                                    else if (par.BindingSource == ModelBindingSources.Header)
                                    {
                                        source = BindingSource.Header;
                                    }
                                    else if (par.BindingSource == ModelBindingSources.Form)
                                    {
                                        source = BindingSource.Form;
                                    }
                                    else if (par.BindingSource == ModelBindingSources.FormFile)
                                    {
                                        source = BindingSource.FormFile;
                                    }
                                    else if (par.BindingSource == ModelBindingSources.Custom)
                                    {
                                        source = BindingSource.Custom;
                                    }
                                    else if (par.BindingSource == ModelBindingSources.None)
                                    {
                                        // Parameters without a source are documented as query
                                        // parameters; a value matching no branch leaves the source
                                        // null.
                                        source = BindingSource.Query;
                                    }
                                    // BindingSourceKey, when set, replaces the parameter name as
                                    // the name the value is bound under. EmptyBodyBehavior is
                                    // Disallow for required parameters and Allow otherwise.
                                    var bi = new BindingInfo
                                    {
                                        BindingSource = source,
                                        BinderModelName = par?.BindingSourceKey ?? par.Name,
                                        EmptyBodyBehavior = required ? EmptyBodyBehavior.Disallow : EmptyBodyBehavior.Allow
                                    };
                                    // The same BindingInfo instance is shared by this descriptor
                                    // and the API parameter description. ParameterInfo stays null
                                    // when no runtime parameter entry was found.
                                    var cpd = new Microsoft.AspNetCore.Mvc.Controllers.ControllerParameterDescriptor
                                    {
                                        Name = par.Name,
                                        ParameterType = parType,
                                        ParameterInfo = param_info?.MethodParameterInfo,
                                        BindingInfo = bi
                                    };
                                    // Metadata exists only when a real ParameterInfo is known.
                                    var metadata = param_info?.MethodParameterInfo is null ? null : new MyModelMetadata(Microsoft.AspNetCore.Mvc.ModelBinding.Metadata.ModelMetadataIdentity.ForParameter(param_info.MethodParameterInfo), required);
                                    // Source and BindingInfo repeat the choices made above.
                                    // DefaultValue comes only from runtime info and is null
                                    // otherwise.
                                    var api_desc = new ApiParameterDescription
                                    {
                                        Name = par.Name,
                                        Type = parType,
                                        IsRequired = required,
                                        ParameterDescriptor = cpd,
                                        DefaultValue = param_info?.DefaultValue,
                                        Source = source,
                                        ModelMetadata = metadata,
                                        BindingInfo = bi
                                    };
                                    // Each parameter is added to both the API description and the
                                    // action descriptor, so their parameter lists keep the same
                                    // order.
                                    ad.ParameterDescriptions.Add(api_desc);
                                    cad.Parameters.Add(cpd);
                                }
                            }
                            // The list is shared by the parallel workers, so adds must be
                            // serialized.
                            lock (apis)
                            {
                                apis.Add(ad);
                            }
                        }
                    }
                });
            }
            // All descriptions go into one group with no name and version 0, replacing the
            // previous collection in one assignment.
            ApiDescriptionGroups = new ApiDescriptionGroupCollection(
                                new List<ApiDescriptionGroup>
                                {
                    new(null,apis.AsReadOnly())
                                }.AsReadOnly(), 0);
        }

        /// <summary>
        /// Target of the fallback MethodInfo. Nothing here calls it; it is only reflected on for
        /// its name and its void return type.
        /// </summary>
        private static void dummyMethod() { }
        /// <summary>
        /// Resolved once, when the class's static fields are initialised. NonPublic and Static are
        /// both needed because the method is private and static, and GetMethod would return null
        /// without them.
        /// </summary>
        private static MethodInfo dummyMethodInfo = typeof(ApiDescriptionGroupCollectionProvider).GetMethod(nameof(dummyMethod), BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Maps the reserved name "default", in any casing, to null so that it drops out of
        /// RelativePath. Every other value, including null, is returned unchanged.
        /// </summary>
        static string nullIfDefault(string value)
        {
            if (string.Equals(value, "default", StringComparison.OrdinalIgnoreCase)) { return null; }
            return value;
        }


        /// <summary>
        /// Verbs are compared after upper-casing and trimming, so only exact upper-case names
        /// match.
        /// </summary>
        private static readonly FrozenSet<string> KnownMethods = FrozenSet.ToFrozenSet(new HashSet<string> { "GET", "POST", "PUT", "DELETE", "PATCH", "OPTIONS", "HEAD", "CONNECT", "TRACE" });
    }
}
