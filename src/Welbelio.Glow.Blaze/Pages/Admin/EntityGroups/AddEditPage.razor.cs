/*
 * Renders one form that both creates and edits an entity group, choosing the mode by whether the
 * route supplied an EntityGroupId. On initialization it pushes a breadcrumb, lets the view model
 * load the group with its quantum spaces and entities, sets the title and marks the page
 * initialized. Any failure shows the error and navigates back, and the operation is ended either
 * way. The form binds name, description and one checkbox per quantum space and per entity straight
 * to view-model objects. A valid submit calls the view model's save and returns to the entity
 * group list only when that save reports success.
 */
namespace Welbelio.Glow.Blaze.Pages.Admin.EntityGroups
{
	using Base.Blaze.ViewModels.Pages.Admin.EntityGroups;
	using Base.GUI;
	using Components;
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.JSInterop;
	using MudBlazor;
	using global::System;
	using global::System.Net.Http;
	using global::System.Threading;
	using global::System.Threading.Tasks;
	using global::System.Linq;
	using global::System.Linq.Expressions;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.Collections.Specialized;
	using global::System.ComponentModel;
	using global::System.ComponentModel.DataAnnotations;
	using global::System.Diagnostics;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Dynamic;
	using global::System.Globalization;
	using global::System.IO;
	using global::System.IO.Compression;
	using global::System.Net;
	using global::System.Net.Http.Headers;
	using global::System.Net.WebSockets;
	using global::System.Runtime.CompilerServices;
	using global::System.Text;
	using global::System.Text.Json;
	using global::System.Text.RegularExpressions;
	using global::System.Web;
	using global::Microsoft.AspNetCore.Components;
	using global::Microsoft.AspNetCore.Components.Forms;
	using global::Microsoft.AspNetCore.Components.Rendering;
	using global::Microsoft.AspNetCore.Components.Routing;
	using global::Microsoft.AspNetCore.Components.Web;
	using global::Microsoft.Extensions.Primitives;
	using global::Microsoft.Extensions.Logging;
	using Welbelio.Glow.Base.Blaze.ViewModels;
	using Welbelio.Glow.Blaze;
	using Welbelio.Glow.Blaze.Components;
	using Welbelio.Glow.Blaze.Pages.Admin;

	[Authorize]
	[Route("/Admin/EntityGroup/Add")]
	[Route("/Admin/EntityGroup/{EntityGroupId:long}/Edit")]
	public class AddEditPage : PageBase<AddEditViewModel>
	{
		/// <summary>
		/// Attribute token put on each plain element; it equals the token written inside the markup
		/// literals below, so the two must be changed together or the elements will stop sharing
		/// the same scope attribute.
		/// </summary>
		private const string CssScope = "b-231y70l2iw";

		/// <summary>
		/// Builds the add link from the same segments as the first Route attribute, so links
		/// produced here match what the router accepts.
		/// </summary>
		public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Admin", "EntityGroup", "Add" }, Array.Empty<(string, object)>());
		/// <summary>
		/// Builds the edit link for one id, for example 42 gives the segments Admin, EntityGroup,
		/// 42, Edit, which fits the {EntityGroupId:long} route template.
		/// </summary>
		public static string BuildURI(long EntityGroupId) => BlazorHelpers.BuildUri(new object[] { "Admin", "EntityGroup", EntityGroupId, "Edit" }, Array.Empty<(string, object)>());
		[Inject]
		private ILogger<AddEditPage> logger
		{
			get;
			set;
		}
		/// <summary>
		/// Bound from the route: null on the add route and set on the edit route, so IsNew,
		/// IsEditing and the view model's constructor all derive the mode from this one value.
		/// </summary>
		[Parameter]
		public long? EntityGroupId
		{
			get;
			set;
		}
		/// <summary>
		/// Stays null until loading finishes, so any render before that passes PageTitleEx no
		/// title.
		/// </summary>
		private string Title
		{
			get;
			set;
		}
		private bool IsNew => !EntityGroupId.HasValue;
		private bool IsEditing => EntityGroupId.HasValue;
		/// <summary>
		/// The view model gets the route id as it is at construction time, so it sees null on the
		/// add route.
		/// </summary>
		protected override AddEditViewModel ConstructViewModel() => new AddEditViewModel(this, ConnectionManager, EntityGroupId);

