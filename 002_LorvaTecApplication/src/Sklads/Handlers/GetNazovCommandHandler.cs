/*
 * Forwards the request's Name to the Sklads repository's GetNazov and returns the AvailableNazov
 * list it yields, with no mapping, filtering or checks on Name in this layer.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using Models.App;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetNazovCommandHandler : IRequestHandler<GetNazovCommand, List<AvailableNazov>>
    {
        public GetNazovCommandHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<List<AvailableNazov>> Handle(GetNazovCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetNazov(request.Name);
        }
    }
}
