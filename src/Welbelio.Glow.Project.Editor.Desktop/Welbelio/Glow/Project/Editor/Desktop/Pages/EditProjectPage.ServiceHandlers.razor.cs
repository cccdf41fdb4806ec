/*
 * Handles the edit-project page's button clicks that add and remove services, their builds, build
 * commands, environment variables and project references. Adding a service opens a file picker and
 * branches on the picked file's extension. A .csproj is read as text and searched for the assembly
 * name, SDK, static asset base path, Firefly host reference and target framework, then turned into
 * a service with restart and resource limits whose builds come from createBuilds. Any other file
 * becomes a service with one Release build pointing at that file. Every handler catches its
 * exceptions and reports them through DebugEx.Assert, and builds and commands rely on Parent
 * back-references for deletion.
 */
#pragma warning disable BL0007
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.GUI;
using BlazorContextMenu;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Tools;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Welbelio.Glow.Project.Editor.Desktop.Pages
{
    public partial class EditProjectPage : PageBase
    {
        #region handlers
        public async Task btn_AddNewService_Click()
        {
            // Paired with EndOperation in the finally block, so the operation is closed even when
            // the picker is cancelled or an exception is thrown.
            await StartOperation("ADD SERVICE");
            try
            {
                SetOperationIcon(OperationIcons.Loading);

                // The null-conditional and FirstOrDefault yield null when the picker returns
                // nothing. The picker opens in the current project file's folder when Filepath is
                // set.
                var filepath = (await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions()
                {
                    Title = "Load Project...",
                    Filters = new()
                    {
                        new FilePickerFileFilter()
                        {
                            Extensions= new() { "csproj" },
                            Name = "C# Project Files (*.csproj)",
                        },
                        new FilePickerFileFilter()
                        {
                            Extensions= new() { "dll" },
                            Name = "Assembly Files (*.dll)",
                        },
                        new FilePickerFileFilter()
                        {
                            Extensions= new() { "exe" },
                            Name = "Executable Files (*.exe)|*.exe",
                        },
                        new FilePickerFileFilter()
                        {
                            Extensions= new() { "*" },
                            Name = "All Files",
                        }
                    },
                    StartLocation = !string.IsNullOrWhiteSpace(Filepath)
                    ? System.IO.Path.GetDirectoryName(Filepath)
                    : null
                }))?.FirstOrDefault();
                // A cancelled or blank pick skips everything and only ends the operation.
                if (!string.IsNullOrWhiteSpace(filepath))
                {
                    if (!File.Exists(filepath))
                        await ShowOperationError("File not found", $"File not found at {filepath}");
                    else
                    {
                        SetOperationIcon(OperationIcons.Save);


                        // Lowercasing lets ".CSPROJ" or ".EXE" match the comparisons below.
                        var ext = System.IO.Path.GetExtension(filepath)?.ToLowerInvariant();

                        // Every non-.csproj pick, including anything chosen through "All Files",
                        // is treated as a built assembly: .exe is hosted Standalone and everything
                        // else DotNet.
                        if (ext != ".csproj")
                        {
                            var srv = new Model_Service()
                            {
                                IsEnabled = true,
                                ServiceHost = ext == ".exe" ? ServiceHosts.Standalone : ServiceHosts.DotNet
                            };
                            // The assembly path is derived from the project Filepath and the
                            // picked path by GetRelativeFilePath, and the build links back to the
                            // service through Parent.
                            srv.Builds.Add(new Model_ServiceBuild()
                            {
                                Parent = srv,
                                Build = ServiceBuilds.Release,
                                AssemblyFilePath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, filepath)
                            });
                            Services.Add(srv);
                        }
                        else
                        {
                            // The project file is searched as plain text with RightOf/LeftOf
                            // slicing between literal tags rather than parsed as XML.
                            var csproj = File.ReadAllText(filepath);

                            // Falls back to the file name when no AssemblyName is found, e.g.
                            // C:\src\MyApi\MyApi.csproj gives "MyApi".
                            var projName = csproj.RightOf("<AssemblyName>", 1).LeftOf("</AssemblyName>", 1)?.TrimOrNull()
                                        ?? System.IO.Path.GetFileNameWithoutExtension(filepath);

                            // True only when the Project element's Sdk attribute is exactly the
                            // Blazor WebAssembly SDK.
                            bool isWASM = (
                                csproj?.RightOf("<Project Sdk=\"")?.LeftOf("\">")?.TrimOrNull()
                            ) == "Microsoft.NET.Sdk.BlazorWebAssembly";
                            // Stays null when the tag is absent; it is passed on to createBuilds
                            // as is.
                            var wasmBasePath = (
                                csproj?.RightOf("<StaticWebAssetBasePath>", 1)?.LeftOf("</StaticWebAssetBasePath>", 1)?.TrimOrNull()
                            );
                            // Presence of this Include reference marks a Firefly service, which
                            // switches the host to Self_Contained.
                            bool isFireflyService = csproj.Contains("Include=\"Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AppHost\"");

                            // Starts null, so the IsNullOrEmpty checks below always pass. The
                            // plural TargetFrameworks is checked first, and the single
                            // TargetFramework only when the plural tag is absent.
                            string targetNetV = null;

                            if (string.IsNullOrEmpty(targetNetV) &&
                                csproj.Contains("<TargetFrameworks>"))
                            {
                                // The list is split on ';', trimmed, lowercased and deduplicated,
                                // e.g. "net8.0; NET9.0" becomes {"net8.0", "net9.0"}.
                                var netFrameworks = csproj?.RightOf("<TargetFrameworks>", 1)?.LeftOf("</TargetFrameworks>", 1)?.TrimOrNull()?.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                                         .TrimOrIgnore()?.Select(_ => _.ToLowerInvariant())?.WhereNotNull()?.ToHashSet();

                                // Takes the first entry of the set and leaves targetNetV null if
                                // the list was empty.
                                if (netFrameworks != null && netFrameworks.Count > 0)
                                    targetNetV = netFrameworks.First();
                            }
                            else if (string.IsNullOrEmpty(targetNetV) &&
                                csproj.Contains("<TargetFramework>"))
                            {
                                targetNetV = csproj?.RightOf("<TargetFramework>", 1)?.LeftOf("</TargetFramework>", 1)?.TrimOrNull();
                            }

                            var sType = (isFireflyService ? ServiceHosts.Self_Contained : ServiceHosts.DotNet);

                            // Sets the default failure policy. Both durations are 1.5f * 1000 cast
                            // to int, i.e. 1500, and the memory size limit is left null.
                            var srv = new Model_Service()
                            {
                                IsEnabled = true,
                                CSProjectPath = Welbelio.Tools.FileSystem.GetRelativeFilePath(Filepath, filepath),
                                ServiceHost = sType,
                                ServiceFailureRestartDelay = 10,
                                ServiceFailureMaxRestarts = -1,
                                ServiceFailureMaxMemoryUsage = 90,
                                ServiceFailureMaxMemoryUsageSize = null,
                                ServiceFailureMaxMemoryDuration = (int)(1.5f * 1000),
                                ServiceFailureMaxCpuUsage = 95,
                                ServiceFailureMaxCpuDuration = (int)(1.5f * 1000)
                            };
                            // The builds are created from the extracted name, framework and WASM
                            // settings before the service is added to Services.
                            createBuilds(srv, filepath, projName, ".dll", targetNetV, isWASM, wasmBasePath);
                            Services.Add(srv);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is reported and not rethrown, so the click handler completes
                // normally.
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Removes the service instance from Services without confirmation; any exception is
        /// reported like the others.
        /// </summary>
        public async Task btn_DeleteService_Click(Model_Service ctx)
        {
            try
            {
                Services.Remove(ctx);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        #endregion
        #region project services
        #region build
        /// <summary>
        /// The new build is linked to its service through Parent and seeded with two default
        /// commands. The first deletes the net9.0 publish folder and the second runs a
        /// self-contained dotnet publish into it, using the %BUILD% and $ProjectFilePath$
        /// placeholders.
        /// </summary>
        public async Task btn_Service_AddNewBuild_Click(Model_Service ctx)
        {
            try
            {
                var build = new Model_ServiceBuild() { Parent = ctx };
                build.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = build, Value = "glow_delete_dir \"bin\\%BUILD%\\publish\\net9.0\\anycpu\"" });
                build.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = build, Value = "dotnet publish --configuration %BUILD% --framework net9.0 --self-contained -p:GlowPublishing=true -o \"bin\\%BUILD%\\publish\\net9.0\\anycpu\" \"$ProjectFilePath$\"" });
                ctx.Builds.Add(build);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        public async Task btn_Service_DeleteBuild_Click(Model_ServiceBuild ctx)
        {
            try
            {
                // Reaches the owning list through Parent, so the build must have Parent set, as
                // every add path here does.
                ctx.Parent.Builds.Remove(ctx);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        public async Task btn_Service_AddNewBuildCommand_Click(Model_ServiceBuild ctx)
        {
            try
            {
                // An empty build receives the same two default commands as a new build. Otherwise
                // one blank command is appended for the user to fill in.
                if (ctx.BuildCommands.Count == 0)
                {
                    ctx.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = ctx, Value = "glow_delete_dir \"bin\\%BUILD%\\publish\\net9.0\\anycpu\"" });
                    ctx.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = ctx, Value = "dotnet publish --configuration %BUILD% --framework net9.0 --self-contained -p:GlowPublishing=true -o \"bin\\%BUILD%\\publish\\net9.0\\anycpu\" \"$ProjectFilePath$\"" });
                }
                else
                {
                    ctx.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = ctx, Value = "" });
                }
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        public async Task btn_Service_DeleteBuildCommand_Click(Model_ServiceBuildCommand ctx)
        {
            try
            {
                // Depends on the command's Parent back-reference, which every command created in
                // this page sets.
                ctx.Parent.BuildCommands.Remove(ctx);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        #endregion
        #region env. variables
        /// <summary>
        /// Appends a blank key/value pair for the user to edit.
        /// </summary>
        public async Task btn_Service_EnvironmentVariable_Click(Model_Service ctx)
        {
            try
            {
                var env = new Model_EnvironmentVariable() { Key = "", Value = "" };
                ctx.EnvironmentVariables.Add(env);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        /// <summary>
        /// Same name as the add handler; this overload is chosen by its two parameters and removes
        /// the given variable from the service.
        /// </summary>
        public async Task btn_Service_EnvironmentVariable_Click(Model_Service srv_ctx, Model_EnvironmentVariable ctx)
        {
            try
            {
                srv_ctx.EnvironmentVariables.Remove(ctx);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        #endregion
        #endregion
        #region project references
        public async Task btn_ProjectReference_Delete_Click(ProjectReferenceMV ctx)
        {
            try
            {
                // Removes the reference view model from ProjectReferences, with any exception
                // reported rather than thrown.
                ProjectReferences.Remove(ctx);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, $"Unhandled exception caught!");
            }
        }
        #endregion
    }
}
