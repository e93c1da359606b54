/*
 * Lists barcode encodings, of which there is one member, Code128.
 */
namespace dordeza.Barcode
{
    public enum BarcodeEncoder
    {
        Code128,
    }
}
