/*
 * Subclass of ShoppingList that adds no members; the target type when mapping one list.
 */
using Models.Entities;

namespace LorvaTec.Application.Shops.Dtos
{
    public class ShoppingListDto:ShoppingList
    {
    }
}
