// The process-wide state of the service host: what Main reads from its arguments and hologram,
// the loaded service and its services, the fibers' consumers, caches, metrics and shutdown flags.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SmallTypes;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    // From the arguments
    internal static string? QuantumSpace;
    internal static long QuantumSpaceId;
    internal static string? ServiceName;
    internal static string? ServiceNameLower;
    internal static long DeploymentId;
    internal static ulong DeploymentVersion;
    internal static bool arg_only_filesync;
    internal static bool arg_UseDockerBridge;

    // From the hologram
    internal static SDK.Hologram? Hologram;
    internal static SDK.HologramDescriptors.Firefly.Schema? Schema => Hologram?.FireflySchema;
    internal static SDK.HologramDescriptors.Firefly.ServiceDescriptor? ServiceDescriptor;
    internal static string? ServiceAssemblyDirectory;
    internal static string? ServiceAssemblyFilePath;
    internal static string? ServiceDatabaseDir;

    // Process
    internal static Process? ParentProcess;
    internal static readonly Process myProcess = Process.GetCurrentProcess();
    internal static StdOutCaptureTextWriter? StdOutCaptureTextWriter;
    internal static SrvHostExitCodes ProcessExitCode = SrvHostExitCodes.None;
    internal static IHost? appHost;

    /// <summary>
    /// Debug sessions (the FireflySrv debugger) run the fibers over a tunnel connection.
    /// </summary>
    internal static bool IsDebugging;
    internal static Welbelio.SPChannel.Connection? DebugTunnelConnection;

    /// <summary>
    /// Set when the service is hosted through ASP.NET Core (AspHost) instead of the host's own
    /// action dispatch.
    /// </summary>
    internal static bool IsAspHosting;

    // Shutdown
    internal static volatile bool IsShuttingDown;
    private static readonly object shutdownLocker = new();
    private static Task<bool> _shutDownTask = Task.FromResult(true);
    internal static int PendingRequests;

    // The loaded service
    internal static readonly ServiceInfo serviceInfo = new();
    internal static readonly ApplicationLifetime serviceLifetime = new();
    internal static IServiceProvider DepInj_ServiceProvider = null!;
    internal static ServicesImpl.AppCacheService AppCacheService = null!;
    internal static ServicesImpl.AppFeatureFlagsService AppFeatureFlagService = null!;
    internal static IRazorRenderer? RazorEngine;

    // Loggers
    internal const string ResponseLoggerCategory = "Welbelio.Glow.Firefly.ResponseLogger";
    internal static ILogger sysLogger = new FireflyLogger("Welbelio.Glow.Firefly.SrvHost", false);
    internal static ILogger responseLogger = new FireflyLogger(ResponseLoggerCategory, false);
    internal static ILogger modelValidationLogger = new FireflyLogger("Welbelio.Glow.Firefly.ModelValidation", false);
    internal static bool reportIncidentForExceptions = true;
    internal static readonly ActivitySource TraceActivitySource = new("Welbelio.Glow.Firefly.SrvHost");

    // Lookups
    internal static readonly DictionaryTS<string, string> InteropLookup = new(StringComparer.OrdinalIgnoreCase);
    internal static readonly DictionaryTS<Type, OperationTypeInfo> OperationInfo = new();
    internal static readonly DictionaryTS<string, OperationRuntimeInfo> Operations = new();
    private static readonly ConcurrentDictionary<MethodInfo, ActionInfoMetadata> ActionInfoMetadataCache = new();
    internal static readonly IReadOnlyList<IMiddlewareMetadata> EmptyMetadataList = Array.Empty<IMiddlewareMetadata>();
    internal static readonly IReadOnlyList<ValidationAttribute> EmptyValidationAttributeList = Array.Empty<ValidationAttribute>();
    internal static TimeoutCache<string, FiberMsg> RpcCache = new();
    internal static TimeoutCache<string, List<FiberMsg>> BroadcastRpcCache = new();
    internal static Welbelio.Tools.FolderBasedObjectStorage dbOperations = null!;

    // Fiber consumers
    internal static IQueueConsumer? PersonalConsumer;
    internal static readonly List<IQueueConsumer> s_ExternalConsumers = new();
    internal static IAsyncDisposable? GlobalSingletonLockHandler;
    internal static CancellationTokenSource? GlobalSingletonLockCancellationTokenSource;

    // Timers
    internal static PeriodicWorker? operationTimeoutMonitor;
    internal static Timer pingTimer = null!;
    private static bool __pingTimerHandlerRunning;
    private static bool __pingTimerTick;
    private static Task<Microsoft.Extensions.Diagnostics.HealthChecks.HealthReport>? _ping_OngoingHealthReportTask;
    private static TimespanEx _ping_OngoingHealthReportTaskStartTimestamp;
    private static List<Welbelio.Glow.API.Internal.AppHealthCheckReportEntry>? _cached_appHealthCheckReports;
    private static TimespanEx _cpuMeasureLastTimestamp = TimespanEx.GetTimeStamp();
    private static double _cpuLastCpuTotalTimeMs;

    // Metrics accumulated between pings
    internal static uint Metrics_RequestCounter;
    internal static readonly MetricsPercentileCalculator<uint> Metrics_RequestDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 1024 };
    internal static readonly MetricsPercentileCalculator<uint> Metrics_DBQueryDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 1024 };
    internal static uint Metrics_ResponseStatusCodes_000;
    internal static uint Metrics_ResponseStatusCodes_2xx;
    internal static uint Metrics_ResponseStatusCodes_4xx;
    internal static uint Metrics_ResponseStatusCodes_5xx;
    private static byte accMetrics_CPU_Usage;
    private static uint accMetrics_Memory_Used_MB;
    private static uint accMetrics_NetworkRx;
    private static uint accMetrics_NetworkTx;
    private static uint accMetrics_RequestCount;
    private static uint accMetrics_ResponseStatusCodes_000;
    private static uint accMetrics_ResponseStatusCodes_2xx;
    private static uint accMetrics_ResponseStatusCodes_4xx;
    private static uint accMetrics_ResponseStatusCodes_5xx;

    /// <summary>
    /// Writes a line to the console (and so to the service log, through the console capture).
    /// </summary>
    internal static Action<string> ConsoleWriteLine = Console.WriteLine;

    /// <summary>
    /// Development quantum spaces get the stricter service provider checks.
    /// </summary>
    internal static bool isDevelopmentQSpace(SDK.Hologram? holo) => holo?.QuantumSpaceType == QuantumSpaceTypes.Development;
}
