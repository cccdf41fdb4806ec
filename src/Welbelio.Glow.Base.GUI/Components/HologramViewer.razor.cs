/*
 * Shows a hologram with its services, builds and files, backed by a HologramViewerViewModel built
 * from the BusyPage and Channel parameters. The Hologram parameter can arrive before the view
 * model exists, so it is kept in a backing field and copied into the view model on initialization.
 * The context-menu handlers gather FileInfo lists for one file, one build, one service or every
 * service, and pass them with the hologram id to FileDownloadHandler. Search, clipboard copies and
 * autocomplete read from the hologram and the URL prefix list.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;


namespace Welbelio.Glow.Base.GUI.Components;

public partial class HologramViewer : ComponentBase
{
    [Inject] ILogger<HologramViewer> logger { get; set; }

    [Inject] private IDialogService DialogService { get; set; }
    [Inject] private Microsoft.JSInterop.IJSRuntime JSRuntime { get; set; }
    [Inject] private IPlatformServices PlatformServices { get; set; }





    private HologramViewerViewModel ViewModel { get; set; }


    #region properties

    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }

    [Parameter]
    public Welbelio.Glow.SDK.Hologram Hologram
    {
        // Before OnInitialized the view model is null, so the getter falls back to the last value
        // the parameter received.
        get => ViewModel?.Hologram ?? _initialHologram;
        set
        {
            // The field is updated on every set so that OnInitialized can seed a view model
            // created after the first assignment.
            _initialHologram = value;
            if (ViewModel != null) ViewModel.Hologram = value;

        }
    }
    private Welbelio.Glow.SDK.Hologram _initialHologram;
    [Parameter] public string Domain { get; set; }
    /// <summary>
    /// Defaults to a no-op, so the download handlers can await it even when the parent supplies
    /// nothing.
    /// </summary>
    [Parameter] public Func<long, List<Welbelio.Glow.SDK.HologramDescriptors.FileInfo>, Task> FileDownloadHandler { get; set; } = (_, _) => Task.CompletedTask;
    [Parameter] public bool CanDownloadFiles { get; set; } = false;
    [Parameter] public Action<string, string, string> ViewLogs { get; set; }
    [Parameter] public List<string> AutoCompleteUrlPrefix { get; set; }
    [Parameter] public bool IsInAgent { get; set; }
    public bool IsNotInAgent => !IsInAgent;
    [Parameter] public string FilterService { get; set; }
    
    private bool? IsSelfContained => ViewModel?.IsSelfContained;
    public string ReverseProxyJson => Hologram?.PrismSchema?.ReverseProxyJson;
    #endregion

    #region overrides
    protected override void OnInitialized()
    {
        // Built here because BusyPage and Channel are parameters, and they are set before this
        // call.
        ViewModel = new HologramViewerViewModel(BusyPage, Channel);
        if (_initialHologram != null) ViewModel.Hologram = _initialHologram;
    }
    protected override async Task OnInitializedAsync()
    {
        // Domain is chosen only after the busy page is initialized. It is replaced by the first
        // prefix, or by null when the list is null or empty, whatever value was passed in.
        await BusyPage.Initialized;
        
        this.Domain = this.AutoCompleteUrlPrefix?.FirstOrDefault();
    }
    #endregion
    private async Task btn_OpenObjectEditor_Click(HologramViewerViewModel.ServiceConfigEntryMV ctx)
    {
        await JsonEditorDialog.ShowEditor(this.DialogService, "Json Configuration", ctx?.Value, readOnly: true);
    }

    #region download
    private async Task ctx_DownloadFile_Click(ItemClickEventArgs args)
    {
        var holo = this.Hologram;
        var f = args?.Data as Welbelio.Glow.SDK.HologramDescriptors.FileInfo;

        if (holo == null || f == null || !this.CanDownloadFiles) return;
        await FileDownloadHandler(holo.Id, [f]);
    }
    private async Task ctx_DownloadBuild_Click(ItemClickEventArgs args)
    {
        var holo = this.Hologram;
        var build = args?.Data as ServiceBuildDescriptor;
        if (holo == null || build == null || build.Files == null || build.Files.Count == 0 || !this.CanDownloadFiles) return;
        await FileDownloadHandler(holo.Id, build.Files);
    }
    private async Task ctx_DownloadService_Click(ItemClickEventArgs args)
    {
        var holo = this.Hologram;
        var srv = (args?.Data as HologramViewerViewModel.ServiceMV)?.Model;
        if (holo == null || srv == null || srv.Builds == null || srv.Builds.Count == 0 || !this.CanDownloadFiles) return;
        // Each build's files are cloned with the build number as a folder, so build 3 with app.dll
        // becomes 3/app.dll.
        var files = srv.Builds.ExpandAs(b => b.Files.Select(f => CloneWithPrefix(b.Build.ToString(), f))).ToList();
        await FileDownloadHandler(holo.Id, files);
    }
    private async Task ctx_DownloadAllServices_Click(ItemClickEventArgs args)
    {
        var holo = this.Hologram;
        if (holo == null || !this.CanDownloadFiles) return;
        // Services without builds are skipped, and each file gets the service name and build
        // number as two folder levels: Api, 3 and app.dll give Api/3/app.dll.
        var files = holo.Services?.Where(s => s.Builds != null).ExpandAs(s => s.Builds.ExpandAs(b => b.Files.Select(f => CloneWithPrefix(s.Name, b.Build.ToString(), f)))).ToList();
        await FileDownloadHandler(holo.Id, files);
    }

    /// <summary>
    /// Returns a clone with the prefix joined as a directory through Path.Combine, using the
    /// platform separator.
    /// </summary>
    internal static Welbelio.Glow.SDK.HologramDescriptors.FileInfo CloneWithPrefix(string prefix, Welbelio.Glow.SDK.HologramDescriptors.FileInfo f)
    {
        var clone = f.Clone();
        clone.Filename = Path.Combine(prefix, f.Filename);
        return clone;
    }
    internal static Welbelio.Glow.SDK.HologramDescriptors.FileInfo CloneWithPrefix(string prefix1, string prefix2, Welbelio.Glow.SDK.HologramDescriptors.FileInfo f)
    {
        var clone = f.Clone();
        clone.Filename = Path.Combine(prefix1, prefix2, f.Filename);
        return clone;
    }

    #endregion

    #region Clipboard Copy

    protected async Task CopyToClipboardWithDomain(string text)
    {
        try
        {
            await this.JSRuntime.InvokeVoidAsync("CopyToClipboard", this.Domain + text);
        }
        catch
        {
        }
    }
    protected async Task CopyToClipboard(string text)
    {
        try
        {
            await this.JSRuntime.InvokeVoidAsync("CopyToClipboard", text);
        }
        catch
        {
        }
    }

    #endregion


    private string _searchText;
    /// <summary>
    /// Each assignment refilters the view model and rerenders, so the view model must already exist
    /// from OnInitialized.
    /// </summary>
    private string searchText
    {
        get => _searchText;
        set
        {
            _searchText = value;
            this.ViewModel.ReApplyFilter(value);
            this.StateHasChanged();
        }
    }

    /// <summary>
    /// An empty query lists all non-null service names. Otherwise it does a case-insensitive
    /// substring match, so auth finds AuthService. A null hologram or service list gives an empty
    /// list.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete_Services(string value, CancellationToken cancellationtoken)
    {
        if (string.IsNullOrEmpty(value))
            return this.Hologram?.Services?.Where(x => x?.Name != null).Select(x => x.Name).ToList() ?? new List<string>();
        return this.Hologram?.Services?.Where(x => x?.Name != null).Select(x => x.Name).Where(x => x.Contains(value, StringComparison.OrdinalIgnoreCase)).ToList() ?? new List<string>();
    }
    /// <summary>
    /// An empty query returns the prefix list itself rather than a copy.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete_Domain(string value, CancellationToken cancellationtoken)
    {
        if (string.IsNullOrEmpty(value))
            return this.AutoCompleteUrlPrefix ?? new();
        return this.AutoCompleteUrlPrefix?.Where(x => x != null && x.Contains(value, StringComparison.OrdinalIgnoreCase)).ToList() ?? new();
    }
}