		protected override async Task OnInitializedAsync()
		{
			// Opens the operation that the finally block closes, so EndOperation runs whether
			// loading succeeds or throws.
			await StartOperation(null, "");
			try
			{
				// The breadcrumb is pushed before loading, and Save pops it again after a
				// successful save.
				PushBreadcrumb(IsEditing ? "Edit" : "Add");
				// With a null view model this awaits a completed task, so the page is still marked
				// initialized with nothing loaded.
				await (ViewModel?.Load() ?? Task.CompletedTask);
				Title = IsEditing ? "Edit Entity Group" : "Create new Entity Group";
				// Reached only when Load did not throw; on failure the page stays uninitialized
				// and the user is sent back.
				MarkInitialized();
			}
			catch(Exception e)
			{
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
			// Navigation happens only when the view model returns true; on false, or when there is
			// no view model, the user stays on the form.
			if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
			{
				// Removes the breadcrumb pushed in OnInitializedAsync before leaving for the list
				// page.
				PopBreadcrumb();
				NavigationManager.NavigateTo(global::Welbelio.Glow.Blaze.Pages.Admin.EntityGroups.Index.BuildURI(), forceLoad: false);
			}
		}

		/// <summary>
		/// Sequence numbers are fixed for each code position, not for each rendered item, so the
		/// renderer can match old and new trees; inside both foreach loops every checkbox reuses
		/// the same numbers.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitleEx>(0);
			builder.AddComponentParameter(1, "Icon", "/img/entity_groups.png");
			builder.AddComponentParameter(2, "Title", Title);
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\r\n\r\n\r\n<div class=\"page_toolbar_w_padding\" b-231y70l2iw></div>\r\n\r\n\r\n");

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "style", "width:500px;");
			builder.AddAttribute(6, CssScope);
			builder.OpenComponent<EditForm>(7);
			builder.AddComponentParameter(8, "Model", ViewModel);
			// Save runs only after DataAnnotationsValidator finds the model valid; invalid input
			// keeps the form open.
			builder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
			builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
			{
				formBuilder.OpenComponent<DataAnnotationsValidator>(11);
				formBuilder.CloseComponent();
				formBuilder.AddMarkupContent(12, "\r\n\t\t");
				formBuilder.OpenComponent<MudCard>(13);
				formBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(cardBuilder =>
				{
					cardBuilder.OpenComponent<MudCardContent>(15);
					cardBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(contentBuilder =>
					{
						// name
						contentBuilder.OpenComponent<MudTextField<string>>(17);
						contentBuilder.AddComponentParameter(18, "Label", "Name");
						// For ties validation messages for GroupName to this field.
						contentBuilder.AddComponentParameter(19, "For", (Expression<Func<string>>)(() => ViewModel.GroupName));
						// The name can be typed only when adding; in edit mode it is shown but
						// cannot be changed.
						contentBuilder.AddComponentParameter(20, "ReadOnly", IsEditing);
						contentBuilder.AddComponentParameter(21, "Value", ViewModel.GroupName);
						contentBuilder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ViewModel.GroupName = value));
						contentBuilder.CloseComponent();
						contentBuilder.AddMarkupContent(23, "\r\n\t\t\t\t");

						// description
						contentBuilder.OpenComponent<MudTextField<string>>(24);
						contentBuilder.AddComponentParameter(25, "Label", "Description");
						contentBuilder.AddComponentParameter(26, "For", (Expression<Func<string>>)(() => ViewModel.GroupDescription));
						contentBuilder.AddComponentParameter(27, "Value", ViewModel.GroupDescription);
						contentBuilder.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ViewModel.GroupDescription = value));
						contentBuilder.CloseComponent();
						contentBuilder.AddMarkupContent(29, "\r\n\t\t\t\t<br b-231y70l2iw>\r\n\t\t\t\t<br b-231y70l2iw>\r\n\t\t\t\t");

						// quantum spaces
						contentBuilder.OpenComponent<MudText>(30);
						contentBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(textBuilder =>
						{
							textBuilder.AddContent(32, "Assigned Quantum Spaces");
						}));
						contentBuilder.CloseComponent();
						contentBuilder.AddMarkupContent(33, "\r\n\t\t\t\t");
						contentBuilder.OpenElement(34, "div");
						contentBuilder.AddAttribute(35, "style", "display: flex; flex-direction: column;");
						contentBuilder.AddAttribute(36, CssScope);
						// One checkbox per quantum space; toggling it writes straight into that
						// item's IsAssigned in the view model's list.
						foreach (var qspace in ViewModel.QuantumSpaces)
						{
							contentBuilder.OpenComponent<MudCheckBox<bool>>(37);
							contentBuilder.AddComponentParameter(38, "Label", qspace.Name);
							contentBuilder.AddComponentParameter(39, "Dense", true);
							contentBuilder.AddComponentParameter(40, "Class", "input_dense");
							contentBuilder.AddComponentParameter(41, "Size", Size.Small);
							contentBuilder.AddComponentParameter(42, "Value", qspace.IsAssigned);
							contentBuilder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => qspace.IsAssigned = value));
							contentBuilder.CloseComponent();
						}
						contentBuilder.CloseElement();
						contentBuilder.AddMarkupContent(44, "\r\n\t\t\t\t<br b-231y70l2iw>\r\n\t\t\t\t<br b-231y70l2iw>\r\n\t\t\t\t");

						// fireflies
						contentBuilder.OpenComponent<MudText>(45);
						contentBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(textBuilder =>
						{
							textBuilder.AddContent(47, "Assigned Fireflies");
						}));
						contentBuilder.CloseComponent();
						contentBuilder.AddMarkupContent(48, "\r\n\t\t\t\t");
						contentBuilder.OpenElement(49, "div");
						contentBuilder.AddAttribute(50, "style", "display: flex; flex-direction: column;");
						contentBuilder.AddAttribute(51, CssScope);
						foreach (var entity in ViewModel.Entities)
						{
							contentBuilder.OpenComponent<MudCheckBox<bool>>(52);
							// The label joins id and descriptor name, for example id 7 with
							// descriptor name Sensor gives "7 (Sensor)".
							contentBuilder.AddComponentParameter(53, "Label", entity.EntityId + " (" + entity.Descriptor.Name + ")");
							contentBuilder.AddComponentParameter(54, "Dense", true);
							contentBuilder.AddComponentParameter(55, "Class", "input_dense");
							contentBuilder.AddComponentParameter(56, "Size", Size.Small);
							contentBuilder.AddComponentParameter(57, "Value", entity.IsAssigned);
							contentBuilder.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => entity.IsAssigned = value));
							contentBuilder.CloseComponent();
						}
						contentBuilder.CloseElement();
					}));
					cardBuilder.CloseComponent();
					cardBuilder.AddMarkupContent(59, "\r\n\r\n\t\t\t");

					cardBuilder.OpenComponent<MudCardActions>(60);
					cardBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(actionsBuilder =>
					{
						actionsBuilder.OpenComponent<MudButton>(62);
						// Submit type makes the EditForm validate and raise OnValidSubmit; the
						// button has no click handler of its own.
						actionsBuilder.AddComponentParameter(63, "ButtonType", ButtonType.Submit);
						actionsBuilder.AddComponentParameter(64, "Variant", Variant.Filled);
						actionsBuilder.AddComponentParameter(65, "Color", Color.Primary);
						actionsBuilder.AddComponentParameter(66, "Class", "ml-auto");
						actionsBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(buttonBuilder =>
						{
							buttonBuilder.AddContent(68, "Save");
						}));
						actionsBuilder.CloseComponent();
					}));
					cardBuilder.CloseComponent();
				}));
				formBuilder.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}
