/*
 * Turns the page's editable state into a Project object for saving, and handles project-reference
 * file picking, exit confirmations and disposal. buildProject walks the services in orderIndex
 * order, trims text, skips rows with a blank key, path or rule side, and attaches failure,
 * shutdown and upgrade policies only when a value differs from the defaults it compares against.
 * The two reference click handlers open a file picker, check that the chosen file exists, and
 * store its path relative to the page's Filepath. Each handler that calls StartOperation pairs it
 * with EndOperation in a finally block, so the operation ends on early return and on a caught
 * exception.
 */
namespace Welbelio.Glow.Project.Editor.Desktop.Pages
{
    using Microsoft.AspNetCore.Components;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Welbelio.Glow.API.Internal.Project;
    using ServiceShutdownPolicy = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy;
    using ServiceUpgradePolicy = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy;
    using ServiceFailurePolicy = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy;
    using Welbelio.Glow.Base.GUI;
    using Welbelio.Tools;

    public partial class EditProjectPage : PageBase
    {
        /// <summary>
        /// Builds a new Project from the page's DefaultService, ReverseProxyJson, Services,
        /// ProjectReferences and UrlRewriteRules. Rows are read and copied into new descriptors,
        /// and the view-model rows themselves are not changed.
        /// </summary>
        private API.Internal.Project.Project buildProject()
        {
            // The three lists start empty so the loops below can call Add directly. ReverseProxy
            // is null when ReverseProxyJson is null, because of the null-conditional call.
            var project = new API.Internal.Project.Project
            {
                DefaultService = DefaultService?.TrimOrNull(),
                Services = new List<ServiceDescriptor>(),
                ProjectReferences = new List<ProjectReferenceDescriptor>(),
                UrlRewriteRules = new List<API.Internal.Project.Project.UrlRewriteRule>(),
                ReverseProxy = ReverseProxyJson?.FromJSON<ReverseProxyDescriptor>(),
            };

            // The output order comes from orderIndex, not from the order of the Services
            // collection. OrderBy is stable, so services with equal orderIndex keep their
            // collection order.
            foreach (var service in Services.OrderBy(s => s.orderIndex))
            {
                // IgnoreDeploymentVersion is true only when IsSelfHosted is exactly true and the
                // flag is set; for any other IsSelfHosted value it is false. Tags is split on
                // single spaces with empty entries removed, so "v1  latest" gives two entries.
                var _service = new ServiceDescriptor
                {
                    IsEnabled = service.IsEnabled,
                    ServiceNameOverride = service.ServiceNameOverride,
                    IsPrivateService = service.IsPrivateService,
                    IsSingletonService = service.IsSingletonService,
                    CSProjectFile = service.CSProjectPath,
                    IgnoreDeploymentVersion = service.IsSelfHosted == true && service.IgnoreDeploymentVersion,
                    ServiceHost = service.ServiceHost,
                    Containerization = service.Containerization,
                    ContainerOptions = new ServiceDescriptor.ContainerOptionsDescriptor
                    {
                        Image = service.ContainerOptions_Image?.TrimOrNull(),
                        Limits_CPU = service.ContainerOptions_Limits_CPU.TryParseToNullableFloatOrDefault(),
                        Limits_Memory = service.ContainerOptions_Limits_Memory?.TrimOrNull(),
                        Limits_Storage = service.ContainerOptions_Limits_Storage?.TrimOrNull(),
                        Requests_CPU = service.ContainerOptions_Requests_CPU.TryParseToNullableFloatOrDefault(),
                        Requests_Memory = service.ContainerOptions_Requests_Memory?.TrimOrNull(),
                        Requests_Storage = service.ContainerOptions_Requests_Storage?.TrimOrNull(),
                    },
                    DockerOptions = new ServiceDescriptor.DockerOptionsDescriptor
                    {
                        Image = service.DockerOptions_Image?.TrimOrNull(),
                        Network = service.DockerOptions_Network?.TrimOrNull(),
                        Ports = service.DockerOptions_Ports?.TrimOrNull(),
                    },
                    KubernetesOptions = new ServiceDescriptor.KubernetesOptionsDescriptor
                    {
                        Image = service.KubernetesOptions_Image?.TrimOrNull(),
                        Replicas = service.KubernetesOptions_Replicas,
                        Ports = service.KubernetesOptions_Ports?.TrimOrNull(),
                    },
                    ImageOptions = new ServiceDescriptor.ImageDescriptor
                    {
                        Build = service.ImageOptions_Build,
                        Push = service.ImageOptions_Push,
                        Dockerfile = service.ImageOptions_Dockerfile,
                        Tags = service.ImageOptions_Tags?.Split(" ", StringSplitOptions.RemoveEmptyEntries)?.TrimOrIgnore()?.ToListOrNull(),
                    },
                };
                // A failure policy is written only if at least one of the seven values differs
                // from what it is compared against here: restart delay 10, max restarts -1, CPU 95
                // for 1500, memory 90 with no size for 1500. When it is written, all seven values
                // are copied. For example, changing only MaxCpuUsage to 80 still stores
                // RestartDelay 10 and the other unchanged values. When nothing differs,
                // FailurePolicy is left as the ServiceDescriptor initializer set it.
                if(service.ServiceFailureRestartDelay != 10 ||
                    service.ServiceFailureMaxRestarts != -1 ||
                    service.ServiceFailureMaxCpuUsage != 95 ||
                    service.ServiceFailureMaxCpuDuration != 1500 ||
                    service.ServiceFailureMaxMemoryUsage != 90 ||
                    service.ServiceFailureMaxMemoryUsageSize != null ||
                    service.ServiceFailureMaxMemoryDuration != 1500
                    )
                {
                    _service.FailurePolicy = new ServiceFailurePolicy
                    {
                        RestartDelay = service.ServiceFailureRestartDelay,
                        MaxRestarts = service.ServiceFailureMaxRestarts,
                        MaxCpuUsage = service.ServiceFailureMaxCpuUsage,
                        MaxCpuDuration = service.ServiceFailureMaxCpuDuration,
                        MaxMemoryUsage = service.ServiceFailureMaxMemoryUsage,
                        MaxMemoryUsageSize = service.ServiceFailureMaxMemoryUsageSize,
                        MaxMemoryDuration = service.ServiceFailureMaxMemoryDuration
                    };
                }
                // Same pattern for shutdown: the policy is written only when a timeout differs
                // from 600, 300 or 300. When it is written, all three timeouts are copied.
                if (service.ServiceShutdownTimeout != 600 ||
                    service.ServiceShutdownHostedServiceTimeout != 300 ||
                    service.ServiceShutdownActionDispatcherTimeout != 300)
                {
                    _service.ShutdownPolicy = new ServiceShutdownPolicy
                    {
                        Timeout = service.ServiceShutdownTimeout,
                        HostedServiceTimeout = service.ServiceShutdownHostedServiceTimeout,
                        ActionDispatcherTimeout = service.ServiceShutdownActionDispatcherTimeout
                    };
                }
                // The upgrade policy is written when the method is not the enum's default or a
                // time differs from 600 or 300. Inside it, a time equal to its compared value is
                // stored as null. For example, with the method changed, hold time 600 and backoff
                // 120, HoldTime is null and BackoffTime is 120.
                if (service.ServiceUpgradeMethod != default ||
                    service.ServiceUpgradeHoldTime != 600 ||
                    service.ServiceUpgradeBackoffTime != 300)
                {
                    _service.UpgradePolicy = new ServiceUpgradePolicy
                    {
                        UpgradeMethod = service.ServiceUpgradeMethod,
                        HoldTime = service.ServiceUpgradeHoldTime == 600 ? null : service.ServiceUpgradeHoldTime,
                        BackoffTime = service.ServiceUpgradeBackoffTime == 300 ? null : service.ServiceUpgradeBackoffTime
                    };
                }
                // Build rows with a blank AssemblyFilePath are skipped. Each kept row's
                // BuildCommands are reduced to their Value strings.
                _service.Builds = new List<ServiceBuildDescriptor>();
                foreach (var build in service.Builds)
                {
                    if (!string.IsNullOrWhiteSpace(build.AssemblyFilePath))
                    {
                        _service.Builds.Add(new ServiceBuildDescriptor
                        {
                            Build = build.Build,
                            BuildCommands = build.BuildCommands.Select(cmd => cmd.Value).ToListOrNull(),
                            AssemblyFilePath = build.AssemblyFilePath,
                        });
                    }
                }

                // Variables with a blank key are skipped. Keys are trimmed, and a null value
                // becomes an empty string, so every kept entry has a non-null Value.
                _service.EnvironmentVariables = new List<EnvironmentVariableDescriptor>();
                foreach (var env in service.EnvironmentVariables)
                {
                    if (!string.IsNullOrWhiteSpace(env.Key))
                    {
                        _service.EnvironmentVariables.Add(new EnvironmentVariableDescriptor
                        {
                            Key = env.Key.Trim(),
                            Value = env.Value?.Trim() ?? string.Empty,
                        });
                    }
                }

                project.Services.Add(_service);
            }
            // References are copied without any filtering, so disabled entries and entries with
            // empty paths are saved as well.
            foreach (var projectRef in ProjectReferences)
            {
                project.ProjectReferences.Add(new ProjectReferenceDescriptor
                {
                    IsEnabled = projectRef.IsEnabled,
                    GlowProjectPath = projectRef.GlowProjectPath,
                    Description = projectRef.Description
                });
            }
            // A rule is kept only when both From and To have non-whitespace text. Both sides are
            // trimmed before storing.
            foreach (var rule in UrlRewriteRules)
            {
                if (!string.IsNullOrWhiteSpace(rule.From) && !string.IsNullOrWhiteSpace(rule.To))
                {
                    project.UrlRewriteRules.Add(new API.Internal.Project.Project.UrlRewriteRule
                    {
                        From = rule.From.Trim(),
                        To = rule.To.Trim()
                    });
                }
            }

            return project;
        }

