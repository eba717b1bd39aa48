/*
 * Request for the shelf-refill list as WarningReportDto objects, parameterised by Qty.
 */
using LorvaTec.Application.Sklads.Dto;
using Models.Entities;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetShelvesRefillListCommand : IRequest<List<WarningReportDto>>
    {
        public int Qty { get; set; }
    }

    
}
