/*
 * Registers one-way maps from the ShoppingListSummary and ShoppingList entities to their
 * Shops.Dtos counterparts.
 */
using AutoMapper;
using LorvaTec.Application.Shops.Dtos;

namespace LorvaTec.Application.Sklads.MappingProfiles
{
    public class ShoppingListMappingProfile: Profile
    {
        public ShoppingListMappingProfile()
        {
            CreateMap<Models.Entities.ShoppingListSummary, ShopSummaryDto>();
            CreateMap<Models.Entities.ShoppingList, ShoppingListDto>();
        }
    }
}
