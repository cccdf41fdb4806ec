using System.Text.RegularExpressions;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Deploy
{
    /// <summary>
    /// The state the deploy page keeps between its steps: the route values, the chosen project
    /// and build settings, and the deployed and new holograms.
    /// </summary>
    public partial class DeployPage
    {
        /// <summary>What a deployment from this page does, taken from the last route segment.</summary>
        public enum NewDeploymentModes
        {
            Full,
            Configs,
            Archive,
            Push,
        }

        /// <summary>
        /// The deploy settings saved on this machine for one connection and quantum space, keyed
        /// by UniqueKey ("&lt;ConnectionID&gt;-&gt;&lt;qSpace&gt;").
        /// </summary>
        public sealed class DeploymentLocalInfoDescriptor
        {
            public int Id { get; set; }
            public string UniqueKey { get; set; }
            public string qSpace { get; set; }
            public string FilePath { get; set; }
            public string Build { get; set; }
            public bool Allowed_build_AnyCPU { get; set; }
            public bool Allowed_build_Windows { get; set; }
            public bool Allowed_build_Linux { get; set; }
            public bool Allowed_build_Browser { get; set; }
            public bool Trim_AppSettings { get; set; }
        }

        /// <summary>Links to the routes on this page; they must stay in step with its Route attributes.</summary>
        public static string BuildURI_Full(long QuantumSpace) => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Deploy", "Full" });
        public static string BuildURI_Configs(long QuantumSpace) => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Deploy", "Configs" });

        [Parameter] public long QuantumSpace { get; set; }
        [Parameter] public long? ArchiveId { get; set; }

        [Inject] IDeploymentService DeploymentService { get; set; }

        NewDeploymentModes Mode;
        string Title;
        string qspaceEnvironmentName;
        Hologram DeployedHologram;
        Hologram FinalHologram;
        ulong DeploymentVersion;

        DeploymentLocalInfoDescriptor info;
        string txt_FilePath;
        string txt_Build;
        bool allowed_build_AnyCPU;
        bool allowed_build_Windows;
        bool allowed_build_Linux;
        bool allowed_build_Browser;
        bool trim_appsettings;

        /// <summary>The project's own %NAME% macros and the values the user gave them.</summary>
        Dictionary<string, string> Macros = new();

        /// <summary>True once the page shows its configuration step.</summary>
        bool ShowSetupConfig;

        /// <summary>Macros the hologram compiler fills in itself (see its applyMacros).</summary>
        static readonly HashSet<string> builtinMacros = new(StringComparer.OrdinalIgnoreCase) { "BUILD", "OUTPUTDIR" };

        /// <summary>
        /// Collects the %NAME% macros the project file at <paramref name="projectFilePath"/> uses,
        /// keeping the values already entered for names seen before. No project (or one that is
        /// not a local .pgproject file, e.g. a hologram) leaves no macros.
        /// </summary>
        async Task UpdateMacrosForProject(string projectFilePath)
        {
            var found = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrWhiteSpace(projectFilePath) && File.Exists(projectFilePath) && Path.GetExtension(projectFilePath).Equals(".pgproject", StringComparison.OrdinalIgnoreCase))
            {
                var text = await File.ReadAllTextAsync(projectFilePath);
                foreach (Match m in Regex.Matches(text, @"%([A-Za-z_][A-Za-z0-9_]*)%"))
                {
                    var name = m.Groups[1].Value;
                    if (builtinMacros.Contains(name) || found.ContainsKey(name))
                        continue;
                    found[name] = Macros.TryGetValue(name, out var v) ? v : string.Empty;
                }
            }
            Macros = found;
        }

        /// <summary>Moves the page to its configuration step.</summary>
        Task btn_SetupTab_SetupConfig_Click()
        {
            ShowSetupConfig = true;
            return InvokeAsync(StateHasChanged);
        }
    }
}
