/*
 * Hands the command object itself, which is a SkladWareHouseOptions, to the repository's
 * UpdateWareHouseOptions without any mapping, and returns that integer result unchanged.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdateWareHouseOptionsHandler : IRequestHandler<UpdateWareHouseOptionsCommand, int>
    {
        public UpdateWareHouseOptionsHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<int> Handle(UpdateWareHouseOptionsCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.UpdateWareHouseOptions(request);
        }
    }
}
