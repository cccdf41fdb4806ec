using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// The Quantum space options (kubernetes representation)
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class KubernetesOptions
{
    /// <summary>
    /// The Container image name
    /// </summary>
    public string Image { get; set; } = null!;

    /// <summary>
    /// Ports to expose
    /// </summary>
    public string Ports { get; set; } = null!;

    /// <summary>
    /// The service account name
    /// </summary>
    public string ServiceAccountName { get; set; } = null!;

    /// <summary>
    /// Custom config maps to attach to the service
    /// </summary>
    public List<string> ConfigMaps { get; set; } = null!;

}
