/*
 * Answers GetOneShoppingListCommand by fetching one document by DocumentId from the IShoppingList
 * store. The result is mapped to a list of ShoppingListDto with AutoMapper, so one document comes
 * back as a list.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Shops.Dtos;
using LorvaTec.Application.Shops.Queries;
using MediatR;
using Models.Entities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Shops.Handlers
{
    internal class GetOneShoppingListCommandHandler : IRequestHandler<GetOneShoppingListCommand, List<ShoppingListDto>>
    {
        private readonly IShoppingList shoppingList;
        private readonly IMapper mapper;

        public GetOneShoppingListCommandHandler(IShoppingList shoppingList, IMapper mapper)
        {
            this.shoppingList = shoppingList;
            this.mapper = mapper;
        }

        public async Task<List<ShoppingListDto>> Handle(GetOneShoppingListCommand request, CancellationToken cancellationToken)
        {
            var result=await shoppingList.GetOne(request.DocumentId);
            // When the store returns null the handler returns null too, so callers must handle a
            // null list as well as an empty one.
            if (result != null)
            {
                return mapper.Map<List<ShoppingListDto>>(result);
            }
            return null;
        }
    }
}
