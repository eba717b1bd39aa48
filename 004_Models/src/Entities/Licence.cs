using System;

namespace Models.Entities
{
    /// <summary>
    /// 授權資料
    /// </summary>
    public class Licence
    {
        /// <summary>
        /// 使用者名稱
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 使用者編號
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 最後查詢日期及時間
        /// </summary>
        public string LastQueryDate { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 編碼到期日資料
        /// </summary>
        public string EndDateEnc { get; set; }
 
        /// <summary>
        /// 授權類型
        /// </summary>
        public int LicenceType { get; set; }
    }
}
