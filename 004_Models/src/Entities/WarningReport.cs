/*
 * Flat row holding a subset of Stock's fields, including WarningAt, Surplus, Shelves, Mnozstvo and
 * both prices, without Stock's JSON names or validation attributes.
 */
namespace Models.Entities
{
    public class WarningReport
    {
        public string Nazov { get; set; }
        public decimal Cena { get; set; }
        public string Barcode { get; set; }
        public string Kod { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal Cena2 { get; set; }
        public int WarningAt { get; set; }
        public float Surplus { get; set; }
        public string Supplier { get; set; }
        public string Picture { get; set; }
        public float Shelves { get; set; }
        public float Mnozstvo { get; set; }
        public string MoreSurplus { get; set; }
    }
}
