namespace Welbelio.Glow.Project.Editor.Desktop.Pages;

/// <summary>
/// What the editor reads from a chosen C# project: the assembly name, target framework, SDK kind
/// and static web asset base path used to lay out its builds.
/// </summary>
public sealed class ModelManifest
{
	public string? AssemblyName { get; set; }
	public string? TargetFramework { get; set; }
	public SdkTypes SdkType { get; set; }
	public string? StaticWebAssetBasePath { get; set; }
}

/// <summary>The project SDK a C# project names (Microsoft.NET.Sdk, .Web, .Razor, .BlazorWebAssembly).</summary>
public enum SdkTypes
{
	Sdk = 0,
	Web = 1,
	Razor = 2,
	BlazorWebAssembly = 3,
}

/// <summary>
/// Editor tab areas (ETA) shown on the page, by name. The visual rewrite-rule editor is not part
/// of this editor, so no area is marked visible and the page asks before a raw rule is added.
/// </summary>
internal static class ETA
{
	private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> visible = new();

	public static bool IsETAVisible(string name) => visible.TryGetValue(name, out var v) && v;
}
