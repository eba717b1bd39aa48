/*
 * Deletes stock by barcode: the command's Barcode goes straight to the Sklads repository's Delete,
 * and its int result is returned unchanged to whoever sent the request through MediatR.
 */
using LorvaTec.Application.Interfaces;
using LorvaTec.Application.Sklads.Commands;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace LorvaTec.Application.Sklads.Handlers
{
    public class DeleteSkladCommandHandler : IRequestHandler<DeleteSkladCommand, int>
    {
        private readonly IUnitofWork unitofWork;

        public DeleteSkladCommandHandler(IUnitofWork unitofWork)
        {
            this.unitofWork = unitofWork;
        }

        public async Task<int> Handle(DeleteSkladCommand request, CancellationToken cancellationToken)
        {
            return await unitofWork.Sklads.Delete(request.Barcode);
        }
    }
}
