namespace Models.Entities
{
    /// <summary>
    /// 庫存資料模式(庫存備存及操作時使用)
    /// </summary>
    public class Inventory
    {
        /// <summary>
        /// Id is virtual, so subclasses may override it. Surplus and Actual are floats, so their
        /// difference can carry rounding error.
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// 品名
        /// </summary>
        public string Nazov { get; set; }
        /// <summary>
        /// 條碼
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 銷售價格
        /// </summary>
        public decimal Cena { get; set; }
        /// <summary>
        /// 商品編號
        /// </summary>
        public string Kod { get; set; }
        /// <summary>
        /// 剩餘量
        /// </summary>
        public float Surplus { get; set; }
        /// <summary>
        /// 實盤量
        /// </summary>
        public float Actual { get; set; }
        /// <summary>
        /// 盤點人
        /// </summary>
        public string Byuser { get; set; }
    }
}
