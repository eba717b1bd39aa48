/*
 * Full warehouse record of one product: names, two prices plus a purchase price, barcodes, a float
 * quantity and surplus, packing counts, and MoreSurplus and expiry text. It holds data only.
 * Quantities are floats while prices are decimals, so any multiplication needs a cast, as
 * ShoppingCart does.
 */
using Models.Enums;

namespace Models.Entities
{
    /// <summary>
    /// 倉庫檔案欄位(現場及完整批次使用)
    /// </summary>
    public class Sklad
    {

        /// <summary>
        /// 品名
        /// </summary>
        public string Nazov { get; set; }

        /// <summary>
        /// 價格(售)
        /// </summary>
        public decimal Cena { get; set; }
        /// <summary>
        /// 價格(進)
        /// </summary>
        public decimal PovCena { get; set; }
        /// <summary>
        /// 條碼
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 庫存數量
        /// </summary>
        public float Mnozstvo { get; set; }
        public string Kod { get; set; }
        public string Element { get; set; }
        public string Class { get; set; }
        public bool Reserved { get; set; }

        /// <summary>
        /// 剩餘量(同庫存檔比較用)
        /// </summary>
        public float Surplus { get; set; }

        public bool VIPnoDiscount { get; set; }
        public string Barcode2nd { get; set; }
        /// <summary>
        /// An int here, while BarcodeType is an enum from Models.Enums.
        /// </summary>
        public int Conv2ndtoBarcode { get; set; }
        public BarcodeTypes BarcodeType { get; set; }
        /// <summary>
        /// A byte, while EditStock.DPHType is an int, so copying from EditStock into this field
        /// needs an explicit cast.
        /// </summary>
        public byte DPHType { get; set; }
        public decimal PurchasePrice { get; set; }
        /// <summary>
        /// Dozen and Box are also carried per barcode by SkladWareHouseOptions and by Goods.
        /// </summary>
        public int Dozen { get; set; }
        public int Box { get; set; }
        public string MenuPackage { get; set; }
        public string Picture { get; set; }
        public decimal Cena2 { get; set; }

        /// <summary>
        /// 警告量:在商品管理系統登錄
        /// </summary>
        public int WarningAt { get; set; }
        /// <summary>
        /// -雖然是為庫存檔有that購物車專用
        /// </summary>
        public string MoreSurplus { get; set; }

        /// <summary>
        /// Text, while NewArrivals.ExpiryDate is a DateTime, so any move between them needs parsing
        /// or formatting.
        /// </summary>
        public string ExpiryDate { get; set; }

        public string PurchaseCountry { get; set; }

        public string Supplier { get; set; }

        public float Shelves { get; set; }
    }
}