        /// <summary>
        /// Adds a new enabled project reference from a picked file. The picker starts in the
        /// directory of the current project file when Filepath is set; otherwise no start location
        /// is given.
        /// </summary>
        private async Task btn_ProjectReference_Add_Click()
        {
            await StartOperation();
            try
            {
                SetOperationIcon(OperationIcons.Loading);
                var filepaths = await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions
                {
                    Title = "Select File ...",
                    Filters = new List<FilePickerFileFilter>
                    {
                        new ()
                        {
                            Extensions = new List<string>()
                            {
                                "pgproject"
                            },
                            Name = "Welbelio Glow Project (*.pgproject)"
                        },
                        new ()
                        {
                            Extensions = new List<string>()
                            {
                                "*"
                            },
                            Name = "All Files"
                        }
                    },
                    StartLocation = !string.IsNullOrWhiteSpace(Filepath) ? Path.GetDirectoryName(Filepath) : null,
                });
                // filepaths may be null, or empty when the picker is cancelled. Either case gives
                // null here, and the handler returns without a message.
                string filepath = filepaths?.FirstOrDefault();
                if (string.IsNullOrWhiteSpace(filepath))
                {
                    return;
                }
                if (!File.Exists(filepath))
                {
                    await ShowOperationError("File not found", $"File not found at {filepath}");
                    return;
                }
                // The success icon is set before the relative-path check, so the self-reference
                // error below can still follow it.
                SetOperationIcon(OperationIcons.Success);

                // The stored path is relative to the page's Filepath. A blank result is treated as
                // the file referencing itself and is rejected before anything is added.
                var projectFilepath = FileSystem.GetRelativeFilePath(Filepath, filepath);
                if (string.IsNullOrWhiteSpace(projectFilepath))
                {
                    await ShowOperationError("Error", "Cannot reference self");
                    return;
                }

                ProjectReferences.Add(new ProjectReferenceMV
                {
                    IsEnabled = true,
                    GlowProjectPath = projectFilepath
                });
            }
            catch (Exception ex)
            {
                // Exceptions are passed to DebugEx.Assert and not rethrown. The finally block
                // still ends the operation.
                DebugEx.Assert(ex);
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Same picker flow as the Add handler, but it replaces the GlowProjectPath of an existing
        /// row. The relative path is assigned as returned, with no blank-result check.
        /// </summary>
        private async Task btn_ProjectReference_Browse_Click(ProjectReferenceMV ctx)
        {
            await StartOperation();
            try
            {
                SetOperationIcon(OperationIcons.Loading);

                var filepaths = await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions
                {
                    Title = "Select File ...",
                    Filters = new List<FilePickerFileFilter>
                    {
                        new ()
                        {
                            Extensions = new List<string>()
                            {
                                "pgproject"
                            },
                            Name = "Welbelio Glow Project (*.pgproject)"
                        },
                        new ()
                        {
                            Extensions = new List<string>()
                            {
                                "*"
                            },
                            Name = "All Files"
                        }
                    },
                    StartLocation = !string.IsNullOrWhiteSpace(Filepath) ? Path.GetDirectoryName(Filepath) : null,
                });
                string filepath = filepaths?.FirstOrDefault();
                if (string.IsNullOrWhiteSpace(filepath))
                {
                    return;
                }
                if (!File.Exists(filepath))
                {
                    await ShowOperationError("File not found", $"File not found at {filepath}");
                    return;
                }
                SetOperationIcon(OperationIcons.Success);

                ctx.GlowProjectPath = FileSystem.GetRelativeFilePath(Filepath, filepath);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex);
            }
            finally
            {
                await EndOperation();
            }
        }
        /// <summary>
        /// Returns whether leaving the page may proceed. With nothing to save it returns true
        /// without asking. Otherwise it returns true only when the dialog result is exactly true. A
        /// caught exception falls through past the finally block to the final return true.
        /// </summary>
        private async Task<bool> captureBackButton()
        {
            if (NeedsSave())
            {
                await StartOperation();
                try
                {
                    var result = await ShowOperationOkCancel(
                                $"You have unsaved changes that will be lost if exit this page.{Environment.NewLine}Are you sure you want to exit?",
                                OperationIcons.Question,
                                "Cancel",
                                "Exit without saving!");
                    if (result == true)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    DebugEx.Assert(ex);
                }
                finally
                {
                    await EndOperation();
                }
            }
            return true;
        }
        /// <summary>
        /// Schedules AskForSaveAndShutdown through the component's InvokeAsync, so it runs on the
        /// renderer's context. The returned task is not awaited, so the caller returns at once.
        /// </summary>
        public void AskForSaveAndShutdownInvokder()
        {
            InvokeAsync(AskForSaveAndShutdown);
        }
        /// <summary>
        /// Asks before closing the application. The window is closed only when the dialog result is
        /// true; otherwise the operation ends and nothing else happens.
        /// </summary>
        private async Task AskForSaveAndShutdown()
        {
            await StartOperation();
            try
            {
                var result = await ShowOperationOkCancel(
                                $"You have unsaved changes that will be lost if you exit the application.{Environment.NewLine}Are you sure you want to exit?",
                                OperationIcons.Question,
                                "Cancel",
                                "Exit without saving!");
                if (result == true)
                {
                    // AllowClose is set before Close is called, so the flag is already in place
                    // when the window starts closing.
                    Program.AllowClose = true;
                    Program.App.MainWindow.Close();
                }
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex);
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Returns the help text for a hosting mode. Any value not listed returns an empty string.
        /// </summary>
        private string ServiceHostsExplation(SDK.HologramDescriptors.Firefly.ServiceHosts hosting)
        {
            return hosting switch
            {
                SDK.HologramDescriptors.Firefly.ServiceHosts.DotNet_Portable => "Load assemblies into the Firefly.SrvHost installed on the system/container. Smaller size, but must make sure service assemblies and Firefly.SrvHost are compatible (Glow/SDK version. dotnet version etc).",
                SDK.HologramDescriptors.Firefly.ServiceHosts.Self_Contained => "Firefly entity will run the service executable that is build for a specified runtime (eg. win-x64, linux-x64 etc). The Firefly.SrvHost must be build/embedded into the service using the \"Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AppHost\" Nuget package.",
                SDK.HologramDescriptors.Firefly.ServiceHosts.Self_Hosted => "The service will not be managed/supervised by a Firefly entity. You are responsible for deploying/managing/version the service. You also need to generate Service AuthKeys (from Blaze GUI) to be able to connect on service-bus (Kaleidoscope) and integrate with the rest of the system.",
                SDK.HologramDescriptors.Firefly.ServiceHosts.Standalone => "Run an executable. Firefly entity will simple launch the executable provided and only perform basic supervision (eg. restart on crash). This service will not integrate with the rest on the system in any way.",
                _ => string.Empty
            };
        }

        /// <summary>
        /// Uses the file name without its extension as the service name. For example,
        /// "src/Api/Api.csproj" gives "Api". Null or whitespace input gives null.
        /// </summary>
        private static string TryGetServiceName(string filepath)
        {
            if (!string.IsNullOrWhiteSpace(filepath))
            {
                return Path.GetFileNameWithoutExtension(filepath);
            }
            return null;
        }
        /// <summary>
        /// Returns the first name produced from the paths. Null results for blank paths are dropped
        /// before taking the first, and a null sequence gives null.
        /// </summary>
        private static string TryGetServiceName(IEnumerable<string> filepaths)
        {
            return filepaths?.Select(f => TryGetServiceName(f)).WhereNotNull().FirstOrDefault();
        }

        /// <summary>
        /// ActiveInstance is cleared before base disposal, so it no longer refers to this page once
        /// the page is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            ActiveInstance = null;
            base.OnDispose();
        }
    }
}
