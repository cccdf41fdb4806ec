// Stand-in for BlazorBarcodeScanner.ZXing.JS's BarcodeReceivedEventArgs (the package is not served here):
// the text of a scanned barcode, as the tree reads it.
using System;

namespace BlazorBarcodeScanner.ZXing.JS;

public class BarcodeReceivedEventArgs : EventArgs {
    public string BarcodeText { get; set; }
    public DateTime TimeReceived { get; set; } = DateTime.Now;
}
