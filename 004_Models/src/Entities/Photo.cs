namespace Models.Entities
{
    /// <summary>
    /// 商品照片
    /// </summary>
    public class Photo
    {
        /// <summary>
        /// 商品條碼
        /// </summary>
        public string Barcode { get; set; }
       /// <summary>
       /// 圖片Base64
       /// </summary>
        public string Picture { get; set; }
    }
}
