using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// The Quantum space options (docker representation)
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class DockerOptions
{
    /// <summary>
    /// The Docker Image name
    /// </summary>
    public string Image { get; set; } = null!;

    /// <summary>
    /// Additional docker run arguments
    /// </summary>
    public string Arguments { get; set; } = null!;

    /// <summary>
    /// Network names
    /// </summary>
    public string Network { get; set; } = null!;

    /// <summary>
    /// Ports to expose
    /// </summary>
    public string Ports { get; set; } = null!;

}
