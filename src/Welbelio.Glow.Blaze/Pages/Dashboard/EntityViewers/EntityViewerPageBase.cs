/*
 * Base Blazor page for viewing one entity inside a quantum space, with a console log viewer for
 * the entity's services and a download of their log archives. On initialization it sets up the
 * quantum space, pushes a breadcrumb, loads the view model, then picks the logging service and
 * active panel from query parameters. The viewer holds the selected logging service's stored log
 * plus lines pushed in later through handleReceivedLogLines. A running line count triggers a
 * refill from the stored log once it passes 10000. Changing SelectedLoggingServiceModel clears and
 * refills the viewer. Subclasses supply the entity type, the logger and, optionally, the panel
 * indexes.
 */
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers
{
    public abstract partial class EntityViewerPageBase<TVM> : PageBase<TVM>
        where TVM : EntityViewerViewModelBase
    {
        #region Properties
        [Parameter] public long QuantumSpace { get; set; }
        [Parameter] public string EntityId { get; set; }
        /// <summary>
        /// Matched case-insensitively against service names while initializing; a name with no
        /// match leaves both selected service models null.
        /// </summary>
        [Parameter, SupplyParameterFromQuery] public string SelectedService { get; set; }
        /// <summary>
        /// Only the exact, case-sensitive values "logs" and "diagnostics" change the active panel.
        /// </summary>
        [Parameter, SupplyParameterFromQuery] public string View { get; set; }

        protected int activePanelIndex { get; set; }
        protected string CoreDumpType { get; set; } = "Normal";
        /// <summary>
        /// True only while cmb_Log_SelectedLoggingService_Changed clears and refills the viewer.
        /// </summary>
        public bool txtLogResetting { get; set; }
        

        /// <summary>
        /// The setter queues the viewer refill through InvokeAsync without awaiting it, so it
        /// returns before the new service's lines are shown.
        /// </summary>
        protected EntityViewerViewModelBase.ServiceMV SelectedLoggingServiceModel
        {
            get
            {
                return ViewModel.SelectedLoggingServiceModel;
            }
            set
            {
                ViewModel.SelectedLoggingServiceModel = value;
                InvokeAsync(cmb_Log_SelectedLoggingService_Changed);
            }
        }
        protected EntityViewerViewModelBase.ServiceMV SelectedServiceModel
        {
            get
            {
                return ViewModel.SelectedServiceModel;
            }
            set
            {
                ViewModel.SelectedServiceModel = value;
            }
        }
        /// <summary>
        /// txtLogLines counts the lines appended since the viewer was last cleared;
        /// handleReceivedLogLines compares it with 10000.
        /// </summary>
        protected ConsoleLogsViewer txtLog = new ConsoleLogsViewer();
        private int txtLogLines = 0;

        public abstract string EntityType { get; }
        protected abstract Microsoft.Extensions.Logging.ILogger logger { get; }

        /// <summary>
        /// Defaults put diagnostics at panel 0 and logs at panel 1; subclasses may override either.
        /// </summary>
        protected virtual int panelIndex_Logs => 1;
        protected virtual int panelIndex_Diagnostics => 0;

        /// <summary>
        /// Incremented before use, so the first mark reads "Mark 1".
        /// </summary>
        private int markId = 0;
        #endregion

        #region Page LifeCycle
        protected override async Task OnInitializedAsync()
        {
            // Paired with EndOperation in the finally block, so the busy state ends on success and
            // on failure.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(QuantumSpace);
                PushBreadcrumb("Entity [" + EntityType + ":" + EntityId, BlazorHelpers.GetEntityIcon(EntityType, true));

                // With no view model, loading is skipped and the service and view handling below
                // does nothing.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

                if (!string.IsNullOrWhiteSpace(SelectedService) && ViewModel != null)
                {
                    try
                    {
                        activePanelIndex = panelIndex_Logs;
                        // Assigns through the view model rather than the page property, so no
                        // refill is queued here; the single refill happens at the await further
                        // down.
                        ViewModel.SelectedLoggingServiceModel = ViewModel.SelectedServiceModel = ViewModel.Services.FirstOrDefault(s => string.Equals(s.Name, SelectedService, StringComparison.OrdinalIgnoreCase)) ?? null;
                        // Scrolls the viewer to the end after 150 ms without holding up
                        // initialization; any failure in the scroll is swallowed.
                        InvokeAsync(async () =>
                        {
                            await Task.Delay(150);
                            try
                            {
                                await (txtLog?.ScrollToEnd() ?? Task.CompletedTask);
                            }
                            catch { }
                        })
                        .IgnoreWarning();
                    }
                    catch { }
                }

                // Checked after SelectedService, so an explicit view overrides the logs panel
                // chosen above.
                if (View == "logs")
                {
                    activePanelIndex = panelIndex_Logs;
                }
                else if (View == "diagnostics")
                {
                    activePanelIndex = panelIndex_Diagnostics;
                }

                // Runs whether or not a service was selected; with none, it just leaves the viewer
                // empty.
                await cmb_Log_SelectedLoggingService_Changed();
                
                MarkInitialized();
            }
            catch (Exception ex)
            {
                // On any failure the page shows the error and navigates back, and MarkInitialized
                // is never reached.
                await ShowOperationError(ex);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }
        /// <summary>
        /// Reads the scroll position before appending, so only a viewer already at the end follows
        /// new lines. With 9995 lines counted and 10 arriving, the count reaches 10005, exceeds
        /// 10000, and the viewer is rebuilt from the service's stored log.
        /// </summary>
        protected Task handleReceivedLogLines(System.Collections.Generic.List<string> lines)
        {
            return InvokeAsync(async() =>
            {
                bool scrolled = await (txtLog?.IsScrolledToEnd() ?? Task.FromResult(false));

                appendLines(lines);

                if(txtLogLines > 10000)
                {
                    resetTxtLog();
                }

                if (scrolled)
                {
                    try
                    {
                        await (txtLog?.ScrollToEnd() ?? Task.CompletedTask);
                    }
                    catch { }
                }
            });
        }
        /// <summary>
        /// The count restarts from zero, so after a reset it equals the length of the stored log.
        /// </summary>
        protected void resetTxtLog()
        {
            txtLog?.Clear();
            txtLogLines = 0;
            appendLines(ViewModel?.SelectedLoggingServiceModel?.Log?.ToArray(), true);
        }
        /// <summary>
        /// Null or empty input returns early and leaves the count unchanged.
        /// </summary>
        protected void appendLines(System.Collections.Generic.IList<string> lines, bool partial = false)
        {
            if(lines == null || lines.Count == 0)
            {
                return;
            }

            txtLog?.AppendLines(lines, partial);
            txtLogLines += lines.Count;
        }
        protected async Task cmb_Log_SelectedLoggingService_Changed()
        {
            // Read once, so the clear and the refill both use the same service even if the
            // selection changes during the await.
            var svc = SelectedLoggingServiceModel;
            txtLogResetting = true;
            try
            {
                txtLog?.Clear();
                txtLogLines = 0;
                appendLines(svc?.Log?.ToArray(), true);
                try
                {
                    await (txtLog?.ScrollToEnd() ?? Task.CompletedTask);
                }
                catch { }
            }
            finally
            {
                txtLogResetting = false;
            }
        }

        /// <summary>
        /// The label combines the running mark number with the local time.
        /// </summary>
        protected async Task btn_Log_Mark_Click()
        {
            markId++;
            await (txtLog?.Mark("Mark " + markId + " - " + DateTime.Now.ToLongTimeString()) ?? Task.CompletedTask);
        }
        protected async Task btn_Log_DownloadAll_Click()
        {
            await StartOperation("DOWNLOAD ALL LOGS", "Preparing Archive...");
            // The source is also published as BusyCancellationTokenSource so the busy UI can
            // cancel it; the using disposes it when the method exits.
            using var cancellationSource = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();

            try
            {
                try
                {
                    var context = ViewModel?.SelectedLoggingServiceModel;
                    if (context == null)
                    {
                        throw new Exception("Could not get context");
                    }
                    var tunnelChannel = ViewModel?.TunnelConnection?.MainChannel;
                    if (tunnelChannel == null)
                    {
                        throw new Exception("Could not get tunnel channel");
                    }
                    var request = new Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive.Request
                    {
                        ServiceName = context.Name
                    };
                    // The archive arrives as a stream, which is read fully into memory and then
                    // disposed before the save dialog opens.
                    var response = await tunnelChannel.SendRequestAsync<Stream>(request, cancellationSource.Token);
                    if (response == null)
                    {
                        throw new Exception("No response received from server.");
                    }

                    byte[] responseData;
                    using (response)
                    {
                        responseData = await response.ReadAllAsync(cancellationSource.Token);
                    }

                    // An empty archive only raises a warning; the finally block still ends the
                    // operation.
                    if (responseData == null || responseData.Length == 0)
                    {
                        await ShowOperationWarning("No logs found");
                        return;
                    }

                    BusyOperationIcon = OperationIcons.Loading;
                    BusyStatusMsg = "Select save location";

                    string filePath = await PlatformServices.SaveFilePickerAsync(new FilePickerSaveOptions
                    {
                        Title = "Save logs...",
                        Filters = new System.Collections.Generic.List<FilePickerFileFilter>
                        {
                            new FilePickerFileFilter
                            {
                                Extensions = new System.Collections.Generic.List<string> { "zip" },
                                Name = "Zip Archive (*.zip)"
                            },
                            new FilePickerFileFilter
                            {
                                Extensions = new System.Collections.Generic.List<string> { "*" },
                                Name = "All Files"
                            }
                        },
                        DefaultExtension = "zip",
                        ShowOverwritePrompt = true
                    });

                    // A blank path from the picker is taken as the user cancelling and is reported
                    // as an error.
                    if (string.IsNullOrWhiteSpace(filePath))
                    {
                        await ShowOperationError("Log export canceled");
                        return;
                    }

                    // Any existing file is deleted before the bytes are written.
                    if(File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    await File.WriteAllBytesAsync(filePath, responseData, cancellationSource.Token);
                    responseData = null;
                }
                catch (OperationCanceledException ex)
                {
                    await ShowOperationCancelled(ex.Message);
                }
                catch (Exception ex)
                {
                    await ShowOperationError(ex);
                }
            }
            finally
            {
                await EndOperation();
            }
        }
        #endregion

        protected override async ValueTask OnDisposeAsync()
        {
            // The base page is disposed first; the view model is disposed afterwards on a
            // thread-pool thread.
            await base.OnDisposeAsync();
            // The tunnel's synchronous Dispose waits on its DisposeAsync, whose continuations need
            // this (the renderer's) context: run off it, or the next page never renders.
            await Task.Run(() => ViewModel.DisposeSafe());
        }
    }
}
