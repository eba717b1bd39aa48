/*
 * Query for one DocumentId, answered with a ShoppingListDto list; zero ids fail validation.
 */
using LorvaTec.Application.Shops.Dtos;
using MediatR;
using Models.Entities;
using System.Collections.Generic;

namespace LorvaTec.Application.Shops.Queries
{
   public class GetOneShoppingListCommand:IRequest<List<ShoppingListDto>>
    {
        public int DocumentId { get; set; }
    }
}
