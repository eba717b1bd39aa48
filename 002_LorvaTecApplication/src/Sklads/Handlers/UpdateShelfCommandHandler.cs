/*
 * Handles UpdateOnShelfCommand by passing its Barcode, AmountAddtoShelf and OverWrite to
 * ISkladsRepository.UpdateOnShelf, where they become barcode, newAmount and OverWrite, and returns
 * the repository's integer result unchanged.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdateShelfCommandHandler : IRequestHandler<UpdateOnShelfCommand, int>
    {
        public UpdateShelfCommandHandler(IUnitofWork unitofWork)
        {
            UnitofWork = unitofWork;
        }

        public IUnitofWork UnitofWork { get; }

        public async Task<int> Handle(UpdateOnShelfCommand request, CancellationToken cancellationToken)
        {
            return await UnitofWork.Sklads.UpdateOnShelf(request.Barcode, request.AmountAddtoShelf, request.OverWrite);
        }
    }
}
