/*
 * A Blazor page that both creates and edits an incident filter, building its render tree by hand
 * in C# instead of Razor markup. The route decides the mode: the edit route fills FilterId and the
 * add route leaves it null. ConstructViewModel passes that id to the view model, and
 * OnInitializedAsync then loads it. The form binds each field to a view model property through a
 * value and a change callback. A valid submit runs Save, which hands off to the view model and
 * returns to the filter index only when saving succeeds.
 */
using System;
using System.Threading.Tasks;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Authorization;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Incidents.IncidentFilters;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Blaze.Pages.Admin.Incidents.IncidentFilters
{
    /// <summary>
    /// The add route supplies no FilterId, so it stays null there, while the edit route's long
    /// constraint rejects non-numeric ids before the page is reached.
    /// </summary>
    [Authorize]
    [Route("/Admin/Incidents/Filters/Add")]
    [Route("/Admin/Incidents/Filters/{FilterId:long}/Edit")]
    public class AddEditPage : PageBase<AddEditViewModel>
    {
        /// <summary>
        /// The segments mirror the route templates above, so links built here resolve to this page
        /// in add or edit mode.
        /// </summary>
        public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Admin", "Incidents", "Filters", "Add" });
        public static string BuildURI(long FilterId) => BlazorHelpers.BuildUri(new object[] { "Admin", "Incidents", "Filters", FilterId, "Edit" });

        [Inject] private ILogger<AddEditPage> logger { get; set; }

        [Parameter]
        public long? FilterId { get; set; }
        /// <summary>
        /// True only when the edit route supplied an id; it picks the breadcrumb label and the page
        /// title.
        /// </summary>
        public bool isEditing => FilterId != null;

        /// <summary>
        /// FilterId goes to the view model as given, so in add mode the view model receives null.
        /// </summary>
        protected override AddEditViewModel ConstructViewModel()
        {
            return new(
                this,
                ConnectionManager,
                FilterId
            );
        }

        protected override async Task OnInitializedAsync()
        {
            // Every StartOperation is paired with the EndOperation in the finally block, whether
            // loading succeeds or throws.
            await StartOperation();
            try
            {
                PushBreadcrumb(isEditing ? "Edit" : "Add");

                // When ViewModel is null, loading is skipped and the page is still marked
                // initialized.
                if (ViewModel != null) await ViewModel.LoadAsync();

                // Reached only if loading did not throw, so a failed load never marks the page
                // initialized.
                MarkInitialized();
            }
            catch (Exception e)
            {
                // On any failure the error is shown and the user is sent back, so a filter that
                // cannot be loaded is never left half-rendered for editing.
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task Save()
        {
            // The && short-circuits, so btn_Save_Click runs only when a view model exists, and the
            // page navigates away only when it returns true; on false the form stays open with its
            // current values.
            if (ViewModel != null && await ViewModel.btn_Save_Click())
            {
                // Balances the PushBreadcrumb made during initialization before leaving the page.
                PopBreadcrumb();
                NavigationManager?.NavigateTo(Index.BuildURI());
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to source position, so the renderer can match
        /// frames between renders; they must not be computed or reordered at run time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Title", isEditing ? "Edit Filter" : "Add new Filter");
            builder.CloseComponent();

            builder.AddMarkupContent(2, "<div class=\"page_toolbar_w_padding\"></div>");

            builder.OpenElement(3, "div");
            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", ViewModel);
            // Save runs only after the DataAnnotationsValidator placed in RenderForm finds the
            // model valid.
            builder.AddComponentParameter(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
            // The EditContext argument is ignored; the lambda returns the RenderForm method group
            // as the form body.
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(8, "<br><br>");
        }

        private void RenderForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenComponent<MudCard>(1);
            // The card builder starts its own sequence numbering at 0 because it is a separate
            // render fragment.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MudCardContent>(0);
                cardBuilder.AddComponentParameter(1, "ChildContent", (RenderFragment)RenderFields);
                cardBuilder.CloseComponent();

                cardBuilder.OpenComponent<MudCardActions>(2);
                cardBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderActions);
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderFields(RenderTreeBuilder builder)
        {
            // Each text field gets the current value and a setter, so edits are written straight
            // to the view model and the next render reads them back.
            AddTextField(builder, 0, "Name", ViewModel.Name, value => ViewModel.Name = value);
            AddTextField(builder, 1, "Description", ViewModel.Description, value => ViewModel.Description = value);

            builder.OpenComponent<MudCheckBox<bool>>(2);
            builder.AddComponentParameter(3, "Label", "Enabled");
            builder.AddComponentParameter(4, "Value", ViewModel.IsEnabled);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.IsEnabled = value));
            builder.CloseComponent();

            builder.AddMarkupContent(6, "<div><span style=\"font-size:16px; opacity:0.8;\">Filters : </span></div>");

            AddTextField(builder, 7, "Filter by Title", ViewModel.Filter_Title, value => ViewModel.Filter_Title = value);
            AddTextField(builder, 8, "Filter by Category", ViewModel.Filter_Category, value => ViewModel.Filter_Category = value);
            AddTextField(builder, 9, "Filter by Description", ViewModel.Filter_Description, value => ViewModel.Filter_Description = value);
            AddTextField(builder, 10, "Filter by Data", ViewModel.Filter_Data, value => ViewModel.Filter_Data = value);
            AddTextField(builder, 11, "Filter by Data Type", ViewModel.Filter_DataType, value => ViewModel.Filter_DataType = value);
            AddTextField(builder, 12, "Filter by Reported-By-EntityId", ViewModel.Filter_ReportedByEntityId, value => ViewModel.Filter_ReportedByEntityId = value);
            AddTextField(builder, 13, "Filter by Target Service", ViewModel.Filter_TargetService, value => ViewModel.Filter_TargetService = value);
            AddTextField(builder, 14, "Filter by Target Module", ViewModel.Filter_TargetModule, value => ViewModel.Filter_TargetModule = value);
            AddTextField(builder, 15, "Filter by Target Endpoint", ViewModel.Filter_TargetEndpoint, value => ViewModel.Filter_TargetEndpoint = value);

            // A nullable long lets the field be cleared, leaving the hash code filter unset.
            builder.OpenComponent<MudNumericField<long?>>(16);
            builder.AddComponentParameter(17, "Label", "Filter by HashCode");
            builder.AddComponentParameter(18, "Variant", Variant.Filled);
            builder.AddComponentParameter(19, "Value", ViewModel.Filter_HashCode);
            builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<long?>(this, value => ViewModel.Filter_HashCode = value));
            builder.CloseComponent();

            // The null "None" item means no minimum type is chosen; the remaining items are listed
            // in the order they appear in the dropdown.
            builder.OpenComponent<MudSelect<IncidentTypes?>>(21);
            builder.AddComponentParameter(22, "Label", "Minimum Incident Type/Level");
            builder.AddComponentParameter(23, "HelperText", "(Incidents with lower type severity will be ignored)");
            builder.AddComponentParameter(24, "Value", ViewModel.Filter_IncidentType);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<IncidentTypes?>(this, value => ViewModel.Filter_IncidentType = value));
            builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                AddSelectItem<IncidentTypes?>(itemsBuilder, 0, null, "None");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 1, IncidentTypes.Information, "Information");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 2, IncidentTypes.ActionRequired, "Action Required");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 3, IncidentTypes.Warning, "Warning");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 4, IncidentTypes.MaLiAlert, "MaLi Alert");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 5, IncidentTypes.SecurityAlert, "Security Alert");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 6, IncidentTypes.Blocked, "Blocked");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 7, IncidentTypes.ServiceException, "Service Exception");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 8, IncidentTypes.Error, "Error");
                AddSelectItem<IncidentTypes?>(itemsBuilder, 9, IncidentTypes.Fatal, "Fatal");
            }));
            builder.CloseComponent();

            // As with the incident type select, a null "None" item leaves the entity type filter
            // unset.
            builder.OpenComponent<MudSelect<EntityTypes?>>(27);
            builder.AddComponentParameter(28, "Label", "Filter by Entity Type");
            builder.AddComponentParameter(29, "Value", ViewModel.Filter_ReportedByEntityType);
            builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<EntityTypes?>(this, value => ViewModel.Filter_ReportedByEntityType = value));
            builder.AddComponentParameter(31, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                AddSelectItem<EntityTypes?>(itemsBuilder, 0, null, "None");
                AddSelectItem<EntityTypes?>(itemsBuilder, 1, EntityTypes.Firefly, "Firefly");
                AddSelectItem<EntityTypes?>(itemsBuilder, 2, EntityTypes.Prism, "Prism");
                AddSelectItem<EntityTypes?>(itemsBuilder, 3, EntityTypes.Lighthouse, "Lighthouse");
                AddSelectItem<EntityTypes?>(itemsBuilder, 4, EntityTypes.Kaleidoscope, "Kaleidoscope");
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(32, "<br>");
        }

        private void RenderActions(RenderTreeBuilder builder)
        {
            // ButtonType.Submit makes the click submit the surrounding EditForm, which triggers
            // validation and then Save, rather than calling Save directly.
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(2, "Variant", Variant.Filled);
            builder.AddComponentParameter(3, "Color", Color.Primary);
            builder.AddComponentParameter(4, "Class", "ml-2");
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, "Save")));
            builder.CloseComponent();
        }

        /// <summary>
        /// OpenRegion gives each call its own sequence scope, so every field can reuse inner
        /// numbers 0 to 4 without clashing; for example, the calls with sequence 0 and 1 both emit
        /// inner frames 0 to 4, told apart only by their region number.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setter)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTextField<string>>(0);
            builder.AddComponentParameter(1, "Label", label);
            builder.AddComponentParameter(2, "Variant", Variant.Filled);
            builder.AddComponentParameter(3, "Text", value);
            // The setter is wrapped as an EventCallback tied to this page, so the component
            // re-renders after each text change.
            builder.AddComponentParameter(4, "TextChanged", EventCallback.Factory.Create<string>(this, setter));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static and generic so that T matches the select's nullable value type, allowing null to
        /// be offered as an ordinary item; the region gives each item its own sequence scope, as in
        /// AddTextField.
        /// </summary>
        private static void AddSelectItem<T>(RenderTreeBuilder builder, int sequence, T value, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudSelectItem<T>>(0);
            builder.AddComponentParameter(1, "Value", value);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
