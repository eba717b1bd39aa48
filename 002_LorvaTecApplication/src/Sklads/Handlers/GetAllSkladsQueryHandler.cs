/*
 * Answers a parameterless request for every Sklad: it loads all records from the repository, turns
 * them into a list, and maps that list to SkladDto objects.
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
    public class GetAllSkladsQueryHandler : IRequestHandler<GetAllSkladsQuery, List<SkladDto>>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;



        public GetAllSkladsQueryHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }

        public async Task<List<SkladDto>> Handle(GetAllSkladsQuery request, CancellationToken cancellationToken)
        {

            var returnData = await unitofWork.Sklads.GetAll();

            // ToList fixes the sequence in memory once, so the mapper walks a concrete list rather
            // than the repository's enumerable.
            return mapper.Map<List<SkladDto>>(returnData.ToList());
        }
    }
}
