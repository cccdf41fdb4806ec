/*
 * Shows the admin list of SSL certificates and handles its context-menu actions. Initialization
 * loads the list through the view model and only marks the page initialized if loading succeeds;
 * otherwise it shows the error and navigates back. New and Edit navigate to the add/edit page,
 * Delete hands off to the view model, and Export downloads the certificate, writes it to a file
 * the user picks, and reports any password.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Certificates;
using Welbelio.Glow.Base.GUI;
using System.Net.Http.Headers;

namespace Welbelio.Glow.Blaze.Pages.Admin.Certificates;

[Authorize]
[Route("/Admin/Certificates")]
public partial class Index : PageBase<MainViewModel>
{
	public static string BuildURI() => BlazorHelpers.BuildUri("Admin", "Certificates");

	[Inject]
	ILogger<Index> logger { get; set; }

	protected override MainViewModel ConstructViewModel()
	{
		return new(this, ConnectionManager);
	}

	protected override async Task OnInitializedAsync()
	{
		await StartOperation();
		try
		{
			PushBreadcrumb("SSL Certificates", "/img/Certificate.png");

			// When there is no view model, a completed task is awaited so initialization still
			// proceeds.
			await (ViewModel?.UpdateCertificates() ?? Task.CompletedTask);

			MarkInitialized();
		}
		catch (Exception ex) { 
			await ShowOperationError(ex);
			await GoBack();
		}
		finally
		{
			await EndOperation();
		}
	}

	private async Task ctx_New_Click()
	{
		NavigationManager.NavigateTo(AddEditCertificatePage.BuildURI(), false, false);
	}

	private async Task ctx_Edit_Click(ItemClickEventArgs e)
	{
		var cert = e?.Data as MainViewModel.CertificateMV;
		NavigationManager.NavigateTo(AddEditCertificatePage.BuildURI(cert.Model.Id), false, false);
	}

	private async Task ctx_Delete_Click(ItemClickEventArgs e)
	{
		var cert = e?.Data as MainViewModel.CertificateMV;
		await (ViewModel?.btn_Delete_Certificate_Click(cert) ?? Task.CompletedTask);
	}

	private async Task ctx_Export_Click(ItemClickEventArgs e)
	{
		await StartOperation("EXPORT CERTIFICATE", "Preparing certificate...");
		// The source is exposed as the busy token source so the operation can be cancelled; it is
		// disposed when the method exits.
		using var CTS = BusyCancellationTokenSource = new();
		try
		{
			var cert = e?.Data as MainViewModel.CertificateMV;

			var rsp = await ViewModel!.DownloadCertificate(cert);
			// Returning here or on a blank path still runs the finally block, so the busy state
			// always ends.
			if (rsp.Cert == null) return;

			BusyOperationIcon = OperationIcons.Question;
			BusyStatusMsg = "Select save location";
			var file = await PlatformServices.SaveFilePickerAsync(new FilePickerSaveOptions
			{
				Title = "Save certificate...",
				Filters = new List<FilePickerFileFilter>
				{
					new FilePickerFileFilter
					{
						Extensions = new() { "pfx" },
						Name = "PFX file (*.pfx)"
					},
					new FilePickerFileFilter
					{
						Extensions = new() { "*" },
						Name = "All Files"
					}
				},
				DefaultExtension = "pfx",
				ShowOverwritePrompt = true
			});

			if (string.IsNullOrWhiteSpace(file)) return;

			if (File.Exists(file)) File.Delete(file);
			await File.WriteAllBytesAsync(file, rsp.Cert);
			// The password is appended on a new line only when it is not blank.
			await ShowOperationSuccess("Certificate downloaded successfully."+(string.IsNullOrWhiteSpace(rsp.Password) ? "" : Environment.NewLine+ $"Password is {rsp.Password}"));
		}
		catch (OperationCanceledException ex) {
			await ShowOperationCancelled(ex.Message);
		}
		catch (Exception ex)
		{
			await ShowOperationError(ex);
		}
		finally
		{
			await EndOperation();
		}
	}

}
