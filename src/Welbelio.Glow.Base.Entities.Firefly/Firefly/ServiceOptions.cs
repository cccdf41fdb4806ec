/*
 * Per-service settings: an enabled flag that defaults to true, optional container, Docker and
 * Kubernetes options, and a YAML file path.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// Hidden from editor completion lists, but still usable from code.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class ServiceOptions
{
    public bool IsEnabled { get; set; } = true;
    public ContainerOptions? Container { get; set; }
    public DockerOptions? Docker { get; set; }
    public KubernetesOptions? Kubernetes { get; set; }
    public string? ServiceYamlFile { get; set; }
}
