/*
 * Flat product record with names, barcodes, stock amounts, unit, packing counts, four prices and
 * display data. It has no logic of its own. Quantities are floats and prices are decimals.
 */
using Models.Enums;

namespace Models
{
    /// <summary>
    /// Model for *.Goods file in cloudSklad zip backup
    /// </summary>
    public class Goods
    {
        public string Name { get; set; }

        public string Barcode { get; set; }

        public string BarcodeInPack { get; set; }

        public int Multiplier { get; set; }

        public BarcodeTypes BarcodeType { get; set; }

        public string ItemCode { get; set; }

        public float Surplus { get; set; }

        public float Quantity { get; set; }

        public Units Unit { get; set; }

        public int Dozen { get; set; }

        public int Box { get; set; }

        public decimal Price1 { get; set; }
        public decimal Price2 { get; set; }
        public decimal OldPrice { get; set; }
        public decimal PurchasePrice { get; set; }

        public string Position { get; set; }

        public string Element { get; set; }

        public bool Reserved { get; set; }

        /// <summary>
        /// An int here, while Sklad uses a byte DPHType.
        /// </summary>
        public int VATType { get; set; }
        public string Picture { get; set; }
        public string MenuPackage { get; set; }
    }
}
