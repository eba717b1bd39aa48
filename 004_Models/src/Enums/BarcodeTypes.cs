/*
 * Two barcode kinds: Product is 0 and Command is 1.
 */
namespace Models.Enums
{
    public enum BarcodeTypes
    {
        Product,
        Command
    }
}
