/*
 * Renders an authorized admin form for adding a user, building the Blazor render tree in code. On
 * initialization it loads the view model between StartOperation and EndOperation, and goes back to
 * the previous page if loading throws. Each input shows a view-model property and writes changes
 * back through a ValueChanged callback, and text fields also get a For expression for validation.
 * A valid submit reaches Save, which passes the chosen authentication tab to the view model and,
 * on success, navigates to the user index.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Admin.Users
{
	[Authorize]
	[Route("/Admin/User/Add")]
	public class AddPage : PageBase<AddViewModel>
	{
		/// <summary>
		/// Markup passed to the Password tab as its icon.
		/// </summary>
		private const string PasswordIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><g><path d=\"M2,17h20v2H2V17z M3.15,12.95L4,11.47l0.85,1.48l1.3-0.75L5.3,10.72H7v-1.5H5.3l0.85-1.47L4.85,7L4,8.47L3.15,7l-1.3,0.75 L2.7,9.22H1v1.5h1.7L1.85,12.2L3.15,12.95z M9.85,12.2l1.3,0.75L12,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H15v-1.5h-1.7l0.85-1.47 L12.85,7L12,8.47L11.15,7l-1.3,0.75l0.85,1.47H9v1.5h1.7L9.85,12.2z M23,9.22h-1.7l0.85-1.47L20.85,7L20,8.47L19.15,7l-1.3,0.75 l0.85,1.47H17v1.5h1.7l-0.85,1.48l1.3,0.75L20,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H23V9.22z\"/></g></g>";
		/// <summary>
		/// Markup passed to the SSH Key tab as its icon.
		/// </summary>
		private const string SshKeyIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M21,10h-8.35C11.83,7.67,9.61,6,7,6c-3.31,0-6,2.69-6,6s2.69,6,6,6c2.61,0,4.83-1.67,5.65-4H13l2,2l2-2l2,2l4-4.04L21,10z M7,15c-1.65,0-3-1.35-3-3c0-1.65,1.35-3,3-3s3,1.35,3,3C10,13.65,8.65,15,7,15z\"/></g>";

		/// <summary>
		/// Builds this page's address from the same three segments that appear in the Route
		/// attribute.
		/// </summary>
		public static string BuildURI()
		{
			return BlazorHelpers.BuildUri(new object[] { "Admin", "User", "Add" });
		}

		[Inject]
		private ILogger<AddPage> logger { get; set; } = null!;
		/// <summary>
		/// Active authentication tab: 0 is Password and 1 is SSH Key, in the order the panels are
		/// rendered. It starts at 0, so Save reports Password unless the user switches tabs.
		/// </summary>
		private int selectedAuthTab { get; set; }

		/// <summary>
		/// Supplies the page's view model, constructed with this page and the shared
		/// ConnectionManager.
		/// </summary>
		protected override AddViewModel ConstructViewModel()
		{
			return new AddViewModel(this, ConnectionManager);
		}

		protected override async Task OnInitializedAsync()
		{
			// The finally block pairs this with EndOperation, so the operation ends whether
			// loading succeeds or the error path runs.
			await StartOperation(null, "");
			try
			{
				PushBreadcrumb("Add");
				// A null view model skips loading instead of throwing. MarkInitialized is reached
				// only if loading completes.
				await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
				MarkInitialized();
			}
			catch (Exception e)
			{
				// On a load failure the error is shown and the user is sent back, so the
				// half-loaded form is left.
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
			// The tab index lets the view model pick between the password pair and the SSH key. A
			// false result or a null view model keeps the user on the form with their entries
			// intact.
			if (await (ViewModel?.btn_Save_Click(selectedAuthTab) ?? Task.FromResult(false)))
			{
				// Removes the breadcrumb pushed during initialization before leaving the page.
				PopBreadcrumb();
				NavigationManager.NavigateTo(Index.BuildURI(), false);
			}
		}

		/// <summary>
		/// Sequence numbers are fixed literals per call site, so Blazor can match frames between
		/// renders. They must stay unique within each builder, which is why the helper methods open
		/// regions.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitleEx>(0);
			builder.AddComponentParameter(1, "Title", "Add new user");
			builder.CloseComponent();
			builder.AddMarkupContent(2, "<div class=\"page_toolbar_w_padding\"></div>");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "style", "width:500px;");
			builder.OpenComponent<EditForm>(5);
			builder.AddComponentParameter(6, "Model", ViewModel);
			builder.AddComponentParameter(7, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
			// The EditContext argument is ignored, and BuildFormContent is used as the form's
			// fragment.
			builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.CloseElement();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			// Enables data-annotation validation on the view model, so OnValidSubmit fires only
			// when those rules pass.
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();
			builder.OpenComponent<MudCard>(1);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
			{
				cardBuilder.OpenComponent<MudCardContent>(0);
				cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)BuildCardContent);
				cardBuilder.CloseComponent();
				cardBuilder.OpenComponent<MudCardActions>(2);
				cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(actionsBuilder =>
				{
					actionsBuilder.OpenComponent<MudButton>(0);
					// A submit-type button triggers the EditForm submission, so no click handler
					// is attached.
					actionsBuilder.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
					actionsBuilder.AddComponentParameter(2, "Variant", Variant.Filled);
					actionsBuilder.AddComponentParameter(3, "Color", Color.Primary);
					actionsBuilder.AddComponentParameter(4, "Class", "ml-auto");
					actionsBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Save")));
					actionsBuilder.CloseComponent();
				}));
				cardBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private void BuildCardContent(RenderTreeBuilder builder)
		{
			AddTextField(builder, 0, "Username", () => ViewModel.UserName, ViewModel.UserName, value => ViewModel.UserName = value);
			AddTextField(builder, 1, "Name", () => ViewModel.Name, ViewModel.Name, value => ViewModel.Name = value);
			AddTextField(builder, 2, "Email", () => ViewModel.Email, ViewModel.Email, value => ViewModel.Email = value);
			AddTextField(builder, 3, "Description", () => ViewModel.Description, ViewModel.Description, value => ViewModel.Description = value);
			AddTextField(builder, 4, "Allowed IPs", () => ViewModel.AllowedIP, ViewModel.AllowedIP, value => ViewModel.AllowedIP = value);
			// When IsUserRole is false, sequence 5 is simply absent; the fixed numbers of the
			// other fields keep diffing stable.
			if (ViewModel.IsUserRole)
			{
				AddCheckBox(builder, 5, "Can create new Quantum Spaces", ViewModel.AllowCreatingNewQuantumSpaces, value => ViewModel.AllowCreatingNewQuantumSpaces = value);
			}
			AddCheckBox(builder, 6, "Lighthouse WebAPI Access", ViewModel.AllowLighthouseWebAPI, value => ViewModel.AllowLighthouseWebAPI = value);

			builder.OpenComponent<MudSelect<AddViewModel.RoleMV>>(7);
			builder.AddComponentParameter(8, "Variant", Variant.Filled);
			builder.AddComponentParameter(9, "Label", "Role");
			builder.AddComponentParameter(10, "Dense", true);
			builder.AddComponentParameter(11, "Value", ViewModel.Role);
			// The callback is created with this page as receiver, so after Role is assigned the
			// page re-renders with the new value.
			builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<AddViewModel.RoleMV>(this, value => ViewModel.Role = value));
			builder.AddAttribute(13, "ChildContent", (RenderFragment)(selectBuilder =>
			{
				// Adds one item per available role, showing its Name while the item's Value is the
				// role object itself.
				foreach (var role in ViewModel.AvailableRoles)
				{
					selectBuilder.OpenComponent<MudSelectItem<AddViewModel.RoleMV>>(0);
					selectBuilder.AddComponentParameter(1, "Value", role);
					selectBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(b => b.AddContent(0, role.Name)));
					selectBuilder.CloseComponent();
				}
			}));
			builder.CloseComponent();

			builder.AddMarkupContent(14, "<br>");
			builder.OpenComponent<MudText>(15);
			builder.AddAttribute(16, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Authentication : ")));
			builder.CloseComponent();

			builder.OpenComponent<MudTabs>(17);
			builder.AddComponentParameter(18, "Elevation", 2);
			builder.AddComponentParameter(19, "Outlined", true);
			builder.AddComponentParameter(20, "Rounded", true);
			builder.AddComponentParameter(21, "Border", true);
			builder.AddComponentParameter(22, "ApplyEffectsToContainer", true);
			builder.AddComponentParameter(23, "Class", "mt-4");
			builder.AddComponentParameter(24, "PanelClass", "pa-1");
			// Together with the next line this binds the active tab both ways, keeping
			// selectedAuthTab in step with the user's clicks.
			builder.AddComponentParameter(25, "ActivePanelIndex", selectedAuthTab);
			builder.AddComponentParameter(26, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, value => selectedAuthTab = value));
			builder.AddAttribute(27, "ChildContent", (RenderFragment)(tabsBuilder =>
			{
				tabsBuilder.OpenComponent<MudTabPanel>(0);
				tabsBuilder.AddComponentParameter(1, "Text", "Password");
				tabsBuilder.AddComponentParameter(2, "Icon", PasswordIcon);
				tabsBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(panelBuilder =>
				{
					// Both fields use the password input type. The two entries are stored
					// separately in Password1 and Password2.
					AddTextField(panelBuilder, 0, "Password", () => ViewModel.Password1, ViewModel.Password1, value => ViewModel.Password1 = value, inputType: InputType.Password);
					AddTextField(panelBuilder, 1, "Confirm Password", () => ViewModel.Password2, ViewModel.Password2, value => ViewModel.Password2 = value, inputType: InputType.Password);
				}));
				tabsBuilder.CloseComponent();

				tabsBuilder.OpenComponent<MudTabPanel>(4);
				tabsBuilder.AddComponentParameter(5, "Text", "SSH Key");
				tabsBuilder.AddComponentParameter(6, "Icon", SshKeyIcon);
				tabsBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(panelBuilder =>
				{
					// Ten lines give room for a pasted public key.
					AddTextField(panelBuilder, 0, "Public SSH Key", () => ViewModel.SSHKey, ViewModel.SSHKey, value => ViewModel.SSHKey = value, lines: 10);
				}));
				tabsBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Each call gets its own region, so the inner sequence numbers 0 to 6 can repeat across
		/// fields. InputType and Lines are set only when supplied, so the text field otherwise
		/// keeps its defaults. The expression identifies the field for validation, while value and
		/// setValue carry the data.
		/// </summary>
		private void AddTextField(RenderTreeBuilder builder, int sequence, string label, Expression<Func<string>> field, string value, Action<string> setValue, InputType? inputType = null, int? lines = null)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<MudTextField<string>>(0);
			builder.AddComponentParameter(1, "Label", label);
			builder.AddComponentParameter(2, "For", field);
			if (inputType.HasValue)
			{
				builder.AddComponentParameter(3, "InputType", inputType.Value);
			}
			if (lines.HasValue)
			{
				builder.AddComponentParameter(4, "Lines", lines.Value);
			}
			builder.AddComponentParameter(5, "Value", value);
			builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Follows the same region pattern as AddTextField. There is no For expression, so a
		/// checkbox takes part in no field-level validation here.
		/// </summary>
		private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<MudCheckBox<bool>>(0);
			builder.AddComponentParameter(1, "Label", label);
			builder.AddComponentParameter(2, "Value", value);
			builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
			builder.CloseComponent();
			builder.CloseRegion();
		}
	}
}
