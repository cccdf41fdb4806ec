/*
 * Serves a camera page that reads a connection QR code and imports it. Initialization loads the
 * view model, checks camera permission and then, if permitted, starts a loop that changes the
 * opacity and re-renders about every 16 ms until the page is disposed. The render tree shows
 * loading text, a permission message or the barcode reader, depending on the loaded and
 * hasPermission flags. Each scanned code is Base64-decoded, checked, imported through the view
 * model together with the static Directory value, and the page then navigates back.
 */
using BlazorBarcodeScanner.ZXing.JS;

using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;

using MudBlazor;

using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.Blaze.Ex;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Shared;

using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Login;

[Route("/Login/Import/FromQR")]
[Layout(typeof(NoLayout))]
public class ImportFromQR : PageBase<MainViewModel> {
    /// <summary>
    /// Static, so every instance of the page shares it; DetectCallBack passes it to the view model
    /// right before each import.
    /// </summary>
    public static string Directory;
    /// <summary>
    /// Its segments match the route attribute above.
    /// </summary>
    public static string BuildURI() => new object[] { "Login", "Import", "FromQR" }.BuildUri();


    [Inject]
    ILogger<ImportFromQR> logger { get; set; }

    /// <summary>
    /// Stays false if LoadAsync or the permission check throws, so the page keeps showing the
    /// loading text.
    /// </summary>
    bool loaded=false;

    bool hasPermission = false;

    /// <summary>
    /// Guarded by lock(this) so only one scan at a time can start an import.
    /// </summary>
    bool done = false;
    bool isdisposed
        = false;

    /// <summary>
    /// Written to the wrapper div's inline style on every render.
    /// </summary>
    float opacity = 0.9f;

    protected override MainViewModel ConstructViewModel() => new (this, ConnectionManager);

    protected override async Task OnInitializedAsync() {
        await StartOperation();
        try {
            // A null view model is treated as an already-finished load.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);


            hasPermission = await PlatformServices.CheckCameraPermission();

            MarkInitialized();

            loaded = true;
        }
        catch(Exception ex) {
            await ShowOperationError(ex.Message);
        }
        finally {
            await EndOperation();
        }

        // Runs after EndOperation, so the loop never holds the operation open.
        if( hasPermission) {
            _ = InvokeAsync(async () => {
                try {
                    while(!isdisposed) {
                        // Starting at 0.9, the value climbs by 0.01 per tick; once it reaches 1.0
                        // it is reset to 0.98 before rendering, so the rendered value stays below
                        // 1.0.
                        opacity += 0.01f;
                        if( opacity >= 1.0f ) {
                            opacity = 0.98f;
                        }

                        // The catch below ends the loop without a message if this or the delay
                        // throws.
                        StateHasChanged();


                        await Task.Delay(16);
                    }

                }
                catch {
                }
            }
            );
        }
    }
    public async Task DetectCallBack( BarcodeReceivedEventArgs args ) {
        string text = args.BarcodeText;
        // Blank or non-Base64 text returns quietly, and the reader keeps scanning.
        if( string.IsNullOrWhiteSpace(text) ) {
            return;
        }
        byte[] data;
        try {
            data = Convert.FromBase64String(text);
        }
        catch( FormatException ) {
            return;
        }

        lock( this ) {
            if( done ) {
                return;
            }

            if( !ConnectionDescriptorTools.CanImport(data) ) {
                return;
            }

            // From here on, every later scan returns early, even if the import below yields null.
            // If it throws, the error is shown and scanning resumes.
            done = true;
        }

        try {
            ConnectionDescriptor connection = ConnectionDescriptorTools.ImportMsgPack(data);

            if( connection == null ) {
                return;
            }

            connection.UseAuthAgent = false;
            ViewModel.SetDirectory(Directory);
            await(ViewModel?.ImportConnections([ connection ]) ?? Task.CompletedTask);

            // Navigation happens only after the import has finished without throwing.
            await GoBack();
        }
        catch( Exception ex ) {
            await ShowOperationError(ex.Message);
            lock( this ) {
                // Clearing the flag lets the next scan try the import again.
                done = false;
            }
        }
    }

    public void ErrorCallBack( string errormesg ) {
    }

    protected override void OnDispose() {
        // The animation loop reads this flag on each pass and stops on the next one.
        isdisposed = true;
        base.OnDispose();
    }

    protected override void BuildRenderTree( RenderTreeBuilder builder ) {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "NoInfo", true);
        builder.AddComponentParameter(2, "Title", "Import from QR Code");
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n\r\n\r\n");

        builder.OpenElement(4, "div");
        // InvariantCulture keeps the decimal point a period, as CSS needs, in cultures that use a
        // comma.
        builder.AddAttribute(5, "style", "opacity:" + opacity.ToString(CultureInfo.InvariantCulture) + ";");
        if( !loaded ) {
            builder.OpenComponent<MudText>(6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddContent(8, "Loading Camera...")));
            builder.CloseComponent();
        }
        else if( !hasPermission ) {
            builder.OpenComponent<MudText>(9);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, "Application does not have Camera permissions!")));
            builder.CloseComponent();
        }
        else {
            builder.OpenComponent<BarcodeReader>(12);
            builder.AddComponentParameter(13, "Title", "Scan connection QRCode from Camera");
            builder.AddComponentParameter(14, "StartCameraAutomatically", true);
            builder.AddComponentParameter(15, "ShowStart", false);
            builder.AddComponentParameter(16, "ShowReset", false);
            builder.AddComponentParameter(17, "ShowResult", false);
            builder.AddComponentParameter(18, "ShowToggleTorch", false);
            builder.AddComponentParameter(19, "ShowVideoDeviceList", false);
            builder.AddComponentParameter(20, "VideoWidth", 450);
            builder.AddComponentParameter(21, "VideoHeight", 450);
            // Each scan the reader reports goes to DetectCallBack, with this page as the
            // callback's receiver.
            builder.AddComponentParameter(22, "OnBarcodeReceived", EventCallback.Factory.Create<BarcodeReceivedEventArgs>(this, DetectCallBack));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.AddMarkupContent(23, "\r\n\r\n<br>\r\n<br>\r\n<br>");
    }
}
