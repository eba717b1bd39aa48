/*
 * Fetches the repository's best-seller data and converts it to WarningReportDto objects, so
 * best-sellers reach the caller in the same DTO type that the warehouse and shelf-refill reports
 * return.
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
    public class GetBestSellerCommandHandler : IRequestHandler<GetBestSellersCommand, List<WarningReportDto>>
    {
        public GetBestSellerCommandHandler(IUnitofWork unitofWork, IMapper mapper)
        {
            UnitofWork = unitofWork;
            Mapper = mapper;
        }

        public IUnitofWork UnitofWork { get; }
        public IMapper Mapper { get; }

        public async Task<List<WarningReportDto>> Handle(GetBestSellersCommand request, CancellationToken cancellationToken)
        {
            var returnData = await UnitofWork.Sklads.BestSellers();

            // The content of each DTO depends on the AutoMapper map from the repository's element
            // type to WarningReportDto.
            return Mapper.Map<List<WarningReportDto>>(returnData);
        }
    }
}
