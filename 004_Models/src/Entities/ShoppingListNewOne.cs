/*
 * Joins one document's summary fields with its ShoppingList lines; the list starts null.
 */
using System.Collections.Generic;

namespace Models.Entities
{
    /// <summary>
    /// 對外連線(以單為單位)
    /// </summary>
    public class ShoppingListNewOne : ShoppingListSummary
    {
        public List<ShoppingList> ShoppingLists { get; set; }
    }
}
