/*
 * Holds the lines of one sale in an observable collection and works out every total on each read,
 * without caching. Suma adds price after discount times quantity. SumWithOutVat removes each
 * category's rate using the Vats array that only the constructor can set.
 */
using System;
using System.Linq;

namespace Models.Entities
{
    /// <summary>
    /// 銷售單(商品項目 購物車)
    /// </summary>
    public class ShoppingCart
    {

       
        public ShoppingCart(float[] vats)
        {
            ShoppingLists = new System.Collections.ObjectModel.ObservableCollection<ShoppingList>();
            Vats = vats;
        }
        /// <summary>
        /// 單號(途存 開始)
        /// </summary>
        public int DocumentId { get; set; }
        /// <summary>
        /// 金額合計
        /// </summary>
        public decimal Suma
        {
            // Throws if ShoppingLists has been set to null, unlike Count.
            get { return ShoppingLists.Sum(s => s.PriceAfterDiscount * (decimal)s.Quantity); }
        }
        /// <summary>
        /// 建立人
        /// </summary>
        public string ByUser { get; set; }
        /// <summary>
        /// 銷售項目清單
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ShoppingList> ShoppingLists { get; set; }
        /// <summary>
        /// 銷售項目數量
        /// </summary>
        public int Count
        {
            // Returns 0 when ShoppingLists has been set to null.
            get { return ShoppingLists?.Count ?? 0; }
        }
        public decimal SumWithOutVat
        {
            get
            {
                decimal result = 0;
                foreach (var group in ShoppingLists.Select(s => s.VatCatagory).Distinct())
                {
                    var temp = ShoppingLists.Where(s => s.VatCatagory == group).Sum(l => l.PriceAfterDiscount * (decimal)l.Quantity);
                    // Vats[0] is read outside the try, so the array needs at least one rate. A
                    // category whose index falls outside the array, such as 0, falls back to this
                    // first rate.
                    var vatR = this.Vats[0];
                    try
                    {
                        vatR = this.Vats[group - 1];
                    }
                    catch (Exception) { }

                    // With Vats {20, 10}, category 1 lines totalling 120 give 120 / 120 × 100 =
                    // 100. Category 2 lines totalling 110 give 100, so the result is 200.
                    result += temp / (100.0m + (decimal)vatR) * 100.00m;
                }
                return result;
            }
        }
        private float[] Vats { get; }
    }
}
