using System.ComponentModel;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// The Quantum space options (container representation)
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class ContainerOptions
{
    /// <summary>
    /// Resource values options
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ResourceOptions
    {

        /// <summary>
        /// The CPU limits
        /// </summary>
        public ConfigMinMax<float?> CPU { get; set; } = null!;
        /// <summary>
        /// The Memory limits
        /// </summary>
        public ConfigMinMax<string> Memory { get; set; } = null!;

        /// <summary>
        /// The Storage limits
        /// </summary>
        public ConfigMinMax<string> Storage { get; set; } = null!;

    }

    /// <summary>
    /// The container image name
    /// </summary>
    public string Image { get; set; } = null!;

    /// <summary>
    /// Resource limits
    /// </summary>
    public ResourceOptions Limits { get; set; } = new ResourceOptions();

    /// <summary>
    /// Resource requests
    /// </summary>
    public ResourceOptions Requests { get; set; } = new ResourceOptions();

}
