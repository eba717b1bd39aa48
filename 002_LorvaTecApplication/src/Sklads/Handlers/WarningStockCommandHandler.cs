/*
 * Handles WarningStockCommand by awaiting ISkladsRepository.WarningStock with the request's
 * IncludNegtive flag. It then uses the WarningReport to WarningReportDto map from
 * SkladMappingProfile to convert the returned list into DTOs. Because AutoMapper builds the result
 * list, an empty list from the repository comes back as an empty DTO list.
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
    public class WarningStockCommandHandler : IRequestHandler<WarningStockCommand, List<WarningReportDto>>
    {
        public WarningStockCommandHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<List<WarningReportDto>> Handle(WarningStockCommand request, CancellationToken cancellationToken)
        {
            var res = await UnitofWork.Sklads.WarningStock(request.IncludNegtive);
            return Mapper.Map<List<WarningReportDto>>(res);
        }
    }
}
