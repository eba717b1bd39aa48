/*
 * Returns the FoodCategory list produced by the Sklads repository's GetDistinctElements; the
 * request carries no data, so every call asks the repository the same question, and nothing is
 * mapped or filtered here.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Queries;
using MediatR;
using Models.App.CashRegister;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class GetDistinctElementsCommandHandler : IRequestHandler<GetDistinctElementsCommand, List<FoodCategory>>
    {
        public GetDistinctElementsCommandHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<List<FoodCategory>> Handle(GetDistinctElementsCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.GetDistinctElements();
        }
    }
}
