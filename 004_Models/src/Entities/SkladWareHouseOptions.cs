/*
 * Holds one barcode's int Dozen and Box counts, the same fields Sklad carries.
 */
namespace Models.Entities
{
    /// <summary>
    /// 商品存放倉庫檔(多倉庫系統使用)
    /// </summary>
     public class SkladWareHouseOptions
    {
        public string Barcode { get; set; }
        public int Dozen { get; set; }
        public int Box { get; set; }
    }

}
