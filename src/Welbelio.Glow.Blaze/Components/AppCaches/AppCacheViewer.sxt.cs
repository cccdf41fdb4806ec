/*
 * Blazor component logic for browsing the entries of one app cache: a view model created in
 * OnInitialized does the loading, and this class wires buttons, the key filter and the side panel
 * to it. Selecting a key or changing the filter rewrites the "Key" query parameter of the
 * breadcrumb URL and navigates there with replace, so the address tracks the selection. Loads,
 * saves and refreshes run between BusyPage.StartOperation and EndOperation, with errors reported
 * through BusyPage. The splitter fields hold the panel width as a percentage of the page, kept so
 * the panel can be collapsed and restored.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudExtensions;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppCaches;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Components.AppCaches
{
    public partial class AppCacheViewer : ComponentBase
    {

        [Inject] private ILogger<AppCacheViewer> logger { get; set; } = default!;
        [Inject] private IBreadcrumbService BreadcrumbService { get; set; } = default!;
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private IPlatformServices PlatformServices { get; set; } = default!;
        [Inject] private IAlertService AlertService { get; set; } = default!;

        private AppCacheViewerViewModel ViewModel { get; set; } = default!;

        [Parameter] public IBusyPage BusyPage { get; set; } = default!;
        [Parameter] public IChannel Channel { get; set; } = default!;

        [Parameter] public long QuantumSpaceId { get; set; } = default!;
        [Parameter] public long CacheId { get; set; } = default!;

        [Parameter] public string? InitSelectedKeyName { get; set; }

        /// <summary>
        /// The setter stores the filter and queues reApplyFilters through InvokeAsync without
        /// awaiting, so the binding returns at once while the list reloads on the component's
        /// dispatcher.
        /// </summary>
        private string? FilterBy_KeyName
        {
            get => ViewModel.FilterBy_KeyName;
            set
            {
                ViewModel.FilterBy_KeyName = value;
                InvokeAsync(reApplyFilters);
            }
        }


        private AppCacheEntryInspector? inspector { get; set; }
        public bool IsEditing { get; set; } = false;

        // panel splitter
        private double splitter_Dimension { get; set; } = 20;
        /// <summary>
        /// Width restored when the panel reopens; it is set by OnInitializedAsync or by
        /// setPanelOpen(false).
        /// </summary>
        private double prev_splitter_Dimension;
        private bool isPanelOpen { get; set; } = true;

        /// <summary>
        /// ViewModel.CacheId is already copied from CacheId in OnInitialized, so this flag makes
        /// the first parameter pass start with changed set to true.
        /// </summary>
        private bool firstLoad = true;

        protected override void OnInitialized()
        {
            // The view model is built once from the initial parameters; afterwards only CacheId is
            // copied into it, in OnParametersSetAsync.
            ViewModel = new AppCacheViewerViewModel(BusyPage, Channel, QuantumSpaceId)
            {
                CacheId = CacheId,
            };

            // A key passed in at start becomes the filter, so the list opens narrowed to it.
            if (InitSelectedKeyName != null)
                ViewModel.FilterBy_KeyName = InitSelectedKeyName;
        }
        protected override async Task OnInitializedAsync()
        {
            var docBodyWidth = await BlazorHelpers.GetDocumentBodyWidth(JSRuntime);
            // splitter_Dimension is a percentage of body width; this widens it to about 300 px.
            // For a width of 1000, 20% gives 200 < 300, so 300/1000 = 0.3 becomes 30; for a width
            // of 300 the ratio 1.0 is clamped to 0.8, giving 80. A width of 0 or less skips the
            // division.
            if (docBodyWidth > 0 && (docBodyWidth * (splitter_Dimension / 100)) < 300)
            {
                prev_splitter_Dimension = splitter_Dimension = ((300.0f / docBodyWidth).Clamp(0f, 0.8f) * 100);
            }

        }
        protected override async Task OnParametersSetAsync()
        {
            bool changed = firstLoad;
            ViewModel.CacheId = BlazorHelpers.UpdateParameter(ViewModel.CacheId, CacheId, ref changed);
            // Loading waits until BusyPage.Initialized completes.
            await BusyPage.Initialized;
            if (changed)
                await (ViewModel?.Load() ?? Task.CompletedTask);
            firstLoad = false;
        }

        /// <summary>
        /// Selecting leaves edit mode; a null key passes null for "Key" and clears the subtitle.
        /// NavigateTo with replace: true overwrites the current history entry instead of adding
        /// one.
        /// </summary>
        private async Task btn_Entry_Click(AppCacheViewerViewModel.KeyMV key)
        {
            IsEditing = false;
            ViewModel.SelectedKey = key;

            BreadcrumbService.CurrentUrl = BlazorHelpers.ReplaceQueryParamInUri(BreadcrumbService.CurrentUrl, "Key", key?.Key);
            BreadcrumbService.CurrentSubTitle = key == null ? null : $"[ #{key.Key} ]";
            NavigationManager.NavigateTo(BreadcrumbService.CurrentUrl, replace: true);
        }
        private Task btn_Clear_Click()
        {
            return ViewModel.btn_Clear_Click() ?? Task.CompletedTask;
        }

        private async Task reApplyFilters()
        {
            await BusyPage.StartOperation("Updating list");
            // The token source is also assigned to BusyPage.BusyCancellationTokenSource, and the
            // using declaration disposes it when the method returns.
            using var CTS = BusyPage.BusyCancellationTokenSource = new CancellationTokenSource();

            try
            {
                // A new filter can drop the selected entry from the list, so selection, edit mode
                // and the "Key" parameter are reset before loading.
                IsEditing = false;
                ViewModel.SelectedKey = null;

                BreadcrumbService.CurrentUrl = BlazorHelpers.ReplaceQueryParamInUri(BreadcrumbService.CurrentUrl, "Key", null);
                BreadcrumbService.CurrentSubTitle = null;
                NavigationManager.NavigateTo(BreadcrumbService.CurrentUrl, replace: true);

                await (ViewModel?.Load(CTS.Token) ?? Task.CompletedTask);
            }
            catch (OperationCanceledException)
            {
                await BusyPage.ShowOperationCancelled();
            }
            catch (Exception ex)
            {
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                await BusyPage.EndOperation();
            }
            // Needed because this runs from InvokeAsync in a property setter, not from an event
            // handler, so Blazor does not re-render on its own.
            StateHasChanged();
        }

        private async Task btn_Refresh_Inspector_Click()
        {
            await (inspector?.Reload() ?? Task.CompletedTask);
        }

        private Task btn_Delete_Click()
        {
            return ViewModel.btn_Delete_Click() ?? Task.CompletedTask;
        }

        private async Task btn_GetPermaLink_Click()
        {
            try
            {
                var uri = BreadcrumbService.CurrentUrl;
                // Outside a browser the URL is encoded first; any failure, including the JS call,
                // ends in an error alert carrying the exception message.
                if (!PlatformServices.IsBrowser)
                    uri = BlazeHelpers.EncodeBlazeUrlForClipboard(uri);

                await JSRuntime.InvokeVoidAsync("CopyToClipboard", uri);
                AlertService.Info("Permalink copied to clipboard!");
            }
            catch (Exception ex)
            {
                AlertService.Error("Could not copy url to clipboard : " + ex.Message);
            }
        }

        private async Task btn_Edit_Click()
        {
            IsEditing = true;
        }
        private async Task btn_CancelEdit_Click()
        {
            IsEditing = false;
            // Leaving edit mode reloads the view model.
            await Reload();
        }
        /// <summary>
        /// A failed save is reported, but edit mode still ends and the view model still reloads.
        /// </summary>
        private async Task btn_SaveEdit_Click()
        {
            await BusyPage.StartOperation("Saving...");
            try
            {
                await (inspector.SaveChanges() ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                await BusyPage.EndOperation();
            }

            IsEditing = false;
            await Reload();
        }

        /// <summary>
        /// Unlike reApplyFilters, this keeps the current selection and passes no cancellation
        /// token.
        /// </summary>
        public async Task Reload()
        {
            await BusyPage.StartOperation("Refreshing...");
            try
            {
                await (ViewModel?.Load() ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                await BusyPage.EndOperation();
            }

        }

        private void toggleLogPanel()
        {
            setPanelOpen(!isPanelOpen);
        }
        /// <summary>
        /// Closing saves the current width and sets it to 0; opening restores the saved width.
        /// </summary>
        private void setPanelOpen(bool open)
        {
            if (open == false)
            {
                prev_splitter_Dimension = splitter_Dimension;
                splitter_Dimension = 0;
                isPanelOpen = false;
            }
            else
            {
                splitter_Dimension = prev_splitter_Dimension;
                isPanelOpen = true;
            }
        }
    }
}
