/*
 * A Blazor page for changing the roles of one user inside a quantum space, with its markup built
 * by hand through RenderTreeBuilder. Initialization sets up the space, pushes an "Edit" breadcrumb
 * and loads the view model; any failure shows the error and navigates back. Submitting the form
 * asks the view model to save, and on success pops that breadcrumb and goes to the users index.
 * Each role row reads and writes an entry of ViewModel.SelectedRoles through a delete button and a
 * select over ViewModel.AvailableRoles.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users;
using Welbelio.Glow.Blaze.Components;
using Microsoft.AspNetCore.Authorization;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Users
{
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Users/{UserId:long}/Edit")]
    public class EditPage : PageBase<EditViewModel>
    {
        /// <summary>
        /// Passes the segments in the same order as the Route template so links point at this page;
        /// nameof(QuantumSpace) supplies the literal first segment that precedes the space id.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long UserId) => BlazorHelpers.BuildUri(nameof(QuantumSpace), QuantumSpace, "Dashboard", "Manage", "Users", UserId, "Edit");


        [Inject]
        private ILogger<EditPage> logger { get; set; }

        /// <summary>
        /// Filled from the URL; the :long route constraints mean a non-numeric segment does not
        /// match this page at all.
        /// </summary>
        [Parameter]
        public long QuantumSpace { get; set; }
        [Parameter]
        public long UserId { get; set; }


        /// <summary>
        /// The view model receives UserId as it stands at construction, so it edits the user named
        /// in the route.
        /// </summary>
        protected override EditViewModel ConstructViewModel() => new EditViewModel(this, ConnectionManager, UserId);

        protected override async Task OnInitializedAsync()
        {
            // Paired with EndOperation in the finally block, so the busy state is cleared on both
            // success and failure.
            await StartOperation();
            try
            {

                BusyStatusMsg = "Setting up Quantum Space...";
                // Runs before the breadcrumb and the load, so both happen only once the space is
                // set up.
                await EnsureQuantumSpace(QuantumSpace);

                PushBreadcrumb("Edit");

                // A null ViewModel becomes a completed task, so loading is skipped instead of
                // throwing.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

                // Reached only when every step above succeeded; a thrown exception jumps past it
                // to the catch.
                MarkInitialized();
            }
            catch (Exception e)
            {
                // Shows the error, then leaves the page, since it cannot be edited without a
                // loaded view model.
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Wired as OnValidSubmit, so it runs only after DataAnnotationsValidator accepts the
        /// model. A null ViewModel yields false and nothing happens.
        /// </summary>
        async Task Save()
        {
            if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
            {
                // Removes the "Edit" crumb pushed during initialization before leaving; false in
                // NavigateTo means no full page reload.
                PopBreadcrumb();
                NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), false);
            }
        }

        /// <summary>
        /// Wraps the synchronous view model call in a Task so it fits EventCallback.Factory.Create;
        /// the callback's completion triggers a re-render that shows the new row.
        /// </summary>
        async Task btn_Role_Add_Click()
        {
            ViewModel?.btn_Role_Add_Click();
        }

        async Task btn_Role_Delete_Click(EditViewModel.RoleEntryMV entry)
        {
            ViewModel?.btn_Role_Delete_Click(entry);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are literal constants that Blazor uses to diff renders; they rise
            // in source order across this method and the two helpers, so each number marks one
            // place in the code.
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Title", "Edit user");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "<div class=\"page_toolbar_w_padding\"></div>");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "width:500px;");
            builder.OpenComponent<EditForm>(6);
            builder.AddComponentParameter(7, "Model", ViewModel);
            builder.AddComponentParameter(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
            // The EditContext argument is not read; the validator and submit button inside work
            // through the enclosing EditForm.
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(10);
                formBuilder.CloseComponent();

                formBuilder.OpenComponent<MudBlazor.MudCard>(12);
                formBuilder.AddComponentParameter(13, "ChildContent", (RenderFragment)(cardBuilder =>
                {
                    cardBuilder.OpenComponent<MudBlazor.MudCardContent>(14);
                    cardBuilder.AddComponentParameter(15, "ChildContent", (RenderFragment)BuildCardContent);
                    cardBuilder.CloseComponent();

                    // Numbering resumes at 82 because BuildCardContent and BuildRoleEntry use 16
                    // to 80.
                    cardBuilder.OpenComponent<MudBlazor.MudCardActions>(82);
                    cardBuilder.AddComponentParameter(83, "ChildContent", (RenderFragment)(actionsBuilder =>
                    {
                        actionsBuilder.OpenComponent<MudBlazor.MudButton>(84);
                        // Submit type with no OnClick: pressing it submits the EditForm, which
                        // validates and then calls Save.
                        actionsBuilder.AddComponentParameter(85, "ButtonType", MudBlazor.ButtonType.Submit);
                        actionsBuilder.AddComponentParameter(86, "Variant", MudBlazor.Variant.Filled);
                        actionsBuilder.AddComponentParameter(87, "Color", MudBlazor.Color.Primary);
                        actionsBuilder.AddComponentParameter(88, "Class", "ml-auto");
                        actionsBuilder.AddComponentParameter(89, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(90, "Save")));
                        actionsBuilder.CloseComponent();
                    }));
                    cardBuilder.CloseComponent();
                }));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        void BuildCardContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.OpenElement(18, "span");
            builder.AddAttribute(19, "style", "margin-bottom: 4px;");
            builder.AddContent(21, "User : ");
            // User name and name are shown as read-only text; only the roles below can be changed.
            builder.AddContent(22, ViewModel.UserName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.OpenElement(26, "span");
            builder.AddAttribute(27, "style", "margin-bottom: 4px;");
            builder.AddContent(29, "Name : ");
            builder.AddContent(30, ViewModel.Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(31, "<br>");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "input_group");
            builder.AddMarkupContent(35, "<div><span style=\"margin-bottom: 4px;\">Roles</span></div>");

            builder.OpenComponent<MudBlazor.MudButton>(36);
            builder.AddComponentParameter(37, "Variant", MudBlazor.Variant.Filled);
            builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Role_Add_Click));
            builder.AddComponentParameter(39, "Size", MudBlazor.Size.Small);
            builder.AddComponentParameter(40, "Style", "margin: 10px 16px;");
            builder.AddComponentParameter(41, "ChildContent", (RenderFragment)(contentBuilder =>
                contentBuilder.AddMarkupContent(42, "<img src=\"/img/GreenPlus.png\" width=\"16\" height=\"16\"> Add Role")));
            builder.CloseComponent();

            builder.OpenElement(44, "div");
            builder.OpenComponent<MudBlazor.MudList<EditViewModel.RoleMV>>(46);
            builder.AddComponentParameter(47, "Dense", true);
            builder.AddComponentParameter(48, "Style", "padding:0px;");
            builder.AddComponentParameter(49, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // Every entry uses the same sequence number 50, as Blazor expects for items
                // rendered in a loop.
                foreach (var role in ViewModel.SelectedRoles)
                {
                    listBuilder.OpenComponent<MudBlazor.MudListItem<EditViewModel.RoleEntryMV>>(50);
                    listBuilder.AddComponentParameter(51, "Value", role);
                    // Each iteration's lambda captures its own role variable, so every row renders
                    // and edits its own entry.
                    listBuilder.AddComponentParameter(52, "ChildContent", (RenderFragment)(itemBuilder => BuildRoleEntry(itemBuilder, role)));
                    listBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        void BuildRoleEntry(RenderTreeBuilder builder, EditViewModel.RoleEntryMV role)
        {
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "style", "display: flex; margin-right:20px;");

            builder.OpenComponent<MudBlazor.MudButton>(56);
            builder.AddComponentParameter(57, "Variant", MudBlazor.Variant.Filled);
            // The closure captures this row's entry, so the trash button deletes exactly that
            // entry.
            builder.AddComponentParameter(58, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_Role_Delete_Click(role)));
            builder.AddComponentParameter(59, "Size", MudBlazor.Size.Small);
            builder.AddComponentParameter(60, "Class", "mud-button-small-icon");
            builder.AddComponentParameter(61, "Style", "margin-right:10px;");
            builder.AddComponentParameter(62, "ChildContent", (RenderFragment)(contentBuilder =>
                contentBuilder.AddMarkupContent(63, "<img src=\"/img/Trash.png\" width=\"16\" height=\"16\">")));
            builder.CloseComponent();

            builder.OpenComponent<MudBlazor.MudSelect<EditViewModel.RoleMV>>(65);
            builder.AddComponentParameter(66, "Variant", MudBlazor.Variant.Filled);
            // Null-conditional access leaves the text empty when an entry has no Role yet.
            builder.AddComponentParameter(67, "Text", role?.Role?.Name);
            builder.AddComponentParameter(68, "Dense", true);
            builder.AddComponentParameter(69, "Class", "input_dense");
            builder.AddComponentParameter(70, "Value", role.Role);
            // Together with Value this forms a two-way binding: picking an option writes straight
            // into the entry's Role.
            builder.AddComponentParameter(71, "ValueChanged", EventCallback.Factory.Create<EditViewModel.RoleMV>(this, value => role.Role = value));
            builder.AddComponentParameter(72, "ChildContent", (RenderFragment)(selectBuilder =>
            {
                foreach (var e in ViewModel.AvailableRoles)
                {
                    selectBuilder.OpenComponent<MudBlazor.MudSelectItem<EditViewModel.RoleMV>>(73);
                    selectBuilder.AddComponentParameter(74, "Value", e);
                    selectBuilder.AddComponentParameter(75, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        // An IsNone option stays selectable but renders with no icon and no name.
                        if (!e.IsNone)
                        {
                            itemBuilder.AddMarkupContent(76, "<img src=\"/img/role.png\" width=\"24\" height=\"24\" style=\"vertical-align:middle;\">");
                            itemBuilder.OpenElement(77, "span");
                            itemBuilder.AddAttribute(78, "style", "margin-left:10px; vertical-align:middle;");
                            itemBuilder.AddContent(80, e.Name);
                            itemBuilder.CloseElement();
                        }
                    }));
                    selectBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
