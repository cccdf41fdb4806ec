/*
 * Renders the quantum space selection page at the site root. It shows a title bar with refresh, a
 * toolbar with create, ownership filter chips and a text filter, one shared context menu, and a
 * card for each entry in the view model's filtered list. On first load, and only when the registry
 * names this route as its index page, it fetches the spaces, copies the admin and user incident
 * lists into the registry's connection info and marks the page initialized. Chips and the search
 * box push their state into the view model and re-filter it, and the render loop then reads
 * qSpaceList_Filtered. Card clicks open a space with a cancellable token, menu items act on the
 * descriptor passed as menu data, and system channel messages trigger a background refresh.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Blaze.Pages.Dashboard;
using Welbelio.Glow.Blaze.Pages.QuantumSpaces;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Blaze;
namespace Welbelio.Glow.Blaze.Pages;

using static Welbelio.Glow.Base.Blaze.ViewModels.Pages.QSpaceSelectorViewModel;

/// <summary>
/// Requires an authenticated user before Blazor renders the page. The route template is the URI
/// constant, so BuildURI and the route always agree.
/// </summary>
[Authorize]
[Route(URI)]
public class Index : PageBase<QSpaceSelectorViewModel>
{
    /// <summary>
    /// Set by Blazor's property injection after construction; default! only silences the nullable
    /// warning until then.
    /// </summary>
    [Inject]
    ILogger<Index> logger { get; set; } = default!;

    public const string URI = "/";
    /// <summary>
    /// Produces the link to this page by passing the root route to BlazorHelpers.BuildUri, so other
    /// pages can navigate here without hard-coding the path.
    /// </summary>
    public static string BuildURI()
    {
        return BlazorHelpers.BuildUri(URI);
    }

    /// <summary>
    /// Inline SVG markup handed to MudIcon as its Icon value. StarIcon is used both in the context
    /// menu and on the cards of default spaces.
    /// </summary>
    const string StarIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 17.27 18.18 21l-1.64-7.03L22 9.24l-7.19-.61L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21z\"/>";
    const string RestartIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    const string DisableIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><g><g><path d=\"M12,2C6.5,2,2,6.5,2,12s4.5,10,10,10s10-4.5,10-10S17.5,2,12,2z M4,12c0-4.4,3.6-8,8-8c1.8,0,3.5,0.6,4.9,1.7L5.7,16.9 C4.6,15.5,4,13.8,4,12z M12,20c-1.8,0-3.5-0.6-4.9-1.7L18.3,7.1C19.4,8.5,20,10.2,20,12C20,16.4,16.4,20,12,20z\"/></g></g></g>";
    const string EnableIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";
    const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";
    /// <summary>
    /// Shared id that ties every card's ContextMenuTrigger to the single ContextMenu rendered in
    /// BuildRenderTree. Both places must use the same value, or right-clicking a card opens
    /// nothing.
    /// </summary>
    const string QuantumSpaceMenuId = "ctx_QuantumSpace_Menu";

    /// <summary>
    /// Backing field for the search box text; it stays null until the user types.
    /// </summary>
    private string? _searchText;
    private string searchText
    {
        get => _searchText;
        // Each assignment re-filters the view model with the new text and requests a render, so
        // the card list follows the box. Because the text field debounces for 150 ms, this runs
        // once per pause in typing rather than once per key.
        set
        {
            _searchText = value;
            ViewModel.ReApplyFilter(value);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Builds the page's view model, bound to this component and the shared ConnectionManager; the
    /// handlers below reach it through ViewModel.
    /// </summary>
    protected override QSpaceSelectorViewModel ConstructViewModel() => new QSpaceSelectorViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        // Does nothing on load when the registry's configured index page is another route, and in
        // that case MarkInitialized is never called.
        if (Registry.IndexPage != Index.URI) return;

        // Shows the busy state with the fetch message before any awaited work. The finally block
        // below balances it with EndOperation whether the fetch succeeds or throws.
        await StartOperation(null,"Fetching qSpaces...");

        try
        {

            // Resets the breadcrumbs first, because this is the top-level page.
            await BlazeHelpers.ResetNavigation(BreadcrumbService);

            await ViewModel.UpdateQuantumSpaces();
            // Copies the incident lists that UpdateQuantumSpaces fetched into the shared
            // connection info, so these reads must come after that await completes.
            Registry.ConnectionInfo.AdminIncidents = ViewModel.AdminIncidents;
            Registry.ConnectionInfo.UserIncidents = ViewModel.UserIncidents;

            // Reached only when every step above succeeded; an exception skips it and goes to the
            // error display.
            MarkInitialized();

                
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Opens the clicked space and moves to its dashboard. ctx is the descriptor captured by the
    /// card's button in BuildRenderTree, and a null one is reported through the normal error path.
    /// </summary>
    async Task btnqSpaceSelect_Click(qSpaceDescriptor? ctx)
    {
        // Starts the busy state without a message; the message is set inside the try once the
        // context has been checked.
        await StartOperation();

        // Stores the new token source in BusyCancellationTokenSource so the busy UI can cancel the
        // open. The try/finally sits inside the using, so EndOperation runs before the source is
        // disposed.
        using(var CTS = BusyCancellationTokenSource = new CancellationTokenSource())
            try
            {
                if (ctx is null) throw new Exception("Could not get context");

                this.BusyStatusMsg = "Opening qSpace...";
                this.BusyCancellationTokenSource = CTS;

                // With the token, a cancel during the open surfaces as OperationCanceledException,
                // which is reported as a cancellation rather than an error.
                await ConnectionManager.OpenQuantumSpace(ctx.Id, CTS.Token);

                // Navigates only after the open has finished without throwing.
                NavigationManager.NavigateTo(Dashboard.Index.BuildURI(ctx.Id));
            }
            catch (OperationCanceledException oc)
            {
                await ShowOperationCancelled(oc.Message);
            }
            catch (Exception e)
            {
                await ShowOperationError(e);
            }
            finally
            {
                await EndOperation();
            }
    }

    async Task ctx_New_Click()
    {
        // Passes no id and a false virtual flag, the same two slots that the Edit handler fills
        // from the selected descriptor.
        this.NavigationManager.NavigateTo(CreateEditPage.BuildURI(null, false));
    }

    /// <summary>
    /// Context menu handlers receive the card's descriptor through e.Data, which the
    /// ContextMenuTrigger was given in BuildRenderTree.
    /// </summary>
    async Task ctx_Edit_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        // The virtual flag travels with the id, so the edit page receives both.
        this.NavigationManager.NavigateTo(CreateEditPage.BuildURI(ctx.Id, ctx.IsVirtual) );
    }

    async Task ctx_MakeDefault_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        // Here and in the handlers below, the ?? Task.CompletedTask pattern turns the call into a
        // no-op when ViewModel is null, instead of awaiting a null task, which would throw.
        await (ViewModel?.MakeDefault(ctx) ?? Task.CompletedTask);
    }

    async Task ctx_Restart_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        await (ViewModel?.RestartServices(ctx) ?? Task.CompletedTask);
    }

    async Task ctx_EnableDisable_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        await (ViewModel?.EnableDisable(ctx) ?? Task.CompletedTask);
    }

    async Task ctx_MaintenanceModeEnter_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        // Passes true to enter maintenance mode; the Exit handler passes false to the same method.
        await (ViewModel?.SetMaintenanceMode(ctx, true) ?? Task.CompletedTask);
    }

    async Task ctx_MaintenanceModeExit_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        await (ViewModel?.SetMaintenanceMode(ctx, false) ?? Task.CompletedTask);
    }

    async Task ctx_InspectModeEnter_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        // Entering inspect mode goes through a separate setup page that receives the id and name,
        // while leaving it is a direct view model call in the next handler.
        NavigationManager.NavigateTo(SetupInspectModePage.BuildURI(ctx.Id, ctx.Name));
    }

    async Task ctx_InspectModeExit_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        await (ViewModel?.ExitInspectMode(ctx) ?? Task.CompletedTask);
    }

    /// <summary>
    /// Deletes the selected space. Production spaces first require the user to retype the name;
    /// other types go straight to the view model.
    /// </summary>
    async Task ctx_Delete_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;
        // A missing descriptor ends the handler quietly.
        if (ctx is null) return;
        if (ctx.Type == Glow.SDK.QuantumSpaceTypes.Production)
        {
            // Lower-cases the expected name here and compares case-insensitively below. For a
            // space named ShopMain, typing SHOPMAIN also passes.
            var qname = ctx?.Name?.ToLowerInvariant(); 

            // Captured by the lambdas below. The text field's TextChanged callback writes each
            // entered value here, and the check after the dialog reads it.
            string? qnameConfirm = null;
            RenderFragment CustomControlContent = (builder) =>
            {
                builder.OpenComponent<MudBlazor.MudTextField<string>>(0);
                builder.AddAttribute(1,"Label","Confirm Quantum Space name");
                // Immediate makes the field report its text on each keystroke instead of on blur,
                // so qnameConfirm holds the latest input when the dialog button is pressed.
                builder.AddAttribute(2,"Immediate",true);
                builder.AddAttribute(3,"Text",qnameConfirm);
                builder.AddAttribute(4, "TextChanged", EventCallback.Factory.Create<string>(this, _value =>
                {
                    qnameConfirm = _value;
                }));
                builder.CloseComponent();
            };

            // The object returned for the custom control is disposed when this block ends, right
            // after the dialog returns, whichever button was chosen.
            using (SetupOperationCustomControl(CustomControlContent))
            {
                var msg = $"You are about to delete a PRODUCTION quantum space!{Environment.NewLine}Please enter the QuantumSpace name '{qname}' for verification.";
                // A false result from the dialog returns without deleting anything.
                if (!await ShowOperationOkCancel(msg, operationIcon: OperationIcons.Delete, "Cancel", "Delete!"))
                    return;
            }

            // A mismatched entry, including one left blank for a named space, shows an error, and
            // nothing is deleted.
            if (!string.Equals(qnameConfirm, qname, StringComparison.OrdinalIgnoreCase))
            {
                await ShowOperationError("Quantum space name verification failed!");
                return;
            }
        }

        // Non-production spaces reach this line directly; production ones reach it only after the
        // name check passed.
        await (ViewModel?.Delete(ctx) ?? Task.CompletedTask);
    }

    async Task ctx_MigrateDomain_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var ctx = e?.Data as qSpaceDescriptor;

        // Domain binding transfer happens on its own page, keyed by the source space's id.
        NavigationManager.NavigateTo(TransferDomainBindingPage.BuildURI(ctx.Id));
    }

    /// <summary>
    /// Maps the chip set's selection onto the three view model flags, then re-filters. The chip
    /// values are Owned, Available and Other, and lower-casing lets them match the literals below.
    /// For example, selecting Owned and Other sets Filter_IAmOwner and Filter_AllSpaces to true and
    /// Filter_IHasAccess to false.
    /// </summary>
    async Task selectedFiltersChanged(IReadOnlyCollection<string> selectedChips)
    {
        var tmplist = selectedChips?
                .Select(c=>c?.ToLowerInvariant())
                .WhereNotNullOrEmpty()
                .ToList();

        // With a null selection, tmplist is null, and the == true comparison makes each flag false
        // instead of throwing.
        ViewModel.Filter_IAmOwner = tmplist?.Contains("owned") == true;
        ViewModel.Filter_IHasAccess = tmplist?.Contains("available") == true;
        ViewModel.Filter_AllSpaces = tmplist?.Contains("other") == true;

        // Called without text here, unlike the search setter, which passes the typed text.
        ViewModel.ReApplyFilter();
    }

    /// <summary>
    /// Picks the card's background image. A default space named blackhole or black-hole, in any
    /// letter case, gets its own image; every other space is chosen by Health.
    /// </summary>
    string getQSpacebackground(qSpaceDescriptor qSpace) 
    {
        if(qSpace.IsDefault)
        {
            if (string.Equals(qSpace.Name,"blackhole",StringComparison.OrdinalIgnoreCase) || 
                string.Equals(qSpace.Name,"black-hole",StringComparison.OrdinalIgnoreCase))
            return "/img/dark/black-hole_transparent.png";
        }

        // Patterns are tried in order: Health 0.1 gives red, 0.5 gives yellow, and 0.75 or more
        // falls to the default image, because 0.75 is not below 0.75. A non-default space named
        // blackhole also lands here.
        return qSpace.Health switch
        {
            < 0.25f => "/img/dark/SpaceTime_red_transparent.png",
            < 0.75f => "/img/dark/SpaceTime_yellow_transparent.png",
            _       => "/img/dark/SpaceTime_transparent.png"
        };
    }

    /// <summary>
    /// Any message on the system channel schedules a refresh of the list. The work is queued
    /// through InvokeAsync onto the component's dispatcher and not awaited, so this handler
    /// completes at once, and the refresh and StateHasChanged run on the render context.
    /// </summary>
    public override async ValueTask Handle_SystemChannel_MessageReceived(IChannel channel, SPChannel.IConnection Connection, SPChannel.Channels.CommonRPCChannel Channel, object Message)
    {
        InvokeAsync(async () =>
        {
            try 
            { 
                //wait a bit for QSpaces to change state before requesting the details
                await Task.Delay(150);
                await ViewModel.UpdateQuantumSpaces(); 
                // Exceptions from the delay, the fetch or the render are caught and dropped, so a
                // failed background refresh leaves the current list on screen.
                StateHasChanged(); 
            } catch { }
        }).IgnoreWarning();
    }

    /// <summary>
    /// Builds the page by hand: title, toolbar, the shared context menu, then one card per filtered
    /// space. Sequence numbers are fixed per call site and increase down the method, which Blazor's
    /// diff uses to match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Welbelio.Glow.Blaze.Components.PageTitleEx>(0);
        builder.AddComponentParameter(1, "AllowBack", false);
        builder.AddComponentParameter(2, "DidNotPushedBreadcrumb", true);
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, Refresh));
        builder.AddComponentParameter(5, "Title", "Quantum Spaces");
        builder.CloseComponent();

        builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.Toolbar>(7);
        builder.AddComponentParameter(8, "HasPadding", true);
        // CompactContent carries only the create button; the full toolbar is built by
        // renderToolbarContent and passed as ChildContent.
        builder.AddAttribute(9, "CompactContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudBlazor.MudButton>(10);
            toolbar.AddComponentParameter(11, "Variant", MudBlazor.Variant.Filled);
            toolbar.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
            toolbar.AddComponentParameter(13, "title", "Create new Quantum Space");
            toolbar.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(15, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\"> Create New")));
            toolbar.CloseComponent();
        }));
        builder.AddAttribute(16, "ChildContent", (RenderFragment)renderToolbarContent);
        builder.CloseComponent();

        builder.OpenComponent<BlazorContextMenu.ContextMenu>(64);
        builder.AddComponentParameter(65, "Id", QuantumSpaceMenuId);
        // The menu's child content is a template. BlazorContextMenu hands in a
        // MenuRenderingContext whose Data is the descriptor of the right-clicked card, and
        // renderContextMenu builds the items for that space.
        builder.AddAttribute(66, "ChildContent", (RenderFragment<BlazorContextMenu.MenuRenderingContext>)(context => menu => renderContextMenu(menu, context)));
        builder.CloseComponent();

        // Reads the already filtered list, so filter and search changes appear on the next render.
        foreach (var qspace in ViewModel.qSpaceList_Filtered)
        {
            builder.OpenComponent<MudBlazor.MudTooltip>(136);
            builder.AddComponentParameter(137, "Arrow", true);
            builder.AddAttribute(138, "TooltipContent", (RenderFragment)(tooltip => renderQSpaceTooltip(tooltip, qspace)));
            builder.AddAttribute(178, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<BlazorContextMenu.ContextMenuTrigger>(179);
                card.AddComponentParameter(180, "MenuId", QuantumSpaceMenuId);
                // The descriptor given as Data is what the context menu handlers later read back
                // from e.Data or context.Data.
                card.AddComponentParameter(181, "Data", qspace);
                card.AddAttribute(182, "ChildContent", (RenderFragment)(trigger =>
                {
                    trigger.OpenComponent<MudBlazor.MudButton>(183);
                    // In C#, each foreach iteration has its own qspace variable, so every button's
                    // lambda opens its own space.
                    trigger.AddComponentParameter(184, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btnqSpaceSelect_Click(qspace)));
                    // Spaces without access still render, but their button cannot be clicked to
                    // open them.
                    trigger.AddComponentParameter(185, "Disabled", !qspace.HasAccess);
                    trigger.AddAttribute(186, "ChildContent", (RenderFragment)(button => renderQSpaceCard(button, qspace)));
                    trigger.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Builds the full toolbar: create button, ownership chips, a spacer, then the debounced filter
    /// box bound through searchText.
    /// </summary>
    void renderToolbarContent(RenderTreeBuilder toolbar)
    {
        toolbar.OpenComponent<MudBlazor.MudTooltip>(17);
        toolbar.AddComponentParameter(18, "Text", "Create new Quantum Space");
        toolbar.AddAttribute(19, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudBlazor.MudButton>(20);
            tooltip.AddComponentParameter(21, "Variant", MudBlazor.Variant.Filled);
            tooltip.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
            tooltip.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(24, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\"> Create New")));
            tooltip.CloseComponent();
        }));
        toolbar.CloseComponent();

        toolbar.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.ToolbarDivider>(26);
        toolbar.CloseComponent();

        toolbar.OpenComponent<MudBlazor.MudChipSet<string>>(28);
        // The callback is created with this as receiver, so Blazor re-renders the page after
        // selectedFiltersChanged finishes; that handler itself never calls StateHasChanged.
        toolbar.AddComponentParameter(29, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<string>>(this, selectedFiltersChanged));
        toolbar.AddComponentParameter(30, "SelectionMode", MudBlazor.SelectionMode.MultiSelection);
        toolbar.AddAttribute(31, "ChildContent", (RenderFragment)(chips =>
        {
            // Each chip uses its start sequence plus four more numbers, so starts six apart never
            // overlap: Owned takes 32 to 36, Available 38 to 42 and Other 44 to 48.
            addFilterChip(chips, 32, "Owned");
            addFilterChip(chips, 38, "Available");
            addFilterChip(chips, 44, "Other");
        }));
        toolbar.CloseComponent();

        toolbar.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.ToolbarDivider>(50);
        toolbar.CloseComponent();

        toolbar.OpenComponent<MudBlazor.MudSpacer>(52);
        toolbar.CloseComponent();

        toolbar.OpenComponent<MudBlazor.MudTextField<string>>(54);
        toolbar.AddComponentParameter(55, "Class", "searchbox");
        toolbar.AddComponentParameter(56, "Label", "Filter");
        toolbar.AddComponentParameter(57, "Clearable", true);
        // MudBlazor delays ValueChanged until typing has paused for this many milliseconds.
        toolbar.AddComponentParameter(58, "DebounceInterval", 150d);
        toolbar.AddComponentParameter(59, "Adornment", MudBlazor.Adornment.Start);
        toolbar.AddComponentParameter(60, "AdornmentIcon", SearchIcon);
        // Reads the value back from the property, so the box shows the last text that went through
        // the setter.
        toolbar.AddComponentParameter(61, "Value", searchText);
        toolbar.AddComponentParameter(62, "ValueChanged", EventCallback.Factory.Create<string>(this, _value =>
        {
            searchText = _value;
        }));
        toolbar.CloseComponent();
    }

    /// <summary>
    /// Static because it uses only its arguments. The same text serves as the chip's label and as
    /// its value, which selectedFiltersChanged matches after lower-casing.
    /// </summary>
    static void addFilterChip(RenderTreeBuilder chips, int sequence, string text)
    {
        chips.OpenComponent<MudBlazor.MudChip<string>>(sequence);
        chips.AddComponentParameter(sequence + 1, "Variant", MudBlazor.Variant.Text);
        chips.AddComponentParameter(sequence + 2, "Value", text);
        chips.AddComponentParameter(sequence + 3, "Text", text);
        chips.AddComponentParameter(sequence + 4, "Default", true);
        chips.CloseComponent();
    }

    /// <summary>
    /// Wraps one BlazorContextMenu item using sequence, sequence+1 and sequence+2. Callers start
    /// their content's own numbers above that, as Make Default does with 67 and 70.
    /// </summary>
    void addMenuItem(RenderTreeBuilder menu, int sequence, Func<BlazorContextMenu.ItemClickEventArgs, Task> onClick, RenderFragment content)
    {
        menu.OpenComponent<BlazorContextMenu.Item>(sequence);
        menu.AddComponentParameter(sequence + 1, "OnClick", EventCallback.Factory.Create(this, onClick));
        menu.AddAttribute(sequence + 2, "ChildContent", content);
        menu.CloseComponent();
    }

    /// <summary>
    /// Builds the menu for the right-clicked space. Make Default, Edit, Transfer Domain Bindings
    /// and Delete are always present, and the rest depend on state, giving eight items for an
    /// enabled space and seven for a disabled one.
    /// </summary>
    void renderContextMenu(RenderTreeBuilder menu, BlazorContextMenu.MenuRenderingContext context)
    {
        // When Data is not a descriptor, qspace is null, and each ?? false below treats it as
        // disabled, not in maintenance and not in inspect mode.
        var qspace = context.Data as qSpaceDescriptor;

        addMenuItem(menu, 67, ctx_MakeDefault_Click, item =>
        {
            item.OpenComponent<MudBlazor.MudIcon>(70);
            item.AddComponentParameter(71, "Icon", StarIcon);
            item.AddComponentParameter(72, "Color", MudBlazor.Color.Warning);
            item.AddComponentParameter(73, "Class", "ctx_menuitem_icon");
            item.CloseComponent();
            item.AddMarkupContent(74, "<span class=\"ctx_menuitem_text\"> Make Default</span>");
        });

        addMenuItem(menu, 76, ctx_Edit_Click, item =>
        {
            item.AddMarkupContent(79, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\">");
            item.AddMarkupContent(80, "<span class=\"ctx_menuitem_text\"> Edit</span>");
        });

        if (qspace?.IsEnabled ?? false)
        {
            addMenuItem(menu, 81, ctx_Restart_Click, item =>
            {
                item.OpenComponent<MudBlazor.MudIcon>(84);
                item.AddComponentParameter(85, "Icon", RestartIcon);
                item.AddComponentParameter(86, "Class", "ctx_menuitem_icon");
                item.CloseComponent();
                item.AddMarkupContent(87, "<span class=\"ctx_menuitem_text\"> Restart Services</span>");
            });

            // Enable and Disable call the same handler; between the two branches only the icon,
            // colour and label differ.
            addMenuItem(menu, 89, ctx_EnableDisable_Click, item =>
            {
                item.OpenComponent<MudBlazor.MudIcon>(92);
                item.AddComponentParameter(93, "Icon", DisableIcon);
                item.AddComponentParameter(94, "Color", MudBlazor.Color.Error);
                item.AddComponentParameter(95, "Class", "ctx_menuitem_icon");
                item.CloseComponent();
                item.AddMarkupContent(96, "<span class=\"ctx_menuitem_text\"> Disable </span>");
            });
        }
        else
        {
            addMenuItem(menu, 97, ctx_EnableDisable_Click, item =>
            {
                item.OpenComponent<MudBlazor.MudIcon>(100);
                item.AddComponentParameter(101, "Icon", EnableIcon);
                item.AddComponentParameter(102, "Color", MudBlazor.Color.Success);
                item.AddComponentParameter(103, "Class", "ctx_menuitem_icon");
                item.CloseComponent();
                item.AddMarkupContent(104, "<span class=\"ctx_menuitem_text\"> Enable</span>");
            });
        }

        if (qspace?.IsInMaintenance ?? false)
        {
            addMenuItem(menu, 105, ctx_MaintenanceModeExit_Click, item =>
            {
                item.AddMarkupContent(108, "<img src=\"/img/maintenance_hammer_disabled.png\" class=\"ctx_menuitem_icon\">");
                item.AddMarkupContent(109, "<span class=\"ctx_menuitem_text\"> Exit Maintenance mode</span>");
            });
        }
        else
        {
            addMenuItem(menu, 110, ctx_MaintenanceModeEnter_Click, item =>
            {
                item.AddMarkupContent(113, "<img src=\"/img/maintenance_hammer.png\" class=\"ctx_menuitem_icon\">");
                item.AddMarkupContent(114, "<span class=\"ctx_menuitem_text\"> Enter Maintenance mode </span>");
            });
        }

        if (qspace?.IsInInspect ?? false)
        {
            addMenuItem(menu, 115, ctx_InspectModeExit_Click, item =>
            {
                item.AddMarkupContent(118, "<img src=\"/img/magnifying_glass_disabled.png\" class=\"ctx_menuitem_icon\">");
                item.AddMarkupContent(119, "<span class=\"ctx_menuitem_text\"> Exit Inspect mode</span>");
            });
        }
        else
        {
            addMenuItem(menu, 120, ctx_InspectModeEnter_Click, item =>
            {
                item.AddMarkupContent(123, "<img src=\"/img/magnifying_glass.png\" class=\"ctx_menuitem_icon\">");
                item.AddMarkupContent(124, "<span class=\"ctx_menuitem_text\"> Enter Inspect mode </span>");
            });
        }

        addMenuItem(menu, 125, ctx_MigrateDomain_Click, item =>
        {
            item.AddMarkupContent(128, "<img src=\"/img/Migrate.png\" class=\"ctx_menuitem_icon\">");
            item.AddMarkupContent(129, "<span class=\"ctx_menuitem_text\"> Transfer Domain Bindings</span>");
        });

        addMenuItem(menu, 131, ctx_Delete_Click, item =>
        {
            item.AddMarkupContent(134, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\">");
            item.AddMarkupContent(135, "<span class=\"ctx_menuitem_text\"> Delete</span>");
        });
    }

    /// <summary>
    /// Lists the type first, then environment, git, status flags, inspect filter, description and
    /// domains, each only when its data is present. Descriptor values go through AddContent, so
    /// Blazor encodes them as text, while the fixed strings are raw markup.
    /// </summary>
    void renderQSpaceTooltip(RenderTreeBuilder tooltip, qSpaceDescriptor qspace)
    {
        tooltip.OpenElement(139, "span");
        tooltip.AddContent(141, "[ ");
        tooltip.AddContent(142, qspace.Type);
        tooltip.AddContent(143, " ]");
        tooltip.CloseElement();
        tooltip.AddMarkupContent(144, "<br>");

        if (qspace.EnvironmentName != null)
        {
            tooltip.OpenElement(145, "span");
            tooltip.AddContent(147, "[ env: ");
            tooltip.AddContent(148, qspace.EnvironmentName);
            tooltip.AddContent(149, " ]");
            tooltip.CloseElement();
            tooltip.AddMarkupContent(150, "<br>");
        }

        // Shows the git line only when both repo and branch are set; one alone shows nothing.
        if (qspace.GitRepo != null && qspace.GitBranch != null)
        {
            tooltip.OpenElement(151, "span");
            tooltip.AddContent(153, "[ git: ");
            tooltip.AddContent(154, qspace.GitRepo);
            tooltip.AddContent(155, " / ");
            tooltip.AddContent(156, qspace.GitBranch);
            tooltip.AddContent(157, "  ]");
            tooltip.CloseElement();
            tooltip.AddMarkupContent(158, "<br>");
        }

        if (!qspace.IsEnabled)
            tooltip.AddMarkupContent(159, "<span>Quantum space is <span style=\"color: #f66\">Disabled</span></span><br>");

        if (qspace.IsInMaintenance)
            tooltip.AddMarkupContent(160, "<span>In <span style=\"color: #ff0\">Maintenance</span> mode</span><br>");

        if (qspace.IsInInspect)
        {
            tooltip.AddMarkupContent(161, "<br>");
            tooltip.AddMarkupContent(162, "<span>In <span style=\"color: #ff0\">Inspect</span> mode</span><br>");
            tooltip.OpenElement(163, "span");
            tooltip.AddContent(165, "Url pattern : ");
            tooltip.AddContent(166, qspace.Inspect_UrlFilter);
            tooltip.AddContent(167, "*");
            tooltip.CloseElement();
            tooltip.AddMarkupContent(168, "<br>");
        }

        tooltip.AddMarkupContent(169, "<br>");

        if (qspace.Description != null)
        {
            tooltip.OpenElement(170, "span");
            tooltip.AddContent(172, qspace.Description);
            tooltip.CloseElement();
            tooltip.AddMarkupContent(173, "<br><br>");
        }

        if (qspace.CleanDomains != null)
        {
            // Every domain reuses sequence numbers 174 to 177. Blazor allows repeated numbers
            // inside a loop and matches the spans by position.
            foreach (var domain in qspace.CleanDomains)
            {
                tooltip.OpenElement(174, "span");
                tooltip.AddContent(176, domain);
                tooltip.CloseElement();
                tooltip.AddMarkupContent(177, "<br>");
            }
        }
    }

    /// <summary>
    /// Builds the card body: outer container with opacity and background, an optional disabled
    /// overlay, header badges, the name, and footer badges. For example, a disabled space at Health
    /// 0.5 gets opacity 0.65 and the yellow background.
    /// </summary>
    void renderQSpaceCard(RenderTreeBuilder card, qSpaceDescriptor qspace)
    {
        card.OpenElement(187, "div");
        card.AddAttribute(188, "class", "qspace_container");
        card.AddAttribute(189, "style", $"opacity:{(qspace.IsEnabled ? 1d : 0.65)}; background-image: url(\"{getQSpacebackground(qspace)}\");");

        if (!qspace.IsEnabled)
            card.AddMarkupContent(191, "<div style=\"position:absolute; top:0px; left:0px; width:100%; height:100%; opacity:0.45; z-index: -1;\"><img src=\"/img/Disabled.png\" style=\"width: 80%; height: 80%; object-fit: contain;\"></div>");

        card.OpenElement(192, "div");
        card.AddAttribute(193, "class", "header_container");

        if (qspace.IsDefault)
        {
            card.OpenComponent<MudBlazor.MudTooltip>(195);
            card.AddComponentParameter(196, "Text", "Default Quantum Space");
            card.AddAttribute(197, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudBlazor.MudIcon>(198);
                content.AddComponentParameter(199, "Icon", StarIcon);
                content.AddComponentParameter(200, "Color", MudBlazor.Color.Warning);
                content.AddComponentParameter(201, "Style", "width:24px; height:24px;");
                content.CloseComponent();
            }));
            card.CloseComponent();
        }

        if (qspace.IsVirtual)
        {
            card.OpenComponent<MudBlazor.MudTooltip>(202);
            card.AddComponentParameter(203, "Text", "Virtual Quantum Space");
            card.AddAttribute(204, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(205, "<img src=\"/img/dark/VirtualCube.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\">")));
            card.CloseComponent();
        }

        if (qspace.HasIncidents)
        {
            card.OpenComponent<MudBlazor.MudTooltip>(206);
            card.AddComponentParameter(207, "Text", "Quantum Space had an incident!");
            card.AddAttribute(208, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(209, "img");
                content.AddAttribute(210, "class", "animate-flicker");
                // The siren image path comes from BlazorHelpers, based on the space's
                // IncidentType.
                content.AddAttribute(211, "src", BlazorHelpers.getIncidentSirenIcon(qspace.IncidentType));
                content.AddAttribute(212, "width", "24");
                content.AddAttribute(213, "height", "24");
                content.CloseElement();
            }));
            card.CloseComponent();
        }

        // Closes header_container, so the title below sits outside the badge row.
        card.CloseElement();

        card.OpenElement(216, "div");
        card.AddAttribute(217, "class", "qspace_title");
        card.AddContent(219, qspace.Name);
        card.CloseElement();

        card.OpenElement(221, "div");
        card.AddAttribute(222, "class", "footer_container");

        // Footer badges are independent, so a production space in both maintenance and inspect
        // mode shows three icons side by side.
        if (qspace.Type == Glow.SDK.QuantumSpaceTypes.Production)
            card.AddMarkupContent(224, "<div style=\"display:inline;\" title=\"This is a Production environment\"><img src=\"/img/cloud_server.png\" width=\"32\" height=\"32\"></div>");

        if (qspace.IsInMaintenance)
            card.AddMarkupContent(225, "<div style=\"display:inline;\" title=\"Quantum Space is in Maintenance mode\"><img src=\"/img/maintenance_hammer.png\" width=\"32\" height=\"32\"></div>");

        if (qspace.IsInInspect)
            card.AddMarkupContent(226, "<div style=\"display:inline;\" title=\"Quantum Space is in Inspect mode\"><img src=\"/img/magnifying_glass.png\" width=\"32\" height=\"32\"></div>");

        // The first close ends footer_container, and the second ends the qspace_container opened
        // at the top.
        card.CloseElement();
        card.CloseElement();
    }
}
