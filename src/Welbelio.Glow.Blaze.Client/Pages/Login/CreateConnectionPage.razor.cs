/*
 * Lets the user create a new connection profile or edit a stored one, choosing between the two by
 * whether the route carries a connection id. The page shows a view model and turns its groups of
 * boolean radio flags into integer properties that the markup can bind to. On start it fills the
 * view model from a profile held in a static field, or else from the stored connections. Saving,
 * cancelling and the server-key buttons all hand their work to the view model or to platform
 * services. Each key action runs between StartOperation and EndOperation and shows any error it
 * raises.
 */
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Welbelio.Glow.Blaze.Shared;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Login
{
    [Layout(typeof(NoLayout))]
    [Route( "/Login/CreateNew" )]
    [Route( "/Login/Edit/{ConnectionId:long}" )]
    public partial class CreateConnectionPage : Base.GUI.PageBase<CreateConnectionViewModel>
    {
        /// <summary>
        /// The path segments match the CreateNew route template, so the link opens this page with
        /// ConnectionId left null.
        /// </summary>
        public static string BuildURI()
        {
            return Base.GUI.BlazorHelpers.BuildUri( new[] { "Login", "CreateNew" } );
        }

        /// <summary>
        /// The segments match the Edit route template, whose long constraint turns the last segment
        /// back into ConnectionId.
        /// </summary>
        public static string BuildURI( long connectionId )
        {
            return Base.GUI.BlazorHelpers.BuildUri( new[] { "Login", "Edit", connectionId.ToString() } );
        }

        [Inject]
        ILogger<CreateConnectionPage>? logger { get; set; }

        [Parameter]
        public long? ConnectionId { get; set; }
        /// <summary>
        /// Whether the page is new or editing rests only on the route parameter, never on whether a
        /// profile was found.
        /// </summary>
        bool IsNew
        {
            get => !ConnectionId.HasValue;
        }
        bool IsEditing
        {
            get => !IsNew;
        }

        /// <summary>
        /// Maps three exclusive view model flags to 0 for cloud, 1 for key and 2 for password. The
        /// getter checks cloud first, so cloud wins when several flags are set, and it returns 2
        /// when none is set. The setter clears every flag before setting one, so any value other
        /// than 0 or 1, for example 5, selects password.
        /// </summary>
        int rbtn_auth
        {
            get
            {
                if( ViewModel.rbtn_auth_cloud ) return 0;
                if( ViewModel.rbtn_auth_key ) return 1;
                return 2;
            }
            set
            {
                ViewModel.rbtn_auth_cloud = false;
                ViewModel.rbtn_auth_pass = false;
                ViewModel.rbtn_auth_key = false;
                if( value == 0 ) { ViewModel.rbtn_auth_cloud = true; return; }
                if( value == 1 ) { ViewModel.rbtn_auth_key = true; return; }
                ViewModel.rbtn_auth_pass = true;
            }
        }

        /// <summary>
        /// Maps the encryption flags to 1 for SSL and 0 for RSA. The getter returns 0 whenever SSL
        /// is not true, even if the RSA flag is also false. The setter treats any value other than
        /// 1 as RSA.
        /// </summary>
        int rbtn_enc
        {
            get
            {
                if( ViewModel.rbtn_enc_ssl == true ) return 1;
                return 0;
            }
            set
            {
                ViewModel.rbtn_enc_ssl = false;
                ViewModel.rbtn_enc_rsa = false;
                if( value == 1 ) { ViewModel.rbtn_enc_ssl = true; return; }
                ViewModel.rbtn_enc_rsa = true;
            }
        }

        /// <summary>
        /// Static fields are shared by every instance of this page in the process, so a value set
        /// here outlives the page that set it.
        /// </summary>
        internal static Welbelio.Glow.Base.Blaze.ConnectionDescriptor s_EditingConnection;
        internal static string s_CurrentDirectory;

        /// <summary>
        /// The view model receives the shared current directory and the editing flag when it is
        /// constructed.
        /// </summary>
        protected override CreateConnectionViewModel ConstructViewModel()
        {
            return new CreateConnectionViewModel( this, ConnectionManager, s_CurrentDirectory, IsEditing );
        }

        protected override async Task OnInitializedAsync()
        {
            await this.StartOperation();
            try
            {
                // The login page hands over the profile to edit; without it (a reload) the profile
                // is read by the route's id. A new profile keeps the view model's defaults.
                var editing = !IsEditing ? null
                    : s_EditingConnection?.Id == ConnectionId ? s_EditingConnection
                    : ( await MainViewModel.ReadConnectionsAsync() )?.FirstOrDefault( c => c.Id == ConnectionId );
                // Stays null for a new profile, and also when an edit id matches no stored
                // connection, so both cases keep the view model defaults without any error.
                if( editing != null )
                {
                    ViewModel.LoadFrom( editing );
                    // On any platform other than Windows, a loaded profile that uses key
                    // authentication is switched to password authentication.
                    if( PlatformServices.PlatformType != Base.GUI.PlatformTypes.Windows )
                    {
                        if( ViewModel.rbtn_auth_key )
                            rbtn_auth = 2;
                    }
                }

                // Inside the try, so a failed load leaves the page unmarked while the error is
                // shown and the operation still ends.
                MarkInitialized();
            }
            catch( Exception ex )
            {
                await ShowOperationError( ex.Message );
            }
            finally
            {
                await EndOperation();
            }
        }

        async Task Save()
        {
            // The callback redraws the page and waits 15 ms so the view model can show progress
            // during the save. A null view model counts as a failed save, and the page leaves only
            // when the save returns true.
            if( ( await ( ViewModel?.btn_Save_Click( async () => { this.StateHasChanged(); await Task.Delay( 15 ); } ) ?? Task.FromResult( false ) ) ) )
            {
                // The handed-over profile is now stale: a reopened edit page reads the stored one.
                s_EditingConnection = null;
                await GoBack();
            }
        }

        async Task btn_Fetch_ServerKey_Click()
        {
            // A null task from the view model is treated as already finished.
            await ( ViewModel.btn_Fetch_ServerKey_Click() ?? Task.CompletedTask );
        }

        async Task btn_Import_ServerKey_Click()
        {
            await this.StartOperation( null, "Importing keys ..." );
            try
            {
                this.BusyOperationIcon = OperationIcons.File_Read;
                var paths = await PlatformServices.OpenFilePickerAsync(
                    new()
                    {
                        Title = "Import Lighthouse public key...",
                        Filters =
                        [
                                new()
                                {
                                    Extensions = [ "pglhpubkey" ],
                                    Name = "Lighthouse Public Key Files (*.pglhpubkey)"
                                },
                                new()
                                {
                                    Extensions = [ "*" ],
                                    Name = "All Files"
                                }
                        ]
                    }
                );
                // Only the first picked file is used, and cancelling the picker returns quietly
                // while the finally block still ends the operation.
                var filePath = paths?.FirstOrDefault();

                if( string.IsNullOrWhiteSpace( filePath ) )
                    return;

                if( !File.Exists( filePath ) )
                {
                    await ShowOperationError( "Could not find file" );
                    return;
                }

                this.BusyOperationIcon = OperationIcons.Security_Decrypt;
                // The file's raw bytes are passed unchanged to the view model's import.
                byte[] data = await File.ReadAllBytesAsync( filePath );

                await ( ViewModel?.ImportServerKey( data ) ?? Task.CompletedTask );
            }
            catch( Exception ex )
            {
                await ShowOperationError( ex );
            }
            finally
            {
                await this.EndOperation();
            }
        }

        async Task btn_Copy_ServerKey_Click()
        {
            await this.StartOperation( null, "Exporting key ..." );
            try
            {
                // A blank key throws here, and the catch below shows it as the operation error, so
                // nothing reaches the clipboard.
                string publicKey = ViewModel.server_key;

                if( string.IsNullOrWhiteSpace( publicKey ) )
                {
                    throw new Exception( "No public key!" );
                }

                await CopyToClipboard( publicKey );

                await ShowOperationSuccess( "Lighthouse server public key copied to clipboard successfully." );
            }
            catch( Exception ex )
            {
                await ShowOperationError( ex );
            }
            finally
            {
                await this.EndOperation();
            }
        }

        async Task btn_Export_ServerKey_Click()
        {
            await this.StartOperation( null, "Exporting key ..." );
            try
            {
                string publicKey = ViewModel.server_key;

                if( string.IsNullOrWhiteSpace( publicKey ) )
                {
                    throw new Exception( "No public key!" );
                }

                this.BusyOperationIcon = OperationIcons.File_Read;
                var filePath = await PlatformServices.SaveFilePickerAsync(
                    new()
                    {
                        Title = "Export Lighthouse public key...",
                        Filters =
                        [
                                new()
                                {
                                    Extensions = [ "pglhpubkey" ],
                                    Name = "Lighthouse Public Key Files (*.pglhpubkey)"
                                },
                                new()
                                {
                                    Extensions = [ "*" ],
                                    Name = "All Files"
                                }
                        ],
                        DefaultExtension = "pglhpubkey",
                        ShowOverwritePrompt = true,
                    }
                );
                // A cancelled save dialog returns without writing anything or showing a message.
                if( string.IsNullOrWhiteSpace( filePath ) )
                    return;

                if( File.Exists( filePath ) )
                {
                    // Any existing file at the chosen path is removed before the new one is
                    // written.
                    File.Delete( filePath );
                }

                this.BusyOperationIcon = OperationIcons.Security_Decrypt;
                // The key string is written as UTF-8 bytes.
                await File.WriteAllBytesAsync( filePath, System.Text.Encoding.UTF8.GetBytes( publicKey ) );

                await ShowOperationSuccess( "Lighthouse server public key exported successfully." );
            }
            catch( Exception ex )
            {
                await ShowOperationError( ex );
            }
            finally
            {
                await EndOperation();
            }
        }

        async Task btn_Cancel_Click()
        {
            // Unlike Save, cancelling leaves s_EditingConnection in place and goes back without
            // saving.
            await GoBack();
        }
    }
}
