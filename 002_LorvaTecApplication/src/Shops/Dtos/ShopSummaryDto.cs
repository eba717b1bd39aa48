/*
 * Subclass of ShoppingListSummary that adds nothing; used as the mapping target for summaries.
 */
using Models.Entities;

namespace LorvaTec.Application.Shops.Dtos
{
    public class ShopSummaryDto:ShoppingListSummary
    {
    }
}
