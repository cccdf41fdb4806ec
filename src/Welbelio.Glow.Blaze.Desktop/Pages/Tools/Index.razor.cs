/*
 * Landing page for the desktop tools. It pushes a "Tools" breadcrumb and offers buttons for four
 * actions. The buttons launch the project editor executable, navigate to the entity auth keygen or
 * certificate generator pages, or open an app store page in the browser. Navigation targets come
 * from each page's own BuildURI, so route strings are defined in only one place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Tools.Certificates;
using Welbelio.Glow.Base.Tools.Certificates;
using Welbelio.Glow.Blaze.Components;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Tools
{
    [Layout(typeof(Base.GUI.Layouts.NoLayout))]
	[Route("/Tools")]
    public partial class Index : PageBase
    {
        public static string BuildURI()
        {
            return BlazorHelpers.BuildUri(["Tools"]);
        }
        [Inject]
        private ILogger<Index> logger { get; set; }

		protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, "Loading...");
            try
            {
				PushBreadcrumb("Tools");

				MarkInitialized();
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

		private async Task btn_LaucnhProjectEditor_Click()
        {
			await StartOperation(null, "Loading...");
            try
            {
                // The process starts with an empty argument string. A launch failure is shown with
                // a title and the exception message.
                PlatformServices.LaunchProcess("Welbelio.Glow.Project.Editor.exe", string.Empty);
            }
            catch (Exception ex)
            {
                await ShowOperationError("Could not launch project editor", ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task btn_EntityAuthKeygenPage_Click()
        {
			// Setting forceLoad to false keeps navigation inside the running app, with no full
			// page reload.
			NavigationManager.NavigateTo(EntityAuthKeygen.Index.BuildURI(), forceLoad:false);
        }
		private async Task btn_CertificateGenerator_Click()
        {
			NavigationManager.NavigateTo(CertificateGeneratorPage.BuildURI(), forceLoad:false);
        }
		private async Task btn_AndroidApp_Click()
        {
			// The address is handed to the platform, which opens it outside the app.
			PlatformServices.LaunchUrl("https://play.google.com/store/apps/details?id=ANDROID_APP_ID");
        }
    }
}
