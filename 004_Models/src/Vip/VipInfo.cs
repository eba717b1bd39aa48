namespace Models.Vip
{
    /// <summary>
    /// CardNumber is an int and CardCode is text, so they can hold different values for the same
    /// card.
    /// </summary>
    public class VipInfo
    {
        /// <summary>
        /// 卡號
        /// </summary>

        public int CardNumber { get; set; }
        /// <summary>
        /// 卡碼
        /// </summary>

        public string CardCode { get; set; }
        /// <summary>
        /// 未啟用
        /// </summary>
        public bool IsBlocked { get; set; }
        /// <summary>
        /// 姓
        /// </summary>

        public string HolderName { get; set; }
        /// <summary>
        /// 名
        /// </summary>

        public string HolderSirName { get; set; }
        /// <summary>
        /// Phone
        /// </summary>

        public string Phone { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Kredit is decimal, but the rates below are ints, so they hold whole numbers only.
        /// </summary>
        public decimal Kredit { get; set; }
        public int AccumulateMultiplier { get; set; } //累積金額/倍數
        /// <summary>
        /// 現金 最高使用
        /// </summary>
        
        public int ToCashRate { get; set; }
        public decimal Kreditatlastyear { get; set; } //去年使用金額
        public bool ExchangetoGift { get; set; } //可兌換禮品
        public string GiftDetail { get; set; }
        public int DiscountRate { get; set; }
        public string Memos { get; set; } //貼心備註
    }
}
