/*
 * Answers GetAllSummariesCommand by asking the IShoppingList store for summaries filtered by the
 * request's OnlyPrinted value. The whole result is then mapped to a list of ShopSummaryDto with
 * AutoMapper.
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
    internal class GetAllSummariesHandler : IRequestHandler<GetAllSummariesCommand, List<ShopSummaryDto>>
    {
        private readonly IShoppingList shoppingList;
        private readonly IMapper mapper;

        public GetAllSummariesHandler(IShoppingList shoppingList, IMapper mapper)
        {
            this.shoppingList = shoppingList;
            this.mapper = mapper;
        }

       
        public async Task<List<ShopSummaryDto>> Handle(GetAllSummariesCommand request, CancellationToken cancellationToken)
        {
            var result = await shoppingList.GetAll(request.OnlyPrinted);
            // A null result from the store gives a null answer rather than an empty list, while an
            // empty result maps to an empty list.
            if (result != null)
            {
                return mapper.Map<List<ShopSummaryDto>>(result);
            }
            return null;
        }
    }
}
