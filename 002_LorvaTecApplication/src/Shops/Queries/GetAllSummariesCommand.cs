/*
 * Query message answered with a list of ShopSummaryDto, carrying only an OnlyPrinted flag.
 */
using LorvaTec.Application.Shops.Dtos;
using MediatR;
using Models.Entities;
using System.Collections.Generic;

namespace LorvaTec.Application.Shops.Queries
{
    public class GetAllSummariesCommand:IRequest<List<ShopSummaryDto>>
    {
        public bool OnlyPrinted { get; set; }
    }
}
