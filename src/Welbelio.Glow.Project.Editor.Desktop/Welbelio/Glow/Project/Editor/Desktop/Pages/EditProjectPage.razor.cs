/*
 * Drives the project edit page. It holds the project being edited and handles the buttons for URL
 * rewrite rules, services, their builds and build commands, and it writes the project file. The
 * picker handlers and the save handler wrap their work in StartOperation and EndOperation, with
 * EndOperation in a finally block so the busy state ends even on an early return or an error.
 * Paths the user picks are stored relative to the static Filepath, which also sets the pickers'
 * start folder. NeedsSave compares the last saved JSON with a fresh serialization of the built
 * project, and btn_Save_Click updates that saved JSON after a successful write.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using System.Text.Json.Nodes;

namespace Welbelio.Glow.Project.Editor.Desktop.Pages;

public partial class EditProjectPage : PageBase
{
	[Inject]
	private ILogger<EditProjectPage> logger { get; set; }

	/// <summary>
	/// Read from the query string, in the form that BuildURI produces; when true, Title reads "New
	/// Project".
	/// </summary>
	[Parameter]
	[SupplyParameterFromQuery]
	public bool IsNewProject { get; set; }

	/// <summary>
	/// Builds the route to this page, for example "Edit" with IsNewProject set to true or false in
	/// the query.
	/// </summary>
	public static string BuildURI(bool isNew) =>
		BlazorHelpers.BuildUri(new[] { "Edit" }, ("IsNewProject", isNew));

	/// <summary>
	/// Static, so every instance shares one project path. It is the base for each relative path
	/// stored here and the pickers' start folder, and btn_Save_Click writes to it.
	/// </summary>
	public static string? Filepath { get; set; }
	public static EditProjectPage? ActiveInstance { get; set; }

	public Welbelio.Glow.API.Internal.Project.Project project { get; set; }
	/// <summary>
	/// Holds the JSON text last written by btn_Save_Click; NeedsSave compares against it.
	/// </summary>
	private string? savedProject;

	public bool UserAgreedToLoseChanges = false;
	public string Title => !IsNewProject ? "Edit Project" : "New Project";

	public string? DefaultService { get; set; }
	/// <summary>
	/// Checked at save time: when not blank, it must deserialize as a ReverseProxyDescriptor or the
	/// save is refused.
	/// </summary>
	public string? ReverseProxyJson { get; set; }

	/// <summary>
	/// Serializes the built project with the same ToJSON arguments that btn_Save_Click uses, so an
	/// unchanged project gives identical text and reports no save needed. If building or
	/// serializing throws, the answer is false.
	/// </summary>
	public bool NeedsSave()
	{
		try
		{
			var c = this.savedProject;
			var p = this.buildProject()?.ToJSON(false, true, true);

			return c != p;
		}
		catch
		{
			return false;
		}
	}

	#region Different
	private async Task btn_UrlRewriteRules_Add_Click()
	{
		// Unless ETA.IsETAVisible reports "UrlRewriteRules", the user must confirm; answering no
		// leaves the list unchanged.
		if (!ETA.IsETAVisible("UrlRewriteRules") && !await base.ShowMessageYesNo("Warning", "We recommend you use the visual editor to add a rewrite rule. Are you sure you want to continue?"))
			return;

		// New rules start enabled and case-insensitive.
		var m = new Model_UrlRewriteRule();
		m.IgnoreCase = true;
		m.Enabled = true;
		this.UrlRewriteRules.Add(m);
	}

	/// <summary>
	/// Removes the rule only after the user confirms it by name.
	/// </summary>
	private async Task btn_UrlRewriteRules_Delete_Click(Model_UrlRewriteRule ctx)
	{
		if (await ShowMessageYesNo("Delete Rewrite Rule", $"Are you sure you want to delete the rewrite rule '{ctx.RuleName}'?"))
			this.UrlRewriteRules.Remove(ctx);
	}

	#endregion Different

	#region Services
	private async Task btn_Service_SelectCSProject_Click(Model_Service ctx)
	{
		await StartOperation();
		try
		{
			SetOperationIcon(OperationIcons.Loading);

			var path = await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions
			{
				Title = "Select file...",
				Filters = new List<FilePickerFileFilter>
				{
					new() { Extensions = new List<string> { "csproj" }, Name = "C# Projects (*.csproj)" },
					new() { Extensions = new List<string> { "*" }, Name = "All Files" }
				},
				StartLocation = !string.IsNullOrWhiteSpace(Filepath) ? Path.GetDirectoryName(Filepath) : null
			});

			// Only the first picked file is used; a cancelled picker or a blank path ends the
			// operation without a message.
			var f = path?.FirstOrDefault();
			if (string.IsNullOrWhiteSpace(f))
				return;

			if (!File.Exists(f))
			{
				await base.ShowOperationError("File not found", $"File not found at {f}");
				return;
			}
			SetOperationIcon(OperationIcons.Success);

			// The project file is MSBuild XML, read as btn_AddNewService_Click reads it: the first of
			// TargetFrameworks, or TargetFramework, and the file name when AssemblyName is absent.
			var csproj = await File.ReadAllTextAsync(f);
			// Example: "<TargetFrameworks>net8.0;net7.0</TargetFrameworks>" is cut at the next
			// "<", split on semicolons and trimmed, giving "net8.0". Any Sdk attribute other than
			// exactly Microsoft.NET.Sdk.BlazorWebAssembly counts as a plain Sdk project.
			var manifest = new ModelManifest
			{
				AssemblyName = csproj.RightOf("<AssemblyName>", 1)?.LeftOf("</AssemblyName>", 1)?.TrimOrNull() ?? Path.GetFileNameWithoutExtension(f),
				TargetFramework = (csproj.RightOf("<TargetFrameworks>", 1) ?? csproj.RightOf("<TargetFramework>", 1))?.LeftOf("<", 1).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).FirstOrDefault()?.ToLowerInvariant(),
				SdkType = csproj.RightOf("<Project Sdk=\"")?.LeftOf("\">")?.TrimOrNull() == "Microsoft.NET.Sdk.BlazorWebAssembly" ? SdkTypes.BlazorWebAssembly : SdkTypes.Sdk,
				StaticWebAssetBasePath = csproj.RightOf("<StaticWebAssetBasePath>", 1)?.LeftOf("</StaticWebAssetBasePath>", 1)?.TrimOrNull()
			};

			string? assemblyName = manifest!.AssemblyName;
			string? targetFramework = manifest?.TargetFramework;
			bool isBlazorWebAssembly = manifest.SdkType == SdkTypes.BlazorWebAssembly;

			// The project path is stored relative to Filepath before createBuilds appends the
			// generated builds.
			ctx.CSProjectPath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, f);
			createBuilds(ctx, f, assemblyName!, ".dll", targetFramework, isBlazorWebAssembly, manifest.StaticWebAssetBasePath);
		}
		finally
		{
			await EndOperation();
		}
	}

	/// <summary>
	/// Appends builds to ctx without removing existing ones, so picking a project twice can leave
	/// duplicate build kinds, which btn_Save_Click rejects when they have assembly paths. A Blazor
	/// WebAssembly project gets one browser-wasm build; any other project gets a win-x64 build and
	/// a linux-x64 build. %BUILD% and $ProjectFilePath$ stay in the text as placeholders.
	/// </summary>
	private void createBuilds(Model_Service ctx, string csProjectFilePath, string assemblyName, string ext, string? targetFramework, bool isBlazorWebAssembly, string? staticWebAssetBasePath)
	{
		var hasSubfolder = !string.IsNullOrWhiteSpace(staticWebAssetBasePath);
		var hasFramework = !string.IsNullOrWhiteSpace(targetFramework);
		// The flags are taken first; after that a missing framework becomes empty so it can be
		// passed as a path segment.
		targetFramework ??= string.Empty;

		Model_ServiceBuild m;

		if (isBlazorWebAssembly)
		{
			// Example: for App\App.csproj with framework net8.0 and assembly App, the path is
			// App\bin\%BUILD%\publish\net8.0\browser-wasm\App.dll, then made relative to Filepath.
			m = new Model_ServiceBuild
			{
				Parent = ctx,
				Build = ServiceBuilds.Browser_Wasm,
				AssemblyFilePath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, EnvironmentEx.PathCombineSafe(Path.GetDirectoryName(csProjectFilePath), "bin", "%BUILD%", "publish", targetFramework, "browser-wasm", assemblyName + ext))
			};
			// The commands run in this order: clear the output folder, publish into it, copy the
			// assembly files from the plain bin folder, then fix the base href in its index.html.
			// A null interpolation renders as nothing, so without a framework the folder is
			// bin\%BUILD%\publish\browser-wasm and --framework is left out.
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"glow_delete_dir \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}browser-wasm\"" });
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"dotnet publish --configuration %BUILD% {(hasFramework ? "--framework " + targetFramework : null)} --self-contained -p:GlowPublishing=true -o \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}browser-wasm\" \"$ProjectFilePath$\"" });
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"glow_copy \"bin\\%BUILD%\\{(hasFramework ? targetFramework + "\\" : null)}{assemblyName}.*\" \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}browser-wasm\\\"" });
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"glow_fix_basehref \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}browser-wasm\\wwwroot\\index.html\"" });
			ctx.Builds.Add(m);
		}
		else
		{
			m = new Model_ServiceBuild
			{
				Parent = ctx,
				Build = ServiceBuilds.Win_x64,
				AssemblyFilePath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, EnvironmentEx.PathCombineSafe(Path.GetDirectoryName(csProjectFilePath), "bin", "%BUILD%", "publish", targetFramework, "win-x64", assemblyName + ext))
			};
			// Without a framework, the output folder is bin\%BUILD%\publish\win-x64 and the
			// publish command has no --framework option.
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"glow_delete_dir \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}win-x64\"" });
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"dotnet publish --configuration %BUILD% {(hasFramework ? "--framework " + targetFramework : null)} --runtime win-x64 --self-contained -p:GlowPublishing=true -p:RuntimeIdentifiers=win-x64 -o \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}win-x64\" \"$ProjectFilePath$\"" });
			ctx.Builds.Add(m);

			// The Linux build mirrors the Windows one and differs only in runtime identifier and
			// folder name.
			m = new Model_ServiceBuild
			{
				Parent = ctx,
				Build = ServiceBuilds.Linux_x64,
				AssemblyFilePath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, EnvironmentEx.PathCombineSafe(Path.GetDirectoryName(csProjectFilePath), "bin", "%BUILD%", "publish", targetFramework, "linux-x64", assemblyName + ext))
			};
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"glow_delete_dir \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}linux-x64\"" });
			m.BuildCommands.Add(new Model_ServiceBuildCommand { Parent = m, Value = $"dotnet publish --configuration %BUILD% {(hasFramework ? "--framework " + targetFramework : null)} --runtime linux-x64 --self-contained -p:GlowPublishing=true -p:RuntimeIdentifiers=linux-x64 -o \"bin\\%BUILD%\\publish\\{(hasFramework ? targetFramework + "\\" : null)}linux-x64\" \"$ProjectFilePath$\"" });
			ctx.Builds.Add(m);
		}
	}

	#endregion Services

	#region Build Commands
	/// <summary>
	/// Swaps the command with the one above it. For the first command idx - 1 is -1, so the indexer
	/// throws and the inner catch leaves the list unchanged; a command that isn't found also throws
	/// before any write.
	/// </summary>
	private async Task btn_Service_MoveBuildCommandUp_Click(Model_ServiceBuildCommand ctx)
	{
		try
		{
			var idx = ctx.Parent.BuildCommands.FindIndex(i => i == ctx);
			try
			{
				var next = ctx.Parent.BuildCommands[idx - 1];
				var current = ctx.Parent.BuildCommands[idx];
				// After the swap, next holds the moved command and current holds its former
				// neighbour, so the two writes below exchange their slots.
				MathTools.Swap(ref next, ref current);

				ctx.Parent.BuildCommands[idx - 1] = next;
				ctx.Parent.BuildCommands[idx] = current;
			}
			catch
			{
				/* Do Nothing, the routine failed because the given argument is correctly placed */
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception caught!", false);
		}
	}

	/// <summary>
	/// Mirrors the move-up handler. For the last command idx + 1 is out of range and nothing moves;
	/// if the command isn't found, reading index -1 throws before any write.
	/// </summary>
	private async Task btn_Service_MoveBuildCommandDown_Click(Model_ServiceBuildCommand ctx)
	{
		try
		{
			var idx = ctx.Parent.BuildCommands.FindIndex(i => i == ctx);
			try
			{
				var next = ctx.Parent.BuildCommands[idx + 1];
				var current = ctx.Parent.BuildCommands[idx];
				MathTools.Swap(ref next, ref current);

				ctx.Parent.BuildCommands[idx + 1] = next;
				ctx.Parent.BuildCommands[idx] = current;
			}
			catch
			{
				/* Do Nothing, the routine failed because the given argument is correctly placed */
			}
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception caught!", false);
		}
	}
	#endregion Build Commands

	#region Build
	/// <summary>
	/// Same picker flow as the .csproj selection but filtered to .dll; unexpected errors go to
	/// DebugEx.Assert and the operation still ends.
	/// </summary>
	private async Task btn_Service_Build_SelectAssemblyPath(Model_ServiceBuild ctx)
	{
		await StartOperation("");

		try
		{
			SetOperationIcon(OperationIcons.Loading);

			var path = await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions
				{
					Title = "Select file...",
					Filters = new List<FilePickerFileFilter>
					{
						new() { Extensions = new List<string> { "dll" }, Name = "Assembly Files (*.dll)" },
						new() { Extensions = new List<string> { "*" }, Name = "All Files" }
					},
					StartLocation = !string.IsNullOrWhiteSpace(Filepath) ? Path.GetDirectoryName(Filepath) : null
				});

			var f = path?.FirstOrDefault();
			if (string.IsNullOrWhiteSpace(f))
				return;

			if (!File.Exists(f))
			{
				await base.ShowOperationError("File not found", $"File not found at {f}");
				return;
			}
			SetOperationIcon(OperationIcons.Success);

			// Stored relative to Filepath, like the project path.
			ctx.AssemblyFilePath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, f);
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception caught!", false);
		}
		finally
		{
			await EndOperation();
		}
	}
	#endregion Build

	#region Save
	private async Task btn_Save_Click()
	{
		await StartOperation();
		try
		{
			// Check services
			foreach (var m in this.Services)
			{
				// Only builds with an assembly path count. Example: two Win_x64 builds with paths
				// give a list of 2 but a set of 1, so the save stops and the catch below shows the
				// message.
				var identifier = m.Builds.Where(i => !string.IsNullOrWhiteSpace(i.AssemblyFilePath)).Select(i => i.Build).ToList();
				var hasDuplicates = identifier.ToHashSet().Count != identifier.Count;
				if (hasDuplicates)
					throw new Exception($"Duplicate builds detected for service '{m.Title}'{Environment.NewLine}Operation canceled");
			}

			if (!string.IsNullOrWhiteSpace(this.ReverseProxyJson))
			{
				try
				{
					// The result is discarded; any parse failure is replaced with one fixed
					// message.
					_ = this.ReverseProxyJson?.FromJSONUnsafe<ReverseProxyDescriptor>();
				}
				catch { throw new Exception("Invalid Reverse-Proxy (YARP) configuration"); }
			};

			// Build
			var project = buildProject();

			// Save: the text goes to a file beside the project first, so a failed serialization or
			// write leaves the old file in place; only then is the old file replaced.
			var json = project!.ToJSON(false, true, true);
			// Example: for MyApp.glow the extension ".glow" becomes ".glow.tmp", giving
			// MyApp.glow.tmp in the same folder.
			var tmpFilepath = Path.ChangeExtension(Filepath, Path.GetExtension(Filepath) + ".tmp");
			File.WriteAllText(tmpFilepath!, json);
			// A failed delete is swallowed here. The check below turns a file that still exists
			// into an error, leaving both the temp file and the old file in place.
			if (File.Exists(Filepath))
			{
				try
				{
					File.Delete(Filepath);
				}
				catch { }
			}

			if (File.Exists(Filepath))
				throw new Exception("Could not delete old file (file locked?)");

			File.Move(tmpFilepath!, Filepath!);
			// Recording the written JSON makes NeedsSave return false until the next edit.
			savedProject = json;


			await base.ShowOperationSuccess("Success", "Project saved!");
		}
		catch (Exception ex)
		{
			await base.ShowOperationError("Error", ex.Message);
		}
		finally
		{
			await EndOperation();
		}
	}
	#endregion
}
