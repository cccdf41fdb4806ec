/*
 * Adds a new SSL certificate or edits an existing one, with the route's optional CertificateId
 * choosing the mode. Initialization loads the view model inside a busy operation and picks the
 * provider tab from the loaded data. Save passes that tab index to the view model and returns to
 * the index page only on success. Loading a PFX reads the upload, tries it with an empty password,
 * asks for a password only if that fails, and hands the parsed certificate, raw bytes and password
 * to the view model. Resetting the certificate restores the stored details of the certificate
 * being edited.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates;
using Welbelio.Glow.Base.GUI;
using System.Security.Cryptography.X509Certificates;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Pages.Admin.Certificates;

[Authorize]
[Route("/Admin/SSLCertificate/Add")]
[Route("/Admin/SSLCertificate/{CertificateId:long}/Edit")]
public partial class AddEditCertificatePage : PageBase<AddEditCertificateViewModel>
{
    /// <summary>
    /// Builds the add route; the overload below builds the edit route, matching the two Route
    /// attributes.
    /// </summary>
    public static string BuildURI() => BlazorHelpers.BuildUri(new object[]
    {
        "Admin",
        "SSLCertificate",
        "Add"
    });
    public static string BuildURI(long CertificateId) => BlazorHelpers.BuildUri(new object[]
    {
        "Admin",
        "SSLCertificate",
        CertificateId,
        "Edit"
    });


    [Inject]
    private ILogger<AddEditCertificatePage> logger { get; set; }


    [Parameter]
    public long? CertificateId { get; set; }



    private string Title { get; set; }
    private int selectedProviderTab { get; set; }

    private bool IsNew => !CertificateId.HasValue;
    private bool IsEditing => CertificateId.HasValue;

    protected override AddEditCertificateViewModel ConstructViewModel()
    {
        // The flag is true when the route carries no id, so the view model treats the page as
        // adding.
        return new(this, ConnectionManager, !CertificateId.HasValue, CertificateId);
    }

    protected override async Task OnInitializedAsync()
    {
        // The finally block pairs this with EndOperation, so the busy state ends even when loading
        // fails.
        await StartOperation(null);

        try
        {
            PushBreadcrumb(CertificateId.HasValue ? "Edit" : "Add");

            await (ViewModel?.Load() ?? Task.CompletedTask);

            // Tab 1 is selected when LE_Email was loaded, otherwise tab 0; the same index is later
            // passed to btn_Save_Click.
            selectedProviderTab = ViewModel.LE_Email != null ? 1 : 0;

            Title = CertificateId.HasValue ? "Edit SSL Certificate" : "Add SSL Certificate";

            MarkInitialized();
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);

            // On a load failure the page never marks itself initialized and navigates back
            // instead.
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    private async Task Save()
    {
        // Only a true result navigates away; a null view model counts as false. The callback lets
        // the view model open a URL through the platform services.
        if (await (ViewModel?.btn_Save_Click(selectedProviderTab, (url) => PlatformServices.LaunchUrl(url)) ?? Task.FromResult<bool>(false)))
        {
            PopBreadcrumb();

            NavigationManager.NavigateTo(Index.BuildURI(), forceLoad: false, replace: false);
        }
    }
    private async Task LoadPFX_Changed(InputFileChangeEventArgs e)
    {
        await StartOperation();

        try
        {
            try
            {
                // check platforms
                if (PlatformServices.IsBrowser)
                {
                    // Returning here still runs the outer finally, so the operation is ended.
                    await ShowOperationError("Loading PFX is not yet supported in browser app.");

                    return;
                }

                X509Certificate2? certificate = null;
                string? certPass = null;

                BusyOperationIcon = OperationIcons.Loading;

                // Reads are capped at 10 * 1024 * 1024 = 10,485,760 bytes; an error here is shown
                // by the outer catch.
                await using var stream = e.File.OpenReadStream(10 * 1024 * 1024);

                var remoteCertificate = await stream.ReadAllAsync();

                if (remoteCertificate == null)
                {
                    await ShowOperationError("Could not read certificate file");

                    return;
                }

                // Any failure with the empty password is taken to mean the file needs a password.
                var has_pass = false;
                try { certificate = new X509Certificate2(remoteCertificate, string.Empty); }
                catch { has_pass = true; }

                if (has_pass)
                {
                    string? cert_pass = null;
                    // The field's TextChanged callback writes into the captured cert_pass, so the
                    // typed value is available once the dialog below closes.
                    var passwordControl = new RenderFragment(builder =>
                    {
                        builder.OpenComponent<MudTextField<string>>(0);
                        builder.AddAttribute(1, "Label", "Password");
                        builder.AddAttribute(2, "Immediate", true);
                        builder.AddAttribute(3, "Text", cert_pass);
                        builder.AddAttribute(4, "TextChanged", EventCallback.Factory.Create<string>(this, _value => cert_pass = _value));
                        builder.AddAttribute(5, "InputType", InputType.Password);
                        builder.CloseComponent();
                    });
                    using (SetupOperationCustomControl(passwordControl))
                    {
                        // Cancelling leaves without loading anything.
                        if (!await ShowOperationOkCancel("Enter certificate password", OperationIcons.Question))
                            return;
                    }

                    try { certificate = new X509Certificate2(remoteCertificate, cert_pass); }
                    catch (Exception ex)
                    {
                        await ShowOperationError($"Could not read certificate{Environment.NewLine}({ex.Message})");

                        return;
                    }

                    // certPass stays null when no password was needed; a password dialog confirmed
                    // without typing becomes an empty string.
                    certPass = cert_pass ?? string.Empty;
                }

                await (ViewModel?.SelectPfxFile(e.File?.Name ?? "", certificate, remoteCertificate, password: certPass) ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task btn_Reset_Cert_Click()
    {
        // The previous certificate still stands when editing, so the loaded state is valid only
        // then.
        ViewModel.LoadedPFX_IsValid = !ViewModel.IsNew;
        ViewModel.LoadedPFX_FilePath = "[Previous Value]";

        // Clearing the blob and password drops any PFX loaded in this session.
        ViewModel.CertificateBlob = null;
        ViewModel.CertificatePass = null;

        var editingCert = ViewModel.editing_cer;
        // A new certificate has no stored details to put back.
        if (editingCert == null) return;

        ViewModel.CertName = editingCert.Name;
        ViewModel.CertDomains = editingCert.Domains;
        ViewModel.CertComment = editingCert.Comment;

        ViewModel.editing_CertificateType = editingCert.CertificateType;
        ViewModel.LoadedPFX_Description = editingCert.Description;
        ViewModel.LoadedPFX_Fingerprint = editingCert.Fingerprint;
        ViewModel.LoadedPFX_IssuerName = editingCert.IssuerName;
        ViewModel.LoadedPFX_SubjectName = editingCert.SubjectName;
        ViewModel.LoadedPFX_Serial = editingCert.SerialNumber;
        // Dates show as short date, two spaces, short time, in the current culture.
        ViewModel.LoadedPFX_NotBefore = editingCert.NotBefore.ToShortDateString() + "  " + editingCert.NotBefore.ToShortTimeString(); ;
        ViewModel.LoadedPFX_Expiration = editingCert.NotAfter.ToShortDateString() + "  " + editingCert.NotAfter.ToShortTimeString(); ;
    }


}
