/*
 * Passes the command's Barcode and float Surplus to the repository's UpdateSurplus through the
 * unit of work and returns its integer result. No range check is made, so a zero or negative
 * surplus reaches the repository unchanged.
 */
using AutoMapper;
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class UpdateSkladSurplusCommandHandler : IRequestHandler<UpdateSkladSurplusCommand, int>
    {
        private readonly IUnitofWork unitofWork;

        public UpdateSkladSurplusCommandHandler(IUnitofWork unitofWork)
        {
            this.unitofWork = unitofWork;
        }

        public async Task<int> Handle(UpdateSkladSurplusCommand request, CancellationToken cancellationToken)
        {
            return await unitofWork.Sklads.UpdateSurplus(request.Barcode, request.Surplus);
        }
    }
}
