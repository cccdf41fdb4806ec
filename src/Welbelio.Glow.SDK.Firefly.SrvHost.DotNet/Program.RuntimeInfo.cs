/*
 * Defines the runtime records for a loaded service and a few small helpers. A ServiceInfo holds
 * modules keyed by name, each ModuleInfo holds actions keyed by name, and each ActionInfo carries
 * its invoker, parameter bindings, per-application middleware chains and metrics counters.
 * MiddlewareRuntimeDescriptor holds a middleware's type and options and creates its single
 * instance on first use. OperationRuntimeInfo owns a per-operation service scope and logger scope
 * and releases both once. The remaining members decode interop payloads by serializer flag, map an
 * empty JSON object to null and define a MessagePack record for stored operations.
 */
using Welbelio.Tools.FastInvoke;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SubSystems;
using ServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public static partial class Program
    {
        /// <summary>
        /// The MsgPack flag is tested first, so a flags value with both bits set is decoded as
        /// MessagePack. A null payload returns null only once a known flag has matched. With
        /// neither flag set, the method throws, even for a null payload.
        /// </summary>
        internal static object _deserializePayload(byte[] payload, Type msgType, PhotonInteropResponse.PhotonInteropResponseFlags flags)
        {
            if ((flags & PhotonInteropResponse.PhotonInteropResponseFlags.IsPayloadMsgPack) == PhotonInteropResponse.PhotonInteropResponseFlags.IsPayloadMsgPack) {
                if (payload == null) return null;
                return payload.FromMsgPackUnsafe(msgType); 
            }
            if ((flags & PhotonInteropResponse.PhotonInteropResponseFlags.IsPayloadJson) == PhotonInteropResponse.PhotonInteropResponseFlags.IsPayloadJson) {
                if (payload == null) return null;
                return payload.FromJSONUnsafe(msgType);
            }
            throw new Exception("Unknown interop response serializer");
        }
        /// <summary>
        /// Only the exact string "{}" becomes null; "{ }" or padded text passes through unchanged.
        /// A null input also comes back as null, since it does not equal "{}".
        /// </summary>
        internal static string NullIfEmptyJson(string json)
        {
            return json == "{}" ? null : json;
        }
        /// <summary>
        /// Describes one middleware in a chain: its type, metadata, optional constructor options
        /// and scope, plus the instance that InitSigleton creates lazily.
        /// </summary>
        public class MiddlewareRuntimeDescriptor
        {
            public readonly Type Type;
            public readonly IReadOnlyList<IMiddlewareMetadata> Metadata;
            public readonly bool HasOptions;
            public readonly object Options;
            public readonly MiddlewareScope Scope;
            /// <summary>
            /// Stays null until InitSigleton runs, so callers must initialise the descriptor before
            /// they use this field.
            /// </summary>
            internal IMiddleware Instance;

            public MiddlewareRuntimeDescriptor(Type type, IReadOnlyList<IMiddlewareMetadata> metadata, bool hasOptions, object options, MiddlewareScope scope)
            {
                Type = type;
                Metadata = metadata;
                HasOptions = hasOptions;
                Options = options;
                Scope = scope;
            }

            /// <summary>
            /// Only the first successful call builds the instance; later calls return early. When
            /// HasOptions is true, Options is passed to ActivatorUtilities as an extra constructor
            /// argument, and the remaining arguments come from the service provider. If the created
            /// type does not implement IMiddleware, the "as" cast yields null, Instance stays null,
            /// and the next call tries again.
            /// </summary>
            internal void InitSigleton(IServiceProvider services)
            {
                if (Instance != null)
                    return;

                Instance = HasOptions ? ActivatorUtilities.CreateInstance(services, Type, Options) as IMiddleware : ActivatorUtilities.CreateInstance(services, Type) as IMiddleware;
            }
        }
        /// <summary>
        /// Binding details for one action parameter, layered on the shared model-binding parameter
        /// data.
        /// </summary>
        internal sealed class ActionParametersInfo : ModelBindingParameterInfo
        {
            public int Index;
            public string InteropIndexLookup;
            public Type InputFormatterType;
            public Type ModelBinderType;
            public Type JsonModelBinderType;
            public bool IsCollection;
        }
        internal class ActionInfo
        {
            public string Name;
            public string NameLower;
            public IReadOnlyList<Attribute> Attributes;
            /// <summary>
            /// Defaults to long.MaxValue, so an action with no configured limit accepts any request
            /// size.
            /// </summary>
            public long RequestSizeLimit = long.MaxValue;
            public List<IActionFilter> ActionFilters;
            public MethodInfo ApiMethod;
            public MethodInfo Method;
            public FastInvokerDelegate MethodInvoker;
            public List<ActionParametersInfo> MethodParameters;
            /// <summary>
            /// Looks up the same parameter objects held in MethodParameters, keyed by a string, for
            /// lookup-by-key during binding.
            /// </summary>
            public FrozenDictionary<string, ActionParametersInfo> MethodParameterLookup;
            public Type OutputModelType;
            public Type OutputFormatterType;
            public PropertyInfo OutputModelFromGenericTaskGetter;
            public Methods HttpMethods;
            public string[][] ParamsMappingRuleTemplates;
            public string[][] ParamsMappingRules;
            public string ContentSecurityPolicy;
            public bool IgnoreModelValidationErrors;
            public bool SkipModelValidation;
            public bool IsOneOf;
            public bool OneOf_DoNotCollapse;
            public bool IsResultOf;
            public bool ResultOf_DoNotCollapse;
            public bool IsIdempotent;
            public TimeSpan? IdempotencySlidingExpiration;
            public TimeSpan? IdempotencyAbsoluteExpiration;
            public InteropSerializers InteropInputSerializer;
            public InteropSerializers InteropOutputSerializer;
            public ILogger ResponseLogger;
            /// <summary>
            /// Maps each application to its middleware chain for normal requests;
            /// InteropMiddlewares holds the separate chains used for interop calls.
            /// </summary>
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> Middlewares;
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> InteropMiddlewares;
            public List<MiddlewareRuntimeDescriptor> RootAppChain;
            public List<MiddlewareRuntimeDescriptor> RootAppInteropChain;
            public List<IAppFeatureFlagResult<bool>> AppFeatureFlagGates;

            // Metrics
            public uint Metrics_RequestCounter;
            public uint Metrics_ResponseStatusCodes_000;
            public uint Metrics_ResponseStatusCodes_2xx;
            public uint Metrics_ResponseStatusCodes_4xx;
            public uint Metrics_ResponseStatusCodes_5xx;
            /// <summary>
            /// Each calculator is created with MaxCount 1024 and is readonly, so the calculator
            /// object stays fixed for the life of the action while its samples change.
            /// </summary>
            public readonly MetricsPercentileCalculator<uint> Metrics_RequestDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 1024 };
            public readonly MetricsPercentileCalculator<uint> Metrics_DBQueryDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 1024 };

            /// <summary>
            /// Depends only on the request counter. Status-code counters or duration samples
            /// recorded without an increment to Metrics_RequestCounter do not make this true.
            /// </summary>
            public bool HasMetricsData
            {
                get
                {
                    return Metrics_RequestCounter != 0;
                }
            }
        }
        /// <summary>
        /// Groups one module's actions, optional catcher action, validation and CSP settings, and
        /// middleware chains.
        /// </summary>
        internal class ModuleInfo : IAsyncDisposable
        {
            public string Name;
            public string NameLower;
            public IReadOnlyList<Attribute> Attributes;
            public Type Type;
            public List<Type> ApiTypes;
            public ActionInfo Catcher;
            public string ContentSecurityPolicy;
            public bool IgnoreModelValidationErrors;
            public bool SkipModelValidation;
            public List<IAppFeatureFlagResult<bool>> AppFeatureFlagGates;

            public Type ILoggerType;
            public ILogger ResponseLogger;

            public bool HasCatcher
            {
                get
                {
                    return Catcher != null;
                }
            }

            /// <summary>
            /// Finishes at once without releasing anything; the module holds no resources that this
            /// method frees.
            /// </summary>
            public async ValueTask DisposeAsync() { }

            /// <summary>
            /// All three action tables use OrdinalIgnoreCase keys, so "GetUser" and "getuser"
            /// resolve to the same entry, and names that differ only by case collide.
            /// </summary>
            public FillAndFreezeDictionary<string, ActionInfo> Endpoints = new FillAndFreezeDictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            public FillAndFreezeDictionary<string, ActionInfo> Actions_Exposed = new FillAndFreezeDictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            public FillAndFreezeDictionary<string, ActionInfo> Actions_Interop = new FillAndFreezeDictionary<string, ActionInfo>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Starts as an empty frozen dictionary rather than null, so lookups on a module with
            /// no configured middleware need no null check.
            /// </summary>
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> Middlewares = FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>.Empty;
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> InteropMiddlewares = FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>.Empty;

        }
        /// <summary>
        /// Root record for one hosted service: its schema, assembly and entry type, configuration,
        /// modules, middleware chains, workers and data-protection providers.
        /// </summary>
        internal sealed class ServiceInfo
        {
            public ServiceDescriptor ServiceSchemaDescriptor;
            public Assembly Assembly;
            public Type ServiceMainType;
            public FireflyService ServiceMain;

            /// <summary>
            /// Captured when the ServiceInfo is constructed, so any uptime derived from it counts
            /// from object creation.
            /// </summary>
            public readonly TimespanEx StartTime = TimespanEx.GetTimeStamp();
            public List<MiddlewareRuntimeDescriptor> RootAppChain;
            public List<MiddlewareRuntimeDescriptor> RootAppInteropChain;
            public string ContentSecurityPolicy;
            public IConfigurationRoot Configurations;

            public bool IsProduction;

            /// <summary>
            /// Module names are matched case-insensitively, like the action tables inside each
            /// module.
            /// </summary>
            internal FillAndFreezeDictionary<string, ModuleInfo> Modules = new FillAndFreezeDictionary<string, ModuleInfo>(StringComparer.OrdinalIgnoreCase); 
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> GlobalMiddleware = FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>.Empty;
            public FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>> GlobalInteropMiddleware = FrozenDictionary<IGlowApplication, List<MiddlewareRuntimeDescriptor>>.Empty;

            public readonly List<FireflyBackgroundWorker> WorkerServices = new List<FireflyBackgroundWorker>();
            public readonly List<IHostedService> HostedServices = new List<IHostedService>();
            /// <summary>
            /// Uses the default string comparer, so configuration keys here are case-sensitive,
            /// unlike Modules.
            /// </summary>
            public readonly Dictionary<string, IConfigurationSection> ConfigurationLookup = new Dictionary<string, IConfigurationSection>();
        
            public SelfSupervisor SelfSupervisor;
            public HealthCheckService HealthCheckService;
            public DataProtectionProvider QuantumSpaceDataProtectionProvider, ServiceDataProtectionProvider;
        

            public readonly List<Assembly> Assemblies = new List<Assembly>();
        }
        internal sealed class OperationTypeInfo
        {
            public Type Type;
        }
        /// <summary>
        /// Holds the live instance of one operation together with the DI scope and logger scope
        /// created for it.
        /// </summary>
        internal sealed class OperationRuntimeInfo : IAsyncDisposable
        {
            public OperationId Id;
            public Type Type;
            public StickyOperation Instance;
            public IServiceScope Scope;
            public IDisposable LoggerScope;

            /// <summary>
            /// Set on the first DisposeAsync call; any later call returns immediately.
            /// </summary>
            private bool IsDisposed;
            public async ValueTask DisposeAsync()
            {
                if (IsDisposed)
                    return;
                IsDisposed = true;

                // Exchange clears the field as it reads it, so the logger scope is disposed at
                // most once. Any exception it throws is swallowed, so the service scope below is
                // still released.
                try { Interlocked.Exchange(ref LoggerScope, null)?.Dispose(); } catch { }
                // Asynchronous disposal is preferred when the scope supports it, so async-only
                // services in the scope are torn down properly. Otherwise Dispose runs. Errors are
                // swallowed in both branches.
                var scope = Interlocked.Exchange(ref Scope, null);
                if (scope is IAsyncDisposable d) try { await d.DisposeAsync(); } catch { }
                else try { scope?.Dispose(); } catch { }
            }
        }
    
        /// <summary>
        /// Uses string keys, so MessagePack writes each record as a map of named fields. Renaming a
        /// Key value changes the stored format, and existing data under the old name no longer
        /// fills that property.
        /// </summary>
        [MessagePackObject]
        public sealed class dbModel_OperationInfo
        {
            [Key("Id")]
            public int Id {get;set;}

            [Key("OperationId")]
            public string OperationId {get;set;}

            [Key("OperationType")]
            public string OperationType {get;set;}

            [Key("BasePayload")]
            public byte[] BasePayload {get;set;}
            
            [Key("UserPayload")]
            public byte[] UserPayload {get;set;}
        }
        /// <summary>
        /// Pairs an action's interop attribute with the input and output serializers chosen for it
        /// while the action is being built.
        /// </summary>
        private sealed class ActionInfoMetadata 
        {
            public InteropAttribute ApiAttribute;
            public InteropSerializers InputSerializer;
            public InteropSerializers OutputSerializer;
        }
    }
}
