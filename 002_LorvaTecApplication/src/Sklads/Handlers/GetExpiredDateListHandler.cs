/*
 * Builds a SkladDto list for expired dates: the request's days value is handed to the repository's
 * GetExpiredDateList, the result is materialized, then mapped to DTOs.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Dto;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetExpiredDateListHandler : IRequestHandler<GetExpiredDateList, List<SkladDto>>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;

        public GetExpiredDateListHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }

        public async Task<List<SkladDto>> Handle(GetExpiredDateList request, CancellationToken cancellationToken)
        {
            // request.days is passed as-is; how it limits the result is decided by the repository.
            var input = await unitofWork.Sklads.GetExpiredDateList(request.days);
            // Materializing first means the mapper receives a List rather than a deferred
            // sequence.
            var returnData = input.ToList();
           
            return mapper.Map<List<SkladDto>>(returnData);
          
        }
    }
}
