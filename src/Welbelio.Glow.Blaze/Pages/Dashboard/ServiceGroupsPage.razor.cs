/*
 * Blazor page that lists the service groups of one quantum space, filters them by a search box,
 * and lets the user create, edit and delete groups through a ServiceGroupsViewModel. On first load
 * it prepares the quantum space from the route, adds a breadcrumb and asks the view model to load
 * the groups, going back if any step throws. The search text, the group list and the edit
 * selections all live in the view model; the page only forwards user input and re-renders. A
 * single index switches a ContentSelector between the group list (0) and the group editor (1).
 * Edit, Save and Cancel move that index so the editor shows only while the view model holds an
 * edit in progress. The whole layout is built by hand in BuildRenderTree and its helper render
 * methods.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;
using Microsoft.AspNetCore.Authorization;
using MudBlazor;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.GUI;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Blaze.Pages.Dashboard;

[Authorize]
[Route($"{PAGE_URI}")]
public partial class ServiceGroupsPage : PageBase<ServiceGroupsViewModel>
{
    /// <summary>
    /// Route template: the ":long" constraint means only numeric segments match, and the value
    /// binds to the QuantumSpace parameter. For example, "/QuantumSpace/42/Dashboard/ServiceGroups"
    /// binds 42.
    /// </summary>
    public const string PAGE_URI = "/QuantumSpace/{QuantumSpace:long}/Dashboard/ServiceGroups";
    /// <summary>
    /// Builds a link to this page from the same segments, in the same order, as PAGE_URI, so the
    /// two must be changed together.
    /// </summary>
    public static string BuildURI(long QuantumSpace)
    {
        return BlazorHelpers.BuildUri(
            "QuantumSpace", QuantumSpace,
            "Dashboard", "ServiceGroups");
    }

    [Inject] private ILogger<ServiceGroupsPage> logger { get; set; }

    /// <summary>
    /// Filled from the route segment; OnInitializedAsync reads it to set up the quantum space
    /// before anything else loads.
    /// </summary>
    [Parameter] public long QuantumSpace { get; set; }

    // ---- VM  --------------
    protected override ServiceGroupsViewModel ConstructViewModel() => new ServiceGroupsViewModel(this, ConnectionManager);

    // ---- Page  --------------

    protected override async Task OnInitializedAsync()
    {
        // Called before the try block, so the finally block's EndOperation is paired only with an
        // operation that actually started.
        await StartOperation(); // disables content, starts busy wheel & shows the busy status message
        try
        {
            // Replaces the status message shown while the busy state is active.
            BusyStatusMsg = "Setting up Quantum Space...";
            // Runs first. If it throws, the catch shows the error and navigates back, so the
            // breadcrumb, the refresh and MarkInitialized are all skipped.
            await this.EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Service Groups", "/img/service_groups.png");
            // The null-conditional plus "?? Task.CompletedTask" turns a missing view model into a
            // no-op await instead of a null dereference. The same pattern is used by the button
            // handlers below.
            await (ViewModel?.RefreshGroups() ?? Task.CompletedTask);
            // Reached only when every step above has succeeded; a failed setup never marks the
            // page initialized.
            MarkInitialized(); // the page is ready to be rendered
        }
        catch (Exception e)
        {
            // The error is shown before GoBack, so the user sees why the page is being left.
            await ShowOperationError(e);
            await GoBack();
        }
        finally
        {
            // Runs on both the success and the failure path, ending the busy state started above.
            await EndOperation();
        }
    }

    private string _searchText;
    /// <summary>
    /// Bound to the filter box. Each new value is pushed into the view model's filter, and
    /// StateHasChanged re-renders so RenderGroupList reads the refreshed ServiceGroups_Filtered.
    /// </summary>
    private string searchText
    {
        get => _searchText;
        set
        {
            _searchText = value;
            ViewModel.ReApplyFilter(value);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Index of the visible ContentSelectorItem: 0 shows the group list and 1 shows the group
    /// editor, following the order the items are added in BuildRenderTree.
    /// </summary>
    private int selectedContentIndex { get; set; }

    /// <summary>
    /// Asks for a new group's name and description in an OK/Cancel operation dialog, then hands the
    /// trimmed values to the view model.
    /// </summary>
    async Task ctx_New_Click()
    {
        await StartOperation("CREATE NEW GROUP");

        // These locals are captured by the text fields' callbacks below, so once the dialog closes
        // they hold whatever the user typed. A field never typed in stays null.
        string groupName = null;
        string groupDescription = null;
        try
        {
            var content = new RenderFragment(builder =>
            {
                builder.OpenComponent<MudTextField<string>>(0);
                builder.AddAttribute(1, nameof(MudTextField<string>.Label), "Name");
                // With Immediate set, TextChanged fires as the user types rather than only on
                // blur, keeping the captured locals current when OK is pressed.
                builder.AddAttribute(2, nameof(MudTextField<string>.Immediate), true);
                builder.AddAttribute(3, nameof(MudTextField<string>.Text), groupName);
                builder.AddAttribute(4, nameof(MudTextField<string>.TextChanged), EventCallback.Factory.Create<string>(this, (string _value) => { groupName = _value; }));
                builder.CloseComponent();

                builder.OpenComponent<MudTextField<string>>(5);
                builder.AddAttribute(6, nameof(MudTextField<string>.Label), "Description");
                builder.AddAttribute(7, nameof(MudTextField<string>.Immediate), true);
                builder.AddAttribute(8, nameof(MudTextField<string>.Text), groupDescription);
                builder.AddAttribute(9, nameof(MudTextField<string>.TextChanged), EventCallback.Factory.Create<string>(this, (string _value) => { groupDescription = _value; }));
                builder.CloseComponent();
            });

            // The custom control is set up only for the lifetime of this using block, which covers
            // the single OK/Cancel prompt.
            using (SetupOperationCustomControl(content))
            {
                // Cancel returns here; the finally block still ends the operation.
                if (!await ShowOperationOkCancel(null, OperationIcons.None)) return;
            }

            groupName = groupName?.TrimOrNull();
            groupDescription = groupDescription?.TrimOrNull();

            // A null name after trimming is rejected, which covers an untouched name field. The
            // description may stay null.
            if (groupName == null)
            {
                await ShowOperationError("Invalid group name");
                return;
            }
        }
        catch
        {
            return;
        }
        finally
        {
            await EndOperation();
        }

        // Runs after EndOperation, outside the try, so the operation dialog has already closed and
        // exceptions from creation are not caught here.
        await (ViewModel?.btn_CreateNew_Click(groupName, groupDescription) ?? Task.CompletedTask);
    }

    /// <summary>
    /// The view model must prepare the edit state first (EditingGroup and the two selection lists)
    /// because RenderGroupEditor reads it as soon as the index switches to 1.
    /// </summary>
    void btn_EditGroup(ServiceGroupsViewModel.ServiceGroupMV ctx)
    {
        ViewModel?.Setup_EditGroup(ctx);
        selectedContentIndex = 1;
    }

    /// <summary>
    /// The view switches back to the list before the edit state is discarded, so the editor is
    /// hidden when its data goes away.
    /// </summary>
    void btn_EditGroup_Cancel()
    {
        selectedContentIndex = 0;
        ViewModel?.Cancel_EditGroup();
    }

    async Task btn_EditGroup_Save()
    {
        // The view model receives a callback that returns to the list; the page leaves the editor
        // only if the view model invokes it.
        await (ViewModel?.btn_EditGroup_Save(() => { selectedContentIndex = 0; }) ?? Task.CompletedTask);
    }

    async Task btn_DeleteGroup(ServiceGroupsViewModel.ServiceGroupMV ctx)
    {
        // Deletion is handled entirely by the view model; the page only passes in the clicked
        // group.
        await (ViewModel?.bnt_DeleteGroup(ctx) ?? Task.CompletedTask);
    }

    // ---- Layout  --------------

    private const string CssScope = "b-hhfn74jsqo";

    /// <summary>
    /// SVG path markup passed as the filter box's AdornmentIcon.
    /// </summary>
    private const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Hand-written render tree. Sequence numbers are fixed per call site so the diff can match
    /// frames between renders. Nested RenderFragments get their own builders and restart numbering
    /// at 0. The page title is rendered first, then a toolbar div (create button, spacer, filter
    /// box), then the content selector.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/service_groups.png");
        builder.AddComponentParameter(2, "Title", "Service Groups");
        builder.CloseComponent();

        // toolbar
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "page_toolbar_w_padding");
        // CssScope is added as a bare attribute on each element here and also appears inside the
        // raw markup strings, so all of them match the same scoped style rules.
        builder.AddAttribute(5, CssScope);
        builder.OpenComponent<MudTooltip>(6);
        builder.AddComponentParameter(7, nameof(MudTooltip.Text), "Create new Service Group");
        builder.AddAttribute(8, nameof(MudTooltip.ChildContent), new RenderFragment(RenderCreateButton));
        builder.CloseComponent();
        builder.OpenComponent<MudSpacer>(9);
        builder.CloseComponent();
        builder.OpenComponent<MudTextField<string>>(10);
        builder.AddComponentParameter(11, nameof(MudTextField<string>.Class), "searchbox");
        builder.AddComponentParameter(12, nameof(MudTextField<string>.Label), "Filter");
        builder.AddComponentParameter(13, nameof(MudTextField<string>.Clearable), true);
        // Debouncing means the searchText setter, and with it the filtering, runs once typing
        // pauses for 150 ms, not on every key.
        builder.AddComponentParameter(14, nameof(MudTextField<string>.DebounceInterval), 150d);
        builder.AddComponentParameter(15, nameof(MudTextField<string>.Adornment), Adornment.Start);
        builder.AddComponentParameter(16, nameof(MudTextField<string>.AdornmentIcon), SearchIcon);
        // Value reads searchText and ValueChanged writes it back, so clearing the box with the
        // clear button also resets the filter through the setter.
        builder.AddComponentParameter(17, nameof(MudTextField<string>.Value), searchText);
        builder.AddComponentParameter(18, nameof(MudTextField<string>.ValueChanged), EventCallback.Factory.Create<string>(this, (string _value) => { searchText = _value; }));
        builder.CloseComponent();
        builder.CloseElement();

        // content
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, CssScope);
        builder.OpenComponent<ContentSelector>(21);
        // Re-sent on every render, so changing selectedContentIndex and re-rendering is enough to
        // switch the visible content.
        builder.AddComponentParameter(22, "SelectedContentIndex", selectedContentIndex);
        builder.AddAttribute(23, "ChildContent", new RenderFragment(content =>
        {
            content.OpenComponent<ContentSelectorItem>(0);
            content.AddAttribute(1, "ChildContent", new RenderFragment(RenderGroupList));
            content.CloseComponent();

            content.OpenComponent<ContentSelectorItem>(2);
            content.AddAttribute(3, "ChildContent", new RenderFragment(RenderGroupEditor));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    void RenderCreateButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, nameof(MudButton.Variant), Variant.Filled);
        // Bound to ctx_New_Click as a method group; EventCallback triggers a re-render of this
        // page after the handler finishes.
        builder.AddComponentParameter(2, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
        builder.AddAttribute(3, nameof(MudButton.ChildContent), new RenderFragment(b =>
            b.AddMarkupContent(0, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" b-hhfn74jsqo> Create New")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one expansion panel per group in the current filtered list.
    /// </summary>
    void RenderGroupList(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, CssScope);
        // Each iteration reuses sequence numbers 2 to 8, so the diff matches group panels by their
        // position in the list.
        foreach (var group in ViewModel.ServiceGroups_Filtered)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "groupRoot");
            builder.AddAttribute(4, CssScope);
            builder.OpenComponent<MudExpansionPanel>(5);
            // Expanded is passed as true on every render, so each panel is requested open each
            // time the page renders.
            builder.AddComponentParameter(6, nameof(MudExpansionPanel.Expanded), true);
            // Each foreach iteration has its own "group" variable, so these lambdas and the delete
            // and edit handlers refer to their own group.
            builder.AddAttribute(7, nameof(MudExpansionPanel.TitleContent), new RenderFragment(b => RenderGroupHeader(b, group)));
            builder.AddAttribute(8, nameof(MudExpansionPanel.ChildContent), new RenderFragment(b => RenderGroupBody(b, group)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    void RenderGroupHeader(RenderTreeBuilder builder, ServiceGroupsViewModel.ServiceGroupMV group)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "groupHeader");
        builder.AddAttribute(2, CssScope);

        builder.OpenElement(3, "span");
        builder.AddAttribute(4, "class", "groupName");
        builder.AddAttribute(5, CssScope);
        builder.AddContent(6, group.Name);
        builder.CloseElement();

        builder.OpenElement(7, "span");
        builder.AddAttribute(8, "class", "groupDescription");
        builder.AddAttribute(9, CssScope);
        builder.AddContent(10, group.Description);
        builder.CloseElement();

        builder.OpenComponent<MudSpacer>(11);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(12);
        builder.AddComponentParameter(13, nameof(MudButton.Variant), Variant.Text);
        // Returns the Task from btn_DeleteGroup so the EventCallback awaits the deletion before
        // re-rendering.
        builder.AddComponentParameter(14, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_DeleteGroup(group)));
        builder.AddComponentParameter(15, nameof(MudButton.Style), "margin:auto 20px;");
        builder.AddAttribute(16, nameof(MudButton.ChildContent), new RenderFragment(b =>
            b.AddMarkupContent(0, "<img src=\"/img/Trash.png\" width=\"24\" height=\"24\" b-hhfn74jsqo> Delete group")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(17);
        builder.AddComponentParameter(18, nameof(MudButton.Variant), Variant.Text);
        builder.AddComponentParameter(19, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => { btn_EditGroup(group); }));
        builder.AddComponentParameter(20, nameof(MudButton.Style), "margin:auto 20px;");
        builder.AddAttribute(21, nameof(MudButton.ChildContent), new RenderFragment(b =>
            b.AddMarkupContent(0, "<img src=\"/img/dark/Edit.png\" width=\"24\" height=\"24\" b-hhfn74jsqo> Edit group")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    void RenderGroupBody(RenderTreeBuilder builder, ServiceGroupsViewModel.ServiceGroupMV group)
    {
        // services
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, CssScope);
        builder.AddMarkupContent(2, "<span style=\"margin:3px 0px;\" b-hhfn74jsqo>Assigned Services : </span><br b-hhfn74jsqo>");
        // Shows a fixed placeholder line when the group has no services; otherwise it lists one
        // name per line.
        if (!group.HasServices)
        {
            builder.AddMarkupContent(3, "<span style=\"margin-left:10px;\" b-hhfn74jsqo>No services are assigned to group.</span>");
        }
        else
        {
            foreach (string service in group.Services)
            {
                builder.OpenElement(4, "span");
                builder.AddAttribute(5, "style", "margin-left:10px;");
                builder.AddAttribute(6, CssScope);
                builder.AddContent(7, service);
                builder.CloseElement();
                builder.AddMarkupContent(8, "<br b-hhfn74jsqo>");
            }
        }
        builder.CloseElement();

        // fireflies
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "style", "margin-top: 15px;");
        builder.AddAttribute(11, CssScope);
        builder.AddMarkupContent(12, "<span style=\"margin:3px 0px;\" b-hhfn74jsqo>Assigned Fireflies : </span><br b-hhfn74jsqo>");
        if (!group.HasEntities)
        {
            builder.AddMarkupContent(13, "<span style=\"margin-left:10px;\" b-hhfn74jsqo>No fireflies are assigned to group.</span>");
        }
        else
        {
            // Each firefly is shown as its Id followed by its Name in parentheses. For example, Id
            // 7 and Name "Porch" render "7" and then "( Porch )".
            foreach (var entity in group.Entities)
            {
                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "style", "margin-left:10px;");
                builder.AddAttribute(16, CssScope);
                builder.AddContent(17, entity.Id);
                builder.CloseElement();
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "style", "margin-left:7px; opacity:0.8; font-style: italic;");
                builder.AddAttribute(20, CssScope);
                builder.AddContent(21, "( ");
                builder.AddContent(22, entity.Name);
                builder.AddContent(23, " )");
                builder.CloseElement();
                builder.AddMarkupContent(24, "<br b-hhfn74jsqo>");
            }
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Depends on Setup_EditGroup having filled EditingGroup and both selection lists. It renders
    /// the group's name, a checkbox per service and per firefly, and Cancel and Save buttons.
    /// </summary>
    void RenderGroupEditor(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, CssScope);

        // title
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, CssScope);
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", "groupEditTitle");
        builder.AddAttribute(6, CssScope);
        builder.AddContent(7, "Editing group '");
        builder.AddContent(8, ViewModel.EditingGroup.Name);
        builder.AddContent(9, "'");
        builder.CloseElement();
        builder.CloseElement();

        // services selection
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "style", "margin:20px 0px");
        builder.AddAttribute(12, CssScope);
        builder.AddMarkupContent(13, "<span b-hhfn74jsqo>Assigned Services : </span><br b-hhfn74jsqo>");
        // Each checkbox writes straight into its selection item's IsSelected. These choices stay
        // in the view model until Save, or are dropped by Cancel_EditGroup.
        foreach (var service in ViewModel.AddRemoveServiceSelection)
        {
            builder.OpenComponent<MudCheckBox<bool>>(14);
            builder.AddComponentParameter(15, nameof(MudCheckBox<bool>.Label), service.Name);
            builder.AddComponentParameter(16, nameof(MudCheckBox<bool>.Dense), true);
            builder.AddComponentParameter(17, nameof(MudCheckBox<bool>.Class), "input_dense");
            builder.AddComponentParameter(18, nameof(MudCheckBox<bool>.Size), Size.Small);
            builder.AddComponentParameter(19, nameof(MudCheckBox<bool>.Value), service.IsSelected);
            builder.AddComponentParameter(20, nameof(MudCheckBox<bool>.ValueChanged), EventCallback.Factory.Create<bool>(this, (bool _value) => { service.IsSelected = _value; }));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // fireflies selection
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "style", "margin:20px 0px");
        builder.AddAttribute(23, CssScope);
        builder.AddMarkupContent(24, "<span b-hhfn74jsqo>Assigned Fireflies : </span><br b-hhfn74jsqo>");
        foreach (var entity in ViewModel.AddRemoveEntitySelection)
        {
            builder.OpenComponent<MudCheckBox<bool>>(25);
            // The label joins the ID and the name. For example, ID 7 and Name "Porch" give "7
            // (Porch)".
            builder.AddComponentParameter(26, nameof(MudCheckBox<bool>.Label), entity.ID + " (" + entity.Name + ")");
            builder.AddComponentParameter(27, nameof(MudCheckBox<bool>.Dense), true);
            builder.AddComponentParameter(28, nameof(MudCheckBox<bool>.Class), "input_dense");
            builder.AddComponentParameter(29, nameof(MudCheckBox<bool>.Size), Size.Small);
            builder.AddComponentParameter(30, nameof(MudCheckBox<bool>.Value), entity.IsSelected);
            builder.AddComponentParameter(31, nameof(MudCheckBox<bool>.ValueChanged), EventCallback.Factory.Create<bool>(this, (bool _value) => { entity.IsSelected = _value; }));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // buttons
        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "style", "display:inline-flex;");
        builder.AddAttribute(34, CssScope);

        builder.OpenComponent<MudButton>(35);
        builder.AddComponentParameter(36, nameof(MudButton.Variant), Variant.Filled);
        // Cancel leaves the editor immediately; the Save handler below leaves only through the
        // view model's callback.
        builder.AddComponentParameter(37, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, btn_EditGroup_Cancel));
        builder.AddComponentParameter(38, nameof(MudButton.Style), "margin:0px 10px; min-width: 100px;");
        builder.AddAttribute(39, nameof(MudButton.ChildContent), new RenderFragment(b =>
            b.AddMarkupContent(0, "<img src=\"/img/Abort.png\" width=\"24\" height=\"24\" style=\"margin-right:8px;\" b-hhfn74jsqo> Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(40);
        builder.AddComponentParameter(41, nameof(MudButton.Variant), Variant.Filled);
        builder.AddComponentParameter(42, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, btn_EditGroup_Save));
        builder.AddComponentParameter(43, nameof(MudButton.Style), "margin:0px 30px; min-width: 100px;");
        builder.AddAttribute(44, nameof(MudButton.ChildContent), new RenderFragment(b =>
            b.AddMarkupContent(0, "Save <img src=\"/img/GreenTick.png\" width=\"24\" height=\"24\" style=\"margin-left:8px;\" b-hhfn74jsqo>")));
        builder.CloseComponent();

        builder.CloseElement();

        builder.CloseElement();
    }

}
