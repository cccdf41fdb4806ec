/*
 * Prepares the deploy page each time its route parameters are set. It reads the deployment mode
 * from the last URL segment, sets up the quantum space and page title, then fetches the currently
 * deployed hologram over the qSpace channel and numbers the new deployment one above it. Full and
 * Push modes then load saved local build settings for this connection and space. Archive and
 * Configs modes instead start from a clone of the fetched hologram. All of this runs between
 * StartOperation and EndOperation, and MarkInitialized is reached only if no step exits early or
 * throws.
 */
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.GUI;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;
using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Deploy
{



    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Deploy/Full")]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Deploy/Configs")]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Deploy/Archive/{ArchiveId:long}")]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Deploy/Push")]
    public partial class DeployPage : PageBase
    {

        protected override async Task OnParametersSetAsync()
        {
            await StartOperation("Loading...");
            try
            {
                // The last path segment, lowercased, picks the mode, e.g. ".../Deploy/Push" gives
                // "push"; on the archive route that segment is the archive number, e.g.
                // ".../Archive/42" gives "42".
                var modeName = new Uri(NavigationManager.Uri).AbsolutePath.Split('/').LastOrDefault("Full").ToLower();

                // Archive is matched last by comparing the segment with ArchiveId's digits, since
                // that route has no fixed keyword at its end.
                if (modeName == "full")
                    Mode = NewDeploymentModes.Full;
                else if (modeName == "configs")
                    Mode = NewDeploymentModes.Configs;
                else if (modeName == "push")
                    Mode = NewDeploymentModes.Push;
                else if (ArchiveId != null && modeName == ArchiveId.Value.ToString())
                    Mode = NewDeploymentModes.Archive;
                else
                {
                    // An unmatched segment stops loading before anything is fetched; the finally
                    // block still calls EndOperation.
                    await ShowOperationError("Unknown deployment mode!");
                    await GoBack();
                    return;
                }

                BusyStatusMsg = "Setting up Quantum Space...";
                // This must run before the title and the local-settings key are built, because
                // both read Registry.qSpaceName.
                await EnsureQuantumSpace(QuantumSpace);
                PushBreadcrumb("Deploy", "/img/Deploy.png");


                if (Mode == NewDeploymentModes.Full)
                    Title = $"Full Deploy to [{Registry.qSpaceName}]";
                else if (Mode == NewDeploymentModes.Configs)
                    Title = $"Deploy new Configurations to [{Registry.qSpaceName}]";
                else if (Mode == NewDeploymentModes.Push)
                    Title = $"Push Hologram to [{Registry.qSpaceName}] archives";
                else if (Mode == NewDeploymentModes.Archive)
                    Title = $"Deploy from archive {ArchiveId} to [{Registry.qSpaceName}]";
                else
                    Title = $"Deploy to [{Registry.qSpaceName}]";


                BusyOperationIcon = OperationIcons.Loading;
                BusyStatusMsg = "Fetching deployed hologram ...";

                // HologramId carries ArchiveId, which only the archive route binds; on the other
                // routes it is null.
                var request = new GetHologram.Request()
                {
                    HologramId = ArchiveId,
                };
                var response = await Registry.qSpaceChannel.SendRequestAsync<GetHologram.Response>(request);
                // A null response ends loading and navigates back.
                if (response == null)
                {
                    await ShowOperationError("Failed to fetch hologram from server");
                    await GoBack();
                    return;
                }

                qspaceEnvironmentName = response.EnvironmentName;

                // A deserialization failure is reported but does not stop loading.
                // DeployedHologram is left null, so Full and Push go on with defaults, while
                // Archive and Configs stop at the null check below.
                try
                {
                    DeployedHologram = HologramTools.Deserialize(response.Hologram!);
                }
                catch (Exception ex)
                {
                    DeployedHologram = null;
                    await ShowOperationError($"Could not deserialize deployed hologram!{Environment.NewLine}{ex.Message}");
                }
                // E.g. a deployed version of 5 gives 6; with no deployed hologram the version is
                // 1.
                DeploymentVersion = (DeployedHologram?.DeploymentVersion ?? 0) + 1;

                if (Mode == NewDeploymentModes.Full || Mode == NewDeploymentModes.Push)
                {
                    BusyStatusMsg = "Loading local info...";
                    try
                    {
                        // Saved settings are looked up by the connection id and space name joined
                        // with "->".
                        var keyDescriptor = $"{Registry.ConnectionInfo.ConnectionID}->{Registry.qSpaceName}";
                        info = await DeploymentService.LoadDeploymentLocalInfo(keyDescriptor);
                        if (info is null)
                        {
                            // With nothing saved, every build target is allowed, and the build
                            // comes from the deployed hologram or falls back to "Debug".
                            info = new()
                            {
                                qSpace = Registry.qSpaceName,
                                UniqueKey = keyDescriptor,
                                Build = DeployedHologram?.Build ?? "Debug",
                                Allowed_build_AnyCPU = true,
                                Allowed_build_Windows = true,
                                Allowed_build_Linux = true,
                                Allowed_build_Browser = true,
                                Trim_AppSettings = false
                            };
                        }

                        // If the saved settings disable all four targets, all four are re-enabled
                        // so some target stays selectable.
                        if (!info!.Allowed_build_AnyCPU && !info.Allowed_build_Windows && !info.Allowed_build_Linux && !info.Allowed_build_Browser)
                        {
                            info.Allowed_build_AnyCPU = info.Allowed_build_Windows = info.Allowed_build_Linux = info.Allowed_build_Browser = true;
                        }

                        // The loaded settings are copied into the page's editable fields.
                        txt_FilePath = info!.FilePath;
                        txt_Build = info!.Build;
                        allowed_build_AnyCPU = info!.Allowed_build_AnyCPU;
                        allowed_build_Windows = info!.Allowed_build_Windows;
                        allowed_build_Linux = info!.Allowed_build_Linux;
                        allowed_build_Browser = info!.Allowed_build_Browser;
                        // Trimming is on if either the saved settings ask for it or the deployed
                        // hologram carries the TrimmedAppSettings flag.
                        trim_appsettings = info!.Trim_AppSettings || (DeployedHologram != null && DeployedHologram.Flags.HasFlag(HologramFlags.TrimmedAppSettings));

                        // A path that is not a URL and no longer exists on disk is cleared before
                        // macros are updated.
                        if (!txt_FilePath!.IsUrl() && !File.Exists(txt_FilePath))
                            txt_FilePath = null;

                        await UpdateMacrosForProject(txt_FilePath);
                    }
                    catch (Exception ex)
                    {
                        // A failure here is reported, but initialization still completes.
                        await ShowOperationError($"Could not load connections!{Environment.NewLine}Message = {ex.Message}");
                    }
                }
                else if (Mode == NewDeploymentModes.Archive || Mode == NewDeploymentModes.Configs)
                {
                    if (DeployedHologram == null)
                    {
                        await ShowOperationError("No hologram received from server!");
                        await GoBack();
                        return;
                    }

                    BusyStatusMsg = "Cloning hologram...";
                    // FinalHologram starts from the deployed one; a null clone ends loading.
                    FinalHologram = HologramTools.DeepClone(DeployedHologram);
                    if (FinalHologram == null)
                    {
                        await ShowOperationError("Failed to clone hologram!");
                        await GoBack();
                        return;
                    }

                    // The clone takes the new version number, and its DeploymentId is reset to 0.
                    FinalHologram.DeploymentVersion = DeploymentVersion;
                    FinalHologram.DeploymentId = 0;
                    await btn_SetupTab_SetupConfig_Click();
                }

                MarkInitialized();
            }
            catch (Exception ex)
            {
                // Any other exception is shown and MarkInitialized is skipped, but EndOperation
                // still runs.
                await ShowOperationError(ex.Message);
                return;
            }
            finally
            {
                await EndOperation();
            }
        }
    }
}
