using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// The Quantum space options
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class QuantumSpaceOptions
{
    /// <summary>
    /// True if the QS is enabled
    /// </summary>
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// Service groups to enable
    /// </summary>
    public HashSet<string> ServiceGroups { get; set; } = null!;

    /// <summary>
    /// Options to set in the container
    /// </summary>
    public ContainerOptions Container { get; set; } = null!;

    /// <summary>
    /// Options to set in the container
    /// </summary>
    public DockerOptions Docker { get; set; } = null!;

    /// <summary>
    /// Options to set in the container
    /// </summary>
    public KubernetesOptions Kubernetes { get; set; } = null!;

    /// <summary>
    /// The yaml file used to deploy this Quantum space (or service)
    /// </summary>
    public string ServiceYamlFile { get; set; } = null!;

    /// <summary>
    /// The Services in this Quantum space
    /// </summary>
    public Dictionary<string, ServiceOptions> Services { get; } = new Dictionary<string, ServiceOptions>(StringComparer.OrdinalIgnoreCase);

}
