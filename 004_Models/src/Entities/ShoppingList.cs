using System;

namespace Models.Entities
{
    /// <summary>
    /// 銷售清單
    /// </summary>
    public class ShoppingList
    {
        /// <summary>
        /// 單號(隨靈魂提供直資料庫Auto Increment)
        /// </summary>
        public int DocumentId { get; set; }

        /// <summary>
        /// 採用當地時間
        /// </summary>
        public DateTime DateCreate { get; set; }

        /// <summary>
        /// 單號+第幾個商品(隨靈魂提供資料庫Auto Increment)
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 商品品名
        /// </summary>

        public string ProductName { get; set; }

        /// <summary>
        /// 商品未打折價格
        /// </summary>

        public decimal PriceBeforeDiscount { get; set; }

        /// <summary>
        /// 商品打折後價格
        /// </summary>

        public decimal PriceAfterDiscount { get; set; }

        /// <summary>
        /// 商品原價
        /// </summary>
        public decimal PriceOriginal { get; set; }

        /// <summary>
        /// 商品條碼
        /// </summary>

        public string Barcode { get; set; }

        /// <summary>
        /// 條碼類型
        /// </summary>

        public byte BarcodeType { get; set; } //條碼類型

        /// <summary>
        /// 商品編號
        /// </summary>

        public string ProductCode { get; set; }

        /// <summary>
        /// 數量
        /// </summary>

        public float Quantity { get; set; }

        /// <summary>
        /// 營業稅類別
        /// </summary>

        public byte VatCatagory { get; set; } = 1;

        /// <summary>
        /// 更多資訊與庫存檔同步 同欄位名稱
        /// </summary>

        public string MoreSurplus { get; set; } = string.Empty;

        /// <summary>
        /// 會員編號
        /// </summary>

        public int VipId { get; set; }

        /// <summary>
        /// 當會員享有折扣，會選此為True
        /// </summary>

        public bool NoMoreDiscountForVip { get; set; } //是否當會員享有折扣，會選此為True

        /// <summary>
        /// 商品未計量折扣的單價(有計量折扣的緣故，所以再加入此欄位)
        /// </summary>

        public string QuantityConvert { get; set; } = string.Empty; //商品未計量折扣的單價(有計量折扣的緣故，所以再加入此欄位)

        /// <summary>
        /// 銷貨單是否已列印
        /// </summary>
        public bool IsPrinted=true;
    }
}
