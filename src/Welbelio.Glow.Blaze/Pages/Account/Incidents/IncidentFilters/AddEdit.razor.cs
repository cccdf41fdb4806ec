/*
 * Renders the add/edit form for an incident filter and sends loading and saving to an
 * AddEditViewModel. The view model is built from the optional FilterId route value, so the route
 * chooses between creating a filter and editing one. OnInitializedAsync loads the view model
 * inside a StartOperation/EndOperation bracket. BuildRenderTree then draws an EditForm whose text
 * fields, checkbox, numeric field and selects write straight into the view model. A valid submit
 * calls Save, which returns to the index page only when the view model reports success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Incidents.IncidentFilters;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Account.Incidents.IncidentFilters;

/// <summary>
/// The Add route leaves FilterId unset, so it stays null; the Edit route fills it through the long
/// constraint, so a non-numeric segment does not match this page.
/// </summary>
[Authorize]
[Route("/Account/Incidents/Filters/Add")]
[Route("/Account/Incidents/Filters/{FilterId:long}/Edit")]
public class AddEditPage : PageBase<AddEditViewModel>
{
    /// <summary>
    /// Builds the path of the Add route from its segments, so links stay in step with the first
    /// Route attribute.
    /// </summary>
    public static string BuildURI()
    {
        return BlazorHelpers.BuildUri(new object[] { "Account", "Incidents", "Filters", "Add" });
    }

    /// <summary>
    /// Builds the Edit path for a given id, for example 42 gives the segments
    /// Account/Incidents/Filters/42/Edit, which matches the second Route attribute.
    /// </summary>
    public static string BuildURI(long FilterId)
    {
        return BlazorHelpers.BuildUri(new object[] { "Account", "Incidents", "Filters", FilterId, "Edit" });
    }

    [Inject]
    private ILogger<AddEditPage> logger { get; set; } = default!;

    /// <summary>
    /// Null on the Add route and set on the Edit route; both the view model and isEditing depend on
    /// this one value.
    /// </summary>
    [Parameter]
    public long? FilterId { get; set; }

    public bool isEditing => FilterId.HasValue;

    /// <summary>
    /// Passes FilterId through, so the view model receives null when adding and the filter's id
    /// when editing.
    /// </summary>
    protected override AddEditViewModel ConstructViewModel()
    {
        return new AddEditViewModel(this, ConnectionManager, FilterId);
    }
    
    /// <summary>
    /// Success and failure both pass through the finally block, so every StartOperation here is
    /// matched by one EndOperation.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await StartOperation();

        try
        {
            // Pushed before loading, so the breadcrumb already reads Add or Edit when an error
            // sends the user back.
            PushBreadcrumb(isEditing ? "Edit" : "Add");

            // If there is no view model, a completed task is awaited and loading is skipped rather
            // than throwing.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

            // Reached only when loading did not throw, so a failed load never marks the page
            // initialized.
            MarkInitialized();
        }
        catch(Exception e)
        {
            // Any exception from the breadcrumb or the load is shown to the user, and then the
            // page navigates back instead of showing a half-loaded form.
            await ShowOperationError(e);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Runs only through the form's OnValidSubmit, so data-annotation validation of the view model
    /// has already passed.
    /// </summary>
    async Task Save()
    {
        // The view model returns whether the save succeeded; with no view model the result is
        // false and the user stays on the form.
        if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
        {
            // The breadcrumb pushed in OnInitializedAsync is popped only on success, before going
            // to the filter index.
            PopBreadcrumb();
            NavigationManager.NavigateTo(Index.BuildURI());
        }
    }

    /// <summary>
    /// Each call carries a sequence number that must stay the same from one render to the next, so
    /// the renderer can match old frames to new ones when it compares them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Title", isEditing ? "Edit Filter" : "Add new Filter");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n    \r\n    <div class=\"page_toolbar_w_padding\" b-mdt9k7arpn></div>\r\n\r\n    \r\n    ");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "b-mdt9k7arpn");
        builder.OpenComponent<EditForm>(5);
        builder.AddComponentParameter(6, "Model", ViewModel);
        // Save runs only when validation passes; an invalid submit shows the validator messages
        // and does not call the view model.
        builder.AddComponentParameter(7, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        // The EditContext given to the child content is ignored; the fragment just calls
        // BuildFormContent again on every render.
        builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
        builder.CloseComponent();
        builder.CloseElement();
        // 189 comes after the numbers used inside the card builders (up to 188), so sequence
        // numbers stay unique across the page.
        builder.AddMarkupContent(189, "\r\n\r\n    <br b-mdt9k7arpn>\r\n    <br b-mdt9k7arpn>");
    }

    /// <summary>
    /// Puts the validator inside the form before the card, so the model's data annotations are
    /// checked on submit.
    /// </summary>
    void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(9);
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\r\n            ");
        builder.OpenComponent<MudCard>(11);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MudCardContent>(13);
            // The content and the actions of the card are split into two methods, each with its
            // own block of sequence numbers (13 to 178 and 180 to 188).
            cardBuilder.AddAttribute(14, "ChildContent", (RenderFragment)BuildCardContent);
            cardBuilder.CloseComponent();
            cardBuilder.AddMarkupContent(179, "\r\n\r\n                ");
            cardBuilder.OpenComponent<MudCardActions>(180);
            cardBuilder.AddAttribute(181, "ChildContent", (RenderFragment)BuildCardActions);
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Every input reads its current value from the view model and writes changes straight back to
    /// it; there is no local copy of the form state.
    /// </summary>
    void BuildCardContent(RenderTreeBuilder builder)
    {
        // AddTextField uses five numbers starting at the one given, so this call takes 15 to 19
        // and the next markup uses 20.
        AddTextField(builder, 15, "Name", ViewModel.Name, value => ViewModel.Name = value);
        builder.AddMarkupContent(20, "\r\n                    ");
        AddTextField(builder, 21, "Description", ViewModel.Description, value => ViewModel.Description = value);
        builder.AddMarkupContent(26, "\r\n                    ");

        builder.OpenComponent<MudCheckBox<bool>>(27);
        builder.AddComponentParameter(28, "Label", "Enabled");
        builder.AddComponentParameter(29, "Value", ViewModel.IsEnabled);
        builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.IsEnabled = value));
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\r\n\r\n                    ");

        builder.AddMarkupContent(32, "<div b-mdt9k7arpn><span style=\"font-size:16px; opacity:0.8;\" b-mdt9k7arpn>Filters : </span></div>\r\n                    ");
        AddTextField(builder, 33, "Filter by Title", ViewModel.Filter_Title, value => ViewModel.Filter_Title = value);
        builder.AddMarkupContent(38, "\r\n                    ");
        AddTextField(builder, 39, "Filter by Category", ViewModel.Filter_Category, value => ViewModel.Filter_Category = value);
        builder.AddMarkupContent(44, "\r\n                    ");
        AddTextField(builder, 45, "Filter by Description", ViewModel.Filter_Description, value => ViewModel.Filter_Description = value);
        builder.AddMarkupContent(50, "\r\n                    ");
        AddTextField(builder, 51, "Filter by Data", ViewModel.Filter_Data, value => ViewModel.Filter_Data = value);
        builder.AddMarkupContent(56, "\r\n                    ");
        AddTextField(builder, 57, "Filter by Data Type", ViewModel.Filter_DataType, value => ViewModel.Filter_DataType = value);
        builder.AddMarkupContent(62, "\r\n                    ");
        AddTextField(builder, 63, "Filter by Reported-By-EntityId", ViewModel.Filter_ReportedByEntityId, value => ViewModel.Filter_ReportedByEntityId = value);
        builder.AddMarkupContent(68, "\r\n                    ");
        AddTextField(builder, 69, "Filter by Target Service", ViewModel.Filter_TargetService, value => ViewModel.Filter_TargetService = value);
        builder.AddMarkupContent(74, "\r\n                    ");
        AddTextField(builder, 75, "Filter by Target Module", ViewModel.Filter_TargetModule, value => ViewModel.Filter_TargetModule = value);
        builder.AddMarkupContent(80, "\r\n                    ");
        AddTextField(builder, 81, "Filter by Target Endpoint", ViewModel.Filter_TargetEndpoint, value => ViewModel.Filter_TargetEndpoint = value);
        builder.AddMarkupContent(86, "\r\n\r\n                    ");

        // A nullable long, so the hash code filter can be left empty.
        builder.OpenComponent<MudNumericField<long?>>(87);
        builder.AddComponentParameter(88, "Label", "Filter by HashCode");
        builder.AddComponentParameter(89, "Variant", Variant.Filled);
        builder.AddComponentParameter(90, "Value", ViewModel.Filter_HashCode);
        builder.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<long?>(this, value => ViewModel.Filter_HashCode = value));
        builder.CloseComponent();
        builder.AddMarkupContent(92, "\r\n\r\n                    ");

        // The first option is null, labelled None, so the minimum-type filter can be cleared; the
        // other options list the IncidentTypes values in this order.
        builder.OpenComponent<MudSelect<IncidentTypes?>>(93);
        builder.AddComponentParameter(94, "Label", "Minimum Incident Type/Level");
        builder.AddComponentParameter(95, "HelperText", "(Incidents with lower type severity will be ignored)");
        builder.AddComponentParameter(96, "Value", ViewModel.Filter_IncidentType);
        builder.AddComponentParameter(97, "ValueChanged", EventCallback.Factory.Create<IncidentTypes?>(this, value => ViewModel.Filter_IncidentType = value));
        builder.AddAttribute(98, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            // AddSelectItem uses four numbers, so this item takes 99 to 102 and the markup after
            // it uses 103.
            AddSelectItem<IncidentTypes?>(itemsBuilder, 99, null, "None");
            itemsBuilder.AddMarkupContent(103, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 104, IncidentTypes.Information, "Information");
            itemsBuilder.AddMarkupContent(108, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 109, IncidentTypes.ActionRequired, "Action Required");
            itemsBuilder.AddMarkupContent(113, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 114, IncidentTypes.Warning, "Warning");
            itemsBuilder.AddMarkupContent(118, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 119, IncidentTypes.MaLiAlert, "MaLi Alert");
            itemsBuilder.AddMarkupContent(123, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 124, IncidentTypes.SecurityAlert, "Security Alert");
            itemsBuilder.AddMarkupContent(128, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 129, IncidentTypes.Blocked, "Blocked");
            itemsBuilder.AddMarkupContent(133, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 134, IncidentTypes.ServiceException, "Service Exception");
            itemsBuilder.AddMarkupContent(138, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 139, IncidentTypes.Exception, "Error");
            itemsBuilder.AddMarkupContent(143, "\r\n                        ");
            AddSelectItem<IncidentTypes?>(itemsBuilder, 144, IncidentTypes.FatalException, "Fatal");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(148, "\r\n\r\n                    ");

        // Follows the same pattern as the incident-type select: a null None option, then each
        // EntityTypes value with its label.
        builder.OpenComponent<MudSelect<EntityTypes?>>(149);
        builder.AddComponentParameter(150, "Label", "Filter by Entity Type");
        builder.AddComponentParameter(151, "Value", ViewModel.Filter_ReportedByEntityType);
        builder.AddComponentParameter(152, "ValueChanged", EventCallback.Factory.Create<EntityTypes?>(this, value => ViewModel.Filter_ReportedByEntityType = value));
        builder.AddAttribute(153, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            AddSelectItem<EntityTypes?>(itemsBuilder, 154, null, "None");
            itemsBuilder.AddMarkupContent(158, "\r\n                        ");
            AddSelectItem<EntityTypes?>(itemsBuilder, 159, EntityTypes.Firefly, "Firefly");
            itemsBuilder.AddMarkupContent(163, "\r\n                        ");
            AddSelectItem<EntityTypes?>(itemsBuilder, 164, EntityTypes.Prism, "Prism");
            itemsBuilder.AddMarkupContent(168, "\r\n                        ");
            AddSelectItem<EntityTypes?>(itemsBuilder, 169, EntityTypes.Lighthouse, "Lighthouse");
            itemsBuilder.AddMarkupContent(173, "\r\n                        ");
            AddSelectItem<EntityTypes?>(itemsBuilder, 174, EntityTypes.Kaleidoscope, "Kaleidoscope");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(178, "\r\n                    <br b-mdt9k7arpn>");
    }

    /// <summary>
    /// The button is a submit button, so clicking it submits the surrounding EditForm, which then
    /// validates and calls Save.
    /// </summary>
    void BuildCardActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(182);
        builder.AddComponentParameter(183, "ButtonType", ButtonType.Submit);
        builder.AddComponentParameter(184, "Variant", Variant.Filled);
        builder.AddComponentParameter(185, "Color", Color.Primary);
        builder.AddComponentParameter(186, "Class", "ml-2");
        builder.AddAttribute(187, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(188, "Save")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Takes the block sequence to sequence+4, so callers must leave at least five numbers before
    /// the next frame.
    /// </summary>
    void AddTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue)
    {
        builder.OpenComponent<MudTextField<string>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Label", label);
        builder.AddComponentParameter(sequence + 2, "Variant", Variant.Filled);
        builder.AddComponentParameter(sequence + 3, "Text", value);
        // The callback is created with this page as its receiver, so after the setter updates the
        // view model, Blazor re-renders the page.
        builder.AddComponentParameter(sequence + 4, "TextChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Generic so one helper serves both the IncidentTypes? and EntityTypes? selects; a null value
    /// gives a real None choice.
    /// </summary>
    static void AddSelectItem<T>(RenderTreeBuilder builder, int sequence, T value, string text)
    {
        builder.OpenComponent<MudSelectItem<T>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", value);
        // The text inside the item's own fragment uses sequence+3, so each item takes four numbers
        // in all.
        builder.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(sequence + 3, text)));
        builder.CloseComponent();
    }
}
