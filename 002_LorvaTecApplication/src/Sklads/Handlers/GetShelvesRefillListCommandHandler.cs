/*
 * Builds the shelf-refill list: the request's Qty is handed to the repository's
 * GetShelvesRefillList, and the rows it returns are mapped to WarningReportDto for the caller.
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
    public class GetShelvesRefillListCommandHandler : IRequestHandler<GetShelvesRefillListCommand, List<WarningReportDto>>
    {
        public GetShelvesRefillListCommandHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<List<WarningReportDto>> Handle(GetShelvesRefillListCommand request, CancellationToken cancellationToken)
        {
            // Qty is passed unchanged; how it limits the list, including zero or negative values,
            // is decided by the repository.
            var data= await UnitofWork.Sklads.GetShelvesRefillList(request.Qty);
            return Mapper.Map<List<WarningReportDto>>(data);    
        }
    }
}
