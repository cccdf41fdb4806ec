/*
 * Holds the Firefly host's process-wide static state: product identity and version read from the
 * assembly, configuration and auth, messaging and service singletons, lookup tables of quantum
 * spaces, and the current process id. The path methods build the on-disk layout under
 * Configs.DataPath as qSpaces/<id>/<service>/files/<deploymentId>, with info.bin beside each space
 * folder. Each path method reads Configs.DataPath, so Configs must be set before any of them is
 * called. GetFilePathWithMacros expands placeholders in configured paths by calling the same path
 * methods.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using Microsoft.Diagnostics.NETCore.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Common;

using Welbelio.Services.Glow.Report.v1.API;

using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Firefly
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class Registry
    {
#region Static Constants

        public const string ProductName = "Welbelio Glow Firefly";
        public const int ProductID = 10; //do not change

        /// <summary>
        /// Falls back to "0.0.0" when the assembly has no informational version attribute.
        /// VersionStr is this text cut at "+" by LeftOf, and Version is VersionStr cut again at
        /// "-". System.Version throws on text such as "1.2.3-beta", so both cuts are needed. A
        /// throw here would fail the whole static initialization of Registry.
        /// </summary>
        public static readonly string AssemblyInformationalVersion = ((AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)))?.InformationalVersion ?? "0.0.0";
        public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");
        public static readonly System.Version Version = new System.Version(VersionStr.LeftOf("-"));
        public static readonly string EntityType = IncidentCategory;
        public static readonly EntityTypes EntityTypeSdk = EntityTypes.SDK_Firefly;
        public static string EntitySeed = null;
        /// <summary>
        /// Static field initializers run in textual order, so EntityType is already assigned here.
        /// Moving this line above EntityType would pass null.
        /// </summary>
        public static string EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, null, null, null);

        public static string DataTempDirectory                              = null;


        public static Configs Configs;
        public static EntityAuthKey AuthKey;
        public static string HologramPassword = null;


        public static readonly Type[] FiberProtocol = Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types.ToArrayOrNull();
        public static Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ;

        public static Base.ErrorReporting ErrorReporting;
        public static Base.Logging.EntityLoggingService EntityLoggingService;

        public static Base.Entities.AnomalyDetection_CPU AnomalyDetection_CPU;
        public static Base.Entities.AnomalyDetection_Memory AnomalyDetection_Memory;
        public static Base.Entities.SelfSupervisor SelfSupervisor;

        public static bool IsRunningInReactor = false;
        public static UInt32 MySdkCompatibilityVersion = 0;


        /// <summary>
        /// The same QuantumSpaceInfo can be reached by numeric id or by name. Name lookups ignore
        /// case, as do the filter keys.
        /// </summary>
        public static readonly DictionaryTS<long, QuantumSpaceInfo> QuantumSpaces = new();
        public static readonly DictionaryTS<string, QuantumSpaceInfo> QuantumSpaces2 = new(StringComparer.InvariantCultureIgnoreCase);
        public static readonly Dictionary<string, QuantumSpaceOptions> QuantumSpacesFilters = new (StringComparer.OrdinalIgnoreCase);

        public const string IncidentCategory = "Firefly";
        public static readonly string RootAssemblyDirName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        public static readonly int myPID;
        /// <summary>
        /// Reads the process id once and disposes the Process object straight away.
        /// </summary>
        static Registry()
        {
            using (var currentProc = System.Diagnostics.Process.GetCurrentProcess())
            {
                myPID = currentProc.Id;
            }
        }
#endregion

        

        [EditorBrowsable(EditorBrowsableState.Never)]
        static string fixServiceNameDir(string srvName)
        {
            // Keeps a service name as one folder level: "a/b" becomes "a^b" and "a\b" becomes
            // "a^^b". The two separators therefore stay distinguishable, and null stays null.
            return srvName?.Replace('/', '^')?.Replace(@"\", @"^^");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetQSpacesDirectory()
        {
            return EnvironmentEx.PathCombineSafe(Configs.DataPath, "qSpaces");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetDirectory_QSpace(long qSpaceId)
        {
            return EnvironmentEx.PathCombineSafe(GetQSpacesDirectory(), qSpaceId.ToStringInvariant());
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetDirectory_Service(long qSpaceId, string ServiceName)
        {
            // The service name is lowercased, and null becomes "unknownService". For example,
            // space 7 with service "Api/Web" gives <DataPath>/qSpaces/7/api^web.
            return EnvironmentEx.PathCombineSafe(GetDirectory_QSpace(qSpaceId), fixServiceNameDir(ServiceName?.ToLowerInvariant() ?? "unknownService"));
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetDirectory_DeploymentFiles(long qSpaceId, string ServiceName, long DeploymentId)
        {
            // For example, space 7, service "Api" and deployment 42 give
            // <DataPath>/qSpaces/7/api/files/42.
            return EnvironmentEx.PathCombineSafe(GetDirectory_Service(qSpaceId, ServiceName), "files", DeploymentId.ToStringInvariant());
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetLogFilePath(string logDir, string logfile)
        {
            return EnvironmentEx.PathCombineSafe(logDir, logfile + ".log");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetFile_QSpaceInfo(long qSpaceId)
        {
            return EnvironmentEx.PathCombineSafe(GetDirectory_QSpace(qSpaceId), "info.bin");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetFilePathWithMacros(string path, long qSpaceId, string qSpaceName, string serviceName)
        {
            // A null path yields a null result passed to FixDirectorySeparator. A null qSpaceName
            // or serviceName makes its macro disappear, because Replace treats a null new value as
            // removal. %ServiceDir% is lowercased while %Service% keeps the caller's case. For
            // example, "%ServiceDir%/logs" with space 7 and "Api" gives
            // <DataPath>/qSpaces/7/api/logs.
            return EnvironmentEx.FixDirectorySeparator(path
                ?.Replace("%DataPath%", Configs.DataPath, StringComparison.Ordinal)
                ?.Replace("%QuantumSpaceDir%", GetDirectory_QSpace(qSpaceId), StringComparison.Ordinal)
                ?.Replace("%ServiceDir%", GetDirectory_Service(qSpaceId, serviceName), StringComparison.Ordinal)
                ?.Replace("%QuantumSpaceId%", qSpaceId.ToString(), StringComparison.Ordinal)
                ?.Replace("%QuantumSpace%", qSpaceName, StringComparison.Ordinal)
                ?.Replace("%Service%", serviceName, StringComparison.Ordinal));
        }
    }
}
