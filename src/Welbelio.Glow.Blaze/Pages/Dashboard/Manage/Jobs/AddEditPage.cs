/*
 * Renders a Blazor page, reached by an add route or an edit route, that lets a user create or
 * change a purge job within a quantum space. OnInitializedAsync sets up the quantum space, loads
 * the view model and fills two selection lists from its app-job purge metadata. BuildRenderTree
 * then builds an EditForm whose fields write straight into the view model and its per-category
 * metadata objects. The state and type chip sets go through the selectedStates and selectedTypes
 * properties, whose setters rewrite the metadata filter flags, so the lists and the flags stay in
 * step. A valid submit calls Save, which navigates back to the job list only when the view model
 * reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;
using Welbelio.Glow.Base.GUI;
using LogsJobSubCategories = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs.JobSubCategories;
using ArchivesJobSubCategories = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Archives.JobSubCategories;
using MetricsJobSubCategories = Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics.JobSubCategories;
using AppJobsJobSubCategories = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs.JobSubCategories;
using AppStateMachinesJobSubCategories = Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines.JobSubCategories;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Jobs;


/// <summary>
/// Only authenticated users reach the page. The first route leaves JobId null (add mode); the
/// second binds JobId from the URL (edit mode).
/// </summary>
[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Jobs/Add")]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Jobs/{JobId:long}/Edit")]
public class AddEditPage : PageBase<AddEditViewModel>
{
    /// <summary>
    /// Builds a URL that matches the add route template; the overload below builds one that matches
    /// the edit template.
    /// </summary>
    public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Jobs", "Add");
    public static string BuildURI(long QuantumSpace, long JobId) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Jobs", JobId, "Edit");

    [Inject]
    ILogger<AddEditPage> logger {  get; set; }
   
    [Parameter]
    public long QuantumSpace { get; set; }

    [Parameter]
    public long? JobId { get; set; }

    /// <summary>
    /// True only when the edit route supplied JobId. It picks the page title and breadcrumb text,
    /// and JobId also goes to the view model.
    /// </summary>
    public bool isEditing => JobId.HasValue;

    /// <summary>
    /// Added as a valueless attribute to each element and markup string this page writes itself, so
    /// the component's scoped stylesheet rules, which are keyed on this attribute, match them.
    /// </summary>
    const string CssScope = "b-vr0dy6l8fz";

    /// <summary>
    /// Each log level offered in the level pickers, paired with its icon. Entry order is item order
    /// in the drop-down, and LogLevel.None has no entry, so it can't be picked here.
    /// </summary>
    static readonly (LogLevel Level, string Icon)[] LogLevelIcons =
    {
        (LogLevel.Trace, "/img/dark/trace2.png"),
        (LogLevel.Debug, "/img/Debug.png"),
        (LogLevel.Information, "/img/Information.png"),
        (LogLevel.Warning, "/img/Warning.png"),
        (LogLevel.Error, "/img/Error.png"),
        (LogLevel.Critical, "/img/Siren_On_Red.png"),
    };

    /// <summary>
    /// Chips for the By Type filter. Value must lower-case to the exact strings fixFiltersFromList
    /// tests ('onetime', 'recurring'), or a selected chip sets no flag. Text is the label, Color
    /// the text colour and Title the tooltip.
    /// </summary>
    static readonly (string Value, string Text, string Color, string Title)[] JobTypeChips =
    {
        ("OneTime", "One-Time", "#DDD", "Include One-Time jobs in list"),
        ("Recurring", "Recurring", "#CFF", "Include Recurring jobs in list"),
    };

    /// <summary>
    /// State chips for app-job purges: all seven states that fixFiltersFromList maps onto
    /// Metadata_AppJobs_Purge.
    /// </summary>
    static readonly (string Value, string Text, string Color, string Title)[] AppJobStateChips =
    {
        ("Pending", "Pending", "#DDD", "Include Pending jobs in filter"),
        ("Scheduled", "Scheduled", "#DDD", "Include Scheduled jobs in filter"),
        ("Running", "Running", "#CFF", "Include Running jobs in filter"),
        ("Completed", "Completed", "#CFC", "Include Completed jobs in filter"),
        ("Failed", "Failed", "#FEC", "Include Failed jobs in filter"),
        ("Faulted", "Faulted", "#FCC", "Include Faulted jobs in filter"),
        ("Canceled", "Canceled", "#FEC", "Include Canceled jobs in filter"),
    };

    /// <summary>
    /// State chips for state-machine purges: only the four states Metadata_AppStateMachines_Purge
    /// has flags for. These chips write the same selectedStates list, so choosing here also clears
    /// Pending, Scheduled and Failed on the app-job metadata.
    /// </summary>
    static readonly (string Value, string Text, string Color, string Title)[] StateMachineStateChips =
    {
        ("Running", "Running", "#CFF", "Include Running jobs in filter"),
        ("Completed", "Completed", "#CFC", "Include Completed jobs in filter"),
        ("Faulted", "Faulted", "#FCC", "Include Faulted jobs in filter"),
        ("Canceled", "Canceled", "#FEC", "Include Canceled jobs in filter"),
    };
   

    // ---- ctor
    public AddEditPage() { }

    /// <summary>
    /// Called by the base page to create the view model. JobId is null on the add route and set on
    /// the edit route.
    /// </summary>
    protected override AddEditViewModel ConstructViewModel()
    {
        return new AddEditViewModel(this, ConnectionManager, JobId);
    }

    // ---- Initialization
    protected override async Task OnInitializedAsync()
    {
        // StartOperation here and EndOperation in the finally block bracket the whole setup, so
        // EndOperation runs whether setup succeeds or throws.
        await StartOperation();
        try
        {
            // The quantum space from the route is set up before the breadcrumb is pushed and the
            // view model loads.
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb(isEditing ? "Edit" : "Add");
            // When ViewModel is null, the load is skipped by awaiting an already completed task.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

            // Runs after LoadAsync because it reads the loaded purge metadata. It writes straight
            // to the backing lists, not through the property setters, so the metadata flags are
            // not rewritten at this point.
            initFiltersList();

            MarkInitialized(); // View Model will no longer be null --> parameterview repaint
        }
        catch (Exception e)
        {
            // Any failure during setup is shown to the user, and the page navigates back instead
            // of rendering a half-loaded form.
            await ShowOperationError(e);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }


    /// <summary>
    /// Runs from the form's OnValidSubmit, so only after DataAnnotationsValidator finds no errors.
    /// On true from btn_Save_Click, the breadcrumb pushed at initialization is popped and the app
    /// goes to the job list. On false, or when ViewModel is null, the page stays as it is.
    /// </summary>
    async Task Save()
    {
        if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
        {
            PopBreadcrumb();
            // replace: false keeps this page in browser history; forceLoad: false navigates inside
            // the app without a full reload.
            this.NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), replace: false, forceLoad: false);
        }
    }

    /// <summary>
    /// Backing list of chosen state chip values. It starts empty and becomes null if a null
    /// selection is assigned.
    /// </summary>
    ICollection<string>? _selectedStates = new List<string>();
    /// <summary>
    /// Chip-set binding for states. The getter hands out a new list copy on each read. The setter
    /// stores a copy of the new selection and then rewrites the metadata filter flags, so every
    /// chip toggle updates the metadata at once. The AppJobs and AppStateMachines sections both
    /// bind to this same list.
    /// </summary>
    IReadOnlyCollection<string>? selectedStates
    {
        get {
            return _selectedStates?.ToList();
        }
        set
        {
            _selectedStates = value != null ? value.ToList() : null;
            fixFiltersFromList();
        }
    }
    /// <summary>
    /// Same pattern as selectedStates, for the OneTime and Recurring type chips. Setting it also
    /// rewrites the state flags, because fixFiltersFromList always recomputes both.
    /// </summary>
    ICollection<string>? _selectedTypes = new List<string>();
    IReadOnlyCollection<string>? selectedTypes
    {
        get
        {
            return _selectedTypes?.ToList();
        }
        set
        {
            _selectedTypes = value != null ? value.ToList() : null;
            fixFiltersFromList();
        }
    }
    /// <summary>
    /// Fills the two backing lists from the loaded metadata so the chips show the saved filters.
    /// For an AppStateMachines job, Completed, Running, Faulted and Canceled come from the
    /// state-machine metadata. For other categories, every state comes from the app-job metadata.
    /// Values are appended, so the lists are expected to start empty.
    /// </summary>
    void initFiltersList()
    {
        var meta = ViewModel.Metadata_AppJobs_Purge;
        // A state-machine purge job's states come from its own metadata, which has no Pending,
        // Scheduled or Failed.
        var smMeta = ViewModel.Category == JobCategories.AppStateMachines ? ViewModel.Metadata_AppStateMachines_Purge : null;
        // == binds before ??, so this reads smMeta?.Filter_Completed ?? (meta.Filter_Completed ==
        // true). Example: a state-machine job whose smMeta.Filter_Completed is false adds nothing,
        // whatever meta says. A Logs job (smMeta null) adds Completed only if
        // meta.Filter_Completed is true.
        if (smMeta?.Filter_Completed ?? meta.Filter_Completed == true)
            _selectedStates?.Add("Completed");
        if (smMeta == null && meta.Filter_Pending == true)
            _selectedStates?.Add("Pending");
        if (smMeta == null && meta.Filter_Scheduled == true)
            _selectedStates?.Add("Scheduled");
        if (smMeta?.Filter_Running ?? meta.Filter_Running == true)
            _selectedStates?.Add("Running");
        if (smMeta == null && meta.Filter_Failed == true)
            _selectedStates?.Add("Failed");
        if (smMeta?.Filter_Faulted ?? meta.Filter_Faulted == true)
            _selectedStates?.Add("Faulted");
        if (smMeta?.Filter_Canceled ?? meta.Filter_Canceled == true)
            _selectedStates?.Add("Canceled");
        // Type chips always come from the app-job metadata, whatever the category.
        if (meta.Filter_OneTime == true)
            _selectedTypes?.Add("OneTime");
        if (meta.Filter_Recurring == true)
            _selectedTypes?.Add("Recurring");
    }
    /// <summary>
    /// Rewrites every filter flag on Metadata_AppJobs_Purge, and the state flags on
    /// Metadata_AppStateMachines_Purge, from the two selection lists. Each flag becomes true or
    /// false, never left null, so a value that no longer appears in a list clears its flag.
    /// </summary>
    void fixFiltersFromList()
    {
        var meta = ViewModel.Metadata_AppJobs_Purge;
        // Chip values are lower-cased before matching, so the chip value 'Completed' matches
        // 'completed' below. Example: a selection of Running and Faulted sets those two flags true
        // and the other five false. With a null list, _stats is null and every state flag becomes
        // false.
        var _stats = _selectedStates?.Select(c => c?.ToString()?.ToLowerInvariant())?.WhereNotNullOrEmpty()?.ToList();
        meta.Filter_Completed = (_stats?.Contains("completed") ?? false);
        meta.Filter_Pending = (_stats?.Contains("pending") ?? false);
        meta.Filter_Scheduled = (_stats?.Contains("scheduled") ?? false);
        meta.Filter_Running = (_stats?.Contains("running") ?? false);
        meta.Filter_Failed = (_stats?.Contains("failed") ?? false);
        meta.Filter_Faulted = (_stats?.Contains("faulted") ?? false);
        meta.Filter_Canceled = (_stats?.Contains("canceled") ?? false);
        // The state-machine flags are copied from the app-job flags just computed, so both
        // metadata objects agree on the four shared states, whichever section's chips were
        // toggled.
        var smMeta = ViewModel.Metadata_AppStateMachines_Purge;
        smMeta.Filter_Completed = meta.Filter_Completed;
        smMeta.Filter_Running = meta.Filter_Running;
        smMeta.Filter_Faulted = meta.Filter_Faulted;
        smMeta.Filter_Canceled = meta.Filter_Canceled;
        // Type flags are recomputed from the current type list on every call, including calls
        // caused only by a state change.
        var _types = _selectedTypes?.Select(c => c?.ToString()?.ToLowerInvariant())?.WhereNotNullOrEmpty()?.ToList();
        meta.Filter_OneTime = _types?.Contains("onetime") ?? false;
        meta.Filter_Recurring = _types?.Contains("recurring") ?? false;
    }

    // ---- Layout
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per position so Blazor's diff can match frames between
        // renders. They must stay unique and in increasing order within this method.
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddAttribute(1, "Title", isEditing ? "Edit Job" : "Add new Job");
        builder.CloseComponent();
        builder.AddMarkupContent(2, $"<div class=\"page_toolbar_w_padding\" {CssScope}></div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, CssScope);
        builder.OpenComponent<EditForm>(5);
        // The form edits the view model directly, and its data annotations drive validation.
        builder.AddAttribute(6, "Model", ViewModel);
        builder.AddAttribute(7, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        // The edit context argument is ignored; the form body always comes from RenderFormContent.
        builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(9, $"<br {CssScope}>\r\n<br {CssScope}>");
    }

    void RenderFormContent(RenderTreeBuilder builder)
    {
        // Placed inside the form so the view model's data-annotation attributes are checked on
        // submit.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.OpenComponent<MudCard>(1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MudCardContent>(0);
            cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)RenderCardContent);
            cardBuilder.CloseComponent();
            cardBuilder.OpenComponent<MudCardActions>(2);
            cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)RenderCardActions);
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    void RenderCardContent(RenderTreeBuilder builder)
    {
        // Each input writes back to the view model in its change callback, so there is no separate
        // model copy to commit.
        RenderTextField(builder, 0, "Name", ViewModel.Name, value => ViewModel.Name = value);
        RenderTextField(builder, 1, "Description", ViewModel.Description, value => ViewModel.Description = value);

        builder.OpenComponent<MudCheckBox<bool>>(2);
        builder.AddAttribute(3, "Label", "Enabled");
        builder.AddAttribute(4, "Value", ViewModel.IsEnabled);
        builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.IsEnabled = value));
        builder.CloseComponent();

        RenderTextField(builder, 6, "Cron Expression", ViewModel.CronExpression, value => ViewModel.CronExpression = value,
            "Cron expression to used for scheduling job. Use https://crontab.guru for help");

        builder.AddMarkupContent(7, $"<br {CssScope}>");

        // Lists every JobCategories value, including None. With None chosen, no sub-category
        // selector or configuration is rendered.
        builder.OpenComponent<MudSelect<JobCategories>>(8);
        builder.AddAttribute(9, "Label", "Category");
        builder.AddAttribute(10, "Variant", Variant.Filled);
        builder.AddAttribute(11, "Value", ViewModel.Category);
        builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<JobCategories>(this, value => ViewModel.Category = value));
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            foreach (var item in Enum.GetValues<JobCategories>())
            {
                itemsBuilder.OpenComponent<MudSelectItem<JobCategories>>(0);
                itemsBuilder.AddAttribute(1, "Value", item);
                itemsBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, item)));
                itemsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Sub-category values are held as int so one selector can serve five different enums. The
        // switch picks the enum for the current category; a category without a case gets an empty
        // list.
        if (ViewModel.Category != JobCategories.None)
        {
            builder.OpenComponent<MudSelect<int>>(14);
            builder.AddAttribute(15, "Label", "Sub Category");
            builder.AddAttribute(16, "Variant", Variant.Filled);
            builder.AddAttribute(17, "Value", ViewModel.SubCategory);
            builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ViewModel.SubCategory = value));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                switch (ViewModel.Category)
                {
                    case JobCategories.Logs:
                        RenderSubCategoryItems<LogsJobSubCategories>(itemsBuilder);
                        break;
                    case JobCategories.Archives:
                        RenderSubCategoryItems<ArchivesJobSubCategories>(itemsBuilder);
                        break;
                    case JobCategories.Metrics:
                        RenderSubCategoryItems<MetricsJobSubCategories>(itemsBuilder);
                        break;
                    case JobCategories.AppJobs:
                        RenderSubCategoryItems<AppJobsJobSubCategories>(itemsBuilder);
                        break;
                    case JobCategories.AppStateMachines:
                        RenderSubCategoryItems<AppStateMachinesJobSubCategories>(itemsBuilder);
                        break;
                }
            }));
            builder.CloseComponent();
        }

        builder.AddMarkupContent(20, $"<br {CssScope}>\r\n<br {CssScope}>\r\n<br {CssScope}>");
        builder.AddMarkupContent(21, $"<div {CssScope}><span style=\"font-size:16px; opacity:0.85;\" {CssScope}>Job Configuration</span></div>");

        // Configuration appears only once a category and a non-zero sub-category are both chosen,
        // so an enum member whose value is 0 can be listed but shows no configuration. Each
        // category's section has its own sequence number, so changing category swaps the whole
        // section.
        if (ViewModel.Category != JobCategories.None && ViewModel.SubCategory != 0)
        {
            if (ViewModel.Category == JobCategories.Logs)
                RenderLogsPurge(builder, 22);
            if (ViewModel.Category == JobCategories.Archives)
                RenderArchivesPurge(builder, 23);
            if (ViewModel.Category == JobCategories.Metrics)
                RenderMetricsPurge(builder, 24);
            if (ViewModel.Category == JobCategories.AppJobs)
                RenderAppJobsPurge(builder, 25);
            if (ViewModel.Category == JobCategories.AppStateMachines)
                RenderAppStateMachinesPurge(builder, 26);
        }

        builder.AddMarkupContent(27, $"<br {CssScope}>");
    }

    void RenderCardActions(RenderTreeBuilder builder)
    {
        // Submit button: clicking it submits the EditForm, which validates and then calls Save.
        builder.OpenComponent<MudButton>(0);
        builder.AddAttribute(1, "ButtonType", ButtonType.Submit);
        builder.AddAttribute(2, "Variant", Variant.Filled);
        builder.AddAttribute(3, "Color", Color.Primary);
        builder.AddAttribute(4, "Class", "ml-2");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "Save")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the log purge settings as a key/value table bound to Metadata_Logs_Purge: a min/max
    /// level pair, date and volume filters, and text match fields under an Advanced panel. Edits
    /// write into the metadata at once, and the confirmation text is rebuilt from it on each
    /// render.
    /// </summary>
    void RenderLogsPurge(RenderTreeBuilder builder, int sequence)
    {
        var meta = ViewModel.Metadata_Logs_Purge;
        // A region gives this section its own sequence number space, so the inner numbers can
        // start at 0 without clashing with the caller's.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, CssScope);
        RenderKeyRow(builder, 2, "Logging Level : ", cell =>
        {
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "display:flex; width:200px; padding: 4px 0px; margin:6px 0px;");
            cell.AddAttribute(2, CssScope);
            RenderLogLevelSelect(cell, 3, "Minimum", meta.MinLogLevel, value => meta.MinLogLevel = value);
            cell.AddMarkupContent(4, $"<div style=\"width:20px;\" {CssScope}></div>");
            RenderLogLevelSelect(cell, 5, "Maximum", meta.MaxLogLevel, value => meta.MaxLogLevel = value);
            cell.CloseElement();
        });
        RenderRadioFilterRow(builder, 3, "By Date : ", meta.ByDate, value => meta.ByDate = value,
            "Older Than", "(in days)", meta.Date_OlderThan, value => meta.Date_OlderThan = value);
        RenderRadioFilterRow(builder, 4, "By Volume : ", meta.ByVolume, value => meta.ByVolume = value,
            "Keep Latest :", "(number of logs)", meta.Volume_KeepLatest, value => meta.Volume_KeepLatest = value);
        // An empty key keeps the Advanced panel in the value column, aligned with the rows above.
        RenderKeyRow(builder, 5, "", cell =>
        {
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "margin:6px 0px;");
            cell.AddAttribute(2, CssScope);
            cell.OpenComponent<MudExpansionPanel>(3);
            cell.AddAttribute(4, "Text", "Advanced");
            cell.AddAttribute(5, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenElement(0, "table");
                panel.AddAttribute(1, CssScope);
                // These text fields use Immediate, so each keystroke updates the metadata that the
                // confirmation message below is built from.
                RenderKeyRow(panel, 2, "Ray Tag : ", row => RenderDenseTextField(row, 0, meta.RayTag, value => meta.RayTag = value));
                RenderKeyRow(panel, 3, "Service Name : ", row => RenderDenseTextField(row, 0, meta.ServiceName, value => meta.ServiceName = value));
                RenderKeyRow(panel, 4, "Module Name : ", row => RenderDenseTextField(row, 0, meta.ModuleName, value => meta.ModuleName = value));
                RenderKeyRow(panel, 5, "Action Name : ", row => RenderDenseTextField(row, 0, meta.ActionName, value => meta.ActionName = value));
                RenderKeyRow(panel, 6, "Category : ", row => RenderDenseTextField(row, 0, meta.Category, value => meta.Category = value));
                RenderKeyRow(panel, 7, "Log Message : ", row => RenderDenseTextField(row, 0, meta.LogMessage, value => meta.LogMessage = value));
                panel.CloseElement();
            }));
            cell.CloseComponent();
            cell.CloseElement();
        });
        builder.CloseElement();
        RenderConfirmation(builder, 6, ViewModel.CreateLogPurgConfirmMessage());
        builder.CloseRegion();
    }

    /// <summary>
    /// Same layout as the log section but without level or text filters, bound to
    /// Metadata_Archives_Purge.
    /// </summary>
    void RenderArchivesPurge(RenderTreeBuilder builder, int sequence)
    {
        var meta = ViewModel.Metadata_Archives_Purge;
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, CssScope);
        RenderRadioFilterRow(builder, 2, "By Date : ", meta.ByDate, value => meta.ByDate = value,
            "Older Than", "Older archives than this value (in days) will be deleted.", meta.Date_OlderThan, value => meta.Date_OlderThan = value);
        RenderRadioFilterRow(builder, 3, "By Volume : ", meta.ByVolume, value => meta.ByVolume = value,
            "Keep Latest :", "Number of latest archives to keep", meta.Volume_KeepLatest, value => meta.Volume_KeepLatest = value);
        builder.CloseElement();
        RenderConfirmation(builder, 4, ViewModel.CreateArchivePurgConfirmMessage());
        builder.CloseRegion();
    }

    /// <summary>
    /// Metrics purges have only an age setting. It is a plain numeric field with no radio to turn
    /// it off, bound to Date_OlderThan.
    /// </summary>
    void RenderMetricsPurge(RenderTreeBuilder builder, int sequence)
    {
        var meta = ViewModel.Metadata_Metrics_Purge;
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, CssScope);
        RenderKeyRow(builder, 2, "By Date : ", cell => RenderNumericField(cell, 0, "Older Than", "Older metrics than this value (in days) will be deleted.",
            meta.Date_OlderThan, value => meta.Date_OlderThan = value));
        builder.CloseElement();
        RenderConfirmation(builder, 3, ViewModel.CreateMetricsPurgConfirmMessage());
        builder.CloseRegion();
    }

    /// <summary>
    /// Adds the type and state chip sets, which go through selectedTypes and selectedStates rather
    /// than the metadata directly. The date and volume filters bind to Metadata_AppJobs_Purge.
    /// </summary>
    void RenderAppJobsPurge(RenderTreeBuilder builder, int sequence)
    {
        var meta = ViewModel.Metadata_AppJobs_Purge;
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, CssScope);
        RenderKeyRow(builder, 2, "By Type : ", cell => RenderChipSet(cell, 0, selectedTypes, value => selectedTypes = value, JobTypeChips));
        RenderKeyRow(builder, 3, "By State : ", cell => RenderChipSet(cell, 0, selectedStates, value => selectedStates = value, AppJobStateChips));
        RenderRadioFilterRow(builder, 4, "By Date : ", meta.ByDate, value => meta.ByDate = value,
            "Older Than", "Older AppJobs than this value (in days) will be deleted.", meta.Date_OlderThan, value => meta.Date_OlderThan = value);
        RenderRadioFilterRow(builder, 5, "By Volume : ", meta.ByVolume, value => meta.ByVolume = value,
            "Keep Latest :", "Number of latest AppJobs to keep", meta.Volume_KeepLatest, value => meta.Volume_KeepLatest = value);
        builder.CloseElement();
        RenderConfirmation(builder, 6, ViewModel.CreateAppJobsPurgConfirmMessage());
        builder.CloseRegion();
    }

    /// <summary>
    /// Offers only the four state-machine states. The chips still go through the shared
    /// selectedStates list, and fixFiltersFromList copies the result onto
    /// Metadata_AppStateMachines_Purge.
    /// </summary>
    void RenderAppStateMachinesPurge(RenderTreeBuilder builder, int sequence)
    {
        var meta = ViewModel.Metadata_AppStateMachines_Purge;
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, CssScope);
        RenderKeyRow(builder, 2, "By State : ", cell => RenderChipSet(cell, 0, selectedStates, value => selectedStates = value, StateMachineStateChips));
        RenderRadioFilterRow(builder, 3, "By Date : ", meta.ByDate, value => meta.ByDate = value,
            "Older Than", "Older AppStateMachines than this value (in days) will be deleted.", meta.Date_OlderThan, value => meta.Date_OlderThan = value);
        RenderRadioFilterRow(builder, 4, "By Volume : ", meta.ByVolume, value => meta.ByVolume = value,
            "Keep Latest :", "Number of latest AppStateMachines to keep", meta.Volume_KeepLatest, value => meta.Volume_KeepLatest = value);
        builder.CloseElement();
        RenderConfirmation(builder, 5, ViewModel.CreateAppStateMachinesPurgConfirmMessage());
        builder.CloseRegion();
    }

    /// <summary>
    /// Adds one item per member of the given sub-category enum, in the order Enum.GetValues returns
    /// them. Convert.ToInt32 converts each member's underlying value, so a member with value 2
    /// becomes item 2, matching the int SubCategory.
    /// </summary>
    void RenderSubCategoryItems<TSubCategory>(RenderTreeBuilder builder) where TSubCategory : struct, Enum
    {
        foreach (var item in Enum.GetValues<TSubCategory>())
        {
            builder.OpenComponent<MudSelectItem<int>>(0);
            builder.AddAttribute(1, "Value", Convert.ToInt32(item));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, item)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Labelled text field that writes through TextChanged. HelperText is set only when given, so
    /// sequence 3 is skipped otherwise; that is allowed because sequence numbers only need to stay
    /// in order.
    /// </summary>
    void RenderTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, string? helperText = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "Variant", Variant.Filled);
        if (helperText != null)
            builder.AddAttribute(3, "HelperText", helperText);
        builder.AddAttribute(4, "Text", value);
        builder.AddAttribute(5, "TextChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Has no label because it sits in a key row whose key cell serves as the label. Immediate
    /// makes the field report text on each keystroke rather than on blur.
    /// </summary>
    void RenderDenseTextField(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddAttribute(1, "Variant", Variant.Filled);
        builder.AddAttribute(2, "Class", "input_dense");
        builder.AddAttribute(3, "Immediate", true);
        builder.AddAttribute(4, "Text", value);
        builder.AddAttribute(5, "TextChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Integer field with Immediate updates, used for day counts and keep-latest counts. No Min or
    /// Max is set here.
    /// </summary>
    void RenderNumericField(RenderTreeBuilder builder, int sequence, string label, string helperText, int value, Action<int> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudNumericField<int>>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "HelperText", helperText);
        builder.AddAttribute(3, "Variant", Variant.Filled);
        builder.AddAttribute(4, "Immediate", true);
        builder.AddAttribute(5, "Value", value);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Each item shows only the icon for its level from LogLevelIcons, and the chosen LogLevel goes
    /// back through setValue. Minimum and maximum each get their own picker.
    /// </summary>
    void RenderLogLevelSelect(RenderTreeBuilder builder, int sequence, string label, LogLevel value, Action<LogLevel> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<LogLevel>>(0);
        builder.AddAttribute(1, "Variant", Variant.Filled);
        builder.AddAttribute(2, "Label", label);
        builder.AddAttribute(3, "Style", "flex: 0 0 auto; min-width: 30px; margin: 0px;");
        builder.AddAttribute(4, "Class", "reset_height");
        builder.AddAttribute(5, "Value", value);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<LogLevel>(this, setValue));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            foreach (var (level, icon) in LogLevelIcons)
            {
                itemsBuilder.OpenComponent<MudSelectItem<LogLevel>>(0);
                itemsBuilder.AddAttribute(1, "Value", level);
                itemsBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(iconBuilder =>
                    iconBuilder.AddMarkupContent(0, $"<img src=\"{icon}\" width=\"28\" height=\"28\" {CssScope}>")));
                itemsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds one table row: a key cell with class key and a value cell holding the given fragment.
    /// The key is written as markup, not as escaped text.
    /// </summary>
    void RenderKeyRow(RenderTreeBuilder builder, int sequence, string key, RenderFragment cellContent)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddAttribute(1, CssScope);
        builder.AddMarkupContent(2, $"<td class=\"key\" {CssScope}>{key}</td>");
        builder.OpenElement(3, "td");
        builder.AddAttribute(4, CssScope);
        builder.AddContent(5, cellContent);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Puts a bool switch and a number in one row. The radio group sets the enabled flag (false
    /// means no filtering, true means use the number), and the numeric field sits inside the true
    /// radio's content. The number is stored separately, so switching to No Filtering leaves its
    /// value in place.
    /// </summary>
    void RenderRadioFilterRow(RenderTreeBuilder builder, int sequence, string key, bool enabled, Action<bool> setEnabled,
        string label, string helperText, int number, Action<int> setNumber)
    {
        RenderKeyRow(builder, sequence, key, cell =>
        {
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "border-width:1px; border-color:#888; border-radius:10px; padding:10px; margin:6px 0px;");
            cell.AddAttribute(2, CssScope);
            cell.OpenComponent<MudRadioGroup<bool>>(3);
            cell.AddAttribute(4, "Value", enabled);
            cell.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, setEnabled));
            cell.AddAttribute(6, "ChildContent", (RenderFragment)(groupBuilder =>
            {
                groupBuilder.OpenComponent<MudStack>(0);
                groupBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(stackBuilder =>
                {
                    RenderRadio(stackBuilder, 0, false, radioBuilder => radioBuilder.AddContent(0, "No Filtering"));
                    RenderRadio(stackBuilder, 1, true, radioBuilder => RenderNumericField(radioBuilder, 0, label, helperText, number, setNumber));
                }));
                groupBuilder.CloseComponent();
            }));
            cell.CloseComponent();
            cell.CloseElement();
        });
    }

    /// <summary>
    /// One bool radio within a group; the group compares its own Value with this radio's Value to
    /// decide which one is checked.
    /// </summary>
    void RenderRadio(RenderTreeBuilder builder, int sequence, bool value, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudRadio<bool>>(0);
        builder.AddAttribute(1, "Class", "vertical_radio_group");
        builder.AddAttribute(2, "Value", value);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Multi-select chips bound to a string selection. The component hands back the whole new
    /// selection, and setSelected passes it to a property setter that copies it and rewrites the
    /// metadata flags.
    /// </summary>
    void RenderChipSet(RenderTreeBuilder builder, int sequence, IReadOnlyCollection<string>? selected, Action<IReadOnlyCollection<string>?> setSelected,
        (string Value, string Text, string Color, string Title)[] chips)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudChipSet<string>>(0);
        builder.AddAttribute(1, "Style", "margin:auto;");
        builder.AddAttribute(2, "CheckMark", true);
        builder.AddAttribute(3, "SelectionMode", SelectionMode.MultiSelection);
        builder.AddAttribute(4, "SelectedValues", selected);
        builder.AddAttribute(5, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<string>>(this, setSelected));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(chipsBuilder =>
        {
            foreach (var chip in chips)
            {
                chipsBuilder.OpenComponent<MudChip<string>>(0);
                chipsBuilder.AddAttribute(1, "Variant", Variant.Outlined);
                chipsBuilder.AddAttribute(2, "Value", chip.Value);
                chipsBuilder.AddAttribute(3, "Class", "px-2");
                chipsBuilder.AddAttribute(4, "Style", "height:35px; margin: auto 0px;");
                chipsBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder =>
                    textBuilder.AddMarkupContent(0, $"<span class=\"filter_text\" style=\"color:{chip.Color};\" title=\"{chip.Title}\" {CssScope}>{chip.Text} </span>")));
                chipsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows the view model's confirmation message under a heading. The message is passed through
    /// BlazorHelpers.LineBreak with &lt;br/&gt; as the break markup before it is added as content.
    /// </summary>
    void RenderConfirmation(RenderTreeBuilder builder, int sequence, string message)
    {
        builder.OpenRegion(sequence);
        builder.AddMarkupContent(0, $"<br {CssScope}>\r\n<br {CssScope}>");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, CssScope);
        builder.AddMarkupContent(3, $"<span style=\"font-size:16px; opacity:0.85;\" {CssScope}>Confirmation</span>\r\n<br {CssScope}><br {CssScope}>");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", "margin-left:20px;");
        builder.AddAttribute(6, CssScope);
        builder.OpenElement(7, "span");
        builder.AddAttribute(8, CssScope);
        builder.AddContent(9, BlazorHelpers.LineBreak(message, StringSplitOptions.None, true, "<br/>"));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
