/*
 * Retrieves the Sklad records for the request's Element via the repository's GetSkladByElement and
 * converts them to SkladDto objects with AutoMapper before returning the list.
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
    public class GetSkladsByElementQueryHandler : IRequestHandler<GetSkladsByElementQuery, List<SkladDto>>
    {
        public GetSkladsByElementQueryHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<List<SkladDto>> Handle(GetSkladsByElementQuery request, CancellationToken cancellationToken)
        {
            // Element is forwarded without checks, so empty or null values reach the repository as
            // they are.
            var returnData = await UnitofWork.Sklads.GetSkladByElement(request.Element);
            return Mapper.Map<List<SkladDto>>(returnData);
        }
    }
}
