using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.API.Internal.Project;

/// <summary>
/// A Glow project, stored as JSON in a ".pgproject" file (written by the project editor, read by
/// the Hologram compiler, the Deployer and Blaze): the services that are compiled together into
/// one hologram, the other projects it pulls in and the routing settings of its Prism schema.
/// Relative paths in it are relative to the folder of the .pgproject file.
/// </summary>
public sealed class Project
{
	/// <summary>
	/// Name of the service Prism routes to when a request names no known service.
	/// </summary>
	public string? DefaultService { get; set; }

	public List<ServiceDescriptor>? Services { get; set; }

	/// <summary>
	/// Other .pgproject files whose services are compiled into the same hologram.
	/// </summary>
	public List<ProjectReferenceDescriptor>? ProjectReferences { get; set; }

	public List<UrlRewriteRule>? UrlRewriteRules { get; set; }

	/// <summary>
	/// Reverse-proxy (YARP) configuration handed to Prism.
	/// </summary>
	public ReverseProxyDescriptor? ReverseProxy { get; set; }

	/// <summary>
	/// The reverse-proxy configuration as the JSON text the Prism schema carries; null when none is
	/// set. Not stored in the file on its own.
	/// </summary>
	[JsonIgnore]
	public string? ReverseProxyJson => ReverseProxy?.ToJSON(true, false, true);

	/// <summary>
	/// Rewrites request paths matching From to To before routing.
	/// </summary>
	public sealed class UrlRewriteRule
	{
		public string? From { get; set; }
		public string? To { get; set; }
	}
}

/// <summary>
/// A reference from one project to another .pgproject file.
/// </summary>
public sealed class ProjectReferenceDescriptor
{
	public bool IsEnabled { get; set; } = true;

	/// <summary>
	/// Path of the referenced .pgproject file, relative to the referencing project's file.
	/// </summary>
	public string? GlowProjectPath { get; set; }

	public string? Description { get; set; }
}

/// <summary>
/// Reverse-proxy configuration in the shape YARP reads: routes and clusters keyed by their ids.
/// Each entry is kept as the JSON it was given, so any YARP setting passes through unchanged.
/// </summary>
public sealed class ReverseProxyDescriptor
{
	public Dictionary<string, JsonElement>? Routes { get; set; }
	public Dictionary<string, JsonElement>? Clusters { get; set; }
}
