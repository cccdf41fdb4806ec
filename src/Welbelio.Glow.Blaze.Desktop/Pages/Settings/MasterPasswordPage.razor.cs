/*
 * A settings page for setting or clearing the master password. IsValid compares the two entries.
 * The button handler passes the first entry through TrimOrNull and hashes any result with
 * ComputeSha512(10000), then asks for confirmation. It stores that hash, or null to remove the
 * password, through DB.UpdatePassword and reports the outcome. On success it reloads the root
 * page, all between StartOperation and EndOperation.
 */
using System.Threading.Tasks;
using MudBlazor;

using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.Extensions.Logging;
using System;
using Welbelio.Cryptography;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Shared;

namespace Welbelio.Glow.Blaze.Pages.Settings;

[Layout(typeof(NoLayout))]
[Route("/Settings/MasterPassword")]
public partial class MasterPasswordPage : PageBase
{
    #region URI Builders

    public static string BuildURI()
        => BlazorHelpers.BuildUri(["Settings", "MasterPassword"]);

    #endregion

    #region Properties

    [Inject]
    private ILogger<MasterPasswordPage> logger { get; set; }

    private string password1 { get; set; }
    private string password2 { get; set; }

    public bool IsValid
    {
        get
        {
            // Two null strings compare equal, so untouched fields count as matching.
            return password1 == password2;
        }
    }

    public bool IsInvalid
    {
        get
        {
            return !IsValid;
        }
    }

    #endregion

    #region Button Click Functions

    private async Task btn_Login_Click()
    {
        await StartOperation("Master Password");
        try
        {
            // Only password1 is stored. A null from TrimOrNull skips hashing, and the null hash
            // then means removal.
            string? passHashed = password1.TrimOrNull()?.ComputeSha512(10000);

            bool hasPass = passHashed != null;

            if (!await ShowOperationOkCancel($"Are you sure you wish to {(hasPass ? "update" : "remove")} master password?", OperationIcons.Question, "Cancel", "Yes", true))
            {
                // The finally block still runs here, so EndOperation is also called on cancel.
                return;
            }

            // A false result becomes an exception so the catch block reports it as an error.
            if (!DB.UpdatePassword(passHashed))
                throw new Exception("Could not update password");

            if(!hasPass)
            {
                await ShowOperationSuccess("Master password removed successfully");
            }
            else
            {
                await ShowOperationSuccess("Master password updated successfully");
            }
                

            // Passing true forces a full reload from the root.
            NavigationManager.NavigateTo("/", true);
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    #endregion
}
