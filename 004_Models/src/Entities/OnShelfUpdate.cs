/*
 * Pairs a barcode with a float shelf amount and an OverWrite flag; it has no logic of its own.
 */
namespace Models.Entities
{
    /// <summary>
    /// 商品陳列
    /// </summary>
    public class OnShelfUpdate
    {
        public string Barcode { get; set; }
        public float AmountAddtoShelf { get; set; }
        public bool OverWrite { get; set; }
    }
}
