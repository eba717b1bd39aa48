/*
 * Holds one firm's contact, tax and bank text fields plus branch, price type and tax rate
 * settings. The boolean constructor chooses between empty strings and nulls, and it is the only
 * constructor, so every instance must pass the flag.
 */
namespace Models.Entities
{
    /// <summary>
    /// 公司資料內建欄位
    /// </summary>
    public class Firm
    {
        /// <summary>
        /// 公司名稱
        /// </summary>
        public string FirmName { get; set; }
        /// <summary>
        /// 公司地址
        /// </summary>
        public string FirmStreet { get; set; }
        /// <summary>
        /// 郵遞區號
        /// </summary>
        public string FirmPostCode { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public string FirmCity { get; set; }
        /// <summary>
        ///統一編號
        /// </summary>
        public string FirmICO { get; set; }
        /// <summary>
        /// 營業稅碼
        /// </summary>
        public string FirmICDPH { get; set; }
        /// <summary>
        /// 稅籍編號
        /// </summary>
        public string FirmDIC { get; set; }
        /// <summary>
        /// 銀行名稱
        /// </summary>
        public string FirmBankName { get; set; }
        /// <summary>
        ///銀行帳號
        /// </summary>
        public string FirmBankAccount { get; set; }
        /// <summary>
        /// 電話
        /// </summary>
        public string FirmTelephone { get; set; }
        /// <summary>
        /// 傳真
        /// </summary>
        public string FirmFax { get; set; }
        /// <summary>
        /// 工商登記號
        /// </summary>
        public string FirmRegisterNumber { get; set; }
        /// <summary>
        ///公司類別 (有限公司，無限公司，股份有限公司，不成立公司）
        /// </summary>
        public string FirmType { get; set; }
        /// <summary>
        /// 國別
        /// </summary>
        public string FirmCountry { get; set; }
        public string FirmTag { get; set; }
        public string FirmEmail { get; set; }
        /// <summary>
        /// Stored as a byte, so values are limited to 0 through 255.
        /// </summary>
        public byte FirmRabat { get; set; }
        /// <summary>
        /// The constructor never sets ID, so it stays 0 until a caller assigns it.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The constructor never sets this field, so it stays null whichever flag is passed.
        /// </summary>
        public string LogoAbsoluteAddress { get; set; }
        public string FirmMemo { get; set; }
        public int FirmPriceType { get; set; } //0 一般進貨價格 1 幣別-1 2 幣別-2 3幣別-3
        public string branchAddress { get; set; }
        public int branchID { get; set; }
        /// <summary>
        /// A float, unlike the decimal prices elsewhere in these models.
        /// </summary>
        public float taxRate { get; set; }
        public string IDInOtherSys { get; set; } //導入其它系統Partner編號
        /// <summary>
        /// With true, every string field except LogoAbsoluteAddress becomes empty and the numbers
        /// become 0, so code can concatenate or compare them without null checks. With false,
        /// nothing is set and all strings stay null.
        /// </summary>
        public Firm(bool SetToDefalut)
        {
            if (SetToDefalut)
            {
                 FirmName="";
                FirmStreet = "";
                FirmPostCode = "";
                FirmCity = "";
                FirmICO = "";
                FirmICDPH = "";
                FirmDIC = "";
                FirmBankName =  "";
                FirmBankAccount = "";
                FirmTelephone = "";
                FirmFax = "";
                FirmRegisterNumber = "";
                FirmType = "";
                FirmCountry = "";
                FirmTag = "";
                FirmMemo = "";
                FirmRabat = 0;
                FirmPriceType = 0;
                branchAddress = "";
                branchID = 0;
                taxRate = 0.0f;
                IDInOtherSys = "";
                FirmEmail = "";
            }
        }
    }

}
