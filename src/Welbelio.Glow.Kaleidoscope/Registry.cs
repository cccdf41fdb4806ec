/*
 * Holds process-wide constants and shared state: identity values, version strings, protocol type
 * lists, per-space directory paths and references to shared services and databases. Fields without
 * an initializer are assigned at runtime and stay null until then. The readonly and initialized
 * statics are set in textual order when the class is first used.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Kaleidoscope.Messages;

using IServer = Welbelio.SPChannel.IServer;
using EntityTypes = Welbelio.Glow.SDK.EntityTypes;

namespace Welbelio.Glow.Kaleidoscope;

static class Registry
{
    public const string ProductName = "Welbelio Glow Kaleidoscope";
    public const int ProductID = 30;

    public static KaleidoscopeUID KaleidoscopeId;

    public const string IncidentCategory = "Kaleidoscope";

    public static Configs Configs;

    public static Welbelio.Database<dbMasterSchemaContext> DB_Master;

    public static Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ;

    public static Welbelio.Glow.Base.ErrorReporting ErrorReporting;

    public static Welbelio.Glow.Base.Logging.EntityLoggingService EntityLoggingService;
    public static Welbelio.Glow.Base.Entities.AnomalyDetection_CPU AnomalyDetection_CPU;
    public static Welbelio.Glow.Base.Entities.AnomalyDetection_Memory AnomalyDetection_Memory;
    public static Welbelio.Glow.Base.Entities.SelfSupervisor SelfSupervisor;

    public static Welbelio.Glow.Base.Discovery.DiscoveryService DiscoveryService;

    /// <summary>
    /// Configs must be assigned first, since DataPath is read on each call.
    /// </summary>
    public static string GetQSpacesDirectory() => EnvironmentEx.PathCombineSafe(Configs.DataPath, "qSpaces");
    /// <summary>
    /// Names are lower-cased, so different casings map to one directory, and a null name falls back
    /// to a placeholder segment. Each overload builds on the previous one, giving space, then
    /// service, then deployment version.
    /// </summary>
    public static string GetDirectory(string qSpace) => EnvironmentEx.PathCombineSafe(GetQSpacesDirectory(), qSpace?.ToLowerInvariant() ?? "unknownSpace");
    public static string GetDirectory(string qSpace, string ServiceName) => EnvironmentEx.PathCombineSafe(GetDirectory(qSpace), ServiceName?.ToLowerInvariant() ?? "unknownService");
    public static string GetDirectory(string qSpace, string ServiceName, ulong DeploymentVersion) => EnvironmentEx.PathCombineSafe(GetDirectory(qSpace, ServiceName), DeploymentVersion.ToStringInvariant());

    /// <summary>
    /// Falls back to 0.0.0 when the assembly has no informational version attribute. VersionStr and
    /// Version then cut that text with LeftOf at '+' and then at '-' before parsing it into
    /// System.Version.
    /// </summary>
    public static readonly string AssemblyInformationalVersion = ((typeof(Registry).Assembly.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion) ?? "0.0.0";
    public static readonly string VersionStr = Extensions.LeftOf(AssemblyInformationalVersion, "+");
    public static readonly Version Version = new Version(Extensions.LeftOf(VersionStr, "-"));

    public static readonly string EntityType = "Kaleidoscope";
    public static readonly EntityTypes EntityTypeSdk = EntityTypes.Kaleidoscope;
    public static string EntitySeed = null;
    /// <summary>
    /// Computed once during static initialization, while EntitySeed is still null; assigning
    /// EntitySeed later does not recompute it.
    /// </summary>
    public static string EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, Registry.EntitySeed, null);

    public static readonly System.Type[] FiberProtocol = Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types.ToArray();

    public static IServer SPServer;
    public static string SPServerPort;
    public static readonly Welbelio.SPChannel.Protocol SPServerProtocol = new Welbelio.SPChannel.Protocol(
        Protocol.Name,
        Protocol.Version,
        Protocol.Types.Concat(Constants.Protocol).ToList()
    );

    public static bool IsRunningInReactor = false;

    /// <summary>
    /// Built once into a FrozenSet, which is immutable and suited to repeated membership checks.
    /// </summary>
    public static readonly FrozenSet<Type> IgnoredMetricTypes = new HashSet<Type>([
        typeof(Messages.GetRoutingTargets.Request),
        typeof(Messages.GetClients.Request),
        typeof(Messages.GetClientP2PInfo.Request)
    ]).ToFrozenSet();

    public static long SystemSpaceId = 0;
    public static string SystemSpaceNameLower = "glow.system".ToLowerInvariant();
    public static QuantumSpaceInfo SystemSpace = QuantumSpaceInfo.SystemSpace;
    public static DictionaryTS<long, QuantumSpaceInfo> QuantumSpaces = new ();
}
