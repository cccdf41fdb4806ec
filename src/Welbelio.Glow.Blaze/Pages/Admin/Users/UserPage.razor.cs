/*
 * Blazor admin page that shows one user, chosen by the numeric id in its route. On start it builds
 * a view model from the connection manager and that id, loads it, then titles the page with the
 * loaded username; any failure shows the error and navigates back. Changes to the search text go
 * straight to the view model's filter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Admin.Users;

[Authorize]
[Route("/Admin/User/{UserId:long}/View")]
public partial class UserPage : PageBase<ViewViewModel>
{
	#region static

	/// <summary>
	/// Passes the segments Admin, User, the id and View, the same shape as the route template, so
	/// for 42 the segments are Admin, User, 42, View.
	/// </summary>
	public static string BuildURI(long UserId)
	{
		return BlazorHelpers.BuildUri(new object[] { "Admin", "User", UserId, "View" });
	}

	#endregion

    #region injects

    [Inject] private ILogger<UserPage> logger { get; set; }

    #endregion

    #region parameters

    [Parameter] public long UserId { get; set; }

    #endregion

    #region private properties

    private string Title { get; set; } = "User";
	private string _searchText;
	private string searchText {
		get => _searchText;
		set
		{
			_searchText = value;
			// Each assignment refilters at once and then requests a re-render.
			ViewModel.ReApplyFilter(value);
			StateHasChanged();
		}
	}

    #endregion

    #region lifecycle

    protected override ViewViewModel ConstructViewModel()
    {
        return new ViewViewModel(this, ConnectionManager, UserId);
    }

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();

        try
        {
            PushBreadcrumb("View");

            await (ViewModel?.Load() ?? Task.CompletedTask);

            Title = "User : " + ViewModel.User.Username;

            // Reached only after the load and title succeed.
            MarkInitialized();
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
            await GoBack();
        }
        finally
        {
            // Runs on both the success and error paths, closing the StartOperation call.
            await EndOperation();
        }
    }

    #endregion

    #region ui controls

	private async Task ctx_Edit_Click()
	{
		// Opens the edit page for the same user id.
		NavigationManager.NavigateTo(EditPage.BuildURI(UserId));
	}

	#endregion
}
