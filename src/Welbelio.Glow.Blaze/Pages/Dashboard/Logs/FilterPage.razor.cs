/*
 * Lets a user edit the log filters for one quantum space, then navigates to the log index with
 * those filters in its query string. On start, the page loads the view model's metadata and copies
 * any filter values from its own query string into the view model. The form fields then write
 * straight into the view model, and Save turns those values into the index URI. Autocomplete
 * suggestions come from lists and from a nested service→module→action map held by the view model.
 * The back button is intercepted: when the edited values differ from the query values, a dialog
 * resolves a shared TaskCompletionSource that the back callback is awaiting.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Logs;

/// <summary>
/// Access needs an authorized user. The route segment must parse as a long and binds to
/// QuantumSpace; every filter arrives through the query string instead.
/// </summary>
[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Logs/Filter")]
public class FilterPage : PageBase<FilterViewModel>
{
    /// <summary>
    /// Gives this page's address with no filters: the route segments are passed to
    /// BlazorHelpers.BuildUri in order, with no query pairs.
    /// </summary>
    public static string BuildURI(long QuantumSpace)
    {
        return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs", "Filter" });
    }

    /// <summary>
    /// Gives this page's address with every filter carried as a query pair. This is the form a
    /// caller uses to reopen the editor on an existing filter set.
    /// </summary>
    public static string BuildURI(
        long QuantumSpace,
        string Filter_RayId,
        string Filter_RayTag,
        string Filter_EntryMethod,
        string Filter_ClientId,
        string Filter_SourceIP,
        string Filter_DeploymentId,
        string Filter_ServiceName,
        string Filter_ModuleName,
        string Filter_ActionName,
        string Filter_Category,
        string Filter_Message,
        string Filter_AppUserId,
        string Filter_AppUserName,
        string Filter_AppUserEmail,
        List<LogFilterPropertyEntry>? filter_Properties)
    {
        // Each query key matches the name of one of this page's SupplyParameterFromQuery
        // properties, so the page reads these values back as parameters. The property list goes
        // out as one JSON string under Filter_Properties_Json, and a null list passes a null
        // value.
        return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs", "Filter" },
            ("Filter_RayId", Filter_RayId),
            ("Filter_RayTag", Filter_RayTag),
            ("Filter_EntryMethod", Filter_EntryMethod),
            ("Filter_ClientId", Filter_ClientId),
            ("Filter_SourceIP", Filter_SourceIP),
            ("Filter_DeploymentId", Filter_DeploymentId),
            ("Filter_ServiceName", Filter_ServiceName),
            ("Filter_ModuleName", Filter_ModuleName),
            ("Filter_ActionName", Filter_ActionName),
            ("Filter_Category", Filter_Category),
            ("Filter_Message", Filter_Message),
            ("Filter_AppUserId", Filter_AppUserId),
            ("Filter_AppUserName", Filter_AppUserName),
            ("Filter_Properties_Json", filter_Properties?.ToJSON()),
            ("Filter_AppUserEmail", Filter_AppUserEmail));
    }

    /// <summary>
    /// Filled by dependency injection before use; the null! initializer only silences the nullable
    /// warning.
    /// </summary>
    [Inject]
    private ILogger<FilterPage> logger { get; set; } = null!;

    /// <summary>
    /// Bound from the {QuantumSpace:long} route segment.
    /// </summary>
    [Parameter]
    public long QuantumSpace { get; set; }

    /// <summary>
    /// Each Filter_* query property is null when its key is absent from the query string. These
    /// values seed the view model in OnInitializedAsync and remain the baseline that
    /// btn_CaptureBack_CB compares edits against.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_RayId { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_RayTag { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_EntryMethod { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_ClientId { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_SourceIP { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_DeploymentId { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_ServiceName { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_ModuleName { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_ActionName { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_Category { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_Message { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_AppUserId { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_AppUserName { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_AppUserEmail { get; set; }

    /// <summary>
    /// A JSON-encoded List&lt;LogFilterPropertyEntry&gt;, parsed during initialization and compared
    /// by re-serializing the view model's list.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery]
    public string? Filter_Properties_Json { get; set; }

    /// <summary>
    /// Escape may close the unsaved-changes dialog.
    /// </summary>
    private DialogOptions dialogOptions { get; set; } = new DialogOptions() { CloseOnEscapeKey = true, };
    /// <summary>
    /// Controls whether the unsaved-changes dialog is shown. It is set by btn_CaptureBack_CB,
    /// cleared by each dialog button, and kept in sync through VisibleChanged.
    /// </summary>
    private bool dialogVisible { get; set; } = false;

    /// <summary>
    /// The view model gets this page and the inherited ConnectionManager.
    /// </summary>
    protected override FilterViewModel ConstructViewModel()
    {
        return new FilterViewModel(this, ConnectionManager);
    }

    /// <summary>
    /// Initialization order: quantum space, breadcrumb, metadata, then the query overrides. Query
    /// values are applied only after LoadAsync, so they are not overwritten by whatever loading
    /// puts into the view model.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Paired with EndOperation in the finally block, so the operation is closed on both
        // success and failure.
        await StartOperation("LOGS", "");

        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            // The quantum space has to be set up before metadata for it can be loaded.
            await EnsureQuantumSpace(QuantumSpace);

            // Save pops this breadcrumb before navigating away.
            PushBreadcrumb("Log Filters");

            BusyStatusMsg = "Loading metadata...";
            // A null ViewModel yields a completed task, so the await does not throw here.
            await (ViewModel?.LoadAsync(CancellationToken.None) ?? Task.CompletedTask);

            // Only values present in the query overwrite the view model. A missing key leaves the
            // field as it was after loading, and an empty-but-present value still overwrites it.
            if (Filter_RayId != null)
                ViewModel.filter_RayId = Filter_RayId;
            if (Filter_RayTag != null)
                ViewModel.filter_RayTag = Filter_RayTag;
            if (Filter_EntryMethod != null)
                ViewModel.filter_EntryMethod = Filter_EntryMethod;
            if (Filter_ClientId != null)
                ViewModel.filter_ClientId = Filter_ClientId;
            if (Filter_SourceIP != null)
                ViewModel.filter_SourceIP = Filter_SourceIP;
            if (Filter_DeploymentId != null)
                ViewModel.filter_DeploymentId = Filter_DeploymentId;
            if (Filter_ServiceName != null)
                ViewModel.filter_ServiceName = Filter_ServiceName;
            if (Filter_ModuleName != null)
                ViewModel.filter_ModuleName = Filter_ModuleName;
            if (Filter_ActionName != null)
                ViewModel.filter_ActionName = Filter_ActionName;
            if (Filter_Category != null)
                ViewModel.filter_Category = Filter_Category;
            if (Filter_Message != null)
                ViewModel.filter_Message = Filter_Message;
            if (Filter_AppUserId != null)
                ViewModel.filter_AppUserId = Filter_AppUserId;
            if (Filter_AppUserName != null)
                ViewModel.filter_AppUserName = Filter_AppUserName;
            if (Filter_AppUserEmail != null)
                ViewModel.filter_AppUserEmail = Filter_AppUserEmail;

            // The property filters get their own try block, so bad JSON shows an error but
            // initialization still completes.
            if (Filter_Properties_Json != null)
            {
                try
                {
                    // Keys and values pass through TrimOrNull, and entries whose key or value
                    // comes back null are dropped. If FromJSON returns null, the ?. chain stores
                    // null in filter_Properties instead of an empty list.
                    ViewModel.filter_Properties = Filter_Properties_Json
                        .FromJSON<List<LogFilterPropertyEntry>>()?
                        .Select(kv => new LogFilterPropertyEntry
                        {
                            Key = kv.Key?.TrimOrNull(),
                            Value = kv.Value?.TrimOrNull(),
                        })
                        .Where(kv => kv.Key != null && kv.Value != null)
                        .ToList();
                }
                catch
                {
                    // The exception is swallowed. filter_Properties keeps its value from loading,
                    // and the page goes on to MarkInitialized.
                    await ShowOperationError("Invalid property filters");
                }
            }

            // Reached only when every step above succeeded, apart from a property-JSON failure,
            // which is handled inline.
            MarkInitialized();
        }
        catch (Exception ex)
        {
            // Any other failure reports the error and leaves the page, so a half-initialized form
            // is never shown.
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Applies the current edits by navigating to the log index page with every view-model filter.
    /// The breadcrumb pushed during initialization is removed first. The two false arguments mean
    /// no forced reload and no history replacement. Called by the Apply Filter button and, through
    /// InvokeAsync, by the dialog's Apply.
    /// </summary>
    private async Task Save()
    {
        PopBreadcrumb();
        NavigationManager.NavigateTo(Index.BuildURI(
            QuantumSpace,
            ViewModel.filter_RayId,
            ViewModel.filter_RayTag,
            ViewModel.filter_EntryMethod,
            ViewModel.filter_ClientId,
            ViewModel.filter_SourceIP,
            ViewModel.filter_DeploymentId,
            ViewModel.filter_ServiceName,
            ViewModel.filter_ModuleName,
            ViewModel.filter_ActionName,
            ViewModel.filter_Category,
            ViewModel.filter_Message,
            ViewModel.filter_AppUserId,
            ViewModel.filter_AppUserName,
            ViewModel.filter_AppUserEmail,
            ViewModel.filter_Properties), false, false);
    }

    /// <summary>
    /// Suggests service names from the top-level keys of Autocomplete_ServiceModuleAction. Empty
    /// input returns every key. Otherwise it keeps keys containing the input, ignoring case. For
    /// example, keys {"Billing","Auth"} with input "bil" give {"Billing"}. A null map gives an
    /// empty set.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete_ServiceName(string value, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(value)) return ViewModel.Autocomplete_ServiceModuleAction?.Keys.ToHashSet() ?? new HashSet<string>();
        return ViewModel.Autocomplete_ServiceModuleAction?.Keys.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true).ToHashSet() ?? new HashSet<string>();
    }

    /// <summary>
    /// Suggests module names. When the current service filter is an exact key of the map, only that
    /// service's modules are offered. Otherwise the modules of all services are merged. The HashSet
    /// ensures a module name shared by several services appears once.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete_ModuleName(string value, CancellationToken cancellationToken)
    {
        var excluded = new HashSet<string>();

        if (ViewModel.Autocomplete_ServiceModuleAction == null) return excluded;
        // A null service filter is looked up as the empty string, which normally misses and falls
        // through to the all-services branch.
        if (ViewModel.Autocomplete_ServiceModuleAction.TryGetValue(ViewModel.filter_ServiceName ?? string.Empty, out var service_lvl))
        {
            if (string.IsNullOrEmpty(value)) excluded.AddFromSource(service_lvl.Keys);
            else excluded.AddFromSource(service_lvl.Keys.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true));
        }
        else
        {
            // The service filter is empty or unknown, so modules from every service are offered.
            foreach (var (service, module_lvl) in ViewModel.Autocomplete_ServiceModuleAction)
            {
                if (string.IsNullOrEmpty(value)) excluded.AddFromSource(module_lvl.Keys);
                else excluded.AddFromSource(module_lvl.Keys.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true));
            }
        }

        return excluded;
    }

    /// <summary>
    /// Suggests action names at three levels of narrowing. If both the service and module filters
    /// are exact keys, only that module's actions are offered. If the service matches but the
    /// module does not, actions from every module of every service are offered, not just that
    /// service's. If the service does not match, the same full set is offered. Input filtering is
    /// the same case-insensitive substring test as above.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete_ActionName(string value, CancellationToken cancellationToken)
    {
        var excluded = new HashSet<string>();

        if (ViewModel.Autocomplete_ServiceModuleAction == null) return excluded;
        if (ViewModel.Autocomplete_ServiceModuleAction.TryGetValue(ViewModel.filter_ServiceName ?? string.Empty, out var service_lvl))
        {
            // Service {"Auth": {"Login": ["Start","Finish"]}} with module filter "Login" and input
            // "fin" gives {"Finish"}.
            if (service_lvl.TryGetValue(ViewModel.filter_ModuleName ?? string.Empty, out var module_lvl))
            {
                if (string.IsNullOrEmpty(value)) excluded.AddFromSource(module_lvl);
                else excluded.AddFromSource(module_lvl.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true));
            }
            else
            {
                // The module filter did not match inside the chosen service, so the search widens
                // to all services.
                foreach (var (service, _module_lvl) in ViewModel.Autocomplete_ServiceModuleAction)
                {
                    foreach (var module in _module_lvl.Values)
                    {
                        if (string.IsNullOrEmpty(value)) excluded.AddFromSource(module);
                        else excluded.AddFromSource(module.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true));
                    }
                }
            }
        }
        else
        {
            // No service match, so actions from every module of every service are gathered.
            foreach (var (service, module_lvl) in ViewModel.Autocomplete_ServiceModuleAction)
            {
                foreach (var module in module_lvl.Values)
                {
                    if (string.IsNullOrEmpty(value)) excluded.AddFromSource(module);
                    else excluded.AddFromSource(module.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true));
                }
            }
        }

        return excluded;
    }

    /// <summary>
    /// These wrappers adapt the flat suggestion lists to the autocomplete signature; the
    /// cancellation token is not used.
    /// </summary>
    private Task<IEnumerable<string>> autocomplete_DeploymentId(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_DeploymentIds);
    }

    private Task<IEnumerable<string>> autocomplete_EntryMethod(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_EntryMethods);
    }

    private Task<IEnumerable<string>> autocomplete_Category(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_Categories);
    }

    private Task<IEnumerable<string>> autocomplete_ClientId(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_ClientIds);
    }

    private Task<IEnumerable<string>> autocomplete_SourceIP(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_SourceIPs);
    }

    private Task<IEnumerable<string>> autocomplete_RayTag(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_RayTags);
    }

    private Task<IEnumerable<string>> autocomplete_AppUserId(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_AppUserIds);
    }

    private Task<IEnumerable<string>> autocomplete_AppUserName(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_AppUserNames);
    }

    private Task<IEnumerable<string>> autocomplete_AppUserEmail(string value, CancellationToken cancellationtoken)
    {
        return autocomplete(value, ViewModel.Autocomplete_AppUserEmails);
    }

    /// <summary>
    /// Shared filter for the flat lists. Empty input returns the list itself rather than a copy.
    /// Otherwise it returns a new list of entries containing the input, ignoring case. Unlike the
    /// service/module/action methods, duplicates are not removed. A null list gives an empty list.
    /// </summary>
    private async Task<IEnumerable<string>> autocomplete(string value, List<string>? fromSet)
    {
        if (string.IsNullOrEmpty(value)) return fromSet ?? new List<string>();
        return fromSet?.Where(x => x?.Contains(value, StringComparison.OrdinalIgnoreCase) == true).ToList() ?? new List<string>();
    }

    /// <summary>
    /// Each dialog button hides the dialog and completes the pending back request: null means
    /// Cancel, false means Discard, true means Apply. TrySetResult and ?. make a click with no
    /// pending request, or a second click, do nothing.
    /// </summary>
    private async Task btn_Dialog_Cancel()
    {
        dialogVisible = false;
        tcs_applyChanges?.TrySetResult(null);
    }

    private async Task btn_Dialog_Discard()
    {
        dialogVisible = false;
        tcs_applyChanges?.TrySetResult(false);
    }

    private async Task btn_Dialog_Apply()
    {
        dialogVisible = false;
        tcs_applyChanges?.TrySetResult(true);
    }

    /// <summary>
    /// Shared between btn_CaptureBack_CB and the three dialog buttons. A new instance is created
    /// each time the dialog opens.
    /// </summary>
    private TaskCompletionSource<bool?>? tcs_applyChanges;
    /// <summary>
    /// Its return value goes to PageTitleEx as CaptureBackButton. It returns true when nothing
    /// changed or on Discard, and false on Cancel or Apply. Apply also schedules Save, so leaving
    /// goes through the index URI with the edits.
    /// </summary>
    private async Task<bool> btn_CaptureBack_CB()
    {
        // Edits are measured against the query values. The property list is compared as serialized
        // JSON, so a null list and an absent query value count as equal.
        if (
            ViewModel.filter_RayId == Filter_RayId &&
            ViewModel.filter_RayTag == Filter_RayTag &&
            ViewModel.filter_EntryMethod == Filter_EntryMethod &&
            ViewModel.filter_ClientId == Filter_ClientId &&
            ViewModel.filter_SourceIP == Filter_SourceIP &&
            ViewModel.filter_DeploymentId == Filter_DeploymentId &&
            ViewModel.filter_ServiceName == Filter_ServiceName &&
            ViewModel.filter_ModuleName == Filter_ModuleName &&
            ViewModel.filter_ActionName == Filter_ActionName &&
            ViewModel.filter_Category == Filter_Category &&
            ViewModel.filter_Message == Filter_Message &&
            ViewModel.filter_AppUserId == Filter_AppUserId &&
            ViewModel.filter_AppUserName == Filter_AppUserName &&
            ViewModel.filter_AppUserEmail == Filter_AppUserEmail &&
            (ViewModel.filter_Properties?.ToJSON()) == Filter_Properties_Json
            )
            return true;

        // RunContinuationsAsynchronously makes the code after the await run separately instead of
        // inline inside a dialog button's TrySetResult call.
        tcs_applyChanges = new TaskCompletionSource<bool?>(TaskCreationOptions.RunContinuationsAsynchronously);

        dialogVisible = true;
        // Re-render so the dialog appears before this method suspends.
        StateHasChanged();

        // Suspends until one of the three dialog buttons sets a result.
        bool? result = await tcs_applyChanges.Task;

        if (result == null) return false;
        if (result == true)
        {
            // Save is dispatched through InvokeAsync without being awaited, so this callback
            // returns false straight away.
            InvokeAsync(Save).IgnoreWarning();
            return false;
        }

        return true;
    }

    /// <summary>
    /// The layout is built by hand: the dialog first, then the title, toolbar and form. Each
    /// RenderFragment has its own builder, so sequence numbers inside a fragment start again at 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "Options", dialogOptions);
        builder.AddComponentParameter(2, "Visible", dialogVisible);
        // Keeps dialogVisible in step when the dialog closes itself, for example on Escape.
        builder.AddComponentParameter(3, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => dialogVisible = value));
        builder.AddComponentParameter(4, "DialogContent", (RenderFragment)(content =>
            content.AddMarkupContent(0, "<div style=\"margin: 10px 20px; font-size: 16px; text-align: center;\">You have made changes to the Filters.<br>Do you wish to Discard or Apply them?</div>")));
        builder.AddComponentParameter(5, "DialogActions", (RenderFragment)(actions =>
        {
            actions.AddContent(0, DialogButton("Cancel", null, btn_Dialog_Cancel));
            actions.AddContent(1, DialogButton("Discard", Color.Error, btn_Dialog_Discard));
            actions.AddContent(2, DialogButton("Apply", Color.Primary, btn_Dialog_Apply));
        }));
        builder.CloseComponent();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "style", "display:flex; flex-direction:column;");

        builder.OpenComponent<PageTitleEx>(8);
        builder.AddComponentParameter(9, "Icon", "/img/Filter.png");
        // Routes the title's back button through btn_CaptureBack_CB so unsaved edits can be
        // caught.
        builder.AddComponentParameter(10, "CaptureBackButton", new Func<Task<bool>>(btn_CaptureBack_CB));
        builder.AddComponentParameter(11, "Title", "Log Filters");
        builder.CloseComponent();

        builder.AddMarkupContent(12, "<div class=\"page_toolbar\" style=\"overflow-y:hidden;\"></div>");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "style", "max-width: 800px;");

        builder.OpenComponent<EditForm>(15);
        // The form is bound to the view model and validated by DataAnnotationsValidator. The Apply
        // button below is a plain button that calls Save directly, not a submit button.
        builder.AddComponentParameter(16, "Model", ViewModel);
        builder.AddComponentParameter(17, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<DataAnnotationsValidator>(0);
            form.CloseComponent();

            form.OpenComponent<MudCard>(1);
            form.AddComponentParameter(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardContent>(0);
                card.AddComponentParameter(1, "ChildContent", (RenderFragment)BuildFilterFields);
                card.CloseComponent();

                card.OpenComponent<MudCardActions>(2);
                card.AddComponentParameter(3, "ChildContent", (RenderFragment)(cardActions =>
                {
                    cardActions.OpenComponent<MudButton>(0);
                    cardActions.AddComponentParameter(1, "ButtonType", ButtonType.Button);
                    cardActions.AddComponentParameter(2, "Variant", Variant.Filled);
                    cardActions.AddComponentParameter(3, "Color", Color.Primary);
                    cardActions.AddComponentParameter(4, "Class", "ml-2");
                    cardActions.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                    cardActions.AddComponentParameter(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Apply Filter")));
                    cardActions.CloseComponent();
                }));
                card.CloseComponent();
            }));
            form.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(18, "<br><br>");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the filter inputs in grouped rows. Each field shows a view-model value and writes
    /// edits straight back through its callback, so the view model always holds the current edits.
    /// </summary>
    private void BuildFilterFields(RenderTreeBuilder fields)
    {
        fields.AddContent(0, TextField("Filter by Ray Id", "[ Ray Id ]", ViewModel.filter_RayId, value => ViewModel.filter_RayId = value));
        // Only the Deployment Id field stops keypress events from bubbling to its parent elements.
        fields.AddContent(1, AutocompleteField("Filter by Deployment Id", "[ Deployment Id ]", autocomplete_DeploymentId, ViewModel.filter_DeploymentId, value => ViewModel.filter_DeploymentId = value, stopKeyPressPropagation: true));
        fields.AddContent(2, AutocompleteField("Filter by Method", "[ Method ]", autocomplete_EntryMethod, ViewModel.filter_EntryMethod, value => ViewModel.filter_EntryMethod = value, searchIcon: false));
        fields.AddMarkupContent(3, "<br><br>");

        fields.AddContent(4, AutocompleteField("Filter by Service name", "[ Service Name ]", autocomplete_ServiceName, ViewModel.filter_ServiceName, value => ViewModel.filter_ServiceName = value, searchIcon: false));
        fields.AddContent(5, AutocompleteField("Filter by Module name", "[ Module Name ]", autocomplete_ModuleName, ViewModel.filter_ModuleName, value => ViewModel.filter_ModuleName = value, searchIcon: false));
        fields.AddContent(6, AutocompleteField("Filter by Action name", "[ Action Name ]", autocomplete_ActionName, ViewModel.filter_ActionName, value => ViewModel.filter_ActionName = value, searchIcon: false));
        fields.AddMarkupContent(7, "<br><br>");

        fields.AddContent(8, AutocompleteField("Filter by Client Id", "[ Client Id ]", autocomplete_ClientId, ViewModel.filter_ClientId, value => ViewModel.filter_ClientId = value));
        fields.AddContent(9, AutocompleteField("Filter by Source IP", "[ Source IP ]", autocomplete_SourceIP, ViewModel.filter_SourceIP, value => ViewModel.filter_SourceIP = value));
        fields.AddMarkupContent(10, "<br><br>");

        fields.AddContent(11, AutocompleteField("Filter by Logger Category", "[ Logger Category ]", autocomplete_Category, ViewModel.filter_Category, value => ViewModel.filter_Category = value));
        // With immediate off, the message filter updates the view model when the field changes,
        // not on every keystroke.
        fields.AddContent(12, TextField("Filter by Log Message", "[ Log Message ]", ViewModel.filter_Message, value => ViewModel.filter_Message = value, immediate: false));
        fields.AddMarkupContent(13, "<br><br>");

        fields.AddContent(14, AutocompleteField("Filter by Tag", "[ Ray Tag ]", autocomplete_RayTag, ViewModel.filter_RayTag, value => ViewModel.filter_RayTag = value));
        fields.AddContent(15, AutocompleteField("Filter by Application User Id", "[ App User Id ]", autocomplete_AppUserId, ViewModel.filter_AppUserId, value => ViewModel.filter_AppUserId = value));
        fields.AddContent(16, AutocompleteField("Filter by Application User Name", "[ App User Name ]", autocomplete_AppUserName, ViewModel.filter_AppUserName, value => ViewModel.filter_AppUserName = value));
        fields.AddContent(17, AutocompleteField("Filter by Application User Email", "[ App User Email ]", autocomplete_AppUserEmail, ViewModel.filter_AppUserEmail, value => ViewModel.filter_AppUserEmail = value));
        fields.AddMarkupContent(18, "<br><br>");

        fields.OpenElement(19, "div");

        fields.OpenElement(20, "div");
        fields.AddMarkupContent(21, "<span style=\"font-size: 14px; opacity: 0.9; margin-right:10px;\">Properties</span>");
        fields.OpenComponent<MudIconButton>(22);
        fields.AddComponentParameter(23, "Icon", Icons.Material.Filled.Add);
        // Adds an entry to the view model. The EventCallback re-renders the component, so the new
        // row appears.
        fields.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.AddNewPropertyEntry()));
        fields.CloseComponent();
        fields.CloseElement();

        fields.OpenElement(25, "div");
        fields.AddAttribute(26, "style", "margin-left: 20px;");
        if (ViewModel.filter_Properties != null)
        {
            // Every row reuses sequence numbers 27–32, and no key is set, so Blazor matches rows
            // to entries by their position.
            foreach (var propFilter in ViewModel.filter_Properties)
            {
                fields.OpenComponent<MudStack>(27);
                fields.AddComponentParameter(28, "Row", true);
                fields.AddComponentParameter(29, "AlignItems", AlignItems.Start);
                fields.AddComponentParameter(30, "Justify", Justify.FlexStart);
                fields.AddComponentParameter(31, "ChildContent", (RenderFragment)(row =>
                {
                    row.AddContent(0, TextField("Filter by Property Key", "[ Property Key ]", propFilter.Key, value => propFilter.Key = value));
                    row.AddContent(1, TextField("Filter by Property Value", "[ Property Value ]", propFilter.Value, value => propFilter.Value = value));
                    row.OpenComponent<MudIconButton>(2);
                    row.AddComponentParameter(3, "Icon", Icons.Material.Filled.Delete);
                    // Removes this row's own entry object. The foreach variable is captured
                    // separately for each iteration, so each delete button targets its own entry.
                    row.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ViewModel.filter_Properties.Remove(propFilter); }));
                    row.CloseComponent();
                }));
                fields.CloseComponent();
                fields.AddMarkupContent(32, "<br>");
            }
        }
        fields.CloseElement();

        fields.CloseElement();
    }

    /// <summary>
    /// Builds a dialog action button. When color is null the Color parameter is left out, so
    /// MudButton uses its default.
    /// </summary>
    private RenderFragment DialogButton(string text, Color? color, Func<Task> onClick) => button =>
    {
        button.OpenComponent<MudButton>(0);
        if (color.HasValue)
            button.AddComponentParameter(1, "Color", color.Value);
        button.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        button.AddComponentParameter(3, "Class", "mx-8");
        button.AddComponentParameter(4, "Style", "font-size: 14px;");
        button.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        button.CloseComponent();
    };

    /// <summary>
    /// Builds a clearable text field with a search icon that reports each change through
    /// valueChanged. It is immediate unless told otherwise.
    /// </summary>
    private RenderFragment TextField(string label, string placeholder, string? value, Action<string> valueChanged, bool immediate = true) => field =>
    {
        field.OpenComponent<MudTextField<string>>(0);
        field.AddComponentParameter(1, "Label", label);
        field.AddComponentParameter(2, "Placeholder", placeholder);
        field.AddComponentParameter(3, "Clearable", true);
        if (immediate)
            field.AddComponentParameter(4, "Immediate", true);
        field.AddComponentParameter(5, "Adornment", Adornment.Start);
        field.AddComponentParameter(6, "AdornmentIcon", Icons.Material.Filled.Search);
        field.AddComponentParameter(7, "Value", value);
        field.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        field.CloseComponent();
    };

    /// <summary>
    /// Builds a clearable autocomplete field. Suggestions come from searchFunc and are capped at
    /// 100. CoerceValue and CoerceText keep typed text as the value even when it matches no
    /// suggestion, and ResetValueOnEmptyText clears the value when the text is emptied.
    /// </summary>
    private RenderFragment AutocompleteField(
        string label,
        string placeholder,
        Func<string, CancellationToken, Task<IEnumerable<string>>> searchFunc,
        string? value,
        Action<string> valueChanged,
        bool searchIcon = true,
        bool stopKeyPressPropagation = false) => field =>
    {
        field.OpenComponent<MudAutocomplete<string>>(0);
        field.AddComponentParameter(1, "Label", label);
        field.AddComponentParameter(2, "Placeholder", placeholder);
        field.AddComponentParameter(3, "Clearable", true);
        field.AddComponentParameter(4, "Immediate", true);
        field.AddComponentParameter(5, "SearchFunc", searchFunc);
        field.AddComponentParameter(6, "CoerceValue", true);
        field.AddComponentParameter(7, "CoerceText", true);
        field.AddComponentParameter(8, "ResetValueOnEmptyText", true);
        field.AddComponentParameter(9, "MaxItems", (int?)100);
        // The search icon is optional, since several fields turn it off.
        if (searchIcon)
        {
            field.AddComponentParameter(10, "Adornment", Adornment.Start);
            field.AddComponentParameter(11, "AdornmentIcon", Icons.Material.Filled.Search);
        }
        // Stops keypress events from this field from bubbling to its parent elements.
        if (stopKeyPressPropagation)
            field.AddEventStopPropagationAttribute(12, "onkeypress", true);
        field.AddComponentParameter(13, "Value", value);
        field.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        field.CloseComponent();
    };
}
