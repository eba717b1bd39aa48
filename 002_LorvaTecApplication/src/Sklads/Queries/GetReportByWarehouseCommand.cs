/*
 * Request for the WarningReportDto report of the warehouse given by WarehouseName.
 */
using LorvaTec.Application.Sklads.Dto;
using MediatR;
using System.Collections.Generic;

namespace LorvaTec.Application.Sklads.Queries
{
    public class GetReportByWarehouseCommand : IRequest<List<WarningReportDto>>
    {
        public string WarehouseName { get; set; }
    }

    
}
