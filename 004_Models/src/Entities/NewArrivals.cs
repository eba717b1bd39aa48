using System;

namespace Models.Entities
{
    /// <summary>
    /// ExpiryDate is a DateTime here, while Sklad and EditStock keep it as a string.
    /// </summary>
    public class NewArrivals
    {
        /// <summary>
        /// 條碼
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 增加之量
        /// </summary>
        public float Quantity { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime ExpiryDate { get; set; }

    }
}
