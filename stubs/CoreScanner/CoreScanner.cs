// Stands in for the Zebra (Motorola) CoreScanner SDK COM interop, not served here: the scanner object the barcode
// scanner holds. There is no CoreScanner service here.
namespace CoreScanner
{
    public class CCoreScanner { }
}
