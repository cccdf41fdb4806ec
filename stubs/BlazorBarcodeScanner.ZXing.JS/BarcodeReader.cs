// Stand-in for BlazorBarcodeScanner.ZXing.JS's BarcodeReader component (the package is not served here).
// There is no camera in this environment: the component renders a note saying so and never raises
// OnBarcodeReceived. Only the parameters the tree sets are declared.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorBarcodeScanner.ZXing.JS;

public class BarcodeReader : ComponentBase {
    [Parameter] public string Title { get; set; } = "Scan Barcode from Camera";
    [Parameter] public bool StartCameraAutomatically { get; set; }
    [Parameter] public bool ShowStart { get; set; } = true;
    [Parameter] public bool ShowReset { get; set; } = true;
    [Parameter] public bool ShowResult { get; set; } = true;
    [Parameter] public bool ShowToggleTorch { get; set; } = true;
    [Parameter] public bool ShowVideoDeviceList { get; set; } = true;
    [Parameter] public int VideoWidth { get; set; } = 300;
    [Parameter] public int VideoHeight { get; set; } = 200;
    [Parameter] public EventCallback<BarcodeReceivedEventArgs> OnBarcodeReceived { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", $"width:{VideoWidth}px; min-height:{VideoHeight}px;");
        builder.OpenElement(2, "h4");
        builder.AddContent(3, Title);
        builder.CloseElement();
        builder.OpenElement(4, "p");
        builder.AddContent(5, "No camera is available here; no barcode can be scanned.");
        builder.CloseElement();
        builder.CloseElement();
    }
}
