/*
 * Admin incident page that builds its view model from itself and the connection manager, wraps
 * initialization in a start/end operation pair that pushes a breadcrumb, and refreshes on button
 * click.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Incidents;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Admin.Incidents
{

    [Authorize]
    [Route("/Admin/Incidents")]
    public partial class Index : PageBase<MainViewModel>
    {
        /// <summary>
        /// Builds the link from the same two segments as the route attribute.
        /// </summary>
        public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Admin", "Incidents" });
        [Inject] private ILogger<Index> logger { get; set; } = default!;

        protected override MainViewModel ConstructViewModel()
        {
            return new MainViewModel(this, ConnectionManager);
        }

        protected override async Task OnInitializedAsync()
        {
            // Once this start succeeds, the finally always ends the operation; on an error it is
            // shown and the page navigates back.
            await StartOperation();
            try
            {
                PushBreadcrumb("Incidents", "/img/Siren_On_White.png");
                // Reached only after the breadcrumb push succeeds.
                MarkInitialized();
            }
            catch (Exception e) { await ShowOperationError(e); await GoBack(); }
            finally { await EndOperation(); }
        }

        async Task btn_Refresh_Click() { await Refresh(); }
    }

}
