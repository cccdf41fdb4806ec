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
    }
}
