/*
 * Passes the request's Name to the Sklads repository's GetElement and returns the AvailableElement
 * list unchanged; any matching rules, including what happens for an empty or null Name, live in
 * the repository.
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
    public class GetElementCommandHandler : IRequestHandler<GetElementCommand, List<AvailableElement>>
    {
        public GetElementCommandHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<List<AvailableElement>> Handle(GetElementCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetElement(request.Name);
        }
    }
}
