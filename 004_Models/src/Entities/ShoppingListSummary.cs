using System;

namespace Models.Entities
{
    /// <summary>
    /// 銷貨單明細(v13.1.0以後才有此類別)
    /// </summary>
    public class ShoppingListSummary
    {

        /// <summary>
        /// 單號(隨靈魂提供資料庫Auto Increment)
        /// </summary>
        public int DocumentId { get; set; }
        /// <summary>
        /// 金額合計
        /// </summary>
        public decimal Suma { get; set; }
        /// <summary>
        /// 採用當地時間
        /// </summary>
        public DateTime DateCreate { get; set; }
        /// <summary>
        /// 銷貨人
        /// </summary>
        public string ByUser { get; set; }
        /// <summary>
        /// 銷貨單是否已列印
        /// </summary>
        public bool isPrinted { get; set; }
    }
}
