using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.API.Internal.Project;

/// <summary>
/// One service of a project: where its assembly is built, how to build it and how Firefly hosts
/// it. The option and policy types are the hologram's own, so the compiler hands them on as they
/// are.
/// </summary>
public sealed class ServiceDescriptor
{
	public bool IsEnabled { get; set; }

	/// <summary>
	/// Name to deploy the service under instead of the one its assembly declares.
	/// </summary>
	public string? ServiceNameOverride { get; set; }

	public bool IsPrivateService { get; set; }
	public bool IsSingletonService { get; set; }

	/// <summary>
	/// The service's C# project file (relative to the .pgproject); fills $ProjectFilePath$ in the
	/// build commands.
	/// </summary>
	public string? CSProjectFile { get; set; }

	public bool IgnoreDeploymentVersion { get; set; }

	public ServiceHosts ServiceHost { get; set; }
	public ContainerizationMethods Containerization { get; set; }
	public ContainerOptionsDescriptor? ContainerOptions { get; set; }
	public DockerOptionsDescriptor? DockerOptions { get; set; }
	public KubernetesOptionsDescriptor? KubernetesOptions { get; set; }
	public ImageDescriptor? ImageOptions { get; set; }

	public ServiceFailurePolicy? FailurePolicy { get; set; }
	public ServiceShutdownPolicy? ShutdownPolicy { get; set; }
	public ServiceUpgradePolicy? UpgradePolicy { get; set; }

	public List<ServiceBuildDescriptor>? Builds { get; set; }
	public List<EnvironmentVariableDescriptor>? EnvironmentVariables { get; set; }

	/// <summary>
	/// The name the service will most likely get, without reading its assembly: the override, else
	/// the C# project's file name, else the file name of the first build's assembly; null when none
	/// is set. For example "src/Orders.Api.csproj" gives "Orders.Api".
	/// </summary>
	public string? EstimateServiceName()
	{
		var name = ServiceNameOverride?.TrimOrNull();
		if (name != null)
			return name;
		if (!string.IsNullOrWhiteSpace(CSProjectFile))
			return Path.GetFileNameWithoutExtension(EnvironmentEx.FixDirectorySeparator(CSProjectFile));
		var assembly = Builds?.FirstOrDefault(b => !string.IsNullOrWhiteSpace(b?.AssemblyFilePath))?.AssemblyFilePath;
		return assembly == null ? null : Path.GetFileNameWithoutExtension(EnvironmentEx.FixDirectorySeparator(assembly));
	}

	public sealed class ContainerOptionsDescriptor : Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor
	{
	}

	public sealed class DockerOptionsDescriptor : Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor
	{
	}

	public sealed class KubernetesOptionsDescriptor : Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor
	{
	}

	/// <summary>
	/// Container image to build (from Dockerfile) and push, under the given tags.
	/// </summary>
	public sealed class ImageDescriptor
	{
		public bool Build { get; set; }
		public bool Push { get; set; }
		public string? Dockerfile { get; set; }
		public List<string>? Tags { get; set; }
	}
}

/// <summary>
/// One build of a service: the commands that produce it (run in the folder of the service's C#
/// project, or of the .pgproject) and the assembly they leave. %BUILD% and the project's macros are
/// filled in both.
/// </summary>
public sealed class ServiceBuildDescriptor
{
	public ServiceBuilds Build { get; set; }
	public List<string>? BuildCommands { get; set; }
	public string? AssemblyFilePath { get; set; }
}

/// <summary>
/// An environment variable set for the service's process.
/// </summary>
public sealed class EnvironmentVariableDescriptor
{
	public string? Key { get; set; }
	public string? Value { get; set; }
}
