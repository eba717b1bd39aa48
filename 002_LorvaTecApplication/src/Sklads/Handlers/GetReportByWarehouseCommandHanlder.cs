/*
 * Produces the warehouse report: the repository's ReportByWarehouseName runs for the requested
 * WarehouseName, and AutoMapper converts its rows into WarningReportDto objects.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Dto;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetReportByWarehouseCommandHanlder : IRequestHandler<GetReportByWarehouseCommand, List<WarningReportDto>>
    {
        public GetReportByWarehouseCommandHanlder(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<List<WarningReportDto>> Handle(GetReportByWarehouseCommand request, CancellationToken cancellationToken)
        {
            var data = await UnitofWork.Sklads.ReportByWarehouseName(request.WarehouseName);
            // AutoMapper maps the collection item by item, so the DTO list follows the
            // repository's order.
            return Mapper.Map<List<WarningReportDto>>(data);
        }
    }
}
