/*
 * Serves the authorized user list for the quantum space named by the route. Initialization sets up
 * the quantum space, pushes a "Users" breadcrumb with its icon and then loads the list through the
 * view model; an error shows the message and returns to the previous page. Context-menu actions
 * either navigate to the add or edit pages for the same quantum space or hand the clicked row to
 * the view model for deletion.
 */
#region [using]

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users;
using Welbelio.Glow.Base.GUI;

using System;
using System.Threading.Tasks;

#endregion

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Users;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Users/")]
public partial class Index : PageBase<MainViewModel>
{
    #region STATIC

    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Users" });

    #endregion

    #region LOGGER

    [Inject] private ILogger<Index> logger { get; set; }

    #endregion

    #region PARAMETERS

    [Parameter] public long QuantumSpace { get; set; }
    #endregion

	#region LIFECYCLE
    protected override MainViewModel ConstructViewModel()
        => new MainViewModel(this, this.ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try{
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            
            PushBreadcrumb("Users", "/img/user.png");

            // A null view model skips loading, but the page is still marked initialized.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
            MarkInitialized();
        } 
        catch(Exception e){
            await ShowOperationError(e);
            await GoBack();
        } finally{
            await EndOperation();
        }
    }

    #endregion
    private async Task ctx_New_Click()
    {
        NavigationManager.NavigateTo(AddPage.BuildURI(QuantumSpace));
    }

    private async Task ctx_Edit_Click(BlazorContextMenu.ItemClickEventArgs e)
    {
        // The clicked row arrives as the menu item's Data and is read as a UserMV; its Id selects
        // the user in the edit URI.
        MainViewModel.UserMV? user = e?.Data as MainViewModel.UserMV;
        
        NavigationManager.NavigateTo(EditPage.BuildURI(QuantumSpace,user.Id));
    }
    
    private async Task ctx_Delete_Click(BlazorContextMenu.ItemClickEventArgs e)
    {
        MainViewModel.UserMV? user = e?.Data as MainViewModel.UserMV;

        await (ViewModel?.btn_Delete_User_Click(user) ?? Task.CompletedTask);
    }
    
    
}
