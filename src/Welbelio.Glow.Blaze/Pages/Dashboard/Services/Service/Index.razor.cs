/*
 * Shows one service inside a quantum space and the Firefly and Prism entities that belong to it.
 * On initialization the page ensures the quantum space is set up, adds a breadcrumb, loads the
 * service info through its view model and then fetches the entity list filtered to this service.
 * If any step throws, the error is shown and the user is sent back, and the busy operation is
 * ended either way. The button handlers only navigate, to an entity viewer tab or to one of the
 * service's sub-pages.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Pages.Dashboard.App.AppCaches;
using Welbelio.Glow.Blaze.Pages.Dashboard.App.AppJobs;
using Welbelio.Glow.Blaze.Pages.Dashboard.App.AppStateMachines;
using Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service.Endpoints;
using Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Blaze.Pages.Dashboard.Logs;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response.ServiceDescriptor;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Base.Blaze.ViewModels;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Services.Service
{
    [Authorize]
    [Route( "/QuantumSpace/{QuantumSpace:long}/Dashboard/Service/{ServiceName}" )]
    public partial class Index : PageBase<MainViewModel>
    {
        /// <summary>
        /// Row model for one listed entity; Icon is recomputed from Type on every read.
        /// </summary>
        public class EntityVM
        {
            public string Name { get; set; }
            public string Id { get; set; }
            public EntityTypes Type { get; set; }

            public string Icon => Welbelio.Glow.Base.GUI.BlazorHelpers.GetEntityIcon( Type , true );
        }
        /// <summary>
        /// Passes the segments in the same order as the route template, with the quantum space id
        /// and service name filling the two route parameters.
        /// </summary>
        public static string BuildURI( long QuantumSpace , string ServiceName )
            => Base.GUI.BlazorHelpers.BuildUri( new object[] { "QuantumSpace" , QuantumSpace , "Dashboard" , "Service" , ServiceName } );

        [Inject] private ILogger<Index> logger { get; set; }
        [Parameter] public long QuantumSpace { get; set; }
        [Parameter] public string ServiceName { get; set; }
        /// <summary>
        /// The reference never changes; RefreshEntities clears and refills this list in place.
        /// </summary>
        public readonly List<EntityVM> Entities = new List<EntityVM>();

        /// <summary>
        /// The view model is bound to the ServiceName value held when it is constructed.
        /// </summary>
        protected override MainViewModel ConstructViewModel()
            => new MainViewModel( this , ConnectionManager , ServiceName );


        protected override async Task OnInitializedAsync()
        {
            // Paired with EndOperation in the finally block, so the busy state is released on
            // success and on failure.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace( QuantumSpace );


                // The service name is shortened with Clamp( 24 ) so long names keep the breadcrumb
                // compact.
                PushBreadcrumb( ServiceName.Clamp( 24 ) );

                // Load service info
                await (ViewModel?.LoadServiceInfo() ?? Task.CompletedTask);

                // Does not throw on a failed or empty response, so a bad entity fetch still lets
                // the page initialize.
                await RefreshEntities();


                // Reached only when every step above succeeded, so a failed load never marks the
                // page initialized.
                MarkInitialized();
            }
            catch( Exception ex )
            {
                // Any exception from setup shows the error and navigates back; the finally block
                // still runs EndOperation.
                await ShowOperationError( ex );
                await GoBack();
                return;
            }
            finally
            {
                await EndOperation();
            }
        }
        async Task RefreshEntities()
        {
            // Cleared before the request, so a failed response leaves the list empty rather than
            // stale.
            Entities.Clear();
            var response = await ConnectionManager.SendRequestAsync<Response>( new Request
            {
                FilterForService = ServiceName
            } );
            if( response == null || !response.IsSuccess || response.Entities == null )
            {
                // we silently ingnore failures in refreshing the list
                return;
            }


            if( response.Entities != null )
            {
                foreach( var e in response.Entities )
                {
                    // The entity type is derived from its Id; only Firefly and Prism entities are
                    // kept and all other types are dropped.
                    var type = EntityNames.GetEntitySDKType( e.Id );
                    if( type == EntityTypes.Firefly || type == EntityTypes.Prism )
                    {
                        Entities.Add( new EntityVM()
                        {
                            Name = e.Name ,
                            Id = e.Id ,
                            Type = type
                        } );
                    }
                }
            }
        }
        /// <summary>
        /// Opens the matching viewer on its "logs" tab; for any type other than Firefly or Prism
        /// nothing happens.
        /// </summary>
        public async Task btn_ViewLogs_Click( string entityId, EntityTypes type )
        {
            if( type == EntityTypes.Firefly )
                await NavigateTo( FireflyViewer.BuildURI( QuantumSpace , entityId , ServiceName , "logs" ) );
            else if( type == EntityTypes.Prism )
                await NavigateTo( PrismViewer.BuildURI( QuantumSpace , entityId , ServiceName , "logs" ) );
        }
        /// <summary>
        /// Same routing as the logs button, but opens the "diagnostics" tab.
        /// </summary>
        public async Task btn_ViewDiagnostics_Click( string entityId, EntityTypes type )
        {
            if( type == EntityTypes.Firefly )
                await NavigateTo( FireflyViewer.BuildURI( QuantumSpace , entityId , ServiceName , "diagnostics" ) );
            else if( type == EntityTypes.Prism )
                await NavigateTo( PrismViewer.BuildURI( QuantumSpace , entityId , ServiceName , "diagnostics" ) );
        }


        /// <summary>
        /// Opens the log page for this service, passing null for the two remaining arguments.
        /// </summary>
        async Task btn_Logs_Click()
        {
            NavigationManager.NavigateTo( Logs.Index.BuildURI( QuantumSpace , ServiceName , null , null ) );
        }
        /// <summary>
        /// Like the handlers below, this calls NavigationManager.NavigateTo directly and awaits
        /// nothing.
        /// </summary>
        async Task btn_Endpoints_Click()
        {
            NavigationManager.NavigateTo( Endpoints.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
        async Task btn_AppFeatureFlags_Click()
        {
            NavigationManager.NavigateTo( App.AppFeatureFlags.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
        async Task btn_AppCaches_Click()
        {
            NavigationManager.NavigateTo( App.AppCaches.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
        async Task btn_AppJobs_Click()
        {
            NavigationManager.NavigateTo( App.AppJobs.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
        async Task btn_AppStateMachines_Click()
        {
            NavigationManager.NavigateTo( App.AppStateMachines.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
        /// <summary>
        /// Opens the manage page for this service.
        /// </summary>
        async Task btn_Manage_Click()
        {
            NavigationManager.NavigateTo( Manage.Index.BuildURI( QuantumSpace , ServiceName ) );
        }
    }
}
