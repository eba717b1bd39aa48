/*
 * Adds the seller's ByUser to one inherited ShoppingList line.
 */
namespace Models.Entities
{
    public class ShoppingListAddOneProduct : ShoppingList
    {
        /// <summary>
        /// 銷貨人
        /// </summary>
        public string ByUser { get; set; }
    }
}
