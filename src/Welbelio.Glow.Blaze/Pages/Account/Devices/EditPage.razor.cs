/*
 * Renders an authorized page for editing one device, chosen by the numeric route segment, through
 * a view model built from this component, the connection manager and DeviceId. Initialization
 * pushes an "Edit" breadcrumb, awaits the view model's LoadAsync and then puts the loaded device
 * name into the title, all between StartOperation and EndOperation; any exception shows the error
 * and navigates back. The render tree binds three text fields, a notifications checkbox and a
 * minimum incident level select to view model properties. A valid form submit runs Save, which
 * returns to the device index only when the view model's save reports true.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Devices;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.SDK;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Account.Devices
{
	/// <summary>
	/// The {DeviceId:long} constraint lets only segments that parse as a long match this route, and
	/// the parsed value is assigned to the DeviceId parameter.
	/// </summary>
	[Authorize]
	[Route("/Account/Device/{DeviceId:long}/Edit")]
    public class EditPage : PageBase<EditViewModel>
    {
		/// <summary>
		/// Builds the path the Route template matches, so DeviceId 42 gives the segments Account,
		/// Device, 42 and Edit; other pages can link here without repeating the route text.
		/// </summary>
		public static string BuildURI(long DeviceId)
		{
			return BlazorHelpers.BuildUri(["Account", "Device", DeviceId, "Edit"]);
		}

        #region Properties

        [Inject] ILogger<EditPage> logger { get; set; }

        /// <summary>
        /// Filled from the route value and read by ConstructViewModel, which ties the view model to
        /// this device id.
        /// </summary>
        [Parameter] public long DeviceId { get; set; }
        /// <summary>
        /// Passed to PageTitleEx; it keeps this generic text until loading succeeds and only then
        /// is replaced.
        /// </summary>
        string Title { get; set; } = "Editing Device";

        #endregion

        
        #region Methods

        protected override EditViewModel ConstructViewModel()
        {
            return new EditViewModel(this, ConnectionManager, DeviceId);
        }

        /// <summary>
        /// StartOperation runs before the try, so the EndOperation in finally follows both a
        /// successful load and the error path.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            await StartOperation();

            try
            {
                PushBreadcrumb("Edit");

                // A null view model yields an already completed task, so the await does nothing
                // instead of throwing.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

                // Set only after loading, so the title shows the loaded name, e.g. "Editing Device
                // : Sensor A".
                Title = $"Editing Device : {ViewModel.DeviceName}";

                // Reached only when loading and the title update both succeeded; an exception
                // skips it.
                MarkInitialized();
            }
            catch (Exception e)
            {
                // On failure the error is shown first and then GoBack leaves the page, so the form
                // is not left showing partly loaded data.
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Runs only through EditForm's OnValidSubmit, that is after DataAnnotationsValidator
        /// accepts the model. A null view model counts as a failed save (false), and on false the
        /// user stays on the form.
        /// </summary>
        async Task Save()
        {
            if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
            {
                NavigationManager.NavigateTo(Index.BuildURI());
            }
        }

        /// <summary>
        /// Each builder call uses a constant sequence number tied to its place in the code, which
        /// Blazor's diffing relies on; within a fragment the numbers must stay unique and
        /// increasing, and gaps such as 5 to 7 are allowed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/DeviceGeneric.png");
            builder.AddComponentParameter(2, "Title", Title);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n\r\n<div class=\"page_toolbar_w_padding\"></div>\r\n\r\n\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "width:500px;");
            builder.OpenComponent<EditForm>(7);
            // The view model itself is the form model, so the data annotations on its properties
            // decide whether Save runs.
            builder.AddComponentParameter(8, "Model", ViewModel);
            // Save takes no EditContext, so the factory wraps the parameterless Func and ignores
            // the context argument.
            builder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(Save)));
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(11);
                form.CloseComponent();
                form.AddMarkupContent(12, "\r\n    ");
                form.OpenComponent<MudCard>(13);
                form.AddAttribute(14, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MudCardContent>(15);
                    card.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
                    {
                        // text fields
                        content.OpenComponent<MudTextField<string>>(17);
                        content.AddComponentParameter(18, "Label", "Name");
                        // The For expression lets MudBlazor link validation messages for
                        // DeviceName to this field, while Value and ValueChanged form the two-way
                        // binding pair.
                        content.AddComponentParameter(19, "For", (Expression<Func<string>>)(() => ViewModel.DeviceName));
                        content.AddComponentParameter(20, "Value", ViewModel.DeviceName);
                        // Each typed value is written straight to the view model; because the
                        // callback is created with this as receiver, the page re-renders after the
                        // change.
                        content.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => ViewModel.DeviceName = value)));
                        content.CloseComponent();
                        content.AddMarkupContent(22, "\r\n            ");

                        content.OpenComponent<MudTextField<string>>(23);
                        content.AddComponentParameter(24, "Label", "Description");
                        content.AddComponentParameter(25, "For", (Expression<Func<string>>)(() => ViewModel.Description));
                        content.AddComponentParameter(26, "Value", ViewModel.Description);
                        content.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => ViewModel.Description = value)));
                        content.CloseComponent();
                        content.AddMarkupContent(28, "\r\n            ");

                        content.OpenComponent<MudTextField<string>>(29);
                        content.AddComponentParameter(30, "Label", "Comment");
                        content.AddComponentParameter(31, "For", (Expression<Func<string>>)(() => ViewModel.Comment));
                        content.AddComponentParameter(32, "Value", ViewModel.Comment);
                        content.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => ViewModel.Comment = value)));
                        content.CloseComponent();
                        content.AddMarkupContent(34, "\r\n\t\t\t<br>\r\n\t\t\t");

                        // notifications
                        content.OpenComponent<MudText>(35);
                        content.AddAttribute(36, "ChildContent", (RenderFragment)(text => text.AddContent(37, "Notifications")));
                        content.CloseComponent();
                        content.AddMarkupContent(38, "\r\n\t\t\t");

                        content.OpenElement(39, "div");
                        content.AddAttribute(40, "style", "display: flex;");

                        content.OpenComponent<MudCheckBox<bool>>(42);
                        content.AddComponentParameter(43, "Label", "Incidents");
                        // Same For, Value and ValueChanged pattern as the text fields, bound to
                        // the incidents notification flag.
                        content.AddComponentParameter(44, "For", (Expression<Func<bool>>)(() => ViewModel.NotificationsEnabled_Incidents));
                        content.AddComponentParameter(45, "Value", ViewModel.NotificationsEnabled_Incidents);
                        content.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => ViewModel.NotificationsEnabled_Incidents = value)));
                        content.CloseComponent();
                        content.AddMarkupContent(47, "\r\n\t\t\t\t");

                        // The selected value is the minimum IncidentTypes level stored on the view
                        // model; the options are the five levels built below.
                        content.OpenComponent<MudSelect<IncidentTypes>>(48);
                        content.AddComponentParameter(49, "Variant", Variant.Filled);
                        content.AddComponentParameter(50, "Label", "Minimum Level");
                        content.AddComponentParameter(51, "Style", "flex: 0 0 auto; min-width: 100px; margin: 0px;");
                        content.AddComponentParameter(52, "Value", ViewModel.NotificationFilter_Incidents_MinLevel);
                        content.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<IncidentTypes>(this, new Action<IncidentTypes>(value => ViewModel.NotificationFilter_Incidents_MinLevel = value)));
                        // AddLevelItem reserves four sequence numbers per option, so the starts
                        // 55, 60, 65, 70 and 75 leave 59, 64, 69 and 74 free for the separators
                        // between them.
                        content.AddAttribute(54, "ChildContent", (RenderFragment)(select =>
                        {
                            AddLevelItem(select, 55, IncidentTypes.Information, "<img src=\"/img/Information.png\" width=\"16\" height=\"16\"> Information");
                            select.AddMarkupContent(59, "\r\n\t\t\t\t\t");
                            AddLevelItem(select, 60, IncidentTypes.Warning, "<img src=\"/img/Warning.png\" width=\"16\" height=\"16\"> Warning");
                            select.AddMarkupContent(64, "\r\n                        ");
                            AddLevelItem(select, 65, IncidentTypes.ServiceException, "<img src=\"/img/Exception.png\" width=\"16\" height=\"16\"> Service Exception");
                            select.AddMarkupContent(69, "\r\n\t\t\t\t\t");
                            AddLevelItem(select, 70, IncidentTypes.Error, "<img src=\"/img/Error.png\" width=\"16\" height=\"16\"> Error");
                            select.AddMarkupContent(74, "\r\n\t\t\t\t\t");
                            AddLevelItem(select, 75, IncidentTypes.Fatal, "<img src=\"/img/Siren_On_Red.png\" width=\"16\" height=\"16\"> Fatal");
                        }));
                        content.CloseComponent();
                        content.AddMarkupContent(79, "\r\n\t\t\t\t");

                        content.OpenComponent<MudSpacer>(80);
                        content.CloseComponent();
                        // Closes the flex div that lays the checkbox, the select and the spacer
                        // out in one row.
                        content.CloseElement();
                    }));
                    card.CloseComponent();
                    card.AddMarkupContent(81, "\r\n\r\n        ");

                    // actions
                    card.OpenComponent<MudCardActions>(82);
                    card.AddAttribute(83, "ChildContent", (RenderFragment)(actions =>
                    {
                        actions.OpenComponent<MudButton>(84);
                        // Submit type makes a click submit the EditForm, which validates first and
                        // then calls Save.
                        actions.AddComponentParameter(85, "ButtonType", ButtonType.Submit);
                        actions.AddComponentParameter(86, "Variant", Variant.Filled);
                        actions.AddComponentParameter(87, "Color", Color.Primary);
                        actions.AddComponentParameter(88, "Class", "ml-auto");
                        actions.AddAttribute(89, "ChildContent", (RenderFragment)(button => button.AddContent(90, "Save")));
                        actions.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                form.CloseComponent();
            }));
            // Closes the EditForm and then the fixed 500px wrapper div, in the reverse order they
            // were opened.
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one select option using sequence through sequence+3, e.g. 55 gives the item 55,
        /// Value 56, ChildContent 57 and markup 58. The label goes through AddMarkupContent and is
        /// emitted as raw HTML, which is what lets the icon img tag render.
        /// </summary>
        static void AddLevelItem(RenderTreeBuilder builder, int sequence, IncidentTypes level, string markup)
        {
            builder.OpenComponent<MudSelectItem<IncidentTypes>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Value", level);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(item => item.AddMarkupContent(sequence + 3, markup)));
            builder.CloseComponent();
        }

        #endregion
    }
}
