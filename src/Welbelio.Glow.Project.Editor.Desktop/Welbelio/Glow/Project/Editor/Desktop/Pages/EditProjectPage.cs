/*
 * Loads a project into the editor page, either creating an empty one or reading a JSON file and
 * deserializing it, then copies its services, builds, environment variables, references and URL
 * rewrite rules into the page's editable model collections. The whole load runs between
 * StartOperation and EndOperation, so the busy state is cleared on every path, including failures
 * and early returns. A JSON snapshot of the project is stored before the copying starts, and
 * MarkInitialized is called only once every collection has been filled.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.SDK.HologramDescriptors;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Project.Editor.Desktop.Pages
{
	public partial class EditProjectPage : PageBase
	{
		protected override async Task OnInitializedAsync()
		{
			await StartOperation(null, "Loading...");
			// The outer try/finally makes EndOperation run even when a load failure returns early
			// or an exception is caught below.
			try
			{
				try
				{
					// Set before the file is read, so it already points to this page if loading
					// fails.
					ActiveInstance = this;
					if (IsNewProject)
					{
						project = new Welbelio.Glow.API.Internal.Project.Project();
					}
					else
					{
						try
						{
							var json = await File.ReadAllTextAsync(Filepath);
							project = json.FromJSON<Welbelio.Glow.API.Internal.Project.Project>(false);
						}
						catch (Exception ex)
						{
							// A failed read or parse shows the message and navigates back; the
							// return still passes through the finally block.
							await ShowOperationError("Load failed", "Could not load project" + Environment.NewLine + "Message = " + ex.Message);
							GoBack();
							return;
						}

						// A null result without an exception is reported as a separate failure.
						if (project == null)
						{
							await ShowOperationError("Load failed", "Could not deserialize project");
							GoBack();
							return;
						}
					}

					// Taken before the services are sorted below, so the snapshot keeps the order
					// the services had in the file.
					savedProject = project?.ToJSON(false, true, true, false);
					DefaultService = project?.DefaultService;
					ReverseProxyJson = project?.ReverseProxy?.ToJSON(false, false, true, false);

					// The sorted list replaces project.Services, so the project and the page
					// models share the same alphanumeric order.
					if (project?.Services != null)
						project.Services = project.Services.OrderAlphaNumeric2(e => e.EstimateServiceName()).ToList();

					// Counts in sorted order, so three services get orderIndex 0, 1 and 2.
					int index = 0;
					if (project?.Services != null)
					{
						foreach (var service in project.Services)
						{
							// Missing policy objects fall back to fixed values: a service with no
							// FailurePolicy gets restart delay 10, max restarts -1, memory 90 and
							// CPU 95. Image tags are joined with single spaces, so ["a","b"]
							// becomes "a b".
							var srvModel = new Model_Service()
							{
								IsEnabled = service.IsEnabled,
								ServiceNameOverride = service.ServiceNameOverride,
								IsPrivateService = service.IsPrivateService,
								IsSingletonService = service.IsSingletonService,
								CSProjectPath = service.CSProjectFile,
								IgnoreDeploymentVersion = service.IgnoreDeploymentVersion,
								ServiceHost = service.ServiceHost,
								Containerization = service.Containerization,
								ContainerOptions_Image = service.ContainerOptions?.Image,
								ContainerOptions_Limits_CPU = service.ContainerOptions?.Limits_CPU?.ToString(),
								ContainerOptions_Limits_Memory = service.ContainerOptions?.Limits_Memory,
								ContainerOptions_Limits_Storage = service.ContainerOptions?.Limits_Storage,
								ContainerOptions_Requests_CPU = service.ContainerOptions?.Requests_CPU?.ToString(),
								ContainerOptions_Requests_Memory = service.ContainerOptions?.Requests_Memory,
								ContainerOptions_Requests_Storage = service.ContainerOptions?.Requests_Storage,
								ImageOptions_Build = service.ImageOptions?.Build ?? false,
								ImageOptions_Push = service.ImageOptions?.Push ?? false,
								ImageOptions_Dockerfile = service.ImageOptions?.Dockerfile,
								ImageOptions_Tags = service.ImageOptions?.Tags == null ? null : string.Join(" ", service.ImageOptions.Tags),
								DockerOptions_Image = service.DockerOptions?.Image,
								DockerOptions_Network = service.DockerOptions?.Network,
								DockerOptions_Ports = service.DockerOptions?.Ports,
								KubernetesOptions_Image = service.KubernetesOptions?.Image,
								KubernetesOptions_Replicas = service.KubernetesOptions?.Replicas,
								KubernetesOptions_Ports = service.KubernetesOptions?.Ports,
								ServiceFailureRestartDelay = service.FailurePolicy?.RestartDelay ?? 10,
								ServiceFailureMaxRestarts = service.FailurePolicy?.MaxRestarts ?? -1,
								ServiceFailureMaxMemoryUsage = service.FailurePolicy?.MaxMemoryUsage ?? 90,
								ServiceFailureMaxMemoryUsageSize = service.FailurePolicy?.MaxMemoryUsageSize,
								ServiceFailureMaxMemoryDuration = service.FailurePolicy?.MaxMemoryDuration ?? 1500,
								ServiceFailureMaxCpuUsage = service.FailurePolicy?.MaxCpuUsage ?? 95,
								ServiceFailureMaxCpuDuration = service.FailurePolicy?.MaxCpuDuration ?? 1500,
								ServiceShutdownTimeout = service.ShutdownPolicy?.Timeout ?? 600,
								ServiceUpgradeMethod = service.UpgradePolicy?.UpgradeMethod ?? default(ServiceUpgradeMethods),
								ServiceUpgradeHoldTime = service.UpgradePolicy?.HoldTime ?? 600,
								ServiceUpgradeBackoffTime = service.UpgradePolicy?.BackoffTime ?? 300,
								orderIndex = index++,
							};

							// Each build model points back to its service model, and each command
							// is wrapped in a model that points back to its build model.
							srvModel.Builds.AddFromSource(service?.Builds?.Select(m =>
							{
								var buildModel = new Model_ServiceBuild()
								{
									Parent = srvModel,
									Build = m.Build,
									AssemblyFilePath = m.AssemblyFilePath,
								};
								if (m.BuildCommands != null)
									foreach (var cmd in m.BuildCommands)
										buildModel.BuildCommands.Add(new Model_ServiceBuildCommand() { Parent = buildModel, Value = cmd });
								return buildModel;
							}));

							// Keys and values are trimmed, so " PATH " becomes "PATH".
							srvModel.EnvironmentVariables.AddFromSource(service?.EnvironmentVariables?.Select(m => new Model_EnvironmentVariable()
							{
								Key = m.Key?.Trim(),
								Value = m.Value?.Trim(),
							}));

							Services.Add(srvModel);
						}
					}

					if (project?.ProjectReferences != null)
					{
						foreach (var reference in project.ProjectReferences)
						{
							var referenceModel = new ProjectReferenceMV()
							{
								IsEnabled = reference.IsEnabled,
								GlowProjectPath = reference.GlowProjectPath,
								Description = reference.Description,
							};
							ProjectReferences.Add(referenceModel);
						}
					}

					if (project?.UrlRewriteRules != null)
					{
						foreach (var rule in project.UrlRewriteRules)
							UrlRewriteRules.Add(new Model_UrlRewriteRule() { From = rule.From, To = rule.To });
					}

					// Reached only if nothing above threw and no early return happened.
					MarkInitialized();
				}
				catch (Exception ex)
				{
					// Unlike load failures, other errors show only the message and leave the page
					// open.
					await ShowOperationError(ex.Message);
				}
			}
			finally
			{
				await EndOperation();
			}
		}
	}
}
