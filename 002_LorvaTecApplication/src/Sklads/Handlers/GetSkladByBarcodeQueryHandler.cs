/*
 * Loads a single Sklad by the request's Barcode through the repository's Get and maps it to one
 * SkladDto; unlike the code and element lookups, it yields one object, not a list.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Dto;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetSkladByBarcodeQueryHandler : IRequestHandler<GetSkladByBarcodeQuery, SkladDto>
    {
        private readonly IUnitofWork unitofWork;
        private readonly IMapper mapper;

        public GetSkladByBarcodeQueryHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            this.unitofWork = unitofWork;
            this.mapper = mapper;
        }
        public async Task<SkladDto> Handle(GetSkladByBarcodeQuery request, CancellationToken cancellationToken)
        {
            var returnData = await unitofWork.Sklads.Get(request.Barcode);
            // Whatever Get yields for an unknown barcode is what the mapper receives.
            return mapper.Map<SkladDto>(returnData);
        }
    }
}
