/*
 * Adapts a reporting callback to IIncidentReportService. ReportIncident passes its arguments
 * straight through, and fills in a missing category from the compiler-supplied caller file path
 * and member name.
 */
using System.Runtime.CompilerServices;

using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet {

    [HideApiDocumentation]
    internal sealed class IncidentReportService : IIncidentReportService {
        /// <summary>
        /// May be null; ReportIncident then completes with false and reports nothing.
        /// </summary>
        private readonly Func<IncidentTypes, string, string, object?, string?, string?, string?, string?, PhotonId, bool, bool, System.Threading.Tasks.Task<bool>> cb_ReportIncident;

        public IncidentReportService(Func<IncidentTypes, string, string, object?, string?, string?, string?, string?, PhotonId, bool, bool, System.Threading.Tasks.Task<bool>> cb) {
            this.cb_ReportIncident = cb;
        }

        public System.Threading.Tasks.Task<bool> ReportIncident(
            IncidentTypes type
            , string title
            , string description
            , object? data
            , string? category = null
            , string? TargetUser = null
            , string? TargetModule = null
            , string? TargetAction = null
            , PhotonId TargetPhotonId = default(PhotonId)
            , bool IsEntitySpecific = false
            , bool IsDeploymentIdSpecific = false
            , [CallerFilePath] string? callerFilePath = null
            , [CallerMemberName] string? callerMemberName = null) {
            // The path is shortened to its last four segments, with ".../" in front when more were
            // dropped. For example, "/src/a/b/c/d/e.cs" splits into six parts and becomes
            // ".../b/c/d/e.cs", so for caller Run the category reads ".../b/c/d/e.cs:Run". Results
            // are cached per path string.
            if (category == null && callerFilePath != null) {
                try {
                    if (!cache_fileprefix.TryGetValue(callerFilePath, out string? fileprefix)) {
                        string[] fileparts = callerFilePath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        if (fileparts.Length > 0) {
                            fileprefix = string.Join("/", fileparts.TakeLast(4));
                            if (fileparts.Length > 4)
                                fileprefix = ".../" + fileprefix;
                        }
                        // ConditionalWeakTable compares keys by reference and does not keep them
                        // alive, so a cached entry is found only while the same path string
                        // instance is passed again.
                        cache_fileprefix.AddOrUpdate(callerFilePath, fileprefix);
                    }
                    category = fileprefix + ":" + callerMemberName;
                }
                catch { }
            }
            // The later fallbacks apply only when the first step was skipped or threw. With a null
            // path this step yields ":" followed by the member name, since Path.GetFileName
            // returns null for null.
            if (category == null) {
                try {
                    category = Path.GetFileName(callerFilePath) + ":" + callerMemberName;
                }
                catch { }
            }
            if (category == null) {
                try {
                    category = "[unknown_file]:" + callerMemberName;
                }
                catch { }
            }

            return this.cb_ReportIncident?.Invoke(type, title, description, data, category, TargetUser, TargetModule, TargetAction, TargetPhotonId, IsEntitySpecific, IsDeploymentIdSpecific) ?? Task.FromResult(false);
        }
        static readonly ConditionalWeakTable<string, string> cache_fileprefix = new ConditionalWeakTable<string, string>();
    }
}
