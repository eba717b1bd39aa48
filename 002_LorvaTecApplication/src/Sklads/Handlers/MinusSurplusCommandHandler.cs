/*
 * Applies a minus-surplus operation for one barcode: the command's Barcode and Quantity go to the
 * repository's MinusSurplus, whose string result is returned to the sender.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class MinusSurplusCommandHandler : IRequestHandler<MinusSurplusCommand, string>
    {
        private readonly IUnitofWork unitofWork;

        public MinusSurplusCommandHandler(IUnitofWork unitofWork)
        {
            this.unitofWork = unitofWork;
        }

        public async Task<string> Handle(MinusSurplusCommand request, CancellationToken cancellationToken)
        {
            // When validation runs, MinusSurplusCommandValidator checks that both values are
            // present.
            return await unitofWork.Sklads.MinusSurplus(request.Barcode, request.Quantity);
        }
    }
    
}
