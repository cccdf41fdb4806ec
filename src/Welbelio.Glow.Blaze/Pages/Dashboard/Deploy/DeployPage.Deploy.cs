using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Deploy;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using LighthouseDeploymentModes = Welbelio.Glow.API.Internal.Lighthouse.NewDeploymentModes;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Deploy
{
    /// <summary>
    /// The deploy step of the page: the project or hologram is chosen through the platform's file
    /// dialog, compiled or loaded, given the deployed configurations, and handed to the Deployer
    /// as the command-line Deployer does.
    /// </summary>
    public partial class DeployPage
    {
        bool IsDeploying;
        string DeployStatus;
        float DeployProgress;
        DeployResults Result;
        /// <summary>The page address the result belongs to (the page is kept across its four routes).</summary>
        string ResultUri;
        readonly List<Tuple<LogLevel, string>> CompileLog = new();

        bool IsProjectMode => Mode == NewDeploymentModes.Full || Mode == NewDeploymentModes.Push;

        async Task btn_Browse_Click()
        {
            var paths = await PlatformServices.OpenFilePickerAsync(new()
            {
                Title = "Choose a project or hologram...",
                StartLocation = txt_FilePath,
                Filters =
                [
                    new() { Extensions = ["pgproject", "pghologram"], Name = "Glow projects and holograms (*.pgproject, *.pghologram)" },
                    new() { Extensions = ["*"], Name = "All Files" },
                ]
            });
            var path = paths?.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(path))
                return;
            txt_FilePath = path;
            await UpdateMacrosForProject(txt_FilePath);
        }

        HashSet<ServiceBuilds> allowedBuilds()
        {
            var builds = new HashSet<ServiceBuilds>();
            if (allowed_build_AnyCPU) builds.Add(ServiceBuilds.AnyCpu);
            if (allowed_build_Windows) builds.UnionWith([ServiceBuilds.Win_AnyCpu, ServiceBuilds.Win_x86, ServiceBuilds.Win_x64]);
            if (allowed_build_Linux) builds.UnionWith([ServiceBuilds.Linux_AnyCpu, ServiceBuilds.Linux_x86, ServiceBuilds.Linux_x64, ServiceBuilds.Linux_Arm64]);
            if (allowed_build_Browser) builds.UnionWith([ServiceBuilds.Browser_Any, ServiceBuilds.Browser_Wasm]);
            return builds;
        }

        Task setStatus(string status)
        {
            DeployStatus = status;
            return InvokeAsync(StateHasChanged);
        }

        async Task btn_Deploy_Click()
        {
            if (IsDeploying)
                return;
            IsDeploying = true;
            Result = null;
            ResultUri = NavigationManager.Uri;
            CompileLog.Clear();
            DeployProgress = 0;
            Stream embeddedFiles = null;
            try
            {
                Hologram hologram;
                Hologram.PackedHologramHeader header = null;
                if (IsProjectMode)
                {
                    if (string.IsNullOrWhiteSpace(txt_FilePath) || !File.Exists(txt_FilePath))
                        throw new Exception("Choose a project (.pgproject) or hologram (.pghologram) first.");

                    info.FilePath = txt_FilePath;
                    info.Build = txt_Build;
                    info.Allowed_build_AnyCPU = allowed_build_AnyCPU;
                    info.Allowed_build_Windows = allowed_build_Windows;
                    info.Allowed_build_Linux = allowed_build_Linux;
                    info.Allowed_build_Browser = allowed_build_Browser;
                    info.Trim_AppSettings = trim_appsettings;
                    await DeploymentService.SaveDeploymentLocalInfo(info);

                    if (Path.GetExtension(txt_FilePath).Equals(".pghologram", StringComparison.OrdinalIgnoreCase))
                    {
                        await setStatus("Loading hologram...");
                        var headerRef = new AsyncRef<Hologram.PackedHologramHeader>();
                        var offsetRef = new AsyncRef<long>();
                        hologram = await HologramTools.DeserializeAsync(txt_FilePath, null, headerRef, offsetRef, false)
                            ?? throw new Exception("Could not load the hologram.");
                        hologram.DeploymentVersion = DeploymentVersion;
                        var builds = allowedBuilds();
                        foreach (var srv in hologram.Services ?? [])
                            srv.Builds = srv.Builds?.Where(b => builds.Contains(b.Build)).ToList();
                        header = headerRef.Value;
                        if (header != null && (header.Flags & Hologram.PackedHologramHeader.HeaderFlags.SelfContained) != 0 && (header.EmbeddedFiles?.Count ?? 0) > 0)
                        {
                            embeddedFiles = File.OpenRead(txt_FilePath);
                            embeddedFiles.Position = offsetRef.Value;
                        }
                    }
                    else
                    {
                        await setStatus("Compiling project...");
                        var compiled = await DeploymentService.Compile(txt_FilePath, txt_Build, Macros, false, null,
                            (progress, _, _) => { DeployProgress = progress; return InvokeAsync(StateHasChanged); },
                            null, DeploymentVersion, null, allowedBuilds());
                        CompileLog.AddRange(compiled.Item1);
                        hologram = compiled.Item2 ?? throw new Exception("The project did not compile.");
                    }

                    // The deployed configurations and app settings are carried into the new
                    // hologram, matched by service name, as the Deployer does.
                    var deployedServices = DeployedHologram?.FireflySchema?.Services;
                    foreach (var src in hologram.FireflySchema?.Services ?? [])
                    {
                        var dep = deployedServices?.FirstOrDefault(s => string.Equals(s.Name, src.Name, StringComparison.OrdinalIgnoreCase));
                        if (dep?.Configurations is null)
                            continue;
                        src.Configurations = src.ConfigurationBlueprints ?? new Dictionary<string, ConfigEntry>();
                        src.AppSettings = dep.AppSettings;
                        foreach (var (member, conf) in dep.Configurations)
                        {
                            var desConf = src.Configurations.GetValueOrDefault(member);
                            if (conf != null && desConf != null && (desConf.IsDirectValue || (conf.Value?.IsValidJson(true, false, true) ?? true)))
                                desConf.Value = conf.Value;
                        }
                    }
                    if (hologram.FireflySchema != null && DeployedHologram != null)
                        hologram.FireflySchema.AppSettings = DeployedHologram.FireflySchema?.AppSettings;

                    if (trim_appsettings)
                        HologramTools.TrimAppSettings(hologram, Registry.qSpaceName, qspaceEnvironmentName);
                }
                else
                {
                    hologram = FinalHologram;
                }

                var mode = Mode switch
                {
                    NewDeploymentModes.Push => LighthouseDeploymentModes.PushHologramOnly,
                    NewDeploymentModes.Configs => LighthouseDeploymentModes.DeployNewConfigs,
                    NewDeploymentModes.Archive => LighthouseDeploymentModes.FromArchive,
                    _ => LighthouseDeploymentModes.FullDeploy,
                };
                Result = await new Deployer().DeployAsync(mode, Registry.qSpaceName, Registry.qSpaceChannel, hologram,
                    Mode == NewDeploymentModes.Archive ? ArchiveId : null,
                    status => _ = setStatus(status),
                    (_, progress) => { DeployProgress = progress; InvokeAsync(StateHasChanged); },
                    CancellationToken.None, header, embeddedFiles, null);
            }
            catch (Exception ex)
            {
                Result = new DeployResults { Message = ex.Message };
            }
            finally
            {
                embeddedFiles?.Dispose();
                IsDeploying = false;
                DeployStatus = null;
            }
            await InvokeAsync(StateHasChanged);
        }
    }
}
